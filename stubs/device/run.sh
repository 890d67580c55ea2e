#!/usr/bin/env bash
# Part of the device stand-in: builds the modem-line shim and the ballast stand-in, joins
# /dev/ttyUSB0 to the stand-in with a socat pseudo-terminal pair, runs CMD... with the shim
# preloaded, stops what it started and exits with CMD's code.
# DEVICE_REGISTERS names another register file (default: registers.txt beside this script).
set -e
here=$(cd "$(dirname "$0")" && pwd)
build=$(mktemp -d)
gcc -O2 -Wall -shared -fPIC -o "$build/shim.so" "$here/shim.c" -ldl
gcc -O2 -Wall -o "$build/device" "$here/device.c"

socat pty,raw,echo=0,link=/dev/ttyUSB0 pty,raw,echo=0,link="$build/tty" &
socat_pid=$!
for i in $(seq 50); do
	[ -e /dev/ttyUSB0 ] && [ -e "$build/tty" ] && break
	sleep 0.1
done
"$build/device" "$build/tty" "${DEVICE_REGISTERS:-$here/registers.txt}" &
device_pid=$!

set +e
LD_PRELOAD="$build/shim.so" "$@"
code=$?
kill "$device_pid" "$socat_pid" 2>/dev/null
wait 2>/dev/null
rm -rf "$build"
exit $code
