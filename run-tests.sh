#!/usr/bin/env bash
# Starts the site on a fresh database (start.sh installs what Crux needs and builds it), builds the tests and
# runs every test.
set -euo pipefail
cd "$(dirname "$0")"
CRUX_FRESH_DB=1 bash start.sh
# The tests' build finds Crux.dll built by start.sh and leaves web/bin as it is, so the site is not restarted.
dotnet build tests/Crux.Tests/Crux.Tests.csproj
dotnet test --no-build tests/Crux.Tests/Crux.Tests.csproj 2>&1 | tee /tmp/crux-test.log
