#!/usr/bin/env bash
# Starts the SQL Server stand-in on App.config's port with the database file (made from the schema
# when new), runs the program under Mono (under xvfb-run where there is no display) and stops the
# stand-in when the program ends.
set -eu
cd "$(dirname "$0")"
dotnet build SchoolMarket.sln -v q -nologo
exe=004_SchoolMarket/bin/Debug/net48/SchoolMarket.exe
port=$(grep -o '127\.0\.0\.1,[0-9]*' "$exe.config" | cut -d, -f2)
db=${SCHOOLMARKET_DB:-schoolmarket.db}
dotnet stubs/SqlServerStandIn/bin/Debug/net10.0/SqlServerStandIn.dll "$port" "$db" 006_SqlServerDAL/SchoolMarket.sql 2>>standin.log &
standin=$!
trap 'kill $standin 2>/dev/null' EXIT
until (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null; do sleep 0.2; done
if [ -n "${DISPLAY:-}" ]; then mono "$exe"; else xvfb-run -a -s "-screen 0 1280x900x24" mono "$exe"; fi
