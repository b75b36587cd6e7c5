#!/usr/bin/env bash
# bash run.sh test:  安装所需的包,编译,重建数据库,启动 PostgreSQL、fastcgi-mono-server4 与 nginx,运行测试后停止所启动的服务
# bash run.sh start: 同样准备后在 http://127.0.0.1:$PORT/ 提供网站,直到按 Ctrl+C
set -euo pipefail
cd "$(dirname "$0")"
root=$(pwd)
port=${PORT:-8080}
run=$(mktemp -d)
missing=$(for p in mono-devel mono-fastcgi-server4 nginx-light postgresql; do dpkg -s $p >/dev/null 2>&1 || echo $p; done)
if [ -n "$missing" ]; then
  apt-get update -q
  DEBIAN_FRONTEND=noninteractive apt-get install -y -q $missing
fi
dotnet build lib -c Release -nologo -v q

cluster=$(pg_lsclusters -h | head -n 1)
pg_stop=
if [[ "$cluster" != *online* ]]; then
  pg_ctlcluster ${cluster%% *} $(echo "$cluster" | awk '{print $2}') start
  pg_stop="pg_ctlcluster ${cluster%% *} $(echo "$cluster" | awk '{print $2}') stop"
fi
su postgres -c "psql -q -v ON_ERROR_STOP=1" <<'SQL'
DROP DATABASE IF EXISTS evretix WITH (FORCE);
DROP ROLE IF EXISTS evretix;
CREATE ROLE evretix LOGIN PASSWORD 'evretix';
CREATE DATABASE evretix OWNER evretix;
SQL
PGPASSWORD=evretix psql -q -h 127.0.0.1 -U evretix -d evretix -v ON_ERROR_STOP=1 -f db/evretix.sql

cleanup() {
  kill $(jobs -p) 2>/dev/null || true
  wait 2>/dev/null || true
  $pg_stop
  rm -rf "$run"
}
trap cleanup EXIT
trap 'exit 130' INT TERM
cat > "$run/nginx.conf" <<CONF
daemon off;
pid $run/nginx.pid;
error_log $run/nginx.log;
events {}
http {
  access_log off;
  server {
    listen 127.0.0.1:$port;
    root $root/src;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
      fastcgi_pass 127.0.0.1:9000;
    }
  }
}
CONF
fastcgi-mono-server4 /applications=/:"$root/src" /socket=tcp:127.0.0.1:9000 > "$run/mono.log" 2>&1 &
nginx -e "$run/nginx.log" -c "$run/nginx.conf" &
url="http://127.0.0.1:$port/manage/UserShopManage/ProductManage.aspx?NodeID=1"
for i in $(seq 60); do
  curl -sf -o /dev/null -b "AdminName=admin;AdminToken=a7f3c9e1" "$url" && break
  sleep 1
done
if [ "${1:-}" = test ]; then
  SITE_URL="http://127.0.0.1:$port" dotnet test tests -nologo
else
  echo "$url"
  wait
fi
