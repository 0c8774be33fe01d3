#!/bin/bash
# Builds the program, the logger stand-in and the tests, then runs the tests under Mono inside
# Xvfb, with the stand-in's pty preload in the process that opens the port.
set -e
cd "$(dirname "$0")/.."
dotnet build tests
xvfb-run -a env LD_PRELOAD="$PWD/stubs/PocketLoggerSim/bin/Debug/net48/ptyserial.so" mono \
    "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
    tests/bin/Debug/net48/PocketCTL.Tests.dll
