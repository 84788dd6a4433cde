#!/usr/bin/env bash
# The start: the game server stand-in with example/replies.json, then the game from its Boot
# scene against it, signed in as the QuaviNex stand-in's user. Commands for the host follow
# (see example/Program.cs), e.g.:  bash example/run.sh run:20 print
set -euo pipefail
root="$(cd "$(dirname "$0")/.." && pwd)"
replies="${REPLIES:-$root/example/replies.json}"
# the QuaviNex stand-in's one data transfer: its code and password, and the account it moves here
export QUAVINEX_MIGRATION_CODE="${QUAVINEX_MIGRATION_CODE-TR-20002}"
export QUAVINEX_MIGRATION_PASSWORD="${QUAVINEX_MIGRATION_PASSWORD-transfer-pass}"
export QUAVINEX_MIGRATION_USER_ID="${QUAVINEX_MIGRATION_USER_ID-20002}"
dotnet build "$root/stubs/GameServer/GameServer.csproj" -c Release -v q -nologo >/dev/null
dotnet build "$root/example/Example.csproj" -c Release -v q -nologo >/dev/null
log=$(mktemp)
# the server stops when its input ends: keep its input open for the run
tail -f /dev/null | dotnet "$root/stubs/GameServer/bin/Release/net10.0/GameServer.dll" "$replies" --port 0 --gate-port 0 >"$log" 2>&1 &
server=$!
trap 'kill $server 2>/dev/null; pkill -P $$ tail 2>/dev/null || true' EXIT
for _ in $(seq 100); do grep -q "WELVAVEX_GATE=" "$log" && break; sleep 0.1; done
export WELVAVEX_GATE=$(sed -n 's/.*WELVAVEX_GATE=\([0-9.:]*\).*/\1/p' "$log" | head -1)
export QUAVINEX_USER_ID="${QUAVINEX_USER_ID-10001}"
dotnet "$root/example/bin/Release/net10.0/Example.dll" --rows "${ROWS:-$root/example/rows.sql}" "$@"
echo "--- the server received:"
cat "$log"
