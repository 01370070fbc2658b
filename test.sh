#!/usr/bin/env bash
# Runs the built program with input closed (not through dotnet run, whose build step would blur the
# timing): each of its six threads must report, and the slowest report must leave out the time spent
# filling the buffer: the run then outlasts 1 GiB at that speed by 2.5 s or more here, against 1 s when
# the fill is counted.
dotnet build src/zstdiroirotest -c Release -v q > /dev/null || exit 1
s=$(date +%s.%N)
out=$(timeout 600 dotnet src/zstdiroirotest/bin/Release/net10.0/zstdiroirotest.dll < /dev/null)
e=$(date +%s.%N)
n=$(grep -cE '^Write Speed: [0-9.E+-]+ MBytes/second$' <<< "$out")
p=0; f=0
if [ "$n" = 6 ]; then p=$((p+1)); else f=$((f+1)); echo "FAIL: $n of 6 lines"; fi
if awk -v s="$s" -v e="$e" '/^Write Speed/ { if (!m || $3 < m) m = $3 } END { print "1024 MiB at slowest speed:", 1024 / m, "s; run:", e - s, "s"; exit !(e - s - 1024 / m > 1.75) }' <<< "$out"
then p=$((p+1)); else f=$((f+1)); echo "FAIL: the reported speed counts the buffer fill"; fi
echo "$p passed, $f failed"; [ "$f" = 0 ]
