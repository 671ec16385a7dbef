#!/usr/bin/env bash
# Builds the UID02185A screen, lays out the site in site/ (bin/, web.config, the database made from
# src/Data/IXLELIN.sql when missing), and serves it through fastcgi-mono-server4 behind nginx on
# 127.0.0.1:$PORT (default 8080; the FastCGI server on 127.0.0.1:$FCGI_PORT, default 9000). Ctrl-C stops both.
set -eu
cd "$(dirname "$0")"
PORT=${PORT:-8080}
FCGI_PORT=${FCGI_PORT:-9000}
SITE=$PWD/site

dotnet build src/UID02185A.csproj -c Release -o "$SITE/bin" -nologo -v q
cp src/web.config "$SITE/web.config"
mkdir -p "$SITE/App_Data" "$SITE/tmp"
[ -f "$SITE/App_Data/IXLELIN.db" ] || sqlite3 "$SITE/App_Data/IXLELIN.db" < src/Data/IXLELIN.sql > /dev/null

cat > "$SITE/nginx.conf" <<CONF
daemon off;
pid $SITE/tmp/nginx.pid;
error_log $SITE/tmp/nginx-error.log;
events {}
http {
	access_log off;
	client_body_temp_path $SITE/tmp/body;
	fastcgi_temp_path $SITE/tmp/fastcgi;
	server {
		listen 127.0.0.1:$PORT;
		root $SITE;
		location / {
			include /etc/nginx/fastcgi_params;
			fastcgi_param PATH_INFO "";
			fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
			fastcgi_pass 127.0.0.1:$FCGI_PORT;
		}
	}
}
CONF

fastcgi-mono-server4 /applications=/:"$SITE" /socket=tcp:127.0.0.1:$FCGI_PORT > "$SITE/tmp/fastcgi.log" 2>&1 &
FCGI=$!
nginx -p "$SITE" -c "$SITE/nginx.conf" &
NGINX=$!
trap 'kill $NGINX $FCGI 2>/dev/null; wait 2>/dev/null' INT TERM EXIT
echo "UID02185A: http://127.0.0.1:$PORT/UID02185A.aspx?ZZLiveBlock=LIVE-ADMIN (restricted user: ZZLiveBlock=LIVE-CLERK)"
wait
