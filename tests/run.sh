#!/bin/bash
# Builds everything and runs the tests under Xvfb. The tests start the stand-in server
# themselves and keep the Mono registry and certificate store in a scratch HOME.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build ceTwit.slnx -nologo -v q
export HOME="$(mktemp -d)"; export MONO_REGISTRY_PATH="$HOME/registry"
xvfb-run -a -s "-screen 0 800x600x24" dotnet test ceTwit.slnx --no-build -nologo --blame-hang-timeout 5m
