#!/usr/bin/env bash
# Builds the library, puts it into example/bin and serves the example site at
# http://127.0.0.1:PORT/ through nginx and fastcgi-mono-server4 until Ctrl-C or SIGTERM.
# Usage: ./start.sh [PORT]   (or PORT=8080 ./start.sh; the default is 8080)
set -euo pipefail
cd "$(dirname "$0")"
port="${1:-${PORT:-8080}}"
site="$PWD/example"

dotnet build src/Ixnelia.WebUI.UltraWebGauge.csproj -c Release -nologo -v q >&2
mkdir -p example/bin
cp src/bin/Release/net48/Ixnelia.WebUI.UltraWebGauge.v16.2.dll example/bin/

run="$(mktemp -d)"
chmod 755 "$run"
mkdir -p "$run/logs"
pids=()
stop() {
	trap - INT TERM EXIT
	for pid in "${pids[@]}"; do
		kill -TERM "$pid" 2>/dev/null || true
	done
	for pid in "${pids[@]}"; do
		wait "$pid" 2>/dev/null || true
	done
	rm -rf "$run"
}
trap 'stop; exit 0' INT TERM
trap stop EXIT

user=""
if [ "$(id -u)" = 0 ]; then
	user="user root;"
fi
cat > "$run/nginx.conf" <<CONF
$user
daemon off;
pid $run/nginx.pid;
error_log $run/logs/error.log;
events {}
http {
	access_log off;
	client_body_temp_path $run/body;
	fastcgi_temp_path $run/fastcgi;
	proxy_temp_path $run/proxy;
	scgi_temp_path $run/scgi;
	uwsgi_temp_path $run/uwsgi;
	server {
		listen 127.0.0.1:$port;
		root $site;
		location / {
			index Default.aspx;
			include /etc/nginx/fastcgi_params;
			fastcgi_param PATH_INFO "";
			fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
			fastcgi_pass unix:$run/fastcgi.sock;
		}
	}
}
CONF

# Each server runs in its own session, so a Ctrl-C reaches only this script, which stops them.
MONO_IOMAP=all setsid fastcgi-mono-server4 /applications=/:"$site" /socket=unix /filename="$run/fastcgi.sock" >"$run/logs/mono.log" 2>&1 &
pids+=($!)
PATH="$PATH:/usr/sbin" setsid nginx -p "$run" -e "$run/logs/error.log" -c "$run/nginx.conf" &
pids+=($!)

echo "Serving the example at http://127.0.0.1:$port/ (Ctrl-C stops)"
wait -n "${pids[@]}" || true
echo "A server stopped; its log:" >&2
tail -n 20 "$run"/logs/* >&2 || true
stop
exit 1
