#!/bin/bash
# ./run.sh       builds, creates the database afresh, starts PostgreSQL, fastcgi-mono-server4 and nginx
#                on 127.0.0.1:8080 and keeps them running until Ctrl-C.
# ./run.sh test  the same, then runs the tests, stops what it started and exits with the tests' result.
set -e
ROOT="$(cd "$(dirname "$0")" && pwd)"
RUN="$ROOT/.run"
PGDATA=/tmp/planrpt-pgdata
PGBIN=/usr/lib/postgresql/15/bin
export PGCLIENTENCODING=UTF8

stop() {
    [ -f "$RUN/nginx.pid" ] && nginx -p "$RUN" -c "$RUN/nginx.conf" -s quit 2>/dev/null
    [ -f "$RUN/fastcgi.pid" ] && kill "$(cat "$RUN/fastcgi.pid")" 2>/dev/null
    [ -f "$PGDATA/postmaster.pid" ] && su postgres -c "$PGBIN/pg_ctl -D $PGDATA -m fast -w stop" >/dev/null
    rm -f "$RUN"/*.pid
    return 0
}
stop
dotnet build "$ROOT/UI.PlanApprovalRPTItem.Web.csproj" -nologo -v q
mkdir -p "$RUN"
trap stop EXIT

# PostgreSQL in its own folder, the database made afresh from the schema and the stand-in data
if [ ! -f "$PGDATA/PG_VERSION" ]; then
    mkdir -p "$PGDATA" && chown postgres "$PGDATA"
    su postgres -c "$PGBIN/initdb -D $PGDATA -A trust -U postgres -E UTF8 --locale=C" >/dev/null
fi
su postgres -c "$PGBIN/pg_ctl -D $PGDATA -l $PGDATA/log -o '-p 5433 -k /tmp -c listen_addresses=127.0.0.1' -w start" >/dev/null
PSQL="psql -h 127.0.0.1 -p 5433 -U postgres -q -v ON_ERROR_STOP=1"
$PSQL -c "drop database if exists planrpt" -c "create database planrpt"
$PSQL -d planrpt -f "$ROOT/db/schema.sql" -f "$ROOT/stubs/seed.sql"

# the web application: fastcgi-mono-server4 behind nginx
fastcgi-mono-server4 /applications=/:"$ROOT" /socket=tcp:127.0.0.1:9000 > "$RUN/fastcgi.log" 2>&1 &
echo $! > "$RUN/fastcgi.pid"
cat > "$RUN/nginx.conf" <<CONF
pid $RUN/nginx.pid;
error_log $RUN/nginx.log;
events {}
http {
    access_log off;
    server {
        listen 127.0.0.1:8080;
        root $ROOT;
        location / {
            fastcgi_pass 127.0.0.1:9000;
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
        }
    }
}
CONF
nginx -p "$RUN" -c "$RUN/nginx.conf"
for i in $(seq 120); do
    curl -sf -o /dev/null http://127.0.0.1:8080/stubs/Login.aspx && break
    sleep 1
done

if [ "$1" = test ]; then
    set +e
    dotnet test "$ROOT/tests"
    exit $?
fi
echo "Sign in at http://127.0.0.1:8080/stubs/Login.aspx (Ctrl-C stops)"
wait
