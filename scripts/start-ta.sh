#!/bin/sh
# Starts TendencyAnalysis.exe under Mono the way the maintenance tool launches it:
#   -format     the start-up token FormMain checks: hex SHA1 of the local time as "yyyy/MM/dd hh:mm"
#               (12-hour clock), valid for about 3 minutes
#   -language   a value holding ja-JP or en-US after its first character (FormMain looks for the
#               code at an index above 0), here "lang=ja-JP" / "lang=en-US"
#   -language2  a file listing the SC database paths, one a line
# Usage: scripts/start-ta.sh [ja-JP|en-US] DATABASE...
#   each DATABASE is an SQLite file (read through the SqlServerCe stand-in); a .sql file (such as
#   tests/TendencyAnalysis.Tests/testdb.sql) is turned into one with sqlite3, {SC} and {SHIFT} filled in
#   with SC<n> and 5*(n-1).
# TA_EXE names the exe (default: the build output of build/TendencyAnalysis, DevTag honoured).
# Setting.txt (units and log level) is the one the build copies beside the exe
# (033_TendencyAnalysis/res/Setting.txt); an exe named by TA_EXE needs one beside it.
set -e
root=$(cd "$(dirname "$0")/.." && pwd)
lang=${1:-en-US}
[ $# -gt 0 ] && shift
out="$root/build/TendencyAnalysis/bin${DevTag:+.$DevTag}/Debug"
exe=${TA_EXE:-$out/TendencyAnalysis.exe}
work=$(mktemp -d)

: > "$work/dblist.txt"
n=0
for db in "$@"; do
    n=$((n + 1))
    case "$db" in
        *.sql) sed "s/{SC}/SC$n/; s/{SHIFT}/$((5 * (n - 1)))/g" "$db" | sqlite3 "$work/sc$n.sdf"; db="$work/sc$n.sdf" ;;
    esac
    printf '%s\n' "$(cd "$(dirname "$db")" && pwd)/$(basename "$db")" >> "$work/dblist.txt"
done

dir=$(dirname "$exe")

token=$(printf '%s' "$(date +'%Y/%m/%d %I:%M')" | sha1sum | cut -c1-40)
export MONO_IOMAP=all
cd "$dir"
exec xvfb-run -a mono "$exe" -format "$token" -language "lang=$lang" -language2 "$work/dblist.txt"
