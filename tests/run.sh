#!/bin/bash
# Installs what this machine lacks, builds the program and its tests, and runs the tests under Xvfb.
set -euo pipefail
cd "$(dirname "$0")/.."
need=""
command -v mono >/dev/null || need="$need mono-complete"
command -v xvfb-run >/dev/null || need="$need xvfb xauth"
command -v gcc >/dev/null || need="$need gcc libc6-dev"
if [ -n "$need" ]; then
  export DEBIAN_FRONTEND=noninteractive
  apt-get update -qq && apt-get install -y -qq $need >/dev/null
fi
dotnet build tests/Tests.csproj -c Release -nologo -v q -clp:ErrorsOnly
out=tests/bin/Release/net48
cp "$HOME"/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/* "$out"/
gcc -shared -fPIC -o "$out"/ptyfix.so stubs/meter/ptyfix.c -ldl
cd "$out"
LD_PRELOAD="$PWD/ptyfix.so" xvfb-run -a mono xunit.console.exe Tests.dll -parallel none -noshadow "$@"
