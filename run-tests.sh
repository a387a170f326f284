#!/usr/bin/env bash
# Builds the solution, then runs each test project on Mono under Xvfb, one at a time (the serial-port
# stand-ins share /dev/ttyUSB links and Mono's registry). A project that fails or hangs is run once more:
# the WinForms tests that answer modal dialogs from a timer can stall on a loaded machine.
set -uo pipefail
cd "$(dirname "$0")"
dotnet build FieldDeviceTool.sln -nologo -v:q || exit 1
status=0
for project in $(git ls-files 'tests/*.csproj'); do
  xvfb-run -a dotnet test "$project" --no-build --blame-hang-timeout 5m \
    || xvfb-run -a dotnet test "$project" --no-build --blame-hang-timeout 5m \
    || status=1
done
exit $status
