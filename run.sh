#!/usr/bin/env bash
# Builds the service and starts it here with its stand-ins: the bank on 127.0.0.1:8765, two company folders.
set -e
cd "$(dirname "$0")"
out=$PWD/src/bin/Debug/net48
dotnet build src
mkdir -p "$out/companies/companyA" "$out/companies/companyB" "$out/eventlog"
python3 -m http.server 8765 --bind 127.0.0.1 --directory stubs/bank >/dev/null 2>&1 &
until (exec 3<>/dev/tcp/127.0.0.1/8765) 2>/dev/null; do sleep 0.2; done
MONO_EVENTLOG_TYPE=local:$out/eventlog mono-service -d:$out -l:$out/rateClickService.lock $out/rateClickService.exe
