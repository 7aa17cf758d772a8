#!/bin/sh
# Builds everything and runs the tests under Xvfb, with the local database started and its
# tables reloaded, so the tests begin from the shipped rows.
set -e
cd "$(dirname "$0")"
db/start.sh
mariadb --socket=/tmp/obdalin-db/mysqld.sock -e "drop database obdalin; create database obdalin"
cat db/schema.sql examples/demo.sql | mariadb --socket=/tmp/obdalin-db/mysqld.sock obdalin
dotnet build tests/ObdaLin.Controls.Tests -v q -nologo
RUNNER=${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net462/xunit.console.exe
xvfb-run -a -s "-screen 0 1280x1024x24" mono "$RUNNER" tests/ObdaLin.Controls.Tests/bin/Debug/net48/ObdaLin.Controls.Tests.dll "$@"
