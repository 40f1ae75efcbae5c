#!/usr/bin/env bash
# Starts one of the apps here: the stand-in market-data server (unless one already listens on
# 127.0.0.1:5080), then the stand-in Android host with the chosen head.
# Usage: stubs/run.sh cryptos|forex [--data folder]
set -euo pipefail
cd "$(dirname "$0")/.."
case "${1:-}" in cryptos|forex) ;; *) echo "usage: stubs/run.sh cryptos|forex [--data folder]" >&2; exit 2 ;; esac
dotnet build stubs/AndroidHost/AndroidHost.csproj -v q -nologo >/dev/null
if ! (exec 3<>/dev/tcp/127.0.0.1/5080) 2>/dev/null; then
  dotnet build stubs/Server/Server.csproj -v q -nologo >/dev/null
  dotnet stubs/Server/bin/Debug/net10.0/DravaLix.StandIn.Server.dll --Port 5080 > /tmp/dravalix-server.log 2>&1 &
  server=$!
  trap 'kill $server 2>/dev/null' EXIT
  for _ in $(seq 50); do (exec 3<>/dev/tcp/127.0.0.1/5080) 2>/dev/null && break; sleep 0.2; done
fi
dotnet stubs/AndroidHost/bin/Debug/net10.0/DravaLix.StandIn.AndroidHost.dll "$@"
