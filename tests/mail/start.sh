#!/usr/bin/env bash
# Starts the mail platform on loopback: SMTP (aiosmtpd) on 2525 and POP3 (dovecot) on 2110,
# with the Maildirs under $1 (default /tmp/telberix-mail). Accounts: see users.
set -e
here=$(cd "$(dirname "$0")" && pwd)
root=${1:-/tmp/telberix-mail}
mkdir -p "$root/run" "$root/state"
chmod 777 "$root"
sed "s#MAILROOT#$root#g; s#HERE#$here#g" "$here/dovecot.conf" > "$root/dovecot.conf"
dovecot -c "$root/dovecot.conf"
/usr/bin/python3 "$here/smtpd.py" 2525 "$root" "$here/users" > "$root/smtpd.log" 2>&1 &
echo $! > "$root/smtpd.pid"
for i in $(seq 50); do
	(exec 3<>/dev/tcp/127.0.0.1/2525) 2>/dev/null && (exec 3<>/dev/tcp/127.0.0.1/2110) 2>/dev/null && exit 0
	sleep 0.2
done
echo "mail servers did not start"; cat "$root/dovecot.log" "$root/smtpd.log" 2>/dev/null; exit 1
