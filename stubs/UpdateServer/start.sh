#!/bin/sh
# Stands in for the update server (https://updates.example/BRIVATIX_Update/ and the other
# RemoteUriInner/RemoteUriOuter addresses) that BRIVATIX_Update.exe (009_BRIVATIXUpdate) reads:
# a static HTTP server on 127.0.0.1 (python3 -m http.server) serving www/ beside this script.
# It also prepares what the updater reads on Windows: the Mono registry (HKCU Software\BRIVATIX
# RemoteUriOuter pointing at this server; the HKCR key DallaTor.ASyncConnection that registering
# the order component would set) and BRIVATIX.exe.config in the updater's folder.
#
#   sh stubs/UpdateServer/start.sh          prepare, serve, run the updater under Xvfb, stop the server
#   sh stubs/UpdateServer/start.sh serve    prepare and serve only (foreground)
# Environment: PORT (default 8765), BIN (the updater's folder, default its build output),
# MONO_REGISTRY_PATH (machine registry with HKCR, default stubs/UpdateServer/registry).
set -e
HERE=$(cd "$(dirname "$0")" && pwd)
ROOT=$(cd "$HERE/../.." && pwd)
PORT=${PORT:-8765}
BIN=${BIN:-$ROOT/009_BRIVATIXUpdate/bin/Debug/net48}
MAIN_EXE=${MAIN_EXE:-$ROOT/008_BRIVATIX/bin/Debug/net48/BRIVATIX.exe}
MONO_REGISTRY_PATH=${MONO_REGISTRY_PATH:-$HERE/registry}
export MONO_REGISTRY_PATH
BASE=http://127.0.0.1:$PORT/BRIVATIX_Update/

[ -f "$BIN/BRIVATIX_Update.exe" ] || { echo "build 009_BRIVATIXUpdate first ($BIN/BRIVATIX_Update.exe missing)" >&2; exit 1; }

# --- the server's files: <base>2EM/VerInfo2.xml and the .gz files it lists -------------------
# VerInfo2.xml has no <?xml?> declaration: the updater takes FirstChild as the root element.
# Its urls start with the address that the updater rewrites to the registry's base address.
W=$HERE/www/BRIVATIX_Update
mkdir -p "$W/2EM"
REL=$(date -r "$MAIN_EXE" +%Y%m%d%H%M 2>/dev/null || echo 202401010000)
cat > "$W/2EM/VerInfo2.xml" <<EOF
<VerInfo ReleaseDate="$REL">
  <obj><type>file</type><name>BRIVATIX.exe</name><url>http://legacy-updates.example/BRIVATIX_Update/2EM/BRIVATIX.exe.gz</url><path>BRIVATIX.exe</path><lastdate>$REL</lastdate></obj>
  <obj><type>file</type><name>announcement.txt</name><url>http://legacy-updates.example/BRIVATIX_Update/2EM/announcement.txt.gz</url><path>FormSetting/Announcement/announcement.txt</path><lastdate>20240601</lastdate></obj>
  <obj><type>file</type><name>LineNotifySetting.xml</name><url>http://legacy-updates.example/BRIVATIX_Update/2EM/LineNotifySetting.xml.gz</url><path>FormSetting/LineSetting/LineNotifySetting.xml</path><lastdate>20240601</lastdate></obj>
</VerInfo>
EOF
if [ -f "$MAIN_EXE" ]; then gzip -c "$MAIN_EXE" > "$W/2EM/BRIVATIX.exe.gz"; else rm -f "$W/2EM/BRIVATIX.exe.gz"; fi
printf '2024/06/01 Update server stand-in: announcement delivered by BRIVATIX_Update.\n' | gzip -c > "$W/2EM/announcement.txt.gz"
printf '<LineNotifySetting />\n' | gzip -c > "$W/2EM/LineNotifySetting.xml.gz"
# probed by CheckWS when the registry lists several addresses, and fetched by the login form
gzip -c "$W/2EM/VerInfo2.xml" > "$W/ClientVerInfo.xml.gz"

# --- Mono registry ---------------------------------------------------------------------------
# HKCR: the key that `regsvr32 DallaTor.dll` would create (no regsvr32 under Linux); Mono keeps
# key names in lower case.
mkdir -p "$MONO_REGISTRY_PATH/ClassesRoot/dallator.asyncconnection"
[ -f "$MONO_REGISTRY_PATH/ClassesRoot/dallator.asyncconnection/values.xml" ] ||
  echo '<values></values>' > "$MONO_REGISTRY_PATH/ClassesRoot/dallator.asyncconnection/values.xml"
# HKCU Software\BRIVATIX RemoteUriOuter (Mode 0) and RemoteUriInner (Mode 1) = this server;
# the other values there (ReleaseDate, RemoteUri, Temp, Main) are the updater's own and stay.
python3 - "$HOME/.mono/registry/CurrentUser/software/brivatix/values.xml" "$BASE" <<'EOF'
import os, sys, xml.etree.ElementTree as ET
path, base = sys.argv[1], sys.argv[2]
os.makedirs(os.path.dirname(path), exist_ok=True)
root = ET.parse(path).getroot() if os.path.exists(path) else ET.Element("values")
for name in ("RemoteUriOuter", "RemoteUriInner"):
    v = next((v for v in root.findall("value") if v.get("name") == name), None)
    if v is None:
        v = ET.SubElement(root, "value", name=name)
    v.set("type", "string")
    v.text = base
ET.ElementTree(root).write(path)
EOF

# --- BRIVATIX.exe.config in the updater's folder (RemoteUri EM, Mode 0, utf-8 => path 2EM/) ----
[ -f "$BIN/BRIVATIX.exe.config" ] || cat > "$BIN/BRIVATIX.exe.config" <<'EOF'
<?xml version="1.0" encoding="utf-8"?>
<configuration>
  <appSettings>
    <add key="RemoteUri" value="EM" />
    <add key="Mode" value="0" />
  </appSettings>
</configuration>
EOF

if [ "$1" = serve ]; then
  echo "update server on $BASE (MONO_REGISTRY_PATH=$MONO_REGISTRY_PATH)"
  exec python3 -m http.server --bind 127.0.0.1 --directory "$HERE/www" "$PORT"
fi
python3 -m http.server --bind 127.0.0.1 --directory "$HERE/www" "$PORT" &
SERVER=$!
trap 'kill $SERVER 2>/dev/null' EXIT
sleep 1
cd "$BIN"
# Mono's scaling of the forms to its fallback font moves anchored buttons out of their windows (README)
MONO_MWF_SCALING=${MONO_MWF_SCALING-disable}; export MONO_MWF_SCALING
# The updater starts BRIVATIX.exe and ends; the program inherits the updater's stdout, so the pipe to cat
# (and with it xvfb-run's display and the server) stays until the program it started ends too
xvfb-run -a sh -c 'mono BRIVATIX_Update.exe | cat'
