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
# 每个测试类单独一个进程：System.Web 一经使用（如工作流的 HtmlEncode）就换掉进程的配置系统，appSettings 随之消失
t=0; e=0; f=0; s=0; rc=0
for c in $(cd tests && ls *Tests.cs | sed 's/\.cs$//'); do
  mono "$runner" tests/bin/Debug/net48/tests.dll -noshadow -class "Eip.Tests.$c" > run-tests.log 2>&1 || rc=1
  grep -v '^\s*\(Discover\|Start\|Finish\)' run-tests.log
  sum=$(grep -o 'Total: [0-9]*, Errors: [0-9]*, Failed: [0-9]*, Skipped: [0-9]*' run-tests.log | tail -1)
  [ -n "$sum" ] || rc=1
  read a b d g <<<"$(echo "$sum" | tr -dc '0-9 ,' | tr ',' ' ')"
  t=$((t+${a:-0})); e=$((e+${b:-0})); f=$((f+${d:-0})); s=$((s+${g:-0}))
done
rm -f run-tests.log
echo "tests: $((t-e-f-s)) passed, $((e+f)) failed, $s skipped"
exit $rc
