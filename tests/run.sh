#!/bin/bash
# Runs the launcher's three jobs as a user would: the built exe under mono, in its own Xvfb.
cd "$(dirname "$0")/.." && dotnet build src -v q >/dev/null || exit 1
Xvfb :$$ -nolisten tcp 2>/dev/null & xvfb=$!
export DISPLAY=:$$ PATH=$PWD/stubs:$PATH exe=$PWD/src/bin/Debug/net48/Launcher.exe passed=0 failed=0
dir=$(mktemp -d)/a\ b
ok() { if "$@"; then ((passed++)); else ((failed++)); echo "FAIL: $name"; fi; }
wait_for() { for i in {1..60}; do eval "$1" && return; sleep .5; done; false; }
new() { rm -rf "$dir"; mkdir -p "$dir/app"; cp "$exe" "$dir"; echo "sleep 3; \$PWD.Path > '$dir/out'" > "$dir/app/launch.ps1"; }
box() { (cd /; exec env "$@" "$(command -v mono)" "$dir/Launcher.exe") & launcher=$!
  ok wait_for 'xwininfo -root -tree | grep -q "\"LanviVel Live Shopee\"" && kill -0 $launcher && [ ! -e "$dir/out" ]'; kill $launcher; }

name=launch; new; (cd /; timeout 20 mono "$dir/Launcher.exe") && [ ! -e "$dir/out" ]; rc=$?
ok wait_for '((rc == 0)) && [ "$(cat "$dir/out" 2>/dev/null)" = "$dir" ]'
name='missing script'; new; rm "$dir/app/launch.ps1"; box
name='failed start'; new; box PATH=
kill $xvfb; rm -rf "${dir%/*}"; echo "$passed passed, $failed failed"; ((failed == 0))
