#!/usr/bin/env bash
# 用替身启动: 构建程序和替身，socat 建一对伪终端(代替串口线)，一端给校表台替身(功率源 + 被校表)，
# 另一端的路径填进程序的串口框。
# 用法: bash stubs/start.sh [功率源端口, 默认 10001] [表计误差%, 默认 0]
set -euo pipefail
cd "$(dirname "$0")/.."
port=${1:-10001}
error=${2:-0}
dotnet build CalibrationTools.sln -v q -nologo
gcc -shared -fPIC -o stubs/pty_serial.so stubs/pty_serial.c -ldl
dir=$(mktemp -d)
trap 'kill $(jobs -p) 2>/dev/null; rm -rf "$dir"' EXIT
socat pty,raw,echo=0,link="$dir/meter" pty,raw,echo=0,link="$dir/program" &
while [ ! -e "$dir/meter" ] || [ ! -e "$dir/program" ]; do sleep 0.2; done
mono stubs/Bench/bin/Debug/net48/Bench.exe "$port" "$dir/meter" "$error" &
echo "串口框填: $dir/program"
LD_PRELOAD="$PWD/stubs/pty_serial.so" MONO_IOMAP=all mono src/bin/Debug/net48/CalibrationTools.exe
