#!/usr/bin/env bash
# Starts TalvaVio on the stand-in phone in this terminal, against the stand-in API server on
# 127.0.0.1. Typed commands (or piped ones: ./start.sh < script.txt) drive the app.
set -euo pipefail
cd "$(dirname "$0")"

dotnet build TalvaVio.sln -nologo -v q -clp:ErrorsOnly >&2

PORT="${TALVAVIO_PORT:-5080}"
LOG="${TMPDIR:-/tmp}/talvavio-api.log"
# TALVAVIO_SERVER_ARGS passes settings to the server, e.g. "--Clock:TriageMinutes=0.2".
dotnet stubs/TalvaVioApi/bin/Debug/net10.0/TalvaVioApi.dll --urls "http://127.0.0.1:$PORT" \
    ${TALVAVIO_SERVER_ARGS:-} >"$LOG" 2>&1 &
SERVER=$!
trap 'kill $SERVER 2>/dev/null || true' EXIT

for _ in $(seq 100); do
    grep -q "Now listening" "$LOG" 2>/dev/null && break
    kill -0 $SERVER 2>/dev/null || { echo "the API server did not start, see $LOG" >&2; exit 1; }
    sleep 0.1
done

export TALVAVIO_API_URL="http://127.0.0.1:$PORT"
export TALVAVIO_LOCATION="${TALVAVIO_LOCATION:-43.6532,-79.3832}"
dotnet TalvaVio.Droid/bin/Debug/net10.0/TalvaVio.Droid.dll
