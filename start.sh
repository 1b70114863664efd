#!/usr/bin/env bash
# Starts the program with the counter's stand-in on a pty pair: the program's end is
# /tmp/esc2-app (type it into the COM box), the stand-in holds /tmp/esc2-counter and runs in
# the foreground (d + Enter sends Disconnect). Print goes to a CUPS-PDF queue (~/PDF).
# Needs a display (DISPLAY).
set -e
cd "$(dirname "$0")"
gcc -shared -fPIC -o stubs/ptyshim.so stubs/ptyshim.c -ldl
bash stubs/printer.sh
dotnet build src
socat pty,raw,echo=0,link=/tmp/esc2-app pty,raw,echo=0,link=/tmp/esc2-counter &
trap 'kill $(jobs -p) 2>/dev/null' EXIT
sleep 1
(cd src/bin/Debug/net48 && LD_PRELOAD="$OLDPWD/stubs/ptyshim.so" MONO_IOMAP=all exec mono Esc2_counter_remote.exe) &
python3 stubs/esc2_counter.py --port /tmp/esc2-counter "$@"
