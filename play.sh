#!/usr/bin/env bash
# Starts the game: the game server stand-in in the background and the host, which reads commands from standard input.
set -e
cd "$(dirname "$0")"
dotnet build Game.slnx -nologo -v q >&2
PORT=$(sed -n 's/^ServerUrl=.*:\([0-9]*\).*/\1/p' Assets/Resources/Settings.txt)
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll "$PORT" stubs/GameServer/Data >&2 &
SERVER=$!
trap 'kill $SERVER 2>/dev/null' EXIT
until (exec 3<>/dev/tcp/127.0.0.1/$PORT) 2>/dev/null; do sleep 0.2; done
dotnet host/bin/Debug/net10.0/Host.dll
