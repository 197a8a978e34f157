#!/usr/bin/env bash
# Starts the server stand-in on 127.0.0.1:5080 and the host with the game's hosts mapped to it.
# The server's mail (the codes) is printed on this terminal, as "mail to <email>: <kind> code <code>".
set -u
cd "$(dirname "$0")/.."
dotnet build stubs/GameServer -v q -nologo >/dev/null && dotnet build example -v q -nologo >/dev/null || exit 1
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll http://127.0.0.1:5080/ &
server=$!
trap 'kill $server' EXIT
sleep 1
UNITY_HOSTMAP="api.game.example=http://127.0.0.1:5080,dreamlo.com=http://127.0.0.1:5080" \
  dotnet example/bin/Debug/net10.0/Example.dll
