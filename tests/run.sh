#!/bin/bash
# Builds every project (the library, both programs, the device stand-in, the tests) into app/
# and runs the tests there with Mono, against the device stand-in, under Xvfb (stubs/start.sh).
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build DCON.slnx -nologo -v:q
XUNIT="$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
# A home of the tests' own: Mono keeps the file dialogs' last folder there (~/.mono/mwf_config); where that folder
# is gone, the Save dialog falls back to ~/Desktop and, without it, waits on a box.
export HOME="$PWD/app/home"; rm -rf "$HOME"; mkdir -p "$HOME/Desktop"
# On a failure the failed tests are listed again at the end of the output; a runner that ends without its
# summary (a crash) fails too, unless the crash came after every test had reported and none failed (Mono's
# native font cleanup at the runner's end, "double free" in libgdiplus, was seen there).
passed() { grep -q "Errors: 0, Failed: 0," app/tests.log || { grep -q "Finished: *DCON.Tests" app/tests.log && ! grep -q "\[FAIL\]" app/tests.log; }; }
failed() { grep -A14 "\[FAIL\]" app/tests.log | grep -v "doDCON\|search remote"; tail -3 app/tests.log; exit 1; }
bash stubs/start.sh --tcp 10007 mono "$XUNIT" DCON.Tests.dll -noshadow -verbose -notrait "table=modules2" -notrait "process=own" 2>&1 | tee app/tests.log || true
passed || failed
# The slot modules beyond the default controller's 8 slots: the second controller (Trait table=modules2).
SIM_INI=stubs/DeviceSim/modules2.ini bash stubs/start.sh mono "$XUNIT" DCON.Tests.dll -noshadow -verbose -trait "table=modules2" 2>&1 | tee app/tests.log || true
passed || failed
# A program whose message loop outlives its test (part 082's Main): in a runner of its own (Trait process=own).
bash stubs/start.sh mono "$XUNIT" DCON.Tests.dll -noshadow -verbose -trait "process=own" 2>&1 | tee app/tests.log || true
passed || failed
