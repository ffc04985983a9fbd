#!/usr/bin/env python3
"""Stand-in for Microsoft SQL Server, for development and tests where SQL Server can't run.

A small TDS 7.4 server (Python 3, standard library only) on 127.0.0.1 that System.Data.SqlClient
(tested with Mono 6.8) connects to with a user name and password and no TLS. Each database is one
SQLite file, DIR/<name>.sqlite; `master` always exists. It holds no program logic: it runs what the
client sends, translated from T-SQL to SQLite (tsql.py).

    python3 stubs/SqlServer/sqlserver.py --port 1433 --data DIR [--password PWD]

Supported: login (any user; with --password, another password fails with error 18456; a missing
Initial Catalog fails with 4060), SQL batches with or without semicolons, RPC (sp_executesql,
sp_prepexec/sp_execute, stored procedures by name) with parameters of every common type including
nvarchar(max)/varbinary(max), CREATE/ALTER/DROP PROCEDURE (kept in the table __procs of the
database file; the body is T-SQL with IF/ELSE, BEGIN/END, DECLARE, SET, SELECT, DML, EXEC, RETURN),
IDENTITY and SCOPE_IDENTITY()/@@IDENTITY, CREATE/DROP DATABASE, BACKUP DATABASE (a copy of its file), USE, CREATE/ALTER/DROP TABLE/INDEX/
VIEW, transactions (BEGIN TRAN/COMMIT/ROLLBACK and the client's transaction-manager requests), errors
as ERROR tokens (the connection stays usable), SET NOCOUNT/FMTONLY/NO_BROWSETABLE (key information
for SqlCommandBuilder), catalog views (sysobjects, sysdatabases, sys.objects/tables/procedures/
databases, INFORMATION_SCHEMA.TABLES/COLUMNS), result columns typed from the declared column types,
several connections at once and pooled connections (reset flag).
Not supported: TLS, MARS, Windows authentication, cursors, WHILE, TRY/CATCH, table variables,
cross-database names (db..table reads the current database).
"""
import argparse
import datetime
import decimal
import itertools
import os
import re
import socketserver
import sqlite3
import struct
import sys
import traceback
import uuid

sys.path.insert(0, os.path.dirname(os.path.abspath(__file__)))
sys.dont_write_bytecode = True                  # no __pycache__ in the repository
from tsql import (FUNCS, TsqlError, coldef, convert, create_table, etype, fmt_dt, key, match,  # noqa: E402
                  nocase, objname, parse, parse_proc, quote, render, select_items, split_top, sqltype,
                  to_datetime, to_number, tokenize, translate, type_text, value_type)

VERSION = ('Microsoft SQL Server 2019 (RTM) - 15.0.2000.5 (X64)\n\tStand-in: TDS 7.4 server over SQLite %s'
           % sqlite3.sqlite_version)
COLLATION = bytes.fromhex('0904d00034')          # SQL_Latin1_General_CP1_CI_AS
SYSTYPES = {'__identity': 'numeric(38,0)', '__rowcount': 'int', '__trancount': 'int', '__version': 'nvarchar(300)',
            '__spid': 'smallint', '__error': 'int', '__servername': 'nvarchar(128)'}
SETUP = """
CREATE TABLE IF NOT EXISTS main.__procs (name TEXT PRIMARY KEY COLLATE NOCASE, definition TEXT, created datetime);
CREATE TEMP TABLE sysdatabases (name nvarchar(128), dbid smallint, crdate datetime, filename nvarchar(260));
CREATE TEMP VIEW sys_databases AS SELECT name, dbid AS database_id, crdate AS create_date FROM sysdatabases;
CREATE TEMP VIEW sysobjects AS
  SELECT name, rowid AS id, CASE type WHEN 'table' THEN 'U' WHEN 'view' THEN 'V' ELSE 'TR' END AS xtype,
         CASE type WHEN 'table' THEN 'U' WHEN 'view' THEN 'V' ELSE 'TR' END AS type, 1 AS uid, 0 AS parent_obj,
         NULL AS crdate
  FROM main.sqlite_master WHERE type IN ('table', 'view', 'trigger') AND name NOT LIKE 'sqlite%' AND name <> '__procs'
  UNION ALL SELECT name, 1000000000 + rowid, 'P', 'P', 1, 0, created FROM main.__procs;
CREATE TEMP VIEW sys_objects AS SELECT name, id AS object_id, type, CASE type WHEN 'U' THEN 'USER_TABLE'
  WHEN 'V' THEN 'VIEW' WHEN 'P' THEN 'SQL_STORED_PROCEDURE' ELSE 'SQL_TRIGGER' END AS type_desc, 1 AS schema_id,
  crdate AS create_date FROM sysobjects;
CREATE TEMP VIEW sys_tables AS SELECT * FROM sys_objects WHERE type = 'U';
CREATE TEMP VIEW sys_procedures AS SELECT * FROM sys_objects WHERE type = 'P';
CREATE TEMP VIEW sys_columns AS SELECT o.id AS object_id, p.name, p.cid + 1 AS column_id,
  CASE WHEN p."notnull" OR p.pk THEN 0 ELSE 1 END AS is_nullable,
  CASE WHEN p.type = 'INTEGER' AND p.pk THEN 1 ELSE 0 END AS is_identity
  FROM sysobjects o JOIN pragma_table_info(o.name) p WHERE o.type IN ('U', 'V');
CREATE TEMP VIEW information_schema_tables AS SELECT db_name() AS TABLE_CATALOG, 'dbo' AS TABLE_SCHEMA,
  name AS TABLE_NAME, CASE type WHEN 'V' THEN 'VIEW' ELSE 'BASE TABLE' END AS TABLE_TYPE
  FROM sysobjects WHERE type IN ('U', 'V');
CREATE TEMP VIEW information_schema_columns AS SELECT db_name() AS TABLE_CATALOG, 'dbo' AS TABLE_SCHEMA,
  m.name AS TABLE_NAME, p.name AS COLUMN_NAME, p.cid + 1 AS ORDINAL_POSITION, p.dflt_value AS COLUMN_DEFAULT,
  CASE WHEN p."notnull" OR p.pk THEN 'NO' ELSE 'YES' END AS IS_NULLABLE, tsql_typeinfo(p.type, 0) AS DATA_TYPE,
  tsql_typeinfo(p.type, 1) AS CHARACTER_MAXIMUM_LENGTH, tsql_typeinfo(p.type, 2) AS NUMERIC_PRECISION,
  tsql_typeinfo(p.type, 3) AS NUMERIC_SCALE
  FROM main.sqlite_master m JOIN pragma_table_info(m.name) p
  WHERE m.type IN ('table', 'view') AND m.name NOT LIKE 'sqlite%' AND m.name <> '__procs';
"""
ERRORS = [(r'no such table: (?:\w+\.)?(.*)', 208, "Invalid object name '{0}'."),
          (r'no such column: (.*)', 207, "Invalid column name '{0}'."),
          (r'ambiguous column name: (.*)', 209, "Ambiguous column name '{0}'."),
          (r'(?:UNIQUE|PRIMARY KEY) constraint failed: (\w+)', 2627,
           "Violation of PRIMARY KEY or UNIQUE KEY constraint. Cannot insert duplicate key in object 'dbo.{0}'."),
          (r'NOT NULL constraint failed: (\w+)\.(\w+)', 515,
           "Cannot insert the value NULL into column '{1}', table '{0}'; column does not allow nulls."),
          (r'(?:table|index|view) "?(.*?)"? already exists', 2714, "There is already an object named '{0}' in the database."),
          (r'near "(.*)": syntax error', 102, "Incorrect syntax near '{0}'."),
          (r'incomplete input', 102, 'Incorrect syntax near the end of the batch.'),
          (r'no such function: (.*)', 195, "'{0}' is not a recognized built-in function name."),
          (r'You did not supply a value for binding parameter :(\w+)', 137, 'Must declare the scalar variable "@{0}".'),
          (r'database is locked', 1222, 'Lock request time out period exceeded.')]
PROCIDS = {10: 'sp_executesql', 11: 'sp_prepare', 12: 'sp_execute', 13: 'sp_prepexec', 15: 'sp_unprepare'}
CURCMD = {'SELECT': 0xC1, 'INSERT': 0xC3, 'DELETE': 0xC4, 'UPDATE': 0xC5}


# ---------------------------------------------------------------- TDS encoding

def u8(n):
    return bytes([n])


def b_varchar(s):
    b = s.encode('utf-16le')
    return u8(len(b) // 2) + b


def us_varchar(s):
    b = s.encode('utf-16le')
    return struct.pack('<H', len(b) // 2) + b


def token(tid, body):
    return u8(tid) + struct.pack('<H', len(body)) + body


def env(typ, new, old=''):
    return token(0xE3, u8(typ) + b_varchar(new) + b_varchar(old))


def message(tid, number, text, cls):
    """INFO (0xAB) or ERROR (0xAA) token."""
    return token(tid, struct.pack('<iBB', number, 1, cls) + us_varchar(text) + b_varchar('STANDIN')
                 + b_varchar('') + struct.pack('<i', 1))


def done(tid, status, count=0, curcmd=0):
    """DONE (0xFD), DONEPROC (0xFE) or DONEINPROC (0xFF): status 1 more, 2 error, 0x10 count, 0x20 attention."""
    return u8(tid) + struct.pack('<HHQ', status, curcmd, count)


FIXED = {('int', 1): 0x30, ('int', 2): 0x34, ('int', 4): 0x38, ('int', 8): 0x7F, ('bit', 1): 0x32,
         ('float', 4): 0x3B, ('float', 8): 0x3E, ('datetime', 8): 0x3D}


def is_plp(t):
    kind, n, _ = t
    return kind in ('nvarchar', 'varbinary') and n is not None and (n < 0 or n > (4000 if kind == 'nvarchar' else 8000))


def type_info(t, nullable=True):
    """TYPE_INFO of a column or parameter of type t = sqltype(...). Columns that are NOT NULL use the
    fixed-length types: the client picks the wire format from the nullable flag."""
    kind, n, s = t
    if not nullable and (kind, n) in FIXED:
        return u8(FIXED[kind, n])
    if kind in ('nvarchar', 'varbinary'):
        size = 0xFFFF if is_plp(t) else 2 * (n or 4000) if kind == 'nvarchar' else n or 8000
        return u8(0xE7 if kind == 'nvarchar' else 0xA5) + struct.pack('<H', size) + (COLLATION if kind == 'nvarchar' else b'')
    return {'int': bytes([0x26, n]), 'bit': b'\x68\x01', 'float': bytes([0x6D, n]), 'datetime': b'\x6f\x08',
            'decimal': bytes([0x6A, 17, n, s]), 'date': b'\x28', 'datetime2': bytes([0x2A, s]),
            'time': bytes([0x29, s]), 'guid': b'\x24\x10'}[kind]


def time_bytes(dt, scale):
    units = round((dt.hour * 3600 + dt.minute * 60 + dt.second + dt.microsecond / 1e6) * 10 ** scale)
    return units.to_bytes(3 if scale <= 2 else 4 if scale <= 4 else 5, 'little')


def encode(t, v, nullable=True):
    """A value (as SQLite holds it) in the TDS format of type t."""
    kind, n, s = t
    if kind in ('nvarchar', 'varbinary'):
        if v is not None:
            v = convert('nvarchar(max)', v).encode('utf-16le') if kind == 'nvarchar' else convert('varbinary(max)', v)
        if is_plp(t):
            if v is None:
                return b'\xff' * 8
            chunks = b''.join(struct.pack('<I', len(v[i:i + 8000])) + v[i:i + 8000] for i in range(0, len(v), 8000))
            return struct.pack('<Q', len(v)) + chunks + b'\0\0\0\0'
        return b'\xff\xff' if v is None else struct.pack('<H', len(v)) + v
    if v is None:
        return b'\0' if nullable or (kind, n) not in FIXED else bytes(n)
    if kind == 'int':
        try:
            body = int(to_number(v, 'int') if not isinstance(v, float) else v).to_bytes(n, 'little', signed=n > 1)
        except OverflowError:
            raise TsqlError(8115, 'Arithmetic overflow error converting expression to data type %s.'
                            % {1: 'tinyint', 2: 'smallint', 4: 'int', 8: 'bigint'}[n])
    elif kind == 'bit':
        body = u8(bool(to_number(v, 'bit')))
    elif kind == 'float':
        body = struct.pack('<f' if n == 4 else '<d', float(to_number(v, 'float')))
    elif kind == 'datetime':
        dt = to_datetime(v)
        days, ticks = (dt - datetime.datetime(1900, 1, 1)).days, round(
            (dt.hour * 3600 + dt.minute * 60 + dt.second + dt.microsecond / 1e6) * 300)
        body = struct.pack('<iI', days + ticks // 25920000, ticks % 25920000)
    elif kind == 'decimal':
        num = to_number(v, 'decimal')
        d = decimal.Decimal(repr(num) if isinstance(num, float) else num)
        m = int(d.scaleb(s, decimal.Context(prec=60)).to_integral_value(decimal.ROUND_HALF_UP))
        body = u8(m >= 0) + abs(m).to_bytes(16, 'little')
    elif kind == 'guid':
        body = uuid.UUID(str(v)).bytes_le
    else:
        dt = to_datetime(v)
        date = (dt.date().toordinal() - 1).to_bytes(3, 'little')
        body = date if kind == 'date' else time_bytes(dt, s) + (date if kind == 'datetime2' else b'')
    return (u8(len(body)) if nullable or (kind, n) not in FIXED else b'') + body


# ---------------------------------------------------------------- TDS decoding (RPC parameters)

class Reader:
    def __init__(self, data, pos=0):
        self.data, self.pos = data, pos

    def take(self, n):
        self.pos += n
        return self.data[self.pos - n:self.pos]

    def num(self, fmt):
        return struct.unpack(fmt, self.take(struct.calcsize(fmt)))[0]

    def bvarchar(self):
        return self.take(2 * self.num('<B')).decode('utf-16le')

    def plp(self):
        if self.num('<Q') == 0xFFFFFFFFFFFFFFFF:
            return None
        out = b''
        while True:
            n = self.num('<I')
            if not n:
                return out
            out += self.take(n)


def headers(data):
    """Length of the ALL_HEADERS that starts each request."""
    return struct.unpack_from('<I', data)[0]


FIXLEN = {0x1F: 0, 0x30: 1, 0x32: 1, 0x34: 2, 0x38: 4, 0x7F: 8, 0x3B: 4, 0x3E: 8, 0x3A: 4, 0x3D: 8, 0x3C: 8, 0x7A: 4}


def read_param(r):
    """One RPC parameter -> (key, status, declared type, value as SQLite holds it, name as sent)."""
    name, status, t = r.bvarchar(), r.num('<B'), r.num('<B')
    p = s = 0
    if t in FIXLEN:
        size = FIXLEN[t]
        raw = r.take(size) if size else None
    elif t in (0x26, 0x68, 0x6D, 0x6E, 0x6F, 0x24, 0x6A, 0x6C, 0x37, 0x3F, 0x28, 0x29, 0x2A, 0x2B):
        size = 3 if t == 0x28 else r.num('<B')
        if t in (0x6A, 0x6C, 0x37, 0x3F):
            p, s = r.num('<B'), r.num('<B')
        elif t in (0x29, 0x2A, 0x2B):
            s = size
        n = r.num('<B')
        raw = r.take(n) if n else None
    elif t in (0xA5, 0xA7, 0xAD, 0xAF, 0xE7, 0xEF):
        size = r.num('<H')
        if t in (0xA7, 0xAF, 0xE7, 0xEF):
            r.take(5)
        if size == 0xFFFF:
            raw = r.plp()
        else:
            n = r.num('<H')
            raw = None if n == 0xFFFF else r.take(n)
    elif t in (0x22, 0x23, 0x63):
        size = r.num('<I')
        if t != 0x22:
            r.take(5)
        n = r.num('<I')
        raw = None if n == 0xFFFFFFFF else r.take(n)
    else:
        raise TsqlError(8016, 'Parameter %s: TDS type 0x%02X is not supported by the stand-in.' % (name, t))
    decl, value = decode(t, size, p, s, raw)
    return name.lstrip('@').lower(), status, decl, value, name


def decode(t, size, p, s, raw):
    if t in (0x30, 0x34, 0x38, 0x7F, 0x26):
        decl = {1: 'tinyint', 2: 'smallint', 4: 'int', 8: 'bigint'}[size]
        return decl, raw and int.from_bytes(raw, 'little', signed=size > 1)
    if t in (0x32, 0x68):
        return 'bit', raw and int(raw[0] != 0)
    if t in (0x3B, 0x3E, 0x6D):
        return ('real', raw and struct.unpack('<f', raw)[0]) if size == 4 else ('float', raw and struct.unpack('<d', raw)[0])
    if t in (0x3C, 0x7A, 0x6E):
        if raw and len(raw) == 8:
            hi, lo = struct.unpack('<iI', raw)
            return 'money', float(decimal.Decimal(hi << 32 | lo).scaleb(-4))
        return 'money', raw and float(decimal.Decimal(struct.unpack('<i', raw)[0]).scaleb(-4))
    if t in (0x3D, 0x3A, 0x6F):
        if raw is None:
            return 'datetime', None
        days, ticks = struct.unpack('<iI', raw) if len(raw) == 8 else (struct.unpack('<H', raw[:2])[0],
                                                                        struct.unpack('<H', raw[2:])[0] * 18000)
        dt = datetime.datetime(1900, 1, 1) + datetime.timedelta(days=days, milliseconds=round(ticks * 10 / 3))
        return 'datetime', fmt_dt(dt)
    if t in (0x6A, 0x6C, 0x37, 0x3F):
        if raw is None:
            return 'decimal(%d,%d)' % (p, s), None
        d = decimal.Decimal(int.from_bytes(raw[1:], 'little') * (1 if raw[0] else -1)).scaleb(-s)
        return 'decimal(%d,%d)' % (p, s), int(d) if s == 0 else float(d)
    if t == 0x24:
        return 'uniqueidentifier', raw and str(uuid.UUID(bytes_le=raw)).upper()
    if t in (0x28, 0x29, 0x2A, 0x2B):
        decl = {0x28: 'date', 0x29: 'time(%d)' % s, 0x2A: 'datetime2(%d)' % s, 0x2B: 'datetimeoffset(%d)' % s}[t]
        if raw is None:
            return decl, None
        tl = 0 if t == 0x28 else len(raw) - 3 - (2 if t == 0x2B else 0) if t != 0x29 else len(raw)
        secs = int.from_bytes(raw[:tl], 'little') / 10 ** s
        day = int.from_bytes(raw[tl:tl + 3], 'little') if t != 0x29 else 0
        dt = datetime.datetime(1, 1, 1) + datetime.timedelta(days=day, seconds=secs)
        return decl, dt.strftime('%Y-%m-%d') if t == 0x28 else fmt_dt(dt)[11:] if t == 0x29 else fmt_dt(dt)
    length = 'max' if size in (0xFFFF, 0x7FFFFFFF) or t in (0x22, 0x23, 0x63) else size // (2 if t in (0xE7, 0xEF) else 1)
    if t in (0xA7, 0xAF, 0x23):
        return 'varchar(%s)' % length, None if raw is None else raw.decode('cp1252')
    if t in (0xE7, 0xEF, 0x63):
        return 'nvarchar(%s)' % length, None if raw is None else raw.decode('utf-16le')
    return 'varbinary(%s)' % length, raw


# ---------------------------------------------------------------- sessions

class Scope:
    """Variables of a batch or procedure call: values (as SQLite holds them) and declared types."""
    def __init__(self):
        self.vars, self.types = {}, {}

    def declare(self, name, decl, value=None):
        self.types[name] = decl
        self.set(name, value)

    def set(self, name, value):
        self.vars[name] = convert(self.types[name], value) if self.types.get(name) else value


class Return(Exception):
    def __init__(self, value):
        super().__init__()
        self.value = value


class Session:
    """One client connection: its current database (an sqlite3 connection) and session state."""

    def __init__(self, server, sock):
        self.srv, self.sock = server, sock
        self.conn = self.db = self.login_db = None
        self.packet_size, self.out, self.prepared, self.tx_id = 4096, [], {}, 0
        self.spid = next(server.spids)
        self.reset_state()

    def reset_state(self):
        self.nocount = self.fmtonly = self.browse = self.in_rpc = False
        self.trancount, self.identity, self.rowcount, self.udf_error = 0, None, 0, None

    # -- transport

    def read(self, n):
        buf = b''
        while len(buf) < n:
            chunk = self.sock.recv(n - len(buf))
            if not chunk:
                raise EOFError
            buf += chunk
        return buf

    def recv(self):
        """One request message: (type, status of its first packet, data)."""
        data, first = b'', None
        while True:
            head = self.read(8)
            data += self.read(struct.unpack('>H', head[2:4])[0] - 8)
            first = head[1] if first is None else first
            if head[1] & 1:
                return head[0], first, data

    def send(self, payload):
        size = self.packet_size - 8
        parts = [payload[i:i + size] for i in range(0, len(payload), size)] or [b'']
        self.sock.sendall(b''.join(struct.pack('>BBHHBB', 4, n == len(parts) - 1, len(p) + 8, self.spid, (n + 1) % 256, 0)
                                   + p for n, p in enumerate(parts)))

    def serve(self):
        try:
            typ, _, data = self.recv()
            if typ == 0x12:
                options = [(0, bytes([15, 0, 0x07, 0xD0, 0, 0])), (1, b'\x02'), (2, b'\x00'), (3, b''), (4, b'\x00')]
                head, body = b'', b''
                for opt, value in options:
                    head += struct.pack('>BHH', opt, 5 * len(options) + 1 + len(body), len(value))
                    body += value
                self.send(head + b'\xff' + body)          # encryption 02: not supported, so no TLS
                typ, _, data = self.recv()
            if typ != 0x10 or not self.login(data):
                return
            while True:
                typ, status, data = self.recv()
                if status & 0x18:
                    self.reset(keep_transaction=status & 0x10)
                self.request(typ, data)
        except (EOFError, ConnectionError):
            pass
        finally:
            if self.conn:
                self.conn.close()

    def login(self, d):
        def field(offset):
            o, n = struct.unpack_from('<HH', d, offset)
            return d[o:o + 2 * n]
        user = field(40).decode('utf-16le')
        password = bytes(((b ^ 0xA5) & 0x0F) << 4 | (b ^ 0xA5) >> 4 for b in field(44)).decode('utf-16le')
        db = field(68).decode('utf-16le') or 'master'
        failed = "Login failed for user '%s'." % user
        if self.srv.password is not None and password != self.srv.password:
            errors = [(18456, failed, 14)]
        elif not self.srv.db_path(db):
            errors = [(4060, 'Cannot open database "%s" requested by the login. The login failed.' % db, 11), (18456, failed, 14)]
        else:
            errors = []
        if errors:
            self.send(b''.join(message(0xAA, n, text, cls) for n, text, cls in errors) + done(0xFD, 0x02))
            return False
        self.open_db(db)
        self.login_db = self.db
        size = struct.unpack_from('<I', d, 8)[0] or 4096
        self.send(env(1, self.db, 'master') + message(0xAB, 5701, "Changed database context to '%s'." % self.db, 0)
                  + token(0xE3, b'\x07\x05' + COLLATION + b'\x00') + env(2, 'us_english')
                  + message(0xAB, 5703, 'Changed language setting to us_english.', 0)
                  + token(0xAD, b'\x01\x74\x00\x00\x04' + b_varchar('Microsoft SQL Server') + bytes([15, 0, 0x07, 0xD0]))
                  + env(4, str(size), '4096') + done(0xFD, 0))
        self.packet_size = max(512, min(size, 32767))
        return True

    def reset(self, keep_transaction):
        """A pooled connection is reused: roll back, forget settings, return to the login database."""
        trancount = self.trancount if keep_transaction else 0
        if self.conn.in_transaction and not keep_transaction:
            self.conn.execute('ROLLBACK')
        self.reset_state()
        self.trancount = trancount
        self.prepared.clear()
        if self.db != self.login_db:
            self.open_db(self.login_db)

    def request(self, typ, data):
        self.in_rpc, self.udf_error = typ == 0x03, None
        try:
            if typ == 0x01:
                self.run_batch(data[headers(data):].decode('utf-16le'), Scope())
                self.out.append(done(0xFD, 0))
            elif typ == 0x03:
                self.rpc(data)
            elif typ == 0x0E:
                self.tm(data)
                self.out.append(done(0xFD, 0))
            elif typ == 0x06:
                self.out.append(done(0xFD, 0x20))
        except Exception as e:
            if isinstance(e, sqlite3.Error):
                e = self.map_error(e)
            elif not isinstance(e, TsqlError):
                traceback.print_exc()
                e = TsqlError(50000, 'Stand-in internal error: %s' % e)
            self.out += [message(0xAA, e.number, e.message, e.cls), done(0xFE if typ == 0x03 else 0xFD, 0x02)]
        self.send(b''.join(self.out))
        self.out = []

    # -- SQLite

    def open_db(self, name):
        found = self.srv.db_path(name)
        if not found:
            raise TsqlError(911, "Database '%s' does not exist. Make sure that the name is entered correctly." % name)
        conn = sqlite3.connect(found[0], timeout=10, isolation_level=None, check_same_thread=False)
        for fname, n, f in FUNCS:
            conn.create_function(fname, n, self.guard(f))
        conn.create_collation('NOCASE', nocase)
        conn.create_function('db_name', -1, lambda n=None: self.db if n is None else
                             dict(enumerate(self.srv.databases(), 1)).get(n))
        conn.create_function('db_id', -1, lambda n=None: next((i for i, d in enumerate(self.srv.databases(), 1)
                                                              if d.lower() == (n or self.db).lower()), None))
        conn.executescript(SETUP)
        if self.conn:
            self.conn.close()
        self.conn, self.db = conn, found[1]

    def guard(self, f):
        """f as an SQLite function whose errors keep their T-SQL number and text."""
        def call(*args):
            try:
                return f(*args)
            except Exception as e:
                self.udf_error = e if isinstance(e, TsqlError) else TsqlError(50000, str(e))
                raise
        return call

    def map_error(self, e):
        if self.udf_error:
            err, self.udf_error = self.udf_error, None
            return err
        for pattern, number, text in ERRORS:
            m = re.match(pattern, str(e))
            if m:
                return TsqlError(number, text.format(*m.groups()))
        return TsqlError(50000, str(e))

    def sql(self, text, params=()):
        if re.search('sys_?databases', text, re.I):
            self.conn.execute('DELETE FROM temp.sysdatabases')
            for i, name in enumerate(self.srv.databases(), 1):
                path = os.path.join(self.srv.data, name + '.sqlite')
                created = fmt_dt(datetime.datetime.fromtimestamp(os.path.getctime(path)))
                self.conn.execute('INSERT INTO temp.sysdatabases VALUES (?, ?, ?, ?)', (name, i, created, path))
        try:
            return self.conn.execute(text, params)
        except sqlite3.Error as e:
            raise self.map_error(e)

    def params(self, scope):
        p = dict(scope.vars)
        p.update(__identity=self.identity, __rowcount=self.rowcount, __trancount=self.trancount, __version=VERSION,
                 __spid=self.spid, __error=0, __servername='STANDIN')
        return p

    def scalar(self, toks, scope):
        row = self.sql(render(translate(tokenize('SELECT') + list(toks))), self.params(scope)).fetchone()
        return row[0] if row else None

    def table_cols(self, name):
        """PRAGMA table_info rows: (cid, name, declared type, notnull, default, pk)."""
        return self.conn.execute('PRAGMA table_info(%s)' % quote(name)).fetchall()

    # -- statements

    def run_batch(self, text, scope):
        for part in re.split(r'^[ \t]*GO[ \t\r]*$', text, flags=re.M | re.I):
            try:
                self.run(parse(tokenize(part), part), scope)
            except Return:
                pass

    def run(self, stmts, scope):
        for st in stmts:
            if st[0] == 'if':
                branch = st[2] if self.scalar(tokenize('CASE WHEN') + st[1] + tokenize('THEN 1 ELSE 0 END'), scope) else st[3]
                self.run([branch] if branch else [], scope)
            elif st[0] == 'block':
                self.run(st[1], scope)
            elif st[0] == 'proc':
                self.create_object(st[1], st[2])
            else:
                self.simple(st[1], scope)

    def simple(self, toks, scope):
        w = toks[0].up
        if w in ('SELECT', 'WITH'):
            self.select(toks, scope)
        elif w in ('INSERT', 'UPDATE', 'DELETE'):
            self.dml(toks, scope)
        elif w == 'SET':
            self.set(toks, scope)
        elif w == 'DECLARE':
            for part in split_top(toks[1:]):
                rest = part[1 + (len(part) > 1 and part[1].up == 'AS'):]
                eq = next((i for i, t in enumerate(rest) if t.is_('=')), len(rest))
                scope.declare(key(part[0]), type_text(rest[:eq]), self.scalar(rest[eq + 1:], scope) if eq < len(rest) else None)
        elif w == 'USE':
            self.use(toks[1].text)
        elif w == 'BACKUP':
            self.backup(toks, scope)
        elif w in ('EXEC', 'EXECUTE'):
            self.exec_(toks[1:], scope)
        elif w in ('BEGIN', 'COMMIT', 'ROLLBACK', 'SAVE'):
            {'BEGIN': self.begin, 'COMMIT': self.commit, 'ROLLBACK': self.rollback}.get(w, lambda: None)()
        elif w in ('CREATE', 'ALTER', 'DROP', 'TRUNCATE'):
            self.ddl(translate(toks))
        elif w == 'PRINT':
            self.out.append(message(0xAB, 0, convert('nvarchar(max)', self.scalar(toks[1:], scope)) or '', 0))
        elif w in ('RAISERROR', 'THROW'):
            self.raise_error(w, toks[1:], scope)
        elif w == 'RETURN':
            raise Return(self.scalar(toks[1:], scope) if len(toks) > 1 else 0)
        elif w not in ('GRANT', 'DENY', 'REVOKE', 'CHECKPOINT'):
            raise TsqlError(102, "Incorrect syntax near '%s'." % toks[0].text)

    def finish(self, count, command):
        """DONE (DONEINPROC inside an RPC) after a statement that returned rows or changed them."""
        status = 0x01 | (0 if self.nocount else 0x10)
        self.out.append(done(0xFF if self.in_rpc else 0xFD, status, count, CURCMD.get(command, 0)))

    def select(self, toks, scope):
        tt = translate(toks)
        items, start, end = select_items(tt)
        parts = split_top(tt[start:end]) if items else []
        if parts and len(parts[0]) > 2 and parts[0][0].kind == 'var' and parts[0][1].is_('='):   # SELECT @v = ...
            exprs = [x for n, p in enumerate(parts) for x in ([tokenize(',')[0]] if n else []) + p[2:]]
            rows = self.sql(render(tt[:start] + exprs + tt[end:]), self.params(scope)).fetchall()
            for p, v in zip(parts, rows[-1] if rows else []):
                scope.set(key(p[0]), v)
            self.rowcount = len(rows)
            return
        cur = self.sql(render(tt), self.params(scope))
        rows = cur.fetchall()
        self.rowcount = len(rows)
        self.result(tt, items, [d[0] for d in cur.description], rows, scope)
        self.finish(0 if self.fmtonly else len(rows), 'SELECT')

    def view_types(self, tt):
        """Declared types of the result columns as SQLite sees them (column references only)."""
        try:
            self.conn.execute('CREATE TEMP VIEW __tds_types AS ' + render([tokenize('NULL')[0] if t.kind == 'var' else t for t in tt]))
        except sqlite3.Error:
            return None
        try:
            return [r[2] for r in self.conn.execute('PRAGMA temp.table_info(__tds_types)')]
        finally:
            self.conn.execute('DROP VIEW temp.__tds_types')

    def result(self, tt, items, names, rows, scope):
        """COLMETADATA (with TABNAME/COLINFO in browse mode) and the rows of a result set."""
        decls = self.view_types(tt) or [None] * len(names)
        words = {t.text.lower() for t in tt if t.kind in ('word', 'id')}
        tables = [r[0] for r in self.conn.execute("SELECT name FROM sqlite_master WHERE type IN ('table', 'view') UNION ALL "
                                                  "SELECT name FROM sqlite_temp_master WHERE type IN ('table', 'view')")
                  if r[0].lower() in words]

        def col(name):
            return next((r[2] for t in tables for r in self.table_cols(t) if r[1].lower() == name.lower()), None)

        stars = [n for n, it in enumerate(items or []) if it.star]
        mapping = [None] * len(names)
        if items and not stars and len(items) == len(names):
            mapping = items
        elif items and len(stars) == 1 and len(names) >= len(items) - 1:
            mapping = items[:stars[0]] + [None] * (len(names) - len(items) + 1) + items[stars[0] + 1:]
        cols = []
        for i, (name, item) in enumerate(zip(names, mapping)):
            decl = decls[i] or item and etype(item.expr, col, lambda k: scope.types.get(k) or SYSTYPES.get(k))
            cols.append({'name': name if not item or item.alias or item.colref else '', 'nullable': True, 'key': False,
                         'identity': False, 'base': None,
                         't': sqltype(decl) or sqltype(value_type([r[i] for r in rows]))})
        base = self.browse and self.base_table(tt)
        if base:
            info = {r[1].lower(): r for r in self.table_cols(base)}
            single_pk = sum(r[5] > 0 for r in info.values()) == 1
            for c, item in zip(cols, mapping):
                r = info.get((item.expr[-1].text if item else c['name']).lower()) if not item or item.colref else None
                if r:
                    c.update(base=r[1], key=r[5] > 0, nullable=not (r[3] or r[5]),
                             identity=r[2].upper() == 'INTEGER' and r[5] > 0 and single_pk)
        meta = struct.pack('<H', len(cols))
        for c in cols:
            updatable = 0 if self.browse and (c["identity"] or not c["base"]) else 0x08    # read-write (the client reads bit 3)
            flags = c['nullable'] | updatable | (0x10 if c['identity'] else 0)
            meta += struct.pack('<IH', 0, flags) + type_info(c['t'], c['nullable']) + b_varchar(c['name'])
        self.out.append(u8(0x81) + meta)
        if base:
            self.out.append(token(0xA4, u8(1) + us_varchar(base)))
            self.out.append(token(0xA5, b''.join(
                bytes([n + 1, bool(c['base']), (0x08 if c['key'] else 0) | (0 if c['base'] else 0x04)
                       | (0x20 if c['base'] and c['base'] != c['name'] else 0)])
                + (b_varchar(c['base']) if c['base'] and c['base'] != c['name'] else b'') for n, c in enumerate(cols))))
        if not self.fmtonly:
            self.out += [u8(0xD1) + b''.join(encode(c['t'], v, c['nullable']) for c, v in zip(cols, r)) for r in rows]

    def base_table(self, tt):
        """The first table after the outermost FROM (for the key information of browse mode)."""
        depth = 0
        for k, t in enumerate(tt[:-1]):
            depth += t.is_('(') - t.is_(')')
            if depth == 0 and t.up == 'FROM' and tt[k + 1].kind in ('word', 'id'):
                return tt[k + 1].text if self.table_cols(tt[k + 1].text) else None
        return None

    def dml(self, toks, scope):
        tt = translate(toks)
        w = tt[0].up
        if tt[1].up not in ('INTO', 'FROM') and w in ('INSERT', 'DELETE'):     # INSERT T ..., DELETE T WHERE ...
            tt.insert(1, tokenize('INTO' if w == 'INSERT' else 'FROM')[0])
        if self.fmtonly:
            return
        cur = self.sql(render(tt), self.params(scope))
        self.rowcount = max(cur.rowcount, 0)
        if w == 'INSERT' and self.rowcount and any(r[2].upper() == 'INTEGER' and r[5] for r in self.table_cols(tt[2].text)):
            self.identity = cur.lastrowid
        self.finish(self.rowcount, w)

    def set(self, toks, scope):
        if toks[1].kind == 'var':                      # SET @v = expr, SET @v += expr
            compound = len(toks) > 3 and toks[3].is_('=') and toks[2].kind == 'op'
            expr = toks[4:] if compound else toks[3:]
            if compound:
                expr = toks[1:3] + tokenize('(') + expr + tokenize(')')
            scope.set(key(toks[1]), self.scalar(expr, scope))
            return
        on, option = toks[-1].up == 'ON', toks[1].up
        if option == 'NOCOUNT':
            self.nocount = on
        elif option == 'FMTONLY':
            self.fmtonly = on
        elif option == 'NO_BROWSETABLE':
            self.browse = on

    def use(self, name):
        if self.trancount:
            raise TsqlError(574, 'USE inside a transaction is not supported by the stand-in.')
        old = self.db
        self.open_db(name)
        self.out += [env(1, self.db, old), message(0xAB, 5701, "Changed database context to '%s'." % self.db, 0)]

    def backup(self, toks, scope):
        """BACKUP DATABASE name TO DISK = file [WITH ...]: a copy of the database's SQLite file; an
        empty file name or one that can't be written is refused, as SQL Server refuses it."""
        disk = next(i for i, t in enumerate(toks) if t.up == 'DISK')
        end = next((i for i, t in enumerate(toks) if t.up == 'WITH'), len(toks))
        name = self.scalar(toks[2:3], scope) if toks[2].kind == 'var' else toks[2].text
        found = self.srv.db_path(name)
        if not found:
            raise TsqlError(911, "Database '%s' does not exist. Make sure that the name is entered correctly." % name)
        path = self.scalar(toks[disk + 2:end], scope)
        if not path:
            raise TsqlError(3044, 'Invalid zero-length device name. Reissue the BACKUP statement with a valid device name.')
        try:
            open(path, 'ab').close()
        except OSError as e:
            raise TsqlError(3201, "Cannot open backup device '%s'. Operating system error %d(%s)." % (path, e.errno, e.strerror))
        target = sqlite3.connect(path)
        with sqlite3.connect(found[0]) as source:
            source.backup(target)
        target.close()

    def raise_error(self, w, toks, scope):
        if toks and toks[0].is_('('):
            toks = toks[1:match(toks, 0)]
        args = [self.scalar(a, scope) for a in split_top(toks)] if toks else []
        if w == 'THROW':
            raise TsqlError(int(args[0]), str(args[1]))
        text, severity = str(args[0]), int(args[1])
        try:
            text = text % tuple(args[3:]) if len(args) > 3 else text
        except (TypeError, ValueError):
            pass
        if severity > 10:
            raise TsqlError(50000, text, min(severity, 16))
        self.out.append(message(0xAB, 50000, text, 0))

    # -- transactions

    def begin(self):
        if not self.trancount:
            self.sql('BEGIN IMMEDIATE')
            self.tx_id += 1
            self.out.append(token(0xE3, b'\x08\x08' + struct.pack('<Q', self.tx_id) + b'\x00'))
        self.trancount += 1

    def commit(self):
        if not self.trancount:
            raise TsqlError(3902, 'The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.')
        self.trancount -= 1
        if not self.trancount:
            self.end_transaction('COMMIT', 9)

    def rollback(self):
        if not self.trancount:
            raise TsqlError(3903, 'The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.')
        self.trancount = 0
        self.end_transaction('ROLLBACK', 10)

    def end_transaction(self, sql, envtype):
        if self.conn.in_transaction:
            self.sql(sql)
        self.out.append(token(0xE3, bytes([envtype, 0, 8]) + struct.pack('<Q', self.tx_id)))

    def tm(self, data):
        """Transaction-manager request: 5 begin, 7 commit, 8 rollback (flag 1: begin a new one)."""
        r = Reader(data, headers(data))
        typ = r.num('<H')
        if typ == 5:
            self.begin()
        elif typ in (7, 8):
            r.bvarchar()
            flags = r.num('<B') if r.pos < len(data) else 0
            self.commit() if typ == 7 else self.rollback()
            if flags & 1:
                self.begin()

    # -- procedures and RPC

    def exec_(self, toks, scope):
        if toks[0].is_('('):                           # EXEC ('dynamic sql')
            self.run_batch(convert('nvarchar(max)', self.scalar(toks, scope)) or '', Scope())
            return
        ret = None
        if toks[0].kind == 'var' and len(toks) > 1 and toks[1].is_('='):
            ret, toks = key(toks[0]), toks[2:]
        j = 0
        while j < len(toks) and (toks[j].is_('.') or toks[j].kind in ('word', 'id') and (j == 0 or toks[j - 1].is_('.'))):
            j += 1
        args, targets = [], []
        for part in split_top(toks[j:]) if j < len(toks) else []:
            name = None
            if len(part) > 2 and part[0].kind == 'var' and part[1].is_('='):
                name, part = key(part[0]), part[2:]
            output = part[-1].up in ('OUTPUT', 'OUT')
            part = part[:-1] if output else part
            if part[0].up != 'DEFAULT':
                targets.append(key(part[0]) if output and part[0].kind == 'var' else None)
                args.append((name, self.scalar(part, scope)))
        status, inner, names = self.call(toks[j - 1].text, args)
        for n, ((name, _), target) in enumerate(zip(args, targets)):
            if target and (name or (names[n] if n < len(names) else None)) in inner.vars:
                scope.set(target, inner.vars[name or names[n]])
        if ret:
            scope.set(ret, status)

    def call(self, name, args):
        """Run sp_executesql or a stored procedure: args [(parameter name or None, value)] ->
        (return status, the call's variables, parameter names in order)."""
        if name.lower() == 'sp_executesql':
            inner = Scope()
            for p in split_top(tokenize(args[1][1] or '')) if len(args) > 1 else []:
                if p:
                    inner.declare(key(p[0]), type_text([t for t in p[1:] if t.up not in ('AS', 'OUTPUT', 'OUT')]))
            for pname, v in args[2:]:
                inner.set(pname, v)
            self.run_batch(args[0][1] or '' if args else '', inner)
            return 0, inner, [None, None] + [a[0] for a in args[2:]]
        row = self.sql('SELECT definition FROM __procs WHERE name = ?', (name,)).fetchone()
        if not row:
            raise TsqlError(2812, "Could not find stored procedure '%s'." % name)
        params, body = self.srv.procedure(row[0])
        inner, named, positional = Scope(), {a[0]: a[1] for a in args if a[0]}, [a[1] for a in args if not a[0]]
        for n, (pname, decl, default) in enumerate(params):
            if pname in named:
                value = named[pname]
            elif n < len(positional):
                value = positional[n]
            elif default is not None:
                value = self.scalar(default, Scope())
            else:
                raise TsqlError(201, "Procedure or function '%s' expects parameter '@%s', which was not supplied." % (name, pname))
            inner.declare(pname, decl, value)
        nocount, status = self.nocount, 0
        try:
            self.run(body, inner)
        except Return as r:
            status = r.value or 0
        finally:
            self.nocount = nocount
        return status, inner, [p[0] for p in params]

    def create_object(self, toks, text):
        """CREATE/ALTER [OR ALTER] PROCEDURE (stored as text in __procs) or VIEW (an SQLite view)."""
        k = 3 if toks[1].up == 'OR' else 1
        what, replace = toks[k].up, toks[0].up == 'ALTER' or k == 3
        if what == 'VIEW':
            tt = translate(toks[k:])
            if replace:
                self.sql('DROP VIEW IF EXISTS ' + render(tt[1:2]))
            self.sql('CREATE ' + render(tt))
            return
        if what not in ('PROC', 'PROCEDURE'):
            raise TsqlError(50000, 'CREATE %s is not supported by the stand-in.' % what)
        j = k + 1
        while j + 2 < len(toks) and toks[j + 1].is_('.'):
            j += 2
        name = toks[j].text
        exists = self.sql('SELECT 1 FROM __procs WHERE name = ?', (name,)).fetchone()
        if exists and not replace:
            raise TsqlError(2714, "There is already an object named '%s' in the database." % name)
        if not exists and toks[0].up == 'ALTER':
            raise TsqlError(208, "Invalid object name '%s'." % name)
        self.srv.procedure(text)                       # syntax check
        self.sql('INSERT OR REPLACE INTO __procs VALUES (?, ?, ?)', (name, text, fmt_dt(datetime.datetime.now())))

    def rpc(self, data):
        r = Reader(data, headers(data))
        while r.pos < len(data):
            n = r.num('<H')
            name = PROCIDS.get(r.num('<H'), '?') if n == 0xFFFF else r.take(2 * n).decode('utf-16le')
            r.num('<H')                                # option flags
            params = []
            while r.pos < len(data) and data[r.pos] not in (0x80, 0xFE, 0xFF):
                params.append(read_param(r))
            r.pos += 1                                 # batch separator
            self.rpc_call(objname(name), params, r.pos < len(data))

    def rpc_call(self, name, params, more):
        values, outputs, lname = [p[3] for p in params], {}, name.lower()
        status, inner, user = 0, Scope(), []
        if lname in ('sp_prepare', 'sp_prepexec'):
            handle = max(self.prepared, default=0) + 1
            self.prepared[handle] = (values[1], values[2])
            outputs[0] = (params[0][4], 'int', handle)
        elif lname == 'sp_unprepare':
            self.prepared.pop(values[0], None)
        if lname in ('sp_executesql', 'sp_prepexec', 'sp_execute'):
            start = {'sp_executesql': 2, 'sp_prepexec': 3, 'sp_execute': 1}[lname]
            decl, stmt = (values[1] if len(values) > 1 else None, values[0]) if lname == 'sp_executesql' else \
                self.prepared[values[0]] if lname == 'sp_execute' else (values[1], values[2])
            status, inner, _ = self.call('sp_executesql', [(None, stmt), (None, decl)] + [(p[0], p[3]) for p in params[start:]])
            user = range(start, len(params))
        elif lname not in ('sp_prepare', 'sp_unprepare'):
            status, inner, _ = self.call(name, [(p[0] or None, p[3]) for p in params])
            user = range(len(params))
        for n in user:
            if params[n][1] & 1:
                outputs[n] = (params[n][4], params[n][2], inner.vars.get(params[n][0]))
        self.out.append(u8(0x79) + struct.pack('<i', int(status or 0)))
        for n, (pname, decl, v) in sorted(outputs.items()):
            t = sqltype(decl) or sqltype('nvarchar(4000)')
            self.out.append(u8(0xAC) + struct.pack('<H', n) + b_varchar(pname) + b'\x01'
                            + struct.pack('<IH', 0, 1) + type_info(t) + encode(t, v))
        self.out.append(done(0xFE, 0x01 if more else 0))

    # -- DDL

    def ddl(self, tt):
        w, what = tt[0].up, tt[1].up
        if_exists = len(tt) > 3 and tt[2].up == 'IF'
        names = [p[-1].text for p in split_top(tt[4 if if_exists else 2:]) if p]
        if w == 'TRUNCATE':
            self.sql('DELETE FROM ' + render(tt[2:]))
        elif what == 'DATABASE':
            if w == 'CREATE':
                self.srv.create_db(tt[2].text)
            elif w == 'DROP':
                for name in names:
                    self.srv.drop_db(name, self.db)
        elif w == 'DROP' and what in ('PROC', 'PROCEDURE'):
            for name in names:
                if not self.sql('DELETE FROM __procs WHERE name = ?', (name,)).rowcount and not if_exists:
                    raise TsqlError(3701, "Cannot drop the procedure '%s', because it does not exist or you do not "
                                          "have permission." % name)
        elif w == 'DROP' and what in ('TABLE', 'VIEW'):
            for name in names:
                self.sql('DROP %s %s%s' % (what, 'IF EXISTS ' if if_exists else '', quote(name)))
        elif w == 'DROP' and what == 'INDEX':
            for p in split_top(tt[2:]):                # DROP INDEX ix ON t, DROP INDEX t.ix
                self.sql('DROP INDEX IF EXISTS ' + quote(p[0].text if len(p) > 1 and p[1].up == 'ON' else p[-1].text))
        elif w == 'CREATE' and what == 'TABLE':
            sql, name, seed = create_table(tt)
            self.sql(sql)
            if seed not in (None, 1):
                self.sql('INSERT INTO sqlite_sequence (name, seq) VALUES (?, ?)', (name, seed - 1))
        elif w == 'CREATE' and 'INDEX' in [t.up for t in tt[:4]]:
            tt = [t for t in tt if t.up not in ('CLUSTERED', 'NONCLUSTERED')]
            k = next(k for k, t in enumerate(tt) if t.is_('('))
            self.sql(render(tt[:match(tt, k) + 1]))    # drops INCLUDE, WITH (...), ON [PRIMARY]
        elif w == 'ALTER' and what == 'TABLE':
            self.alter_table(tt)
        elif what != 'DATABASE':
            raise TsqlError(50000, '%s %s is not supported by the stand-in.' % (w, what))

    def alter_table(self, tt):
        """ALTER TABLE ADD / ALTER COLUMN / DROP COLUMN; constraint changes are ignored (SQLite keeps
        the ones from CREATE TABLE). What SQLite can't alter in place rebuilds the table."""
        table, i = tt[2].text, 5 if tt[3].up == 'WITH' else 3
        w, rest = tt[i].up, tt[i + 1:]
        if w == 'ADD':
            for d in split_top(rest):
                if d and d[0].up not in ('CONSTRAINT', 'PRIMARY', 'FOREIGN', 'UNIQUE', 'CHECK', 'DEFAULT'):
                    cd = coldef(d)[0]
                    try:
                        self.sql('ALTER TABLE %s ADD COLUMN %s' % (quote(table), render(cd)))
                    except TsqlError:
                        self.rebuild(table, lambda defs: defs + [cd])
        elif w == 'ALTER':
            cd = coldef(rest[1:])[0]

            def edit(defs):
                out = []
                for d in defs:
                    k = next((k for k, t in enumerate(d) if t.up == 'DEFAULT'), None)
                    keep = [] if k is None else d[k:(match(d, k + 1) if d[k + 1].is_('(') else k + 1) + 1]
                    out.append(cd + keep if d[0].text.lower() == cd[0].text.lower() else d)
                return out
            self.rebuild(table, edit)
        elif w == 'DROP' and rest[0].up == 'COLUMN':
            for p in split_top(rest[1:]):
                self.sql('ALTER TABLE %s DROP COLUMN %s' % (quote(table), quote(p[-1].text)))

    def rebuild(self, table, edit):
        row = self.sql("SELECT name, sql FROM sqlite_master WHERE type = 'table' AND name = ? COLLATE NOCASE", (table,)).fetchone()
        if not row:
            raise TsqlError(208, "Invalid object name '%s'." % table)
        toks = tokenize(row[1])
        k = next(k for k, t in enumerate(toks) if t.is_('('))
        old = split_top(toks[k + 1:match(toks, k)])
        new = edit(old)

        def columns(defs):
            return {d[0].text.lower(): d[0].text for d in defs
                    if d[0].up not in ('CONSTRAINT', 'PRIMARY', 'UNIQUE', 'CHECK', 'FOREIGN')}
        common = ', '.join(quote(c) for n, c in columns(new).items() if n in columns(old))
        indexes = [r[0] for r in self.sql("SELECT sql FROM sqlite_master WHERE type = 'index' AND tbl_name = ? "
                                          "AND sql IS NOT NULL", (row[0],))]
        self.sql('SAVEPOINT rebuild')
        try:
            self.sql('CREATE TABLE "__rebuild" (%s)' % ', '.join(render(d) for d in new))
            self.sql('INSERT INTO "__rebuild" (%s) SELECT %s FROM %s' % (common, common, quote(row[0])))
            self.sql('DROP TABLE ' + quote(row[0]))
            self.sql('ALTER TABLE "__rebuild" RENAME TO ' + quote(row[0]))
            for sql in indexes:
                self.sql(sql)
            self.sql('RELEASE rebuild')
        except TsqlError:
            self.sql('ROLLBACK TO rebuild')
            self.sql('RELEASE rebuild')
            raise


# ---------------------------------------------------------------- server

class Server(socketserver.ThreadingTCPServer):
    daemon_threads = allow_reuse_address = True

    def __init__(self, port, data, password):
        super().__init__(('127.0.0.1', port), Handler)
        self.data, self.password, self.parsed, self.spids = data, password, {}, itertools.count(51)
        os.makedirs(data, exist_ok=True)
        if not self.db_path('master'):
            self.create_db('master')

    def databases(self):
        names = [f[:-len('.sqlite')] for f in os.listdir(self.data) if f.endswith('.sqlite')]
        return sorted(names, key=lambda n: (n.lower() != 'master', n.lower()))

    def db_path(self, name):
        """(file, name as stored) of a database, case-insensitively, or None."""
        return next(((os.path.join(self.data, n + '.sqlite'), n) for n in self.databases() if n.lower() == name.lower()), None)

    def create_db(self, name):
        if self.db_path(name):
            raise TsqlError(1801, "Database '%s' already exists. Choose a different database name." % name)
        if not re.fullmatch(r'[\w\- ]+', name):
            raise TsqlError(102, "Incorrect syntax near '%s'." % name)
        conn = sqlite3.connect(os.path.join(self.data, name + '.sqlite'))
        conn.executescript(SETUP.split(';')[0])
        conn.close()

    def drop_db(self, name, current):
        found = self.db_path(name)
        if not found:
            raise TsqlError(3701, "Cannot drop the database '%s', because it does not exist or you do not have permission." % name)
        if found[1].lower() in ('master', current.lower()):
            raise TsqlError(3702, 'Cannot drop database "%s" because it is currently in use.' % found[1])
        os.remove(found[0])

    def procedure(self, text):
        """(parameters, body statements) of a procedure definition, parsed once."""
        if text not in self.parsed:
            self.parsed[text] = parse_proc(text)
        return self.parsed[text]


class Handler(socketserver.BaseRequestHandler):
    def handle(self):
        Session(self.server, self.request).serve()


def main():
    ap = argparse.ArgumentParser(description='SQL Server stand-in: a TDS 7.4 server over SQLite files.')
    ap.add_argument('--port', type=int, default=1433)
    ap.add_argument('--data', required=True, help='folder of the databases, one <name>.sqlite file each')
    ap.add_argument('--password', help='the only password accepted (default: any password)')
    args = ap.parse_args()
    server = Server(args.port, args.data, args.password)
    print('SQL Server stand-in on 127.0.0.1:%d, databases in %s' % (args.port, os.path.abspath(args.data)), flush=True)
    server.serve_forever()


if __name__ == '__main__':
    main()
