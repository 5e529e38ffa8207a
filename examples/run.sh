#!/usr/bin/env bash
# Builds and runs one library example under Mono: examples/run.sh encrypter|common|security
# "security" also starts the user-role servlet stand-in (stubs/UserRoleServlet) on 127.0.0.1:8097 and stops it after,
# and keeps Mono's registry (where the example writes the Encrip seed) in a temporary folder.
set -euo pipefail
cd "$(dirname "$0")/.."
case "${1:-}" in
  encrypter) proj=GenericEncrypterExample ;;
  common)    proj=AltaviaCommonExample ;;
  security)  proj=AltaviaSecurityExample ;;
  *) echo "usage: $0 encrypter|common|security" >&2; exit 2 ;;
esac
build() { dotnet build -nologo -v q "$1" >/tmp/run-example-build.log || { cat /tmp/run-example-build.log; exit 1; }; }
build "examples/$proj/$proj.csproj"

if [ "$proj" = AltaviaSecurityExample ]; then
  build stubs/UserRoleServlet/UserRoleServlet.csproj
  registry=$(mktemp -d)
  export MONO_REGISTRY_PATH="$registry"
  mono stubs/UserRoleServlet/bin/Debug/net48/UserRoleServlet.exe 127.0.0.1:8097 >/dev/null &
  servlet=$!
  trap 'kill $servlet 2>/dev/null || true; rm -rf "$registry"' EXIT
  for _ in $(seq 50); do (echo >/dev/tcp/127.0.0.1/8097) 2>/dev/null && break; sleep 0.2; done
fi

mono "examples/$proj/bin/Debug/net48/$proj.exe"
