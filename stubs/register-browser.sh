#!/bin/sh
# Registers stubs/browser.exe as the http handler (HKEY_CLASSES_ROOT\http\shell\open\command) in
# Mono's registry. Mono keeps HKEY_CLASSES_ROOT in its machine store, $MONO_REGISTRY_PATH or else
# /etc/mono/registry, not under ~/.mono. ceTwit2 lower-cases the path, so it must be lower-case.
b="$(cd "$(dirname "$0")" && pwd)/browser.exe"
if [ "$b" != "$(printf %s "$b" | tr A-Z a-z)" ]; then
  mkdir -p /tmp/cetwit-browser && cp "$b" /tmp/cetwit-browser/browser.exe && b=/tmp/cetwit-browser/browser.exe
fi
d="${MONO_REGISTRY_PATH:-/etc/mono/registry}/ClassesRoot/http/shell/open/command"
mkdir -p "$d" && printf '<values>\n<value name=""\ntype="string">&quot;%s&quot; &quot;%%1&quot;</value>\n</values>\n' "$b" > "$d/values.xml"
