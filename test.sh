#!/usr/bin/env bash
# Builds the client and its tests, then runs the tests under Mono and Xvfb.
set -euo pipefail
cd "$(dirname "$0")"

if ! command -v mono >/dev/null || ! command -v xvfb-run >/dev/null; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mono-devel libmono-system-windows-forms4.0-cil xvfb xauth
fi

dotnet build src/PELDEBEX.Client.csproj -nologo -v q
dotnet build tests/PELDEBEX.Client.Tests.csproj -nologo -v q

runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
log=$(mktemp)
status=0
xvfb-run -a mono "$runner" tests/bin/Debug/net48/PELDEBEX.Client.Tests.dll -noshadow -parallel none 2>&1 | tee "$log" || status=$?

# The runner's totals line: "=== TEST EXECUTION SUMMARY ===" then "...  Total: N, Errors: N, Failed: N, Skipped: N, ..."
total=$(grep -o 'Total: [0-9]*' "$log" | tail -1 | grep -o '[0-9]*' || true)
failed=$(grep -o 'Failed: [0-9]*' "$log" | tail -1 | grep -o '[0-9]*' || true)
errors=$(grep -o 'Errors: [0-9]*' "$log" | tail -1 | grep -o '[0-9]*' || true)
skipped=$(grep -o 'Skipped: [0-9]*' "$log" | tail -1 | grep -o '[0-9]*' || true)
total=${total:-0}; failed=${failed:-0}; errors=${errors:-0}; skipped=${skipped:-0}
rm -f "$log"
echo "$((total - failed - skipped)) passed, $((failed + errors)) failed"
if [ "$status" -ne 0 ] || [ "$failed" -ne 0 ] || [ "$errors" -ne 0 ]; then
    exit 1
fi
