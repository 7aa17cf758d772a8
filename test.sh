#!/bin/sh
# Builds everything and runs the tests under Xvfb, with the local database started.
set -e
cd "$(dirname "$0")"
db/start.sh
dotnet build tests/ObdaLin.Controls.Tests -v q -nologo
RUNNER=${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net462/xunit.console.exe
xvfb-run -a -s "-screen 0 1280x1024x24" mono "$RUNNER" tests/ObdaLin.Controls.Tests/bin/Debug/net48/ObdaLin.Controls.Tests.dll "$@"
