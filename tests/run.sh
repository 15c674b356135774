#!/bin/bash
# Builds every project (the library, both programs, the plug-ins, the device stand-in) into
# app/ and runs the tests there under Xvfb with Mono.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build DCON.slnx -nologo -v:q
cd app
export MONO_IOMAP=all
xvfb-run -a mono "$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" DCON.Tests.dll -noshadow
