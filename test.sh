#!/usr/bin/env bash
# Builds both parts, the tests and the West example, then runs every test under Mono. The serial
# tests run with the pty stand-in from stubs/ preloaded, so Mono's SerialPort opens a pty.
set -euo pipefail
cd "$(dirname "$0")"

dotnet build CUconfig.slnx
gcc -shared -fPIC -O2 -o stubs/ptymodem.so stubs/ptymodem.c -ldl

packages=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')
runner="$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"

# One test at a time: Mono now and then fails tests run side by side with "Method has zero rva".
LD_PRELOAD="$PWD/stubs/ptymodem.so" mono "$runner" \
  002_West/tests/bin/Debug/net48/West.Tests.dll \
  001_CUconfig/tests/bin/Debug/net48/CUconfig.Tests.dll -parallel none
