#!/bin/bash
# Starts the program: the stand-in backend (stubs/Bill.Server, in the background, its log in
# ${TMPDIR:-/tmp}/bill-server.log) and the app in the text host (stubs/Bill.Host, in the
# foreground: it reads commands from the terminal or from piped input). The server stops when the
# host ends. Both read bill.settings.json here (the server's address and the MOCK_LOCAL payload
# key); BILL_DATA_DIR is the app's data folder (an empty one is a first start). The server keeps
# its state (sessions, accounts) in BILL_SERVER_STATE, default bill-server-state.json in that data
# folder, so the next run on the same folder goes on where this one ended. Arguments go to the
# host (a link the app is started with).
set -e
cd "$(dirname "$0")"
dotnet build -v q -nologo stubs/Bill.Server >/dev/null
dotnet build -v q -nologo stubs/Bill.Host >/dev/null
log="${TMPDIR:-/tmp}/bill-server.log"
# The app's data folder as stubs/Xamarin.Essentials finds it (.NET's LocalApplicationData on Linux).
data="${BILL_DATA_DIR:-${XDG_DATA_HOME:-$HOME/.local/share}/Bill}"
export BILL_SERVER_STATE="${BILL_SERVER_STATE:-$data/bill-server-state.json}"
: > "$log"
dotnet stubs/Bill.Server/bin/Debug/net10.0/Bill.Server.dll > "$log" 2>&1 &
server=$!
trap 'kill $server 2>/dev/null' EXIT
for i in $(seq 100); do
    grep -q "listening" "$log" && break
    kill -0 $server 2>/dev/null || { cat "$log" >&2; exit 1; }
    sleep 0.1
done
sleep 0.5
dotnet stubs/Bill.Host/bin/Debug/net10.0/Bill.Host.dll "$@"
