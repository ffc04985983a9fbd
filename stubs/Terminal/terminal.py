#!/usr/bin/env python3
"""Stand-in for a weighing terminal (no terminal is attached here), Python 3 standard library.

Listens on 127.0.0.1:PORT for the program's messages ("<terminal id>|<ticket>|<command><EOF>", see
ManagerLibrary.SocketClients, set by the setting Terminals = "127.0.0.1:PORT") and, for each one
addressed to its own id, appends "<command> <ticket>" to the file OUT (standard output without it).

    python3 stubs/Terminal/terminal.py --port 9100 --id <GUID> [--out FILE]
"""
import argparse
import socketserver
import sys


class Handler(socketserver.StreamRequestHandler):
    def handle(self):
        for message in self.rfile.read().decode('utf-8').split('<EOF>'):
            fields = message.split('|')
            if len(fields) >= 3 and fields[0].lower() == ARGS.id.lower():
                out = open(ARGS.out, 'a') if ARGS.out else sys.stdout
                out.write('%s %s\n' % (fields[-1], '|'.join(fields[1:-1])))
                out.flush()


if __name__ == '__main__':
    ap = argparse.ArgumentParser(description='Weighing terminal stand-in.')
    ap.add_argument('--port', type=int, default=9100)
    ap.add_argument('--id', required=True, help="the terminal's id, a GUID")
    ap.add_argument('--out', help='file the received tickets are appended to')
    ARGS = ap.parse_args()
    socketserver.ThreadingTCPServer(('127.0.0.1', ARGS.port), Handler).serve_forever()
