#!/bin/sh
# Starts the local MariaDB that stands in for Oracle (sql_mode=ORACLE) on 127.0.0.1:3307, with its
# data in /tmp/obdalin-db (outside git). On first start it creates the user and database and loads
# db/schema.sql and the example's examples/demo.sql. Does nothing when the server is already up.
set -e
cd "$(dirname "$0")/.."
PORT=3307
DATA=/tmp/obdalin-db
SOCK=$DATA/mysqld.sock
if mariadb-admin --socket=$SOCK ping >/dev/null 2>&1; then
	exit 0
fi
fresh=
if [ ! -d $DATA/mysql ]; then
	mkdir -p $DATA
	mariadb-install-db --datadir=$DATA --user=root --auth-root-authentication-method=socket >/dev/null
	fresh=1
fi
mariadbd --datadir=$DATA --socket=$SOCK --pid-file=$DATA/mysqld.pid --port=$PORT --bind-address=127.0.0.1 \
	--user=root --sql-mode=ORACLE --skip-log-bin --expire-logs-days=0 --log-error=$DATA/error.log >/dev/null 2>&1 &
i=0
until mariadb-admin --socket=$SOCK ping >/dev/null 2>&1; do
	i=$((i+1)); [ $i -le 60 ] || { cat $DATA/error.log; exit 1; }
	sleep 1
done
if [ -n "$fresh" ]; then
	mariadb --socket=$SOCK -e "create database obdalin; create user obdalin@'127.0.0.1' identified by 'obdalin'; grant all on obdalin.* to obdalin@'127.0.0.1';"
	cat db/schema.sql examples/demo.sql | mariadb --socket=$SOCK obdalin
fi
