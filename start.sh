#!/bin/bash
# Starts MariaDB, creates the database, its user and USER_MST (again and again without harm),
# builds sbm.dll into src/bin, and serves src/ with fastcgi-mono-server4 behind nginx on
# http://127.0.0.1:${PORT:-8080}/Login.aspx. Run from the project's root after `npm ci`.
set -e
cd "$(dirname "$0")"
ROOT=$PWD RUN=$PWD/run PORT=${PORT:-8080} FCGI_PORT=${FCGI_PORT:-9000}
mkdir -p "$RUN"
service mariadb start
mariadb < db/schema.sql
dotnet build src/sbm.csproj -nologo -v q
cp node_modules/bootstrap/dist/css/bootstrap.min.css node_modules/bootstrap/dist/js/bootstrap.bundle.min.js src/
for pid in "$RUN"/*.pid; do [ -f "$pid" ] && kill "$(cat "$pid")" 2>/dev/null || true; rm -f "$pid"; done
nohup fastcgi-mono-server4 /applications=/:"$ROOT/src" /socket=tcp:127.0.0.1:$FCGI_PORT > "$RUN/fastcgi.log" 2>&1 &
echo $! > "$RUN/fastcgi.pid"
cat > "$RUN/nginx.conf" <<CONF
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events {}
http {
  access_log $RUN/nginx-access.log;
  server {
    listen 127.0.0.1:$PORT;
    root $ROOT/src;
    location / {
      fastcgi_pass 127.0.0.1:$FCGI_PORT;
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
    }
  }
}
CONF
nginx -c "$RUN/nginx.conf"
for i in $(seq 60); do
  curl -sf -o /dev/null "http://127.0.0.1:$PORT/Login.aspx" && { echo "serving http://127.0.0.1:$PORT/Login.aspx"; exit 0; }
  sleep 1
done
echo "the page did not answer; see $RUN/" >&2
exit 1
