#!/bin/bash
# Starts 001_ceTwit2 with the web services' stand-in server (stubs/standin.py) running and
# reached through http_proxy. Needs a display (or run it as: xvfb-run -a bash start.sh).
set -euo pipefail
cd "$(dirname "$0")"
[ -f 001_ceTwit2/bin/Debug/net48/ceTwit2.exe ] || dotnet build ceTwit.slnx -nologo -v q
certs="${TMPDIR:-/tmp}/standin-cert"
python3 stubs/standin.py --port "${PORT:-8080}" --cert-dir "$certs" --data "${DATA:-stubs/data.json}" > /tmp/standin.out &
server=$!
trap 'kill $server' EXIT
until grep -q listening /tmp/standin.out; do sleep 0.2; done
cert-sync --quiet --user "$certs/cert.pem"
export http_proxy="http://$(grep -o '127.0.0.1:[0-9]*' /tmp/standin.out)"
mono 001_ceTwit2/bin/Debug/net48/ceTwit2.exe
