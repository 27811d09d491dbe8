#!/bin/bash
# Runs the launcher's three jobs as a user would: the built exe under mono, in its own Xvfb.
cd "$(dirname "$0")/.." && dotnet build src -v q >/dev/null || exit 1
Xvfb :$$ -nolisten tcp 2>/dev/null & x=$!
export DISPLAY=:$$ PATH=$PWD/stubs:$PATH e=$PWD/src/bin/Debug/net48/Launcher.exe p=0 f=0
t=$(mktemp -d)/a\ b
ok() { if "$@"; then ((p++)); else ((f++)); echo "FAIL: $n"; fi; }
til() { for i in {1..60}; do eval "$1" && return; sleep .5; done; false; }
new() { rm -rf "$t"; mkdir -p "$t/app"; cp "$e" "$t"; echo "sleep 3; \$PWD.Path > '$t/out'" > "$t/app/launch.ps1"; }
box() { (cd /; exec env "$@" "$(command -v mono)" "$t/Launcher.exe") & l=$!
  ok til 'xwininfo -root -tree | grep -q "\"LanviVel Live Shopee\"" && kill -0 $l && [ ! -e "$t/out" ]'; kill $l; }

n=launch; new; (cd /; timeout 20 mono "$t/Launcher.exe") && [ ! -e "$t/out" ]; r=$?
ok til '((r == 0)) && [ "$(cat "$t/out" 2>/dev/null)" = "$t" ]'
n='missing script'; new; rm "$t/app/launch.ps1"; box
n='failed start'; new; box PATH=
kill $x; rm -rf "${t%/*}"; echo "$p passed, $f failed"; ((f == 0))
