#!/usr/bin/env bash
# Runs the program as a user does, input closed, and checks that each of its six threads reports.
n=$(timeout 600 dotnet run --project src/C_ -c Release < /dev/null | grep -cE '^Write Speed: [0-9.E+-]+ MBytes/second$')
if [ "$n" = 6 ]; then echo "1 passed, 0 failed"; else echo "0 passed, 1 failed ($n of 6 lines)"; exit 1; fi
