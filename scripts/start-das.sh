#!/bin/sh
# Starts DataAnalysisSupport.exe under Mono the way the maintenance tool launches it:
#   -c  the start-up token Program checks (uppercase hex SHA1 of the local time as yyMMddHHmm, valid ~3 minutes)
#   -v  Jpn or Eng
#   -p  a file whose first line is the path of the maintenance database (or the word NODATA)
# Usage: scripts/start-das.sh [DATABASE|NODATA] [Jpn|Eng]
#   DATABASE is an SQLite file (read through the SqlServerCe stand-in); a .sql file is turned into one with sqlite3.
# DAS_EXE names the exe (default: the build output of build/DataAnalysisSupport, DevTag honoured).
set -e
root=$(cd "$(dirname "$0")/.." && pwd)
db=${1:-NODATA}
lang=${2:-Eng}
out="$root/build/DataAnalysisSupport/bin${DevTag:+.$DevTag}/Debug"
exe=${DAS_EXE:-$out/DataAnalysisSupport.exe}
work=$(mktemp -d)

if [ "$db" != NODATA ]; then
    case "$db" in
        *.sql) sqlite3 "$work/maintenance.sdf" < "$db"; db="$work/maintenance.sdf" ;;
        *) db=$(cd "$(dirname "$db")" && pwd)/$(basename "$db") ;;
    esac
    printf '%s\n' "$db" > "$work/path.txt"
    pfile="$work/path.txt"
else
    pfile=NODATA
fi

token=$(printf '%s' "$(date +%y%m%d%H%M)" | sha1sum | cut -c1-40 | tr 'a-f' 'A-F')
export MONO_IOMAP=all
cd "$(dirname "$exe")"
exec xvfb-run -a mono "$exe" -c "$token" -v "$lang" -p "$pfile"
