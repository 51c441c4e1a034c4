#!/usr/bin/env bash
# Stops what start.sh started.
root=${1:-/tmp/telberix-mail}
kill "$(cat "$root/smtpd.pid" 2>/dev/null)" 2>/dev/null
doveadm -c "$root/dovecot.conf" stop 2>/dev/null || pkill -f "dovecot -c $root/dovecot.conf"
exit 0
