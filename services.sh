# 测试与示例共用的服务启动（由 test.sh、run.sh 引入）：编译全部项目，起一个私有 PostgreSQL
# （临时数据目录、仅回环、独立端口），建库并载入 db/schema.sql 与 db/sample.sql，设置 POS_DB，
# 再按示例接口行的 URL 与 APPKEY 起刷脸平台替身。stop_services 停掉并清理它们。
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
    "${PSQL[@]}" -c "create database pos" && "${PSQL[@]}" -d pos -f db/schema.sql -f db/sample.sql || return 1
    export POS_DB="Host=127.0.0.1;Port=$PG_PORT;Username=postgres;Database=pos"
    local row url key port
    row=$("${PSQL[@]}" -d pos -At -F ' ' -c "select URL, APPKEY from POS_INTERFACE where ID = 1 and FDBH = 101")
    read -r url key <<<"$row"
    dotnet stubs/WxFaceServer/bin/Debug/net10.0/WxFaceServer.dll "$url" "$key" >"$SCRATCH/wxface.log" 2>&1 &
    WXFACE_PID=$!
    port=${url#*://*:}; port=${port%%/*}
    for _ in $(seq 50); do
        (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null && return 0
        sleep 0.2
    done
    cat "$SCRATCH/wxface.log"; return 1
}

stop_services() {
    [ -n "$WXFACE_PID" ] && kill "$WXFACE_PID" 2>/dev/null
    if [ -n "$SCRATCH" ]; then
        [ -f "$SCRATCH/data/postmaster.pid" ] && "${AS_PG[@]}" "$PG_BIN/pg_ctl" -D "$SCRATCH/data" -m fast stop >/dev/null
        rm -rf "$SCRATCH"
    fi
}
