#!/usr/bin/env python3
"""Stand-in for the vendor's web services, for development and tests (Python 3, standard library).

One HTTP server on 127.0.0.1 that keeps what it is sent in the folder DIR:
- Connectivity (SOAP, POST .../Connectivity.asmx): SetConnectionString keeps a connection string
  (encrypted by the program) under its name in DIR/connections.json, GetConnectionStrings returns them.
- Updates (GET): a folder under DIR answers with the highest version among its subfolders, so
  DIR/Updates/DesktopUS/1.2.0.0/ makes 1.2.0.0 the latest version of DesktopUS; a file is sent as it
  is (DIR/Updates/TelreTia.Common.Updater.exe, the updater), a missing one is 404.
- iW8 cloud sync (POST to any other path): the body is appended to the file of that path under DIR,
  which a GET returns.

    python3 stubs/WebServices/webservices.py --port 8733 --data DIR
"""
import argparse
import http.server
import json
import os
import re
from xml.sax.saxutils import escape

NS = 'http://tempuri.org/'


def soap(body):
    return ('<?xml version="1.0" encoding="utf-8"?><soap:Envelope xmlns:soap="http://schemas.xmlsoap.org/soap/envelope/">'
            '<soap:Body>%s</soap:Body></soap:Envelope>' % body).encode()


def field(xml, name):
    m = re.search(r'<(?:\w+:)?%s(?:\s[^>]*)?>(.*?)</(?:\w+:)?%s>' % (name, name), xml, re.S)
    return m.group(1).replace('&lt;', '<').replace('&gt;', '>').replace('&quot;', '"').replace('&amp;', '&') if m else ''


def version(name):
    return tuple(int(p) for p in name.split('.')) if re.fullmatch(r'\d+(\.\d+)*', name) else None


class Handler(http.server.BaseHTTPRequestHandler):
    def log_message(self, *args):
        pass

    def path_in_data(self):
        return os.path.join(DATA, *[p for p in self.path.split('?')[0].split('/') if p not in ('', '.', '..')])

    def answer(self, body, status=200, kind='text/plain; charset=utf-8'):
        self.send_response(status)
        self.send_header('Content-Type', kind)
        self.send_header('Content-Length', str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def do_GET(self):
        path = self.path_in_data()
        if os.path.isdir(path):
            versions = [v for v in (version(n) for n in os.listdir(path)) if v]
            self.answer('.'.join(map(str, max(versions))).encode() if versions else b'')
        elif os.path.isfile(path):
            with open(path, 'rb') as f:
                self.answer(f.read(), kind='application/octet-stream')
        else:
            self.answer(b'', 404)

    def do_POST(self):
        body = self.rfile.read(int(self.headers.get('Content-Length', 0)))
        if self.path.lower().endswith('.asmx'):
            return self.connectivity(body.decode('utf-8'))
        path = self.path_in_data()
        os.makedirs(os.path.dirname(path), exist_ok=True)
        with open(path, 'ab') as f:
            f.write(body + b'\n')
        self.answer(b'OK')

    def connectivity(self, xml):
        store = os.path.join(DATA, 'connections.json')
        connections = json.load(open(store)) if os.path.exists(store) else {}
        action = self.headers.get('SOAPAction', '').strip('"').rsplit('/', 1)[-1]
        if action == 'SetConnectionString':
            connections[field(xml, 'name')] = [field(xml, 'providerName'), field(xml, 'connectionString')]
            with open(store, 'w') as f:
                json.dump(connections, f)
            result = ''
        elif action == 'GetConnectionStrings':
            result = '<GetConnectionStringsResult>%s</GetConnectionStringsResult>' % ''.join(
                '<SerializableConnectionString><Name>%s</Name><ConnectionString>%s</ConnectionString>'
                '<ProviderName>%s</ProviderName></SerializableConnectionString>' % (escape(n), escape(c), escape(p))
                for n, (p, c) in connections.items())
        else:
            return self.answer(b'unknown SOAPAction', 500)
        self.answer(soap('<%sResponse xmlns="%s">%s</%sResponse>' % (action, NS, result, action)), kind='text/xml; charset=utf-8')


if __name__ == '__main__':
    ap = argparse.ArgumentParser(description='Stand-in for the Connectivity, update and iW8 sync web services.')
    ap.add_argument('--port', type=int, default=8733)
    ap.add_argument('--data', required=True, help='folder of what the services keep')
    args = ap.parse_args()
    DATA = os.path.abspath(args.data)
    os.makedirs(DATA, exist_ok=True)
    http.server.ThreadingHTTPServer(('127.0.0.1', args.port), Handler).serve_forever()
