#!/bin/bash
# 启动实验网站：编译网站，数据库不存在时按结构生成，再用 Mono 的 FastCGI 服务器加 nginx 在 127.0.0.1 上提供网站
# （这两者代替 IIS）。用法：bash start.sh [端口]，也可用环境变量 PORT，默认 8080；
# 环境变量 SITE 可以指向网站根目录的一个副本（默认 src/）。Ctrl-C 或 kill 时两者一起停止。
set -e
here=$(cd "$(dirname "$0")" && pwd)
port=${1:-${PORT:-8080}}
site=${SITE:-$here/src}
dotnet build "$here/src/Experiment.csproj" -nologo -v q
mkdir -p "$site/swf" "$site/pic"
[ -f "$site/DB/experiment.mdb" ] || sqlite3 "$site/DB/experiment.mdb" < "$site/DB/experiment.sql"
tmp=$(mktemp -d)
cat > "$tmp/nginx.conf" <<CONF
daemon off;
master_process off;
pid $tmp/nginx.pid;
error_log $tmp/error.log;
events {}
http {
	access_log off;
	charset utf-8;
	client_max_body_size 0;
	client_body_temp_path $tmp/body;
	fastcgi_temp_path $tmp/fastcgi;
	proxy_temp_path $tmp/proxy;
	scgi_temp_path $tmp/scgi;
	uwsgi_temp_path $tmp/uwsgi;
	server {
		listen 127.0.0.1:$port;
		root $site;
		index Index.aspx;
		location / {
			include /etc/nginx/fastcgi_params;
			fastcgi_param PATH_INFO "";
			fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
			fastcgi_pass unix:$tmp/fastcgi.sock;
		}
	}
}
CONF
trap 'kill $pids 2>/dev/null; wait; rm -rf "$tmp"' EXIT
trap 'exit 0' INT TERM
fastcgi-mono-server4 /applications=/:"$site" /socket=unix:"$tmp/fastcgi.sock" &
pids=$!
nginx -e "$tmp/error.log" -p "$tmp" -c "$tmp/nginx.conf" &
pids="$pids $!"
echo "网站地址：http://127.0.0.1:$port/"
wait -n
