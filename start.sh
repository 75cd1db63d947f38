#!/usr/bin/env bash
# Builds and starts the site on http://127.0.0.1:$PORT (8080 by default):
# fastcgi-mono-server4 on 127.0.0.1:$FASTCGI_PORT (9000) behind nginx.
set -e
cd "$(dirname "$0")"
PORT=${PORT:-8080}
FASTCGI_PORT=${FASTCGI_PORT:-9000}
web=$PWD/src/ProjectDirector
dotnet build "$web"
mkdir -p "$web/App_Data"
[ -f "$web/App_Data/ProjectDirector.sdf" ] || sqlite3 "$web/App_Data/ProjectDirector.sdf" < src/ProjectDirector.Domain/Schema.sql
touch "$web/App_Data/Error.log"
npm install --no-save --prefix "$web" jquery jquery-ui-dist
conf=$(mktemp)
sed "s|FASTCGI_PORT|$FASTCGI_PORT|; s|PORT|$PORT|; s|WEB_ROOT|$web|" nginx.conf > "$conf"
nginx -c "$conf"
cd "$web"
exec fastcgi-mono-server4 /applications=/:. /socket=tcp:127.0.0.1:$FASTCGI_PORT
