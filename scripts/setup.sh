#!/usr/bin/env bash
# Installs what a new machine needs (Mono, the FastCGI host, nginx, SQLite) and restores NuGet packages.
# Does nothing that is already done.
set -euo pipefail
cd "$(dirname "$0")/.."
missing=()
command -v mono >/dev/null || missing+=(mono-complete)
command -v fastcgi-mono-server4 >/dev/null || missing+=(mono-fastcgi-server4)
command -v nginx >/dev/null || missing+=(nginx)
command -v sqlite3 >/dev/null || missing+=(sqlite3)
ldconfig -p | grep -q 'libsqlite3.so.0 ' || missing+=(libsqlite3-0)
[ -e /usr/lib/mono/4.5/System.Windows.Forms.dll ] || missing+=(mono-complete)
if [ ${#missing[@]} -gt 0 ]; then
  export DEBIAN_FRONTEND=noninteractive
  apt-get update -qq
  apt-get install -y -qq "${missing[@]}" >/dev/null
fi
dotnet restore VosPodes.slnx -v q
