#!/usr/bin/env bash
# Builds and starts the API service (Web API 2 under fastcgi-mono-server4 behind nginx) on http://127.0.0.1:9000/api/
set -euo pipefail
cd "$(dirname "$0")/.."
root=$PWD/001_ApiWebControllers run=$PWD/run/api
bash scripts/setup.sh >/dev/null
dotnet build 001_ApiWebControllers/Api_Web.csproj -v q -nologo >/dev/null
mkdir -p "$run/logs" "$run/tmp" "$root/App_Data/mail"
bash scripts/stop.sh api
# SMTP stand-in: each mail the API sends lands as a file in App_Data/mail
setsid nohup python3 stubs/SmtpServer/smtp_server.py 2525 "$root/App_Data/mail" >"$run/logs/smtp.log" 2>&1 & echo $! >"$run/smtp.pid"
setsid nohup fastcgi-mono-server4 /applications=/:"$root" /socket=tcp:127.0.0.1:9001 </dev/null >"$run/logs/fastcgi.log" 2>&1 & echo $! >"$run/fastcgi.pid"
sed "s#RUN#$run#g; s#ROOT#$root#g" scripts/nginx.conf | sed 's#LISTEN#127.0.0.1:9000#; s#FCGI#127.0.0.1:9001#' >"$run/nginx.conf"
nginx -c "$run/nginx.conf" -p "$run" -g "user $(id -un);"
for i in $(seq 1 120); do
  if curl -fs http://127.0.0.1:9000/api/Login >/dev/null 2>&1; then echo "API up: http://127.0.0.1:9000/api/"; exit 0; fi
  sleep 1
done
echo "API did not answer; see $run/logs and $root/App_Data/logs" >&2; exit 1
