#!/usr/bin/env bash
# Stops what the start scripts started: `stop.sh` stops both programs, `stop.sh api` or `stop.sh site` one.
cd "$(dirname "$0")/.."
for app in ${1:-api site}; do
  run=$PWD/run/$app
  [ -f "$run/nginx.pid" ] && nginx -c "$run/nginx.conf" -p "$run" -s stop 2>/dev/null
  for f in "$run"/*.pid; do
    [ -f "$f" ] || continue
    kill -- -"$(cat "$f")" 2>/dev/null || kill "$(cat "$f")" 2>/dev/null
    rm -f "$f"
  done
done
exit 0
