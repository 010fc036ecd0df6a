#!/usr/bin/env bash
# Builds the solution, starts the unit stand-in on a pseudo-terminal linked at $SMS_UNIT_PORT
# and runs the tests under Xvfb with Mono.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build SMS_Utility.sln -nologo -v q
export SMS_UNIT_PORT=/tmp/sms-unit
rm -f "$SMS_UNIT_PORT"
unit_bin="$PWD/stubs/UnitStandIn/bin/Debug/net48"
mono "$unit_bin/UnitStandIn.exe" "$SMS_UNIT_PORT" &
unit=$!
trap 'kill $unit' EXIT
for i in $(seq 50); do [ -e "$SMS_UNIT_PORT" ] && break; sleep 0.2; done
cd tests/SMS_Utility.Tests/bin/Debug/net48
MONO_IOMAP=all xvfb-run -a env LD_PRELOAD="$unit_bin/libptymodem.so" mono xunit.console.exe SMS_Utility.Tests.dll -noappdomain -noshadow -parallel none "$@"
