#!/bin/bash
# Builds the program, the logger stand-in and the tests, then runs the tests under Mono inside
# Xvfb, with the stand-in's pty preload in the process that opens the port. The local clock is
# set off UTC, so that the Use UTC check box has a clock of its own to follow.
set -e
cd "$(dirname "$0")/.."
dotnet build tests
TZ=Asia/Kolkata xvfb-run -a env LD_PRELOAD="$PWD/stubs/PocketLoggerSim/bin/Debug/net48/ptyserial.so" mono \
    "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
    tests/bin/Debug/net48/PocketCTL.Tests.dll
