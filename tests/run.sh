#!/bin/bash
# Builds every project (the library, both programs, the device stand-in, the tests) into app/
# and runs the tests there with Mono, against the device stand-in, under Xvfb (stubs/start.sh).
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build DCON.slnx -nologo -v:q
bash stubs/start.sh --tcp 10007 mono "$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" DCON.Tests.dll -noshadow
