#!/bin/sh
# Starts the stand-in server (HTTP on 8181, game socket on 8182, on 127.0.0.1) and the game.
cd "$(dirname "$0")/../.."
dotnet build stubs/GameServer/GameServer.csproj -v:q -nologo && dotnet build examples/Start/Start.csproj -v:q -nologo || exit 1
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll 8181 8182 &
server=$!
trap 'kill $server' EXIT INT TERM
export TEXAS_SERVER_URL=http://127.0.0.1:8181
dotnet examples/Start/bin/Debug/net10.0/Start.dll
