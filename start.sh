#!/bin/bash
# 启动门户：PostgreSQL、SQL Server 替身、fastcgi-mono-server4 和 nginx
#   ./start.sh        安装缺少的软件包、构建、装载 db/（库已存在则保留）、启动并打印地址
#   ./start.sh fresh  同上，但先重建数据库
#   ./start.sh stop   停止本脚本启动的进程
set -e
cd "$(dirname "$0")"
ROOT=$(pwd)
RUN=$ROOT/run
PORT=${EIP_PORT:-8080}
FCGI_PORT=${EIP_FCGI_PORT:-9000}
export EIP_TDS_PORT=${EIP_TDS_PORT:-1433}
DB=${EIP_DB:-eip}
export EIP_PG=${EIP_PG:-"Host=127.0.0.1;Port=5432;Database=$DB;Username=eip;Password=eip;Search Path=dbo,public"}
export MONO_IOMAP=all

stop() {
  for p in nginx fastcgi standin; do
    [ -f "$RUN/$p.pid" ] && kill "$(cat "$RUN/$p.pid")" 2>/dev/null || true
  done
  rm -f "$RUN"/fastcgi.pid "$RUN"/standin.pid
  return 0
}
if [ "$1" = stop ]; then stop; exit 0; fi

need=""
command -v mono >/dev/null || need="$need mono-complete"
command -v fastcgi-mono-server4 >/dev/null || need="$need mono-fastcgi-server4"
command -v nginx >/dev/null || need="$need nginx"
command -v pg_ctlcluster >/dev/null && ls /usr/lib/postgresql/*/bin/postgres >/dev/null 2>&1 || need="$need postgresql"
if [ -n "$need" ]; then apt-get update -q && DEBIAN_FRONTEND=noninteractive apt-get install -y -q $need; fi

[ "$EIP_NO_BUILD" = 1 ] || dotnet build Eip.slnx -v q -nologo
dotnet build stubs/SqlServer -c Release -v q -nologo
stop
mkdir -p "$RUN"

# PostgreSQL
cluster=$(pg_lsclusters -h | awk 'NR==1{print $1" "$2}')
pg_ctlcluster $cluster start 2>/dev/null || true
until su postgres -c "pg_isready -q -h 127.0.0.1"; do sleep 1; done
psqlsu() { su postgres -c "psql -q -v ON_ERROR_STOP=1 $*"; }
psqlsu "-tAc \"select 1 from pg_roles where rolname='eip'\"" | grep -q 1 || psqlsu "-c \"create role eip login password 'eip'\""
psqlsu "-c \"alter role eip set search_path = dbo, public\""
[ "$1" = fresh ] && psqlsu "-c \"drop database if exists $DB\""
if ! psqlsu "-tAc \"select 1 from pg_database where datname='$DB'\"" | grep -q 1; then
  psqlsu "-c \"create database $DB owner eip encoding 'UTF8' template template0\""
  for f in db/*.sql; do PGPASSWORD=eip psql -q -v ON_ERROR_STOP=1 -h 127.0.0.1 -U eip -d $DB -f "$f" >/dev/null; done
fi

# SQL Server 替身
nohup dotnet stubs/SqlServer/bin/Release/net10.0/SqlServerStandIn.dll > "$RUN/standin.log" 2>&1 &
echo $! > "$RUN/standin.pid"
until grep -q listening "$RUN/standin.log"; do sleep 0.5; kill -0 "$(cat "$RUN/standin.pid")" || { cat "$RUN/standin.log"; exit 1; }; done

# 站点：fastcgi-mono-server4 在 web/ 中运行，nginx 在前
(cd web && { nohup fastcgi-mono-server4 /applications=/:"$ROOT/web" /socket=tcp:127.0.0.1:$FCGI_PORT > "$RUN/fastcgi.log" 2>&1 & echo $! > "$RUN/fastcgi.pid"; })
cat > "$RUN/nginx.conf" <<CONF
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events {}
http {
  access_log off;
  charset utf-8;
  client_body_temp_path $RUN/tmp;
  fastcgi_temp_path $RUN/tmp;
  proxy_temp_path $RUN/tmp;
  client_max_body_size 20m;
  server {
    listen 127.0.0.1:$PORT;
    root $ROOT/web;
    location / {
      fastcgi_pass 127.0.0.1:$FCGI_PORT;
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
    }
  }
}
CONF
mkdir -p "$RUN/tmp"
nginx -c "$RUN/nginx.conf"
until curl -s -o /dev/null "http://127.0.0.1:$PORT/login.aspx"; do sleep 1; done
echo "portal: http://127.0.0.1:$PORT/login.aspx"
