#!/bin/bash
# 构建全部部分并在 Mono 下运行测试；任何失败都以非零退出
set -e
cd "$(dirname "$0")"
need=""
command -v mono >/dev/null || need="$need mono-complete"
if [ -n "$need" ]; then apt-get update -q && DEBIAN_FRONTEND=noninteractive apt-get install -y -q $need; fi
dotnet build Eip.slnx -v q -nologo
# 在新建的数据库上启动整套服务，测试结束后停止
trap './start.sh stop' EXIT
EIP_NO_BUILD=1 ./start.sh fresh
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe)
set +e
mono "$runner" tests/bin/Debug/net48/tests.dll -noshadow | tee run-tests.log
rc=${PIPESTATUS[0]}
set -e
sum=$(grep -o 'Total: [0-9]*, Errors: [0-9]*, Failed: [0-9]*, Skipped: [0-9]*' run-tests.log | tail -1)
rm -f run-tests.log
read t e f s <<<"$(echo "$sum" | tr -dc '0-9 ,' | tr ',' ' ')"
echo "tests: $((t-e-f-s)) passed, $((e+f)) failed, $s skipped"
[ -n "$sum" ] && [ "$rc" = 0 ]
