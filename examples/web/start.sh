#!/usr/bin/env bash
# Starts the example site: builds the controls, copies them into the site's bin/, and serves the pages
# with fastcgi-mono-server4 behind nginx on 127.0.0.1 (PORT, default 8080). Ctrl-C stops both.
set -euo pipefail
site=$(cd "$(dirname "$0")" && pwd)
root=$(cd "$site/../.." && pwd)
port=${PORT:-8080}
fcgi_port=${FCGI_PORT:-9123}

need=()
command -v mono >/dev/null || need+=(mono-complete)
command -v fastcgi-mono-server4 >/dev/null || need+=(mono-fastcgi-server4)
command -v nginx >/dev/null || need+=(nginx-light)
if [ ${#need[@]} -gt 0 ]; then
	apt-get update
	DEBIAN_FRONTEND=noninteractive apt-get install -y "${need[@]}"
fi

for project in Infragistics.WebUI.UltraWebChart/Infragistics.WebUI.UltraWebChart.csproj \
	Infragistics.WebUI.UltraWebTab/Infragistics.WebUI.UltraWebTab.csproj \
	Infragistics.WebUI.WebDataInput/Infragistics.WebUI.WebDataInput.csproj \
	Infragistics.WebUI.WebDateChooser/Infragistics.WebUI.WebDateChooser.csproj; do
	dotnet build "$root/$project" -o "$site/bin"
done

run=$(mktemp -d)
cat > "$run/nginx.conf" <<CONF
daemon off;
pid $run/nginx.pid;
error_log $run/error.log;
events {}
http {
	include /etc/nginx/mime.types;
	access_log off;
	client_body_temp_path $run;
	fastcgi_temp_path $run;
	server {
		listen 127.0.0.1:$port;
		root $site;
		index Default.aspx;
		location /ig_common/ { root $root; }
		location = /dummy.htm { alias $root/ig_common/dummy.htm; }
		location / {
			fastcgi_pass 127.0.0.1:$fcgi_port;
			include /etc/nginx/fastcgi_params;
			fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
			fastcgi_param PATH_INFO "";
			fastcgi_index Default.aspx;
		}
	}
}
CONF

fastcgi-mono-server4 /applications=/:"$site" /socket=tcp:127.0.0.1:$fcgi_port &
fcgi=$!
nginx -c "$run/nginx.conf" &
web=$!
trap 'kill $web $fcgi 2>/dev/null; wait 2>/dev/null; rm -rf "$run"' EXIT INT TERM
echo "Example site: http://127.0.0.1:$port/"
wait
