#!/usr/bin/env bash
# Builds bgMusic, starts it under Xvfb as a user would and drives it with the signal files.
cd "$(dirname "$0")/.." || exit 2
dotnet build -nologo -v q || exit 1
dir=$PWD/bin/Debug/net48 out=$(mktemp) seen=0 passed=0 failed=0
rm -rf "$dir/temp" "$dir/stop.dat" && mkdir -p "$dir/temp"
setsid xvfb-run -a mono "$dir/bgMusic.exe" > "$out" &
pid=$!
trap 'kill -- -$pid 2>/dev/null' EXIT

check() # NAME COMMAND...: counts a pass or a failure
{
    if "${@:2}"; then passed=$((passed + 1)); else failed=$((failed + 1)); echo "FAIL: $1"; cat "$out"; fi
}

next_line() # PATTERN: the next line of output, waited for up to 30 s, matches PATTERN
{
    for _ in $(seq 300); do
        if [ "$(wc -l < "$out")" -gt "$seen" ]; then
            seen=$((seen + 1))
            sed -n "${seen}p" "$out" | grep -qEx -- "$1"
            return
        fi
        sleep 0.1
    done
    return 1
}

ended() # the program ends by itself within 30 s, with exit code 0
{
    for _ in $(seq 300); do
        kill -0 $pid 2>/dev/null || { wait $pid; return; }
        sleep 0.1
    done
    return 1
}

signal() # FILE: creates FILE afresh under the exe's folder, as the other program does
{
    rm -f "$dir/$1" && touch "$dir/$1"
}

check "start plays bgm/bgm.mp3" next_line "play $dir/bgm/bgm.mp3"
sleep 1.2
signal temp/stop.dat
check "temp/stop.dat stops" next_line stop
signal temp/other.dat
signal stop.dat
signal temp/start.dat
check "other files change nothing; temp/start.dat plays bgm/bgm.mp3 again" next_line "play $dir/bgm/bgm.mp3"
check "resume seeks to the second played before the stop" next_line "position [1-9][0-9]*(\.[0-9]+)?"
signal temp/exit.dat
check "temp/exit.dat ends the program with exit code 0" ended
echo "$passed passed, $failed failed"
[ "$failed" -eq 0 ]
