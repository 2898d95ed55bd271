#!/usr/bin/env bash
# 运行全部测试：启动服务，dotnet test，无论成败都停止服务
cd "$(dirname "$0")" || exit 1
. ./services.sh
trap stop_services EXIT
start_services || exit 1
dotnet test --no-build --nologo "$@"
