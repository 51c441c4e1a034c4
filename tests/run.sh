#!/usr/bin/env bash
# Installs what the tests need (Debian packages), starts Xvfb and the mail servers on loopback,
# and runs the tests. Its exit code is that of `dotnet test`.
set -u
here=$(cd "$(dirname "$0")" && pwd)
root=$(cd "$here/.." && pwd)

need=""
for p in mono-complete xvfb xauth dovecot-pop3d python3-aiosmtpd; do
	dpkg -s "$p" >/dev/null 2>&1 || need="$need $p"
done
if [ -n "$need" ]; then
	export DEBIAN_FRONTEND=noninteractive
	apt-get update -qq >/dev/null && apt-get install -y -qq --no-install-recommends $need >/dev/null || { echo "could not install:$need"; exit 1; }
fi

export MONO_IOMAP=all
xvfb=""
mailroot=$(mktemp -d /tmp/telberix-mail.XXXXXX)
trap '[ -n "$xvfb" ] && kill $xvfb 2>/dev/null; bash "$here/mail/stop.sh" "$mailroot"' EXIT
if [ -z "${DISPLAY:-}" ]; then
	Xvfb :97 -screen 0 1024x768x24 -nolisten tcp >/dev/null 2>&1 &
	xvfb=$!
	export DISPLAY=:97
	sleep 1
fi
bash "$here/mail/start.sh" "$mailroot" || exit 1
export TELBERIX_MAILROOT=$mailroot

cd "$root" && dotnet test tests/Tests.csproj "$@"
