#!/bin/sh
# Builds the stand-ins of ClntDLibR.dll and ClntDLibR2.dll (see ClntDLibR.c) into OUT
# (default: 008_BRIVATIX/bin/Debug/net48), where Mono finds them for DllImport("ClntDLibR.dll").
set -e
here=$(cd "$(dirname "$0")" && pwd)
out=${1:-$here/../../008_BRIVATIX/bin/Debug/net48}
mkdir -p "$out"
gcc -O2 -Wall -shared -fPIC -pthread -o "$out/libClntDLibR.so" "$here/ClntDLibR.c" -lm
gcc -O2 -Wall -shared -fPIC -pthread -DCLNTDLIBR2 -o "$out/libClntDLibR2.so" "$here/ClntDLibR.c" -lm
echo "built $out/libClntDLibR.so $out/libClntDLibR2.so"
