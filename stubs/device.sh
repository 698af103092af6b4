#!/usr/bin/env bash
# Starts the Cytavo server stand-in and the device (the app on the Android stand-in) together;
# the device reads its commands from standard input. Settings: DEVICE_DATA (default device-data),
# CYTAVO_PORT (default 8765).
set -e
cd "$(dirname "$0")/.."
DATA="${DEVICE_DATA:-device-data}"
PORT="${CYTAVO_PORT:-8765}"
mkdir -p "$DATA"
python3 stubs/CytavoServer/server.py "$PORT" "$DATA/server" > "$DATA/server.log" 2>&1 &
SERVER=$!
trap 'kill $SERVER 2>/dev/null' EXIT
for i in $(seq 50); do grep -qs "stand-in on" "$DATA/server.log" && break; sleep 0.1; done
export CYTAVO_URL="http://127.0.0.1:$PORT/"
dotnet build stubs/Device -v q -nologo -clp:ErrorsOnly > /dev/null || dotnet build stubs/Device -v q -nologo -clp:ErrorsOnly
dotnet run --no-build --project stubs/Device -- --data "$DATA/phone"
