#!/bin/sh
# Builds the stand-in of YuantaCAPIDLL.dll (see YuantaCAPI.c) into OUT (default: 008_BRIVATIX/bin/Debug/net48),
# where Mono finds it for DllImport("YuantaCAPIDLL.dll"), and puts the web service stand-in's certificates
# (stubs/WebService/data/certs.tsv) beside it. Needs libssl-dev (libcrypto).
set -e
here=$(cd "$(dirname "$0")" && pwd)
out=${1:-$here/../../008_BRIVATIX/bin/Debug/net48}
mkdir -p "$out"
gcc -O2 -Wall -shared -fPIC -o "$out/libYuantaCAPIDLL.so" "$here/YuantaCAPI.c" -lcrypto
cp "$here/../WebService/data/certs.tsv" "$out/certs.tsv"
echo "built $out/libYuantaCAPIDLL.so"
