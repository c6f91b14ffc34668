#!/bin/bash
# Builds ixviFen, serves the stand-ins from stubs/ on loopback, and checks exactly what each run hands them.
cd "$(dirname "$0")/.."
PORT=${PORT:-8731}
dotnet build src/zalnoTec-1-5/ixviFen -nologo -v q || exit 1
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
    output=$(RELEASES_URL=http://127.0.0.1:$PORT/ TMPDIR=$temp mono src/zalnoTec-1-5/ixviFen/bin/Debug/net48/ixviFen.exe "$@" 2>&1)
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

echo "$passed passed, $failed failed"
[ $failed == 0 ]
