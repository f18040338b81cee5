#!/usr/bin/env bash
# Starts Crux on http://127.0.0.1:8080/ : installs what is missing (Debian, npm and NuGet packages), builds
# Crux.dll where it is not built, then PostgreSQL (database crux, schema from database/Crux.sql on first
# start), fastcgi-mono-server4 on 127.0.0.1:9000 and nginx in front of it.
# CRUX_FRESH_DB=1 drops the database first, so the schema and seed are loaded anew.
set -eu
root=$(cd "$(dirname "$0")" && pwd)
run=/tmp/crux-run; mkdir -p "$run"
cd "$root"

need=""
for p in mono-complete mono-fastcgi-server4 nginx-light postgresql python3-aiosmtpd; do
  dpkg -s "$p" >/dev/null 2>&1 || need="$need $p"
done
if [ -n "$need" ]; then
  apt-get update -q && DEBIAN_FRONTEND=noninteractive apt-get install -y -q $need
fi
[ -d node_modules ] || npm install --no-audit --no-fund
dotnet build -nologo -v q Crux.csproj

# PostgreSQL
cluster=$(pg_lsclusters --no-header | awk 'NR==1 {print $1" "$2}')
[ -n "$cluster" ] || { pg_createcluster 15 main >/dev/null; cluster="15 main"; }
pg_ctlcluster $cluster start 2>/dev/null || true
until runuser -u postgres -- psql -qtAc 'select 1' >/dev/null 2>&1; do sleep 1; done
runuser -u postgres -- psql -qtAc "select 1 from pg_roles where rolname='crux'" | grep -q 1 ||
  runuser -u postgres -- psql -qc "create role crux login superuser password 'crux'"
[ "${CRUX_FRESH_DB:-0}" = 1 ] && runuser -u postgres -- psql -qc "drop database if exists crux with (force)"
if ! runuser -u postgres -- psql -qtAc "select 1 from pg_database where datname='crux'" | grep -q 1; then
  runuser -u postgres -- psql -qc "create database crux owner crux"
  psql -q "host=127.0.0.1 dbname=crux user=crux password=crux" -v ON_ERROR_STOP=1 -f "$root/database/Crux.sql" >/dev/null
fi

# Mail: Crux.config sends it by SMTP to 127.0.0.1:2525, where Debian's aiosmtpd keeps each message as a
# file in the maildir web/App_Data/Mail (new/).
mkdir -p "$root/web/App_Data/Mail/new" "$root/web/App_Data/Mail/cur" "$root/web/App_Data/Mail/tmp"
[ -f "$run/smtp.pid" ] && kill "$(cat "$run/smtp.pid")" 2>/dev/null && sleep 1
nohup /usr/bin/python3 -m aiosmtpd -n -l 127.0.0.1:2525 -c aiosmtpd.handlers.Mailbox "$root/web/App_Data/Mail" \
  >"$run/smtp.log" 2>&1 &
echo $! > "$run/smtp.pid"

# The FastCGI server
[ -f "$run/fastcgi.pid" ] && kill "$(cat "$run/fastcgi.pid")" 2>/dev/null && sleep 1
MONO_IOMAP=all nohup fastcgi-mono-server4 /applications=/:"$root/web/" /socket=tcp:127.0.0.1:9000 \
  /logfile="$run/fastcgi.log" >"$run/fastcgi.out" 2>&1 &
echo $! > "$run/fastcgi.pid"

# nginx
cat > "$run/nginx.conf" <<CONF
pid $run/nginx.pid;
error_log $run/nginx-error.log;
events { worker_connections 256; }
http {
  include /etc/nginx/mime.types;
  access_log $run/nginx-access.log;
  client_body_temp_path $run; fastcgi_temp_path $run;
  server {
    listen 127.0.0.1:8080;
    root $root/web;
    location / {
      fastcgi_pass 127.0.0.1:9000;
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
    }
  }
}
CONF
[ -f "$run/nginx.pid" ] && nginx -c "$run/nginx.conf" -s stop 2>/dev/null && sleep 1
nginx -c "$run/nginx.conf"

# Wait until the site answers (the first request compiles the pages).
for i in $(seq 1 120); do
  code=$(curl -s -o /dev/null -w '%{http_code}' http://127.0.0.1:8080/Login.aspx || true)
  [ "$code" = 200 ] && { echo "Crux is up: http://127.0.0.1:8080/"; exit 0; }
  sleep 1
done
echo "Crux did not answer; see $run/fastcgi.log" >&2; exit 1
