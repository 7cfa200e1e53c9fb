#!/bin/sh
# Builds the stand-in of YTCliSocket.dll (see YTCliSocket.c) into OUT (default:
# 008_BRIVATIX/bin/Debug/net48), where Mono finds it for DllImport("YTCliSocket.dll").
# The OMS server stand-in is the project OmsServer/ (dotnet build).
set -e
here=$(cd "$(dirname "$0")" && pwd)
out=${1:-$here/../../008_BRIVATIX/bin/Debug/net48}
mkdir -p "$out"
gcc -O2 -Wall -shared -fPIC -pthread -o "$out/libYTCliSocket.so" "$here/YTCliSocket.c"
echo "built $out/libYTCliSocket.so"
