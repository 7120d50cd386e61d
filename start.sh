#!/bin/bash
# Installs what is missing, loads the database afresh, builds and serves the site at http://127.0.0.1:8080/
set -e
cd "$(dirname "$0")"
packages="mono-devel mono-fastcgi-server4 nginx mariadb-server odbc-mariadb libodbc2 curl"
dpkg -s $packages >/dev/null 2>&1 || { apt-get update && DEBIAN_FRONTEND=noninteractive apt-get install -y $packages; }
service mariadb start
mysql -e "DROP DATABASE IF EXISTS webadmin; CREATE DATABASE webadmin; CREATE USER IF NOT EXISTS webadmin@localhost IDENTIFIED BY 'webadmin'; GRANT ALL ON webadmin.* TO webadmin@localhost;"
mysql webadmin < src/db/webadmin.sql
dotnet build src/FT
pkill -f fastcgi-mono-server4 || true
pkill -f "nginx -c .*src/front/nginx.conf" || true
setsid fastcgi-mono-server4 /applications=/:$PWD/src/front/WEB /socket=tcp:127.0.0.1:9000 >/dev/null 2>&1 < /dev/null &
nginx -c "$PWD/src/front/nginx.conf" </dev/null >/dev/null 2>&1
for i in $(seq 60); do
    curl -sf http://127.0.0.1:8080/UserInfo/FrmViewClientSentItems.aspx >/dev/null && exit 0
    sleep 2
done
echo "The page did not answer" >&2
exit 1
