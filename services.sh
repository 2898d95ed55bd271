# 测试与示例共用的服务启动（由 test.sh、run.sh 引入）：编译全部项目，起一个私有 PostgreSQL
# （临时数据目录、仅回环、独立端口），建库并载入 db/schema.sql，设置 POS_DB。
# stop_services 停掉并清理它们。
PG_PORT=55432

start_services() {
    if ! ls /usr/lib/postgresql/*/bin/initdb >/dev/null 2>&1; then
        apt-get update -qq && apt-get install -y -qq postgresql >/dev/null || return 1
    fi
    PG_BIN=$(ls -d /usr/lib/postgresql/*/bin | sort -V | tail -n 1)
    SCRATCH=$(mktemp -d)
    AS_PG=()
    if [ "$(id -u)" = 0 ]; then chown postgres "$SCRATCH"; AS_PG=(runuser -u postgres --); fi
    dotnet build --nologo >"$SCRATCH/build.log" 2>&1 || { cat "$SCRATCH/build.log"; return 1; }
    "${AS_PG[@]}" "$PG_BIN/initdb" -D "$SCRATCH/data" -A trust -U postgres >"$SCRATCH/initdb.log" 2>&1 \
        && "${AS_PG[@]}" "$PG_BIN/pg_ctl" -D "$SCRATCH/data" -l "$SCRATCH/pg.log" -w \
            -o "-p $PG_PORT -k $SCRATCH -c listen_addresses=127.0.0.1" start >/dev/null \
        || { cat "$SCRATCH"/*.log; return 1; }
    PSQL=("$PG_BIN/psql" -q -X -v ON_ERROR_STOP=1 -h 127.0.0.1 -p "$PG_PORT" -U postgres)
    "${PSQL[@]}" -c "create database pos" && "${PSQL[@]}" -d pos -f db/schema.sql || return 1
    export POS_DB="Host=127.0.0.1;Port=$PG_PORT;Username=postgres;Database=pos"
}

stop_services() {
    if [ -n "$SCRATCH" ]; then
        [ -f "$SCRATCH/data/postmaster.pid" ] && "${AS_PG[@]}" "$PG_BIN/pg_ctl" -D "$SCRATCH/data" -m fast stop >/dev/null
        rm -rf "$SCRATCH"
    fi
}
