#!/usr/bin/env bash
# Starts the stand-in for the ZALMEZO web services in the background on https://localhost:PORT
# (PORT: the first argument, default 8443), keeps its process id in stubs/standin.pid.
# Makes a self-signed localhost certificate the first time (stubs/certs, kept out of git) and has the system trust it;
# its subject is new each time, so that Mono does not take an older trusted localhost certificate for its issuer.
set -euo pipefail
cd "$(dirname "$0")"
PORT="${1:-8443}"
if [ ! -f certs/localhost.crt ]; then
  mkdir -p certs
  openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -keyout certs/localhost.key -out certs/localhost.crt \
    -subj "/CN=localhost/O=ZALMEZO stand-in $(date +%s%N)" -addext subjectAltName=DNS:localhost,IP:127.0.0.1 -addext basicConstraints=critical,CA:TRUE 2>/dev/null
fi
cp certs/localhost.crt /usr/local/share/ca-certificates/zalmezo-standin.crt
update-ca-certificates > /dev/null 2>&1
dotnet build ZalmezoStandIn -o ZalmezoStandIn/bin/out -v quiet -nologo
dotnet ZalmezoStandIn/bin/out/ZalmezoStandIn.dll "$PORT" certs > standin.log 2>&1 &
echo $! > standin.pid
for _ in $(seq 60); do
  if curl -sf "https://localhost:$PORT/" > /dev/null; then exit 0; fi
  sleep 1
done
echo "the stand-in did not answer on port $PORT; see stubs/standin.log" >&2
exit 1
