#!/usr/bin/env bash
# Installs what is missing, starts PostgreSQL, the licence server stand-in and the site: http://127.0.0.1:8080
set -e
cd "$(dirname "$0")"
root=$(pwd)
missing=""
for p in mono-complete mono-fastcgi-server4 nginx-light postgresql; do
    dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"
done
if [ -n "$missing" ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $missing
fi

pg_lsclusters -h | while read -r version cluster rest; do pg_ctlcluster "$version" "$cluster" start 2>/dev/null || true; done
psql_run() { su postgres -c "psql -tAc \"$1\""; }
[ "$(psql_run "SELECT 1 FROM pg_roles WHERE rolname='schoolfee'")" = 1 ] || psql_run "CREATE ROLE schoolfee LOGIN PASSWORD 'schoolfee'"
[ "$(psql_run "SELECT 1 FROM pg_database WHERE datname='schoolfee'")" = 1 ] || psql_run "CREATE DATABASE schoolfee OWNER schoolfee"

dotnet build src/WebApplication -nologo -v q
mkdir -p .run src/WebApplication/App_Data
chmod a+rwx src/WebApplication/App_Data

# stop what an earlier run left, then start
[ -f .run/nginx.pid ] && nginx -p "$root/" -c nginx.conf -s stop 2>/dev/null || true
pkill -f "fastcgi-mono-server4.*$root" || true
pkill -f "$root/stubs/LicenseServer" || true
sleep 1
nohup python3 "$root/stubs/LicenseServer/license_server.py" > .run/license-server.log 2>&1 &
MONO_IOMAP=all nohup fastcgi-mono-server4 "/applications=/:$root/src/WebApplication" /socket=tcp:127.0.0.1:9000 > .run/fastcgi.log 2>&1 &
nginx -p "$root/" -c nginx.conf

for i in $(seq 1 120); do
    curl -sf -o /dev/null http://127.0.0.1:8080/ && break
    sleep 1
done
echo "The site runs at http://127.0.0.1:8080"
