#!/bin/bash
# Starts the private MariaDB that the programs and the tests use (127.0.0.1, port 3307,
# lower_case_table_names=1 set before its data folder is made) and the ODBC DSNs for it:
# MWDB (database mwdb, the programs' default DSN) and MWTEST (database mwtest, the tests').
# Run as root; safe to run again.
set -e
DATA=${DALTETRO_DB_DIR:-/var/lib/daltetro-db}
PORT=${DALTETRO_DB_PORT:-3307}
SOCK=$DATA/mysqld.sock
CNF=$DATA.cnf
cat > "$CNF" <<CNF
[mysqld]
datadir=$DATA
socket=$SOCK
port=$PORT
bind-address=127.0.0.1
lower_case_table_names=1
user=root
log-error=$DATA.err
CNF
if ! mariadb-admin --socket="$SOCK" -uroot ping >/dev/null 2>&1; then
  if [ ! -d "$DATA/mysql" ]; then
    mariadb-install-db --defaults-file="$CNF" --auth-root-authentication-method=normal >/dev/null
  fi
  (setsid mariadbd --defaults-file="$CNF" </dev/null >/dev/null 2>&1 &)
  for i in $(seq 60); do
    mariadb-admin --socket="$SOCK" -uroot ping >/dev/null 2>&1 && break
    sleep 1
  done
fi
mariadb --socket="$SOCK" -uroot <<SQL
CREATE DATABASE IF NOT EXISTS mwdb;
CREATE DATABASE IF NOT EXISTS mwtest;
CREATE USER IF NOT EXISTS 'mwcon'@'127.0.0.1' IDENTIFIED BY 'mwcon';
GRANT ALL ON mwdb.* TO 'mwcon'@'127.0.0.1';
GRANT ALL ON mwtest.* TO 'mwcon'@'127.0.0.1';
SQL
for dsn in MWDB:mwdb MWTEST:mwtest; do
  name=${dsn%%:*}; db=${dsn##*:}
  if ! grep -q "^\[$name\]" /etc/odbc.ini 2>/dev/null; then
    cat >> /etc/odbc.ini <<INI
[$name]
Driver = MariaDB Unicode
Server = 127.0.0.1
Port = $PORT
Database = $db
User = mwcon
Password = mwcon

INI
  fi
done
echo "MariaDB ready on 127.0.0.1:$PORT (DSNs MWDB, MWTEST)"
