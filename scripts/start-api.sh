#!/usr/bin/env bash
# Builds and starts the API service (Web API 2 under fastcgi-mono-server4 behind nginx) on http://127.0.0.1:9000/api/
set -euo pipefail
cd "$(dirname "$0")/.."
root=$PWD/001_ApiWebControllers run=$PWD/run/api
bash scripts/setup.sh >/dev/null
dotnet build 001_ApiWebControllers/Api_Web.csproj -v q -nologo >/dev/null
mkdir -p "$run/logs" "$run/tmp" "$run/mail" "$root/App_Data/logs"
bash scripts/stop.sh api
setsid nohup fastcgi-mono-server4 /applications=/:"$root" /socket=tcp:127.0.0.1:9001 >"$run/logs/fastcgi.log" 2>&1 & echo $! >"$run/fastcgi.pid"
sed "s#RUN#$run#g; s#ROOT#$root#g" scripts/nginx.conf | sed 's#LISTEN#127.0.0.1:9000#; s#FCGI#127.0.0.1:9001#' >"$run/nginx.conf"
nginx -c "$run/nginx.conf" -p "$run"
for i in $(seq 1 120); do
  if curl -fs http://127.0.0.1:9000/api/Login >/dev/null 2>&1; then echo "API up: http://127.0.0.1:9000/api/"; exit 0; fi
  sleep 1
done
echo "API did not answer; see $run/logs and $root/App_Data/logs" >&2; exit 1
