#!/usr/bin/env bash
# Builds and starts the Web Forms site (fastcgi-mono-server4 behind nginx) on http://127.0.0.1:8080/
set -euo pipefail
cd "$(dirname "$0")/.."
root=$PWD/010_VosPodes/src run=$PWD/run/site
bash scripts/setup.sh >/dev/null
dotnet build 010_VosPodes/VosPodes.csproj -v q -nologo >/dev/null
mkdir -p "$run/logs" "$run/tmp"
bash scripts/stop.sh site
setsid nohup fastcgi-mono-server4 /applications=/:"$root" /socket=tcp:127.0.0.1:8081 </dev/null >"$run/logs/fastcgi.log" 2>&1 & echo $! >"$run/fastcgi.pid"
sed "s#RUN#$run#g; s#ROOT#$root#g" scripts/nginx.conf | sed 's#LISTEN#127.0.0.1:8080#; s#FCGI#127.0.0.1:8081#' >"$run/nginx.conf"
nginx -c "$run/nginx.conf" -p "$run" -g "user $(id -un);"
for i in $(seq 1 120); do
  if curl -fs -o /dev/null http://127.0.0.1:8080/Default.aspx -L; then echo "Site up: http://127.0.0.1:8080/"; exit 0; fi
  sleep 1
done
echo "Site did not answer; see $run/logs" >&2; exit 1
