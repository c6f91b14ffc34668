#!/bin/bash
# Builds ixviFen, serves the stand-ins from stubs/ on loopback, and checks exactly what each run hands them.
cd "$(dirname "$0")/.."
PORT=${PORT:-8731}
dotnet build src/ixviFen -nologo -v q || exit 1
stubs/serve $PORT > /dev/null 2>&1 &
trap "kill $!" EXIT
for try in $(seq 100); do
    (echo > /dev/tcp/127.0.0.1/$PORT) 2> /dev/null && break
    sleep 0.2
done

passed=0 failed=0
check() { # name, expected output, expected exit code, ixviFen's arguments
    local name=$1 expected=$2 code=$3 temp=$(mktemp -d) output status
    shift 3
    output=$(RELEASES_URL=http://127.0.0.1:$PORT/ TMPDIR=$temp mono src/ixviFen/bin/Debug/net48/ixviFen.exe "$@" 2>&1)
    status=$?
    rm -rf "$temp"
    if [ "$output" == "$expected" ] && [ $status == $code ]; then
        passed=$((passed + 1))
    else
        failed=$((failed + 1))
        printf 'FAIL %s: exit code %s, printed:\n%s\n' "$name" $status "$output"
    fi
}

check "no arguments: the cleaner, then the installer with none" \
'[_Clean_and_Install_weldaVo.exe]
[ixviFen.exe]' 0

check "a wrong Updates URL, then a channel: the work server path, then the channel" \
'[_Clean_and_Install_weldaVo.exe]
[ixviFen.exe] [/v UPDATESERVERPATH=updates.vendor-work.example/Updates/WorkDrive UPDATECHANNEL=beta]' 0 \
    https://updates.vendor.example/Updates/WorkDrive beta

check "a channel, then a share path: its trailing backslash keeps the closing quote" \
'[_Clean_and_Install_weldaVo.exe]
[ixviFen.exe] [/v UPDATECHANNEL=beta UPDATESERVERPATH=\srv\share\]' 0 \
    beta '\\srv\share'

check "/silent with a URL: /s first, /qn last, the scheme dropped and / added" \
'[_Clean_and_Install_weldaVo.exe]
[ixviFen.exe] [/s] [/v UPDATESERVERPATH=other.example/x/ /qn]' 0 \
    /silent http://other.example/x

check "four arguments: exit code -1, nothing started" '' 255 a b c d

echo "$passed passed, $failed failed"
[ $failed == 0 ]
