#!/bin/bash
# Builds the launcher, lays it out in temp folders as users unpack it and checks its four jobs under
# Mono; the dialogs need an X display (xvfb-run) and are answered with xdotool.
cd "$(dirname "$0")/.." && dotnet build -o bin -nologo -v q || exit 1
base=$(mktemp -d); trap 'rm -rf "$base"' EXIT
sub=제이드AI비서_PC배포용 pass=0 fail=0
check() { if [ "$2" = "$3" ]; then pass=$((pass + 1)); else fail=$((fail + 1)); printf 'FAIL %s: got\n%s\n' "$1" "$2"; fi; }
lay() { d=$(mktemp -d -p "$base"); cp bin/RallalinLauncher.exe* "$d"; mkdir "$d/$sub"; }
launch() { timeout 30 mono "$d/RallalinLauncher.exe" "$@"; }
# Runs the launcher, finds its dialog and presses OK: the title, the exit code and the runtime's output.
dialog() {
    launch > "$d/out" &
    w=$(timeout 30 xdotool search --sync --name ' AI ' | head -1)
    title=$(xdotool getwindowname "$w"); xdotool key --window "$w" Return 2> /dev/null; wait $!; rc=$?
    check "$1" "$title $rc $(cat "$d/out")" "제이드 AI 비서 0 "
}

lay; cp stubs/jade_runtime.exe "$d"; cp stubs/jade_runtime.exe "$d/$sub"
check "runtime beside the launcher" "$(launch 'two words' '' 'a"b' 'c:\d e\')" "$d
[two words]
[]
[a\"b]
[c:\d e\]"
lay; cp stubs/jade_runtime.exe "$d/$sub"
check "runtime in the subfolder" "$(launch x)" "$d/$sub
[x]"
lay; dialog "no runtime: warning"
lay; echo 'not a program' > "$d/jade_runtime.exe"; dialog "runtime fails to start: error"
echo "$pass passed, $fail failed"
[ $fail = 0 ]
