#!/usr/bin/env bash
# Builds every part and runs all the tests. The site tests drive the running programs, so this starts the API
# and the site (scripts/start-api.sh, scripts/start-site.sh) and stops them at the end.
set -euo pipefail
cd "$(dirname "$0")/.."
bash scripts/setup.sh
dotnet build VosPodes.slnx -nologo -v q
trap 'bash scripts/stop.sh' EXIT
bash scripts/start-api.sh
bash scripts/start-site.sh
dotnet test VosPodes.slnx --no-build -nologo
