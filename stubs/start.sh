#!/usr/bin/env bash
# Starts one of the programs with its stand-ins: the host stand-in with a copy of the sample report
# (in ./run, the host's folder TRA_DIR) and the service stand-in on 127.0.0.1. Build first.
#   bash stubs/start.sh 1004mc | tramap
set -eu
cd "$(dirname "$0")/.."
case "${1:-}" in
  1004mc) program=Branevik.Service1004mc/bin/Debug/net48/Service1004mc.exe ;;
  tramap) program=Branevik.TraMap/bin/Debug/net48/TraMap.exe ;;
  *) echo "usage: bash stubs/start.sh 1004mc|tramap" >&2; exit 2 ;;
esac
export TRA_DIR=$PWD/run MONO_IOMAP=all
mkdir -p run
[ -f run/report.ini ] || cp stubs/Host/report.ini run/
pids=""
if [ -f stubs/Services/bin/Debug/net48/Services.exe ]; then
  mono stubs/Services/bin/Debug/net48/Services.exe 8731 & pids="$pids $!"
fi
mono stubs/Host/bin/Debug/net48/TraHost.exe run/report.ini & pids="$pids $!"
trap 'kill $pids 2>/dev/null' EXIT
sleep 2
mono "$program"
