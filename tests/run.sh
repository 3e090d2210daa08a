#!/usr/bin/env bash
# Builds the solution, then runs the tests in a network namespace of their own (unshare -n): only loopback,
# with multicast routed to it, so no mDNS query ever leaves this machine.
set -euo pipefail
cd "$(dirname "$0")/.."
export DOTNET_CLI_TELEMETRY_OPTOUT=1 DOTNET_NOLOGO=1
dotnet build FenroTia.sln
gcc -shared -fPIC -o stubs/modemlines.so stubs/modemlines.c -ldl
export LD_PRELOAD="$PWD/stubs/modemlines.so"
unshare -n bash -c 'ip link set lo up && ip link set lo multicast on && ip route add 224.0.0.0/4 dev lo &&
    dotnet test FenroTia.sln --no-build'
