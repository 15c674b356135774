#!/bin/bash
# Builds every project (the library, both programs, the device stand-in, the tests) into app/
# and runs the tests there with Mono, against the device stand-in, under Xvfb (stubs/start.sh).
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build DCON.slnx -nologo -v:q
XUNIT="$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
bash stubs/start.sh --tcp 10007 mono "$XUNIT" DCON.Tests.dll -noshadow -verbose -notrait "table=modules2"
# The slot modules beyond the default controller's 8 slots: the second controller (Trait table=modules2).
SIM_INI=stubs/DeviceSim/modules2.ini bash stubs/start.sh mono "$XUNIT" DCON.Tests.dll -noshadow -verbose -trait "table=modules2"
