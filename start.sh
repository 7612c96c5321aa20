#!/usr/bin/env bash
# Starts the replacement for the studio's server (stubs/Server) and the Player on this machine.
# The Player's arguments pass through: ./start.sh --screen 800x480 --data /tmp/ar-data
set -e
cd "$(dirname "$0")"
PORT=${PORT:-8080}
dotnet build stubs/Server -nologo -v q >/dev/null
dotnet build Player -nologo -v q >/dev/null
dotnet stubs/Server/bin/Debug/net10.0/Server.dll "$PORT" >/dev/null &
trap 'kill $!' EXIT
for _ in $(seq 100); do (echo >/dev/tcp/127.0.0.1/"$PORT") 2>/dev/null && break; sleep 0.1; done
WWW_SERVER=http://127.0.0.1:$PORT dotnet Player/bin/Debug/net10.0/Player.dll "$@"
