#!/usr/bin/env bash
# Starts the site on http://127.0.0.1:8080/ (nginx in front of fastcgi-mono-server4), creating the
# database when it is missing, and stops both servers when it ends.
cd "$(dirname "$0")" || exit 1
[ -f src/App_Data/IPO.db ] || sqlite3 src/App_Data/IPO.db < src/App_Data/IPO.sql || exit 1
mkdir -p .nginx
fastcgi-mono-server4 --applications=/:"$PWD/src" --socket=tcp:127.0.0.1:9000 &
mono_pid=$!
nginx -p "$PWD/" -c nginx.conf -e .nginx/error.log -g "daemon off; user $(id -un);" &
nginx_pid=$!
trap 'kill $mono_pid $nginx_pid' EXIT
trap 'exit' INT TERM
wait -n
