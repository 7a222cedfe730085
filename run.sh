#!/usr/bin/env bash
# 构建、测试与启动。
#   bash run.sh test    构建全部项目并在 mono 下运行测试
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$PWD
XUNIT=${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe

build() {
    dotnet build "$ROOT/Project25175.slnx" -nologo -v q
}

case "${1:-}" in
    test)
        build
        mono "$XUNIT" "$ROOT/008_Tests/bin/Debug/net48/Project25175.Tests.dll"
        ;;
    *)
        echo "usage: bash run.sh test" >&2
        exit 2
        ;;
esac
