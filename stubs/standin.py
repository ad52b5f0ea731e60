#!/usr/bin/env python3
# Stand-in for the Twitter, TwitPic and Ping.fm web APIs, which no longer exist.
# The client reaches it through the http_proxy setting (http_proxy=http://127.0.0.1:PORT):
# plain http in absolute form, https via CONNECT (TLS terminated here with a self-made cert).
# All changes are kept in memory only.
import argparse, base64, json, os, re, ssl, struct, subprocess, sys, tempfile, threading, time, zlib
from datetime import datetime, timedelta, timezone
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlsplit, parse_qsl, unquote

LIMIT = 100
DECL = '<?xml version="1.0" encoding="UTF-8"?>\n'
DAYS = 'Mon Tue Wed Thu Fri Sat Sun'.split()
MONTHS = 'Jan Feb Mar Apr May Jun Jul Aug Sep Oct Nov Dec'.split()
HOSTS = ('twitter.com', 'twitpic.com', 'api.ping.fm')
lock = threading.Lock()
db = {}
state = {'next_id': 1, 'media': {}, 'media_n': 36 ** 3, 'txn': 1000, 'hits': {}}


def esc(s):
    return str(s).replace('&', '&amp;').replace('<', '&lt;').replace('>', '&gt;')


def now_str():
    return datetime.now(timezone.utc).strftime('%Y-%m-%d %H:%M:%S')


def tw_time(s):
    d = datetime.strptime(s, '%Y-%m-%d %H:%M:%S')
    return '%s %s %02d %02d:%02d:%02d +0000 %d' % (DAYS[d.weekday()], MONTHS[d.month - 1], d.day,
                                                   d.hour, d.minute, d.second, d.year)


def find_user(name):
    name = str(name or '')
    for i, u in enumerate(db['users']):
        if u['screen_name'].lower() == name.lower() or (name.isdigit() and int(name) == i + 1):
            return u


def uid(u):
    return db['users'].index(u) + 1


def find_status(sid):
    return next((s for s in db['statuses'] if str(s['id']) == sid), None)


def new_id():
    state['next_id'] += 1
    return state['next_id'] - 1


def indent(lines, n=1):
    return ['  ' * n + l for l in lines]


def user_lines(u, tag='user'):
    return ['<%s>' % tag] + indent(['<id>%d</id>' % uid(u), '<name>%s</name>' % esc(u['name']),
            '<screen_name>%s</screen_name>' % esc(u['screen_name']),
            '<profile_image_url>http://twitter.com/profile_images/%s_normal.png</profile_image_url>'
            % esc(u['screen_name'])]) + ['</%s>' % tag]


def status_lines(s, viewer):
    rep = s.get('in_reply_to_status_id')
    return ['<status>'] + indent([
        '<created_at>%s</created_at>' % tw_time(s['created_at']), '<id>%d</id>' % s['id'],
        '<text>%s</text>' % esc(s['text']),
        '<source>%s</source>' % esc('<a href="http://twitter.com/">%s</a>' % s.get('source', 'web')),
        '<truncated>false</truncated>',
        '<in_reply_to_status_id>%s</in_reply_to_status_id>' % ('' if rep is None else rep),
        '<favorited>%s</favorited>' % str(s['id'] in viewer.get('favorites', [])).lower()]
        + user_lines(find_user(s['user']))) + ['</status>']


def dm_lines(m):
    snd, rcp = find_user(m['sender']), find_user(m['recipient'])
    return ['<direct_message>'] + indent([
        '<id>%d</id>' % m['id'], '<sender_id>%d</sender_id>' % uid(snd), '<text>%s</text>' % esc(m['text']),
        '<recipient_id>%d</recipient_id>' % uid(rcp), '<created_at>%s</created_at>' % tw_time(m['created_at']),
        '<sender_screen_name>%s</sender_screen_name>' % esc(snd['screen_name']),
        '<recipient_screen_name>%s</recipient_screen_name>' % esc(rcp['screen_name'])]
        + user_lines(snd, 'sender') + user_lines(rcp, 'recipient')) + ['</direct_message>']


def doc(lines):
    return DECL + '\n'.join(lines) + '\n'


def array(tag, items):
    return doc(['<%s type="array">' % tag] + [l for it in items for l in indent(it)] + ['</%s>' % tag])


def err(code, path, msg):
    return code, doc(['<hash>', '  <request>%s</request>' % esc(path), '  <error>%s</error>' % esc(msg), '</hash>'])


def png(rgb, size):
    def chunk(t, d):
        return struct.pack('>I', len(d)) + t + d + struct.pack('>I', zlib.crc32(t + d) & 0xffffffff)
    raw = (b'\0' + bytes(rgb) * size) * size
    return (b'\x89PNG\r\n\x1a\n' + chunk(b'IHDR', struct.pack('>IIBBBBB', size, size, 8, 2, 0, 0, 0))
            + chunk(b'IDAT', zlib.compress(raw)) + chunk(b'IEND', b''))


def post_status(u, text, source, reply=None):
    s = {'id': new_id(), 'user': u['screen_name'], 'text': text[:140], 'created_at': now_str(),
         'source': source, 'in_reply_to_status_id': reply}
    db['statuses'].append(s)
    return s


def num(v, default):
    return int(v) if str(v or '').isdigit() else default


def twitter(method, path, p, auth):
    m = re.fullmatch(r'/profile_images/(.+)_(normal|bigger)\.png', path)
    if m:
        u = find_user(m.group(1))
        if not u:
            return err(404, path, 'Not found')
        h = zlib.crc32(u['screen_name'].lower().encode())
        return 200, png((h >> 16 & 255, h >> 8 & 255, h & 255), 48 if m.group(2) == 'normal' else 73), 'image/png'
    u = None
    if auth and auth.startswith('Basic '):
        try:
            name, _, pw = base64.b64decode(auth[6:]).decode('utf-8').partition(':')
            u = find_user(name)
            u = u if u and not name.isdigit() and u['password'] == pw else None
        except ValueError:
            pass
    if not u:
        return err(401, path, 'Could not authenticate you.')
    hour = int(time.time()) // 3600 * 3600
    key = (u['screen_name'], hour)
    if path == '/account/rate_limit_status.xml':
        reset = datetime.fromtimestamp(hour + 3600, timezone.utc)
        return 200, doc(['<hash>', '  <remaining-hits type="integer">%d</remaining-hits>'
                         % max(0, LIMIT - state['hits'].get(key, 0)),
                         '  <hourly-limit type="integer">%d</hourly-limit>' % LIMIT,
                         '  <reset-time-in-seconds type="integer">%d</reset-time-in-seconds>' % (hour + 3600),
                         '  <reset-time type="datetime">%s</reset-time>' % reset.isoformat(), '</hash>'])
    if state['hits'].get(key, 0) >= LIMIT:
        return err(400, path, 'Rate limit exceeded. Clients may not make more than %d requests per hour.' % LIMIT)
    state['hits'][key] = state['hits'].get(key, 0) + 1
    me = u['screen_name']
    since = num(p.get('since_id'), 0)
    newest = lambda xs, n=20: sorted((x for x in xs if x['id'] > since), key=lambda x: -x['id'])[:n]
    if path == '/statuses/friends_timeline.xml':
        who = {me.lower()} | {f.lower() for f in u.get('following', [])}
        xs = newest([s for s in db['statuses'] if s['user'].lower() in who], max(1, min(200, num(p.get('count'), 20))))
        return 200, array('statuses', [status_lines(s, u) for s in xs])
    if path == '/statuses/replies.xml':
        xs = newest([s for s in db['statuses'] if '@' + me.lower() in s['text'].lower()])
        return 200, array('statuses', [status_lines(s, u) for s in xs])
    if path == '/direct_messages.xml':
        xs = newest([m for m in db['direct_messages'] if m['recipient'].lower() == me.lower()])
        return 200, array('direct-messages', [dm_lines(m) for m in xs])
    m = re.fullmatch(r'/statuses/show/(\d+)\.xml', path)
    if m:
        s = find_status(m.group(1))
        return (200, doc(status_lines(s, u))) if s else err(404, path, 'No status found with that ID.')
    writing = method in ('POST', 'DELETE')
    if path == '/statuses/update.xml' and writing:
        text = p.get('status', '')
        if not text.strip():
            return err(403, path, 'Status text is empty.')
        return 200, doc(status_lines(post_status(u, text, 'ceTwit', num(p.get('in_reply_to_status_id'), None)), u))
    if path == '/direct_messages/new.xml' and writing:
        r = find_user(p.get('user'))
        if not r:
            return err(404, path, 'Recipient not found.')
        if not p.get('text', '').strip():
            return err(403, path, 'Message text is empty.')
        dm = {'id': new_id(), 'sender': me, 'recipient': r['screen_name'], 'text': p['text'][:140],
              'created_at': now_str()}
        db['direct_messages'].append(dm)
        return 200, doc(dm_lines(dm))
    m = re.fullmatch(r'/friendships/(create|destroy)/(.+)\.xml', path)
    if m and writing:
        f = find_user(unquote(m.group(2)))
        if not f:
            return err(404, path, 'User not found.')
        fol = u.setdefault('following', [])
        has = f['screen_name'].lower() in [x.lower() for x in fol]
        if m.group(1) == 'create':
            if has or f is u:
                return err(403, path, "You can't follow yourself." if f is u else
                           'Could not follow user: %s is already on your list.' % f['screen_name'])
            fol.append(f['screen_name'])
        else:
            if not has:
                return err(403, path, 'You are not friends with the specified user.')
            fol[:] = [x for x in fol if x.lower() != f['screen_name'].lower()]
        return 200, doc(user_lines(f))
    m = re.fullmatch(r'/(favorites|statuses)/(create|destroy)/(\d+)\.xml', path)
    if m and writing and m.group(1, 2) != ('statuses', 'create'):
        s = find_status(m.group(3))
        if not s:
            return err(404, path, 'No status found with that ID.')
        favs = u.setdefault('favorites', [])
        if m.group(1) == 'statuses':
            if s['user'].lower() != me.lower():
                return err(403, path, "You may not delete another user's status.")
            db['statuses'].remove(s)
        elif m.group(2) == 'create':
            favs.append(s['id']) if s['id'] not in favs else None
        elif s['id'] in favs:
            favs.remove(s['id'])
        return 200, doc(status_lines(s, u))
    return err(404, path, 'Not found')


def multipart(body, ctype):
    m = re.search(r'boundary="?([^";]+)"?', ctype)
    out = {}
    for part in body.split(b'--' + m.group(1).encode())[1:] if m else []:
        if part.startswith(b'--'):
            break
        head, _, data = part.partition(b'\r\n\r\n')
        n = re.search(rb'\bname="([^"]*)"', head)
        if n:
            out[n.group(1).decode()] = data[:-2] if data.endswith(b'\r\n') else data
    return out


def twitpic(method, path, body, ctype):
    m = re.fullmatch(r'/(\w+)-thumb\.jpg', path)
    if m and m.group(1) in state['media']:
        data = state['media'][m.group(1)]
        kind = ('image/png' if data.startswith(b'\x89PNG') else 'image/jpeg' if data.startswith(b'\xff\xd8')
                else 'image/gif' if data.startswith(b'GIF8') else 'application/octet-stream')
        return 200, data, kind
    if path != '/api/uploadAndPost' or method != 'POST':
        return 404, 'Not found', 'text/plain'
    f = multipart(body, ctype)
    t = lambda k: f.get(k, b'').decode('utf-8', 'replace')
    u = find_user(t('username'))
    fail = '<rsp stat="fail">\n  <err code="%s" msg="%s" />\n</rsp>\n'
    if not u or u['password'] != t('password') or t('username').isdigit():
        return 200, DECL + fail % (1001, 'Invalid twitter username or password')
    if not f.get('media'):
        return 200, DECL + fail % (1002, 'Image not found')
    n, mid = state['media_n'], ''
    state['media_n'] += 1
    while n:
        n, r = divmod(n, 36)
        mid = '0123456789abcdefghijklmnopqrstuvwxyz'[r] + mid
    state['media'][mid] = f['media']
    url = 'http://twitpic.com/' + mid
    s = post_status(u, (t('message') + ' ' + url).strip(), 'TwitPic')
    return 200, DECL + ('<rsp status="ok">\n  <statusid>%d</statusid>\n  <userid>%d</userid>\n  <mediaid>%s</mediaid>\n'
                        '  <mediaurl>%s</mediaurl>\n</rsp>\n' % (s['id'], uid(u), mid, url))


def pingfm(method, path, p):
    if path != '/v1/user.post':
        return 404, 'Not found', 'text/plain'
    state['txn'] += 1
    u = next((x for x in db['users'] if p.get('user_app_key') and x.get('pingfm_key') == p['user_app_key']), None)
    msg = None if u and p.get('body', '').strip() else 'User application key is invalid.' if not u \
        else 'Message body is empty.'
    if not msg:
        post_status(u, p['body'], 'Ping.fm')
    return 200, ('<?xml version="1.0"?>\n<rsp status="%s">\n  <transaction>%d</transaction>\n  <method>user.post'
                 '</method>\n%s</rsp>\n' % ('FAIL' if msg else 'OK', state['txn'],
                                            '  <message>%s</message>\n' % msg if msg else ''))


class Handler(BaseHTTPRequestHandler):
    protocol_version = 'HTTP/1.1'
    tunnel = None

    def handle(self):
        try:
            super().handle()
        except (ConnectionError, ssl.SSLError) as e:
            self.log_message('connection dropped: %s', e)

    def log_request(self, code='-', size='-'):
        pass

    def log_message(self, fmt, *args):
        sys.stderr.write('%s %s\n' % (time.strftime('%H:%M:%S'), fmt % args))

    def reply(self, code, body, ctype='application/xml; charset=utf-8', extra=()):
        body = body.encode('utf-8') if isinstance(body, str) else body
        self.send_response(code)
        for k, v in [('Content-Type', ctype), ('Content-Length', str(len(body)))] + list(extra):
            self.send_header(k, v)
        self.end_headers()
        if self.command != 'HEAD':
            self.wfile.write(body)

    def do_CONNECT(self):
        host = self.path.rsplit(':', 1)[0].lower()
        self.log_message('CONNECT %s', self.path)
        if host not in HOSTS:
            self.close_connection = True
            return self.reply(404, 'Unknown host', 'text/plain')
        self.send_response(200, 'Connection established')
        self.end_headers()
        self.wfile.flush()
        try:
            self.connection = self.server.ssl_ctx.wrap_socket(self.connection, server_side=True)
        except (ssl.SSLError, OSError) as e:
            self.log_message('TLS handshake with client failed: %s', e)
            self.close_connection = True
            return
        self.rfile = self.connection.makefile('rb')
        self.wfile = self.connection.makefile('wb', 0)
        self.tunnel = host

    def do_GET(self):
        url = urlsplit(self.path)
        host = (url.hostname or (self.headers.get('Host') or self.tunnel or '').rsplit(':', 1)[0]).lower()
        path = url.path or '/'
        n = int(self.headers.get('Content-Length') or 0)
        body = self.rfile.read(n) if n else b''
        ctype = self.headers.get('Content-Type', '')
        p = dict(parse_qsl(url.query, keep_blank_values=True))
        if 'multipart' not in ctype:
            p.update(parse_qsl(body.decode('utf-8', 'replace'), keep_blank_values=True))
        with lock:
            try:
                if host == 'twitter.com':
                    res = twitter(self.command, path, p, self.headers.get('Authorization'))
                elif host == 'twitpic.com':
                    res = twitpic(self.command, path, body, ctype)
                elif host == 'api.ping.fm':
                    res = pingfm(self.command, path, p)
                else:
                    res = (404, 'Unknown host', 'text/plain')
            except Exception as e:
                res = (500, 'Internal error: %r' % e, 'text/plain')
        code, out, kind = (res + ('application/xml; charset=utf-8',))[:3]
        extra = [('WWW-Authenticate', 'Basic realm="Twitter API"')] if code == 401 else []
        self.log_message('%s %s://%s%s -> %d', self.command, 'https' if self.tunnel else 'http', host,
                         path + ('?' + url.query if url.query else ''), code)
        self.reply(code, out, kind, extra)

    do_POST = do_DELETE = do_PUT = do_HEAD = do_GET


def main():
    ap = argparse.ArgumentParser()
    ap.add_argument('--port', type=int, default=8080)
    ap.add_argument('--data', default=os.path.join(os.path.dirname(os.path.abspath(__file__)), 'data.json'))
    ap.add_argument('--cert-dir', default=os.path.join(tempfile.gettempdir(), 'standin-cert'))
    a = ap.parse_args()
    with open(a.data, encoding='utf-8') as f:
        db.update(json.load(f))
    for k in ('users', 'statuses', 'direct_messages'):
        db.setdefault(k, [])
    state['next_id'] = max([x['id'] for x in db['statuses'] + db['direct_messages']] + [0]) + 1
    cert, key = os.path.join(a.cert_dir, 'cert.pem'), os.path.join(a.cert_dir, 'key.pem')
    if not (os.path.exists(cert) and os.path.exists(key)):
        os.makedirs(a.cert_dir, exist_ok=True)
        subprocess.run(['openssl', 'req', '-x509', '-newkey', 'rsa:2048', '-nodes', '-days', '3650',
                        '-subj', '/CN=twitter.com', '-addext',
                        'subjectAltName=DNS:twitter.com,DNS:twitpic.com,DNS:api.ping.fm',
                        '-addext', 'basicConstraints=critical,CA:TRUE', '-keyout', 'key.pem', '-out', 'cert.pem'],
                       cwd=a.cert_dir, check=True, stdout=subprocess.DEVNULL, stderr=subprocess.DEVNULL)
    srv = ThreadingHTTPServer(('127.0.0.1', a.port), Handler)
    srv.ssl_ctx = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
    srv.ssl_ctx.load_cert_chain(cert, key)
    print('listening on 127.0.0.1:%d' % srv.server_address[1], flush=True)
    try:
        srv.serve_forever()
    except KeyboardInterrupt:
        pass


if __name__ == '__main__':
    main()
