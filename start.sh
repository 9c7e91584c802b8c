#!/usr/bin/env bash
# Starts the launcher from its output folder with the stand-ins of stubs/: builds if needed, puts
# the game stand-in next to the launcher, starts the stand-in update server, and stops the server
# when the launcher exits. Arguments are handed on to the launcher (-play, -update, -dev, -port:N ...).
# Server settings can be passed in UPDATE_SERVER_ARGS (for example "--minor 0").
set -u
top=$(cd "$(dirname "$0")" && pwd)
out="$top/src/bin/Debug/net48"
[ -f "$out/Eastern_Front_Launcher.exe" ] || dotnet build "$top/src" -v quiet || exit 1
cp "$top/stubs/RelicCOH.exe" "$out/"

python3 "$top/stubs/update_server.py" ${UPDATE_SERVER_ARGS:-} &
server=$!
trap 'kill $server 2>/dev/null' EXIT

# Under Mono a process takes the runtime's name; run through a copy of the runtime named after the
# launcher, it has the process name that Windows gives it, which the single-instance check looks for.
[ -x "$out/Eastern_Front_Launcher" ] || cp "$(readlink -f "$(command -v mono)")" "$out/Eastern_Front_Launcher"

cd "$out"
export MONO_IOMAP=all comspec="$top/stubs/cmd" systemroot="$top/stubs"
./Eastern_Front_Launcher Eastern_Front_Launcher.exe -server:127.0.0.1 "$@"
