#!/usr/bin/env bash
# Installs what Crux needs, builds it, starts the site on a fresh database (start.sh) and runs every test.
set -euo pipefail
cd "$(dirname "$0")"
need=""
for p in mono-complete mono-fastcgi-server4 nginx-light postgresql python3-aiosmtpd; do
  dpkg -s "$p" >/dev/null 2>&1 || need="$need $p"
done
if [ -n "$need" ]; then
  apt-get update -q && DEBIAN_FRONTEND=noninteractive apt-get install -y -q $need
fi
[ -d node_modules ] || npm install --no-audit --no-fund
# Building the tests builds Crux.dll too; the site then starts on it and no build replaces it mid-run.
dotnet build tests/Crux.Tests/Crux.Tests.csproj
CRUX_FRESH_DB=1 bash start.sh
dotnet test --no-build tests/Crux.Tests/Crux.Tests.csproj 2>&1 | tee /tmp/crux-test.log
