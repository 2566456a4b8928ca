#!/usr/bin/env bash
# Builds the library and the tests, then runs every test under mono.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build tests/UltraWebGauge.Tests/UltraWebGauge.Tests.csproj -c Release -nologo -v q
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
mono "$runner" tests/UltraWebGauge.Tests/bin/Release/net48/UltraWebGauge.Tests.dll -noshadow "$@"
