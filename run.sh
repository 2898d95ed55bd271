#!/usr/bin/env bash
# 启动服务，以给定的收银请求JSON文件运行示例宿主，再停止服务
cd "$(dirname "$0")" || exit 1
[ -f "$1" ] || { echo "用法: ./run.sh <请求JSON文件>"; exit 2; }
. ./services.sh
trap stop_services EXIT
start_services || exit 1
dotnet example/bin/Debug/net10.0/Example.dll "$1"
