#!/usr/bin/env bash
# Builds the solution and runs every test under Mono, in a virtual X display.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build Branevik.sln -nologo -v q
out=tests/bin/Debug/net48
log=$(mktemp)
status=0
MONO_IOMAP=all xvfb-run -a mono "$out/xunit.console.exe" "$out/Tests.exe" -noappdomain 2>&1 | tee "$log" || status=$?
# The runner's summary, as the line "N passed, N failed".
awk -F'[:,] *' '/Total:/ { print $2 - $4 - $6 - $8 " passed, " $4 + $6 " failed, " $8 " skipped" }' "$log"
rm -f "$log"
exit $status
