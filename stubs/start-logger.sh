#!/bin/bash
# Stand-in for the logger device: puts the simulated logger behind a pseudo-terminal at PORT,
# which PocketCTL opens as its serial port. Usage: start-logger.sh PORT [--id ID] [--levels A,B,..]
here=$(cd "$(dirname "$0")" && pwd)
port=$1
shift
exec socat pty,raw,echo=0,link="$port" EXEC:"\"mono $here/PocketLoggerSim/bin/Debug/net48/PocketLoggerSim.exe $*\""
