#!/usr/bin/env bash
# Stand-in for the outside internet: runs CMD in a network namespace whose only "internet" is dnsmasq and stubs/Servers.
# Usage (as root, after `dotnet build NetCheck.sln` outside): bash stubs/netns.sh CMD...   e.g. bash stubs/netns.sh dotnet test NetCheck.sln --no-build
# CMD runs in the caller's folder with its stdin; the exit code is CMD's. SERVERS_DLL picks the built Servers.dll
# (default: the newest stubs/Servers/bin/*/net10.0/Servers.dll).
set -u
PATH=$PATH:/usr/sbin:/sbin
ROOT=$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)
if [ "$(id -u)" != 0 ] || ! ip netns list >/dev/null 2>&1; then
  echo "netns.sh: not root or no 'ip netns': running CMD without the stand-in internet" >&2
  exec "$@"
fi
DLL=${SERVERS_DLL:-$(ls -t "$ROOT"/stubs/Servers/bin/*/net10.0/Servers.dll 2>/dev/null | head -n 1)}
[ -f "$DLL" ] || { echo "netns.sh: Servers.dll not found: run 'dotnet build NetCheck.sln' first" >&2; exit 1; }
command -v dnsmasq >/dev/null || { apt-get update -qq && apt-get install -y -qq dnsmasq-base; } >/dev/null 2>&1 ||
  { echo "netns.sh: could not install dnsmasq-base" >&2; exit 1; }

NS=netcheck$$
TMP=$(mktemp -d)
cleanup()
{
  local l_Pids
  l_Pids=$(ip netns pids "$NS" 2>/dev/null)
  [ -n "$l_Pids" ] && kill $l_Pids 2>/dev/null && sleep 0.5
  ip netns del "$NS" 2>/dev/null
  rm -rf "/etc/netns/$NS" "$TMP"
}
trap cleanup EXIT
trap 'exit 130' INT TERM

mkdir -p "/etc/netns/$NS"
echo "nameserver 127.0.0.1" > "/etc/netns/$NS/resolv.conf"
# No hosts lines (glibc would map a ::1 line to 127.0.0.1 too), so all names and the caller's reverse lookup come from dnsmasq.
echo "# all names come from dnsmasq" > "/etc/netns/$NS/hosts"
ip netns add "$NS" && ip netns exec "$NS" ip link set lo up || exit 1

# These names (and their subdomains) are 127.0.0.1 with no IPv6 record; every other name is NXDOMAIN.
NAMES=/localhost/dnscheck.example/ajax.aspnetcdn.com/s1.ipservice.example/api.valrelin.example/
ip netns exec "$NS" dnsmasq --keep-in-foreground --conf-file=/dev/null --pid-file= --no-resolv --no-hosts \
  --listen-address=127.0.0.1 --bind-interfaces \
  --address=${NAMES}127.0.0.1 --local=$NAMES --host-record=home.ipservice.example,127.0.0.1 --address=/#/ </dev/null >"$TMP/dnsmasq.log" 2>&1 &
ip netns exec "$NS" env SERVERS_CERT_FILE="$TMP/cert.pem" dotnet "$DLL" </dev/null >"$TMP/servers.log" 2>&1 &
SERVERS=$!
for _ in $(seq 300); do
  grep -q "servers: ready" "$TMP/servers.log" && break
  kill -0 $SERVERS 2>/dev/null || break
  sleep 0.1
done
grep -q "servers: ready" "$TMP/servers.log" || { echo "netns.sh: servers did not start:" >&2; cat "$TMP/servers.log" "$TMP/dnsmasq.log" >&2; exit 1; }

ip netns exec "$NS" env SSL_CERT_FILE="$TMP/cert.pem" "$@"
