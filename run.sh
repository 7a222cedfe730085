#!/usr/bin/env bash
# 构建、测试与启动网站。
#   bash run.sh test    构建全部项目，启动 PostgreSQL、SQL Server 替身与网站，在 mono 下运行测试，再停止所启动的服务
#   bash run.sh start   构建并启动 PostgreSQL、SQL Server 替身与网站（http://127.0.0.1:8025/），Ctrl-C 停止
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$PWD
RUN=$ROOT/.run
SITE=$ROOT/001_Project25175/src
SITE_URL=http://127.0.0.1:8025/
FASTCGI_SOCKET=tcp:127.0.0.1:9025
XUNIT=${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe
PIDS=()
PG_CLUSTER=

build() {
    dotnet build "$ROOT/Project25175.slnx" -nologo -v q
}

# 等待命令成功，最多 $1 秒
wait_for() {
    local seconds=$1; shift
    for _ in $(seq "$seconds"); do
        if "$@" >/dev/null 2>&1; then return 0; fi
        sleep 1
    done
    echo "timed out waiting for: $*" >&2
    return 1
}

start_postgres() {
    if ! pg_isready -q -h 127.0.0.1; then
        PG_CLUSTER=$(pg_lsclusters -h | awk 'NR==1 {print $1 " " $2}')
        pg_ctlcluster $PG_CLUSTER start
        wait_for 30 pg_isready -q -h 127.0.0.1
    fi
    su postgres -c "psql -qc \"ALTER USER postgres PASSWORD 'postgres'\""
}

start_all() {
    mkdir -p "$RUN/nginx-temp"
    start_postgres
    dotnet "$ROOT/stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll" "$SITE/Web.config" "$SITE/App_Data/N25175.sql" >"$RUN/sqlserver.log" 2>&1 &
    PIDS+=($!)
    wait_for 60 grep -q listening "$RUN/sqlserver.log"
    fastcgi-mono-server4 /applications=/:"$SITE"/ /socket=$FASTCGI_SOCKET >"$RUN/fastcgi.log" 2>&1 &
    PIDS+=($!)
    nginx -p "$ROOT/" -c 001_Project25175/nginx.conf >"$RUN/nginx.log" 2>&1 &
    PIDS+=($!)
    wait_for 180 curl -sf -o /dev/null "${SITE_URL}Default.aspx"
}

stop_all() {
    for pid in "${PIDS[@]}"; do kill "$pid" 2>/dev/null || true; done
    wait 2>/dev/null || true
    if [ -n "$PG_CLUSTER" ]; then pg_ctlcluster $PG_CLUSTER stop || true; fi
}

case "${1:-}" in
    test)
        build
        trap stop_all EXIT
        start_all
        mono "$XUNIT" "$ROOT/008_Tests/bin/Debug/net48/Project25175.Tests.dll"
        ;;
    start)
        build
        trap stop_all EXIT
        trap 'exit 130' INT TERM
        start_all
        echo "网站已启动：$SITE_URL （Ctrl-C 停止）"
        wait
        ;;
    *)
        echo "usage: bash run.sh test | bash run.sh start" >&2
        exit 2
        ;;
esac
