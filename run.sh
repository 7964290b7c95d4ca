#!/usr/bin/env bash
# Starts SEERSync here with its stand-ins: builds, makes SEER.mdb, SEER.accdb and SEERSync.sdf
# beside SEERSync.exe where they are missing, serves the web service stand-in on 127.0.0.1:8085
# for the run (records in records.txt there), and runs SEERSync.exe with the arguments given.
set -eu
root="$(cd "$(dirname "$0")" && pwd)"
dotnet build "$root/src" -nologo -v q
dotnet build "$root/stubs/SEERSyncService" -nologo -v q
cd "$root/src/bin/Debug/net48"
for db in SEER.mdb SEER.accdb; do [ -e "$db" ] || sqlite3 "$db" < "$root/stubs/SEER.sql"; done
[ -e SEERSync.sdf ] || sqlite3 SEERSync.sdf < "$root/src/Data/SEERSync.sql"
mono "$root/stubs/SEERSyncService/bin/Debug/net48/SEERSyncService.exe" records.txt > /dev/null &
service=$!
trap 'kill $service' EXIT
for i in $(seq 50); do (exec 3<> /dev/tcp/127.0.0.1/8085) 2> /dev/null && break; sleep 0.2; done
mono SEERSync.exe "$@"
