"""SMTP server for tests and tries: takes mail on loopback and writes it into the Maildir of
each recipient under the mail root, where dovecot serves it over POP3.
AUTH LOGIN/PLAIN is offered (without TLS) and checked against the users file.
usage: /usr/bin/python3 smtpd.py <port> <mailroot> <users-file>"""
import os, sys, time, asyncio
from aiosmtpd.controller import Controller
from aiosmtpd.smtp import AuthResult, LoginPassword

port, root, users_file = int(sys.argv[1]), sys.argv[2], sys.argv[3]
os.umask(0)  # dovecot reads and moves the mails as the mail user
users = {}
for line in open(users_file):
    name, _, rest = line.strip().partition(':')
    if name:
        users[name] = rest.split(':')[0].replace('{PLAIN}', '')


def authenticator(server, session, envelope, mechanism, auth_data):
    ok = isinstance(auth_data, LoginPassword) and users.get(auth_data.login.decode()) == auth_data.password.decode()
    return AuthResult(success=ok)


class Handler:
    async def handle_DATA(self, server, session, envelope):
        for rcpt in envelope.rcpt_tos:
            box = os.path.join(root, rcpt.lower())
            for sub in ('tmp', 'new', 'cur'):
                os.makedirs(os.path.join(box, sub), exist_ok=True)
            name = '%d.%d_%d.smtpd' % (time.time(), os.getpid(), time.perf_counter_ns())
            with open(os.path.join(box, 'tmp', name), 'wb') as f:
                f.write(envelope.original_content)
            os.rename(os.path.join(box, 'tmp', name), os.path.join(box, 'new', name))
        return '250 OK'


controller = Controller(Handler(), hostname='127.0.0.1', port=port, authenticator=authenticator,
                        auth_required=False, auth_require_tls=False)
controller.start()
print('smtpd on 127.0.0.1:%d' % port, flush=True)
try:
    asyncio.get_event_loop().run_forever()
except KeyboardInterrupt:
    pass
