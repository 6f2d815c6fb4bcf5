#!/usr/bin/env bash
# The README's build-and-test command: starts a throw-away PostgreSQL on a free port of 127.0.0.1
# (temporary folder, as the postgres user when run as root), loads db/stts.sql, runs
# `xvfb-run -a dotnet test` with IXNEVAN_TEST_PG naming it, stops the server and keeps the tests'
# exit code. With IXNEVAN_TEST_PG already set, that server is used and none is started.
set -u
cd "$(dirname "$0")/.."

if [ -z "${IXNEVAN_TEST_PG:-}" ]; then
    pgbin=$(ls -d /usr/lib/postgresql/*/bin | sort -V | tail -n 1)
    pgdir=$(mktemp -d)
    como=""
    if [ "$(id -u)" -eq 0 ]; then
        chown postgres "$pgdir"
        como="runuser -u postgres --"
    fi
    trap '$como "$pgbin/pg_ctl" -D "$pgdir/data" -m fast -w stop >/dev/null 2>&1; rm -rf "$pgdir"' EXIT
    port=55432
    while (: </dev/tcp/127.0.0.1/$port) 2>/dev/null; do port=$((port + 1)); done
    if $como "$pgbin/initdb" -D "$pgdir/data" -U postgres -A trust >"$pgdir/initdb.log" 2>&1 &&
       $como "$pgbin/pg_ctl" -D "$pgdir/data" -l "$pgdir/pg.log" -w \
           -o "-c listen_addresses=127.0.0.1 -p $port -k $pgdir" start >/dev/null &&
       "$pgbin/psql" -q -h 127.0.0.1 -p "$port" -U postgres -d postgres -v ON_ERROR_STOP=1 <db/stts.sql; then
        export IXNEVAN_TEST_PG="Host=127.0.0.1;Port=$port;Username=postgres;Database=postgres"
    else
        echo "PostgreSQL did not start:" >&2
        cat "$pgdir"/*.log >&2
    fi
fi

xvfb-run -a dotnet test
