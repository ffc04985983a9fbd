"""T-SQL to SQLite for the SQL Server stand-in (see sqlserver.py).

Tokens, splitting a batch into statements (T-SQL needs no semicolons), rewriting T-SQL expressions
into SQLite ones, CREATE TABLE column mapping, typing of result columns, and the Python functions
that stand in for T-SQL built-ins on every SQLite connection (FUNCS).
"""
import datetime
import decimal
import functools
import math
import re
import uuid


class TsqlError(Exception):
    """An error that goes to the client as a TDS ERROR token (number, class)."""
    def __init__(self, number, message, cls=16):
        super().__init__(message)
        self.number, self.message, self.cls = number, message, cls


# ---------------------------------------------------------------- tokens

class Tok:
    """kind: word, id ([x] or "x"), str (N'..' too, text unquoted), num, hex, var (@x, @@x), op."""
    __slots__ = ('kind', 'text', 'pos', 'up')

    def __init__(self, kind, text, pos=0):
        self.kind, self.text, self.pos = kind, text, pos
        self.up = text.upper() if kind == 'word' else None

    def is_(self, c):
        return self.kind == 'op' and self.text == c


TOKEN_RE = re.compile(r"""(?P<ws>\s+|--[^\n]*|/\*.*?\*/)|(?P<str>[Nn]?'(?:[^']|'')*')
    |(?P<id>\[(?:[^\]]|\]\])*\]|"(?:[^"]|"")*")|(?P<hex>0[xX][0-9a-fA-F]*)
    |(?P<num>(?:\d+\.?\d*|\.\d+)(?:[eE][-+]?\d+)?)|(?P<var>@@?[\w#$@]+)
    |(?P<word>(?:[^\W\d]|\#)[\w#$]*)|(?P<op><>|!=|<=|>=|!<|!>|\|\||.)""", re.S | re.X)


def tokenize(sql):
    toks = []
    for m in TOKEN_RE.finditer(sql):
        kind, text = m.lastgroup, m.group()
        if kind == 'ws':
            continue
        if kind == 'str':
            text = text[text.index("'") + 1:-1].replace("''", "'")
        elif kind == 'id':
            text = text[1:-1].replace(']]', ']') if text[0] == '[' else text[1:-1].replace('""', '"')
        elif kind == 'hex':
            text = text[2:]
        toks.append(Tok(kind, text, m.start()))
    return toks


def key(t):
    """Parameter name of a variable token: @Name -> name, @@IDENTITY -> __identity."""
    return '__' + t.text[2:].lower() if t.text.startswith('@@') else t.text[1:].lower()


def render(toks):
    out = []
    for t in toks:
        if t.kind == 'str':
            out.append("'" + t.text.replace("'", "''") + "'")
        elif t.kind == 'id' or (t.kind == 'word' and t.text[0] == '#'):
            out.append('"' + t.text.replace('"', '""') + '"')
        elif t.kind == 'hex':
            out.append("X'" + '0' * (len(t.text) % 2) + t.text + "'")
        elif t.kind == 'var':
            out.append('@' + key(t))
        else:
            out.append(t.text)
    return ' '.join(out)


def quote(name):
    return '"' + name.replace('"', '""') + '"'


def type_text(toks):
    return ''.join(t.text for t in toks)


def match(toks, i):
    """Index of the ')' that closes toks[i] == '('."""
    depth = 0
    for j in range(i, len(toks)):
        depth += toks[j].is_('(') - toks[j].is_(')')
        if depth == 0:
            return j
    raise TsqlError(102, "Incorrect syntax near '('.")


def case_end(toks, i):
    """Index of the END that closes toks[i] == CASE."""
    depth = 0
    for j in range(i, len(toks)):
        depth += (toks[j].up == 'CASE') - (toks[j].up == 'END')
        if depth == 0:
            return j
    raise TsqlError(156, "Incorrect syntax near the keyword 'CASE'.")


def split_top(toks, sep=','):
    """Split at depth-0 separators (an operator such as ',' or a keyword such as 'AS')."""
    parts, cur, depth = [], [], 0
    for t in toks:
        depth += t.is_('(') - t.is_(')')
        if depth == 0 and (t.is_(sep) or t.up == sep):
            parts.append(cur)
            cur = []
        else:
            cur.append(t)
    return parts + [cur]


# ---------------------------------------------------------------- statements

STARTS = {'SELECT', 'INSERT', 'UPDATE', 'DELETE', 'CREATE', 'ALTER', 'DROP', 'USE', 'SET', 'DECLARE',
          'IF', 'ELSE', 'BEGIN', 'END', 'EXEC', 'EXECUTE', 'PRINT', 'RETURN', 'TRUNCATE', 'COMMIT',
          'ROLLBACK', 'SAVE', 'RAISERROR', 'THROW', 'GRANT', 'DENY', 'REVOKE', 'WITH', 'MERGE'}
WHOLE_BATCH = {'PROC', 'PROCEDURE', 'VIEW', 'FUNCTION', 'TRIGGER'}


def parse(toks, src):
    """A batch as a list of statements: ('sql', toks), ('if', cond, then, else), ('block', list),
    ('proc', toks, source text) for CREATE/ALTER PROCEDURE (which takes the rest of the batch)."""
    stmts, _ = parse_list(toks, 0, False, src)
    return stmts


def parse_list(toks, i, in_block, src):
    stmts = []
    while i < len(toks):
        if toks[i].is_(';'):
            i += 1
        elif in_block and toks[i].up == 'END':
            return stmts, i + 1
        else:
            st, i = parse_stmt(toks, i, src)
            stmts.append(st)
    if in_block:
        raise TsqlError(102, "Incorrect syntax near the end of the batch (BEGIN without END).")
    return stmts, i


def parse_stmt(toks, i, src):
    w = toks[i].up
    if w == 'IF':
        j = scan(toks, i + 1, 'IF')
        then, k = parse_stmt(toks, j, src) if j < len(toks) else (('block', []), j)
        while k < len(toks) and toks[k].is_(';') and k + 1 < len(toks) and toks[k + 1].up == 'ELSE':
            k += 1
        if k < len(toks) and toks[k].up == 'ELSE':
            other, k = parse_stmt(toks, k + 1, src)
            return ('if', toks[i + 1:j], then, other), k
        return ('if', toks[i + 1:j], then, None), k
    nxt = toks[i + 1].up if i + 1 < len(toks) else None
    if w == 'BEGIN' and nxt not in ('TRAN', 'TRANSACTION', 'DISTRIBUTED'):
        body, k = parse_list(toks, i + 1, True, src)
        return ('block', body), k
    if w in ('CREATE', 'ALTER') and (nxt in WHOLE_BATCH or nxt == 'OR' and i + 3 < len(toks)
                                     and toks[i + 3].up in WHOLE_BATCH):
        return ('proc', toks[i:], src[toks[i].pos:]), len(toks)
    j = scan(toks, i + 1, w)
    return ('sql', toks[i:j]), j


def scan(toks, j, first):
    """End of the simple statement (or IF condition) that starts before toks[j]."""
    depth = case = 0
    seen = set()
    while j < len(toks):
        t, w = toks[j], toks[j].up
        if t.is_('('):
            depth += 1
        elif t.is_(')'):
            depth -= 1
        elif depth == 0:
            if t.is_(';'):
                break
            if w == 'CASE':
                case += 1
            elif w == 'END' and case:
                case -= 1
            elif first == 'WITH' and w in ('SELECT', 'INSERT', 'UPDATE', 'DELETE'):
                first = w
            elif w in STARTS and not (case and w == 'ELSE') and not continues(first, w, toks, j, seen):
                break
            if w:
                seen.add(w)
        j += 1
    return j


def continues(first, w, toks, j, seen):
    """Whether a statement keyword at toks[j] still belongs to the statement begun by `first`."""
    prev, nxt = toks[j - 1].text.upper(), toks[j + 1].text.upper() if j + 1 < len(toks) else ''
    if first in ('GRANT', 'DENY', 'REVOKE'):
        return prev in ('GRANT', 'DENY', 'REVOKE', ',')
    if first == 'ALTER' and (w in ('SET', 'DROP', 'WITH') or w == 'ALTER' and nxt == 'COLUMN'):
        return True
    if w == 'WITH':                                        # WITH (options), not a common table expression
        return nxt == '('
    if w in ('DELETE', 'UPDATE'):                          # ON DELETE CASCADE
        return prev == 'ON' and first in ('CREATE', 'ALTER')
    if w == 'SELECT':
        return prev in ('UNION', 'ALL', 'EXCEPT', 'INTERSECT') or first == 'INSERT' and not seen & {'VALUES', 'SELECT'}
    if w in ('EXEC', 'EXECUTE'):
        return first == 'INSERT' and not seen & {'VALUES', 'SELECT'}
    if w == 'SET':
        return first == 'UPDATE' and 'SET' not in seen or prev in ('DELETE', 'UPDATE') and toks[j - 2].up == 'ON'
    return False


# ---------------------------------------------------------------- expressions

HINTS = {'NOLOCK', 'READUNCOMMITTED', 'ROWLOCK', 'UPDLOCK', 'HOLDLOCK', 'READPAST', 'TABLOCK', 'TABLOCKX',
         'PAGLOCK', 'XLOCK', 'NOWAIT', 'INDEX', 'SERIALIZABLE', 'REPEATABLEREAD', 'READCOMMITTED'}
RENAME = {'ISNULL': 'ifnull', 'SUBSTRING': 'substr', 'LEFT': 'tsql_left', 'RIGHT': 'tsql_right',
          'COUNT_BIG': 'count', 'NCHAR': 'char', 'CEILING': 'ceiling', 'LEN': 'len'}
NOW = "strftime ( '%Y-%m-%d %H:%M:%f' , 'now' , 'localtime' )"


def translate(toks):
    """T-SQL tokens -> SQLite tokens: names ([x], dbo., db.., sys.x, INFORMATION_SCHEMA.x), date
    literals, table hints, built-in functions, TOP n -> LIMIT n, + on strings (tsql_add)."""
    toks, out, limits, depth, i = list(toks), [], {}, 0, 0
    while i < len(toks):
        t, w = toks[i], toks[i].up
        nxt = toks[i + 1] if i + 1 < len(toks) else Tok('op', '')
        two = toks[i + 2] if i + 2 < len(toks) else Tok('op', '')
        call = t.kind == 'word' and nxt.is_('(')
        if t.kind in ('word', 'id') and nxt.is_('.'):
            if two.is_('.'):                                        # db..object
                del toks[i:i + 3]
                continue
            if two.kind in ('word', 'id') and i + 3 < len(toks) and toks[i + 3].is_('.') and t.text.lower() != 'sys':
                del toks[i:i + 2]                                   # db.schema.object
                continue
            if t.text.lower() in ('sys', 'information_schema') and two.kind in ('word', 'id'):
                toks[i:i + 3] = [Tok('id', t.text.lower() + '_' + two.text)]
                continue
            if t.text.lower() == 'dbo':
                del toks[i:i + 2]
                continue
        if t.kind == 'str' and parse_date(t.text):
            t = Tok('str', fmt_dt(parse_date(t.text)))
        elif w == 'WITH' and nxt.is_('(') and two.up in HINTS or t.is_('(') and nxt.up in HINTS and two.is_(')'):
            del toks[i:match(toks, i + (w == 'WITH')) + 1]
            continue
        elif call and w in ('GETDATE', 'SYSDATETIME', 'GETUTCDATE', 'SYSUTCDATETIME') or w == 'CURRENT_TIMESTAMP':
            now = tokenize(NOW.replace(", 'localtime'", '') if 'UTC' in w else NOW)
            toks[i:i + (3 if call else 1)] = now
            continue
        elif call and w == 'SCOPE_IDENTITY':
            toks[i:i + 3] = [Tok('var', '@@IDENTITY')]
            continue
        elif call and w in ('CONVERT', 'TRY_CONVERT'):
            typ = split_top(toks[i + 2:match(toks, i + 1)])[0]
            toks[i:i + 3 + len(typ)] = [Tok('word', 'tsql_convert'), nxt, Tok('str', type_text(typ)), Tok('op', ',')]
            continue
        elif call and w in ('CAST', 'TRY_CAST'):
            j = match(toks, i + 1)
            k = i + 1 + sum(len(p) + 1 for p in split_top(toks[i + 2:j], 'AS')[:-1])
            toks[i:j + 1] = ([Tok('word', 'tsql_convert'), nxt, Tok('str', type_text(toks[k + 1:j])), Tok('op', ',')]
                             + toks[i + 2:k] + [toks[j]])
            continue
        elif call and w in ('OBJECT_ID', 'IDENT_CURRENT'):
            arg = split_top(toks[i + 2:match(toks, i + 1)])[0]
            sel = ('SELECT id FROM sysobjects' if w == 'OBJECT_ID' else 'SELECT seq FROM sqlite_sequence')
            toks[i:match(toks, i + 1) + 1] = (tokenize('(%s WHERE name = tsql_objname (' % sel) + arg
                                              + tokenize(') COLLATE NOCASE)'))
            continue
        elif call and w in ('DATEDIFF', 'DATEADD', 'DATEPART', 'DATENAME') and two.kind == 'word':
            toks[i + 2] = Tok('str', two.text.lower())
        elif call and w in RENAME:
            t = Tok('word', RENAME[w])
        elif w == 'COLLATE' and nxt.kind in ('word', 'id'):
            toks[i + 1] = Tok('word', 'BINARY' if re.search(r'_CS_|_BIN', nxt.text, re.I) else 'NOCASE')
        elif w == 'TOP' and out and out[-1].up in ('SELECT', 'DISTINCT', 'ALL'):
            j = match(toks, i + 1) if nxt.is_('(') else i + 1
            limits[depth] = toks[i + 2:j] if nxt.is_('(') else [nxt]
            j += 1
            while j < len(toks) and toks[j].up in ('PERCENT', 'WITH', 'TIES'):
                j += 1
            i = j
            continue
        if t.is_('('):
            depth += 1
        elif t.is_(')'):
            if depth in limits:
                out += [Tok('word', 'LIMIT')] + limits.pop(depth)
            depth -= 1
        out.append(t)
        i += 1
    if 0 in limits:
        out += [Tok('word', 'LIMIT')] + limits.pop(0)
    return fix_plus(out)


BREAKS = {'SELECT', 'FROM', 'WHERE', 'AND', 'OR', 'NOT', 'LIKE', 'IN', 'IS', 'BETWEEN', 'WHEN', 'THEN', 'ELSE',
          'END', 'AS', 'ON', 'JOIN', 'SET', 'VALUES', 'INTO', 'UNION', 'ALL', 'ORDER', 'BY', 'GROUP', 'HAVING',
          'LIMIT', 'ESCAPE', 'COLLATE', 'ASC', 'DESC', 'DISTINCT', 'EXISTS', 'INNER', 'LEFT', 'RIGHT', 'OUTER',
          'CROSS', 'FULL', 'DEFAULT', 'CASE', 'UPDATE', 'DELETE', 'INSERT', 'OFFSET', 'EXCEPT', 'INTERSECT',
          'RETURN', 'IF', 'PRIMARY', 'KEY', 'REFERENCES', 'CHECK', 'CONSTRAINT', 'UNIQUE', 'WITH', 'OVER'}


def fix_plus(toks):
    """Additive chains with a binary + become tsql_add(a, b): T-SQL + adds numbers and joins strings."""
    units, i = [], 0
    while i < len(toks):
        t = toks[i]
        j = match(toks, i) if t.is_('(') else case_end(toks, i) if t.up == 'CASE' else i
        units.append([t] + fix_plus(toks[i + 1:j]) + [toks[j]] if j > i else [t])
        i = j + 1
    out, chain = [], []
    for u in units + [None]:
        t = u[0] if u else None
        if u and (len(u) > 1 or t.kind in ('str', 'num', 'var', 'hex', 'id')
                  or t.kind == 'word' and t.up not in BREAKS or t.kind == 'op' and t.text in ('+', '-', '*', '/', '%', '.')):
            chain.append(u)
            continue
        parts, ops, cur = [], [], []
        for c in chain:
            operator = len(c) == 1 and c[0].kind == 'op'
            if operator and c[0].text in '+-' and cur and not (len(cur[-1]) == 1 and cur[-1][0].kind == 'op'):
                parts.append(cur)
                ops.append(c[0].text)
                cur = []
            else:
                cur.append(c)
        parts.append(cur)
        flat = [[x for c in p for x in c] for p in parts]
        if '+' in ops and all(flat):
            expr = flat[0]
            for op, p in zip(ops, flat[1:]):
                expr = ([Tok('word', 'tsql_add'), Tok('op', '(')] + expr + [Tok('op', ',')] + p + [Tok('op', ')')]
                        if op == '+' else [Tok('op', '(')] + expr + [Tok('op', '-')] + p + [Tok('op', ')')])
            out += expr
        else:
            out += [x for c in chain for x in c]
        chain = []
        out += u or []
    return out


# ---------------------------------------------------------------- DDL

def coldef(d):
    """A T-SQL column definition -> (SQLite tokens, identity seed or None). The declared type is kept
    (quoted, so that nvarchar(max) is accepted); an IDENTITY column becomes INTEGER PRIMARY KEY
    AUTOINCREMENT; text columns compare case-insensitively (COLLATE NOCASE) as SQL Server's do."""
    i = 2 + (len(d) > 2 and d[2].is_('('))
    if i == 3:
        i = match(d, 2) + 1
    typ = type_text(d[1:i])
    out, seed, pk, collate = [], None, False, False
    while i < len(d):
        t, w = d[i], d[i].up
        if w == 'IDENTITY':
            j = match(d, i + 1) if i + 1 < len(d) and d[i + 1].is_('(') else i
            seed = int(d[i + 2].text) if j > i and d[i + 2].kind == 'num' else 1
            i = j + 1
            continue
        if w in ('CLUSTERED', 'NONCLUSTERED', 'ROWGUIDCOL', 'SPARSE', 'FILESTREAM', 'ASC', 'DESC'):
            i += 1
            continue
        if w == 'NOT' and i + 1 < len(d) and d[i + 1].up == 'FOR':
            i += 3
            continue
        if w == 'PRIMARY':
            pk, i = True, i + 2
            continue
        collate |= w == 'COLLATE'
        nxt = d[i + 1] if i + 1 < len(d) else None
        if w == 'DEFAULT' and nxt and nxt.kind == 'word' and nxt.up != 'NULL':
            j = match(d, i + 2) if i + 2 < len(d) and d[i + 2].is_('(') else i + 1
            out += [t, Tok('op', '(')] + d[i + 1:j + 1] + [Tok('op', ')')]
            i = j + 1
            continue
        out.append(t)
        i += 1
    if seed is not None:
        head = [d[0]] + tokenize('INTEGER PRIMARY KEY AUTOINCREMENT')
    else:
        head = [d[0], Tok('id', typ)] + (tokenize('PRIMARY KEY') if pk else [])
    if (sqltype(typ) or ('',))[0] == 'nvarchar' and not collate:
        out += tokenize('COLLATE NOCASE')
    return head + out, seed


def create_table(tt):
    """Translated CREATE TABLE tokens -> (SQLite statement, table name, identity seed or None)."""
    i = next(k for k, t in enumerate(tt) if t.is_('('))
    name, defs, out, ident = tt[i - 1], split_top(tt[i + 1:match(tt, i)]), [], None
    for d in filter(None, defs):
        if d[0].up in ('CONSTRAINT', 'PRIMARY', 'UNIQUE', 'CHECK', 'FOREIGN'):
            d = [t for t in d if t.up not in ('CLUSTERED', 'NONCLUSTERED')]
            k = next((k for k, t in enumerate(d) if t.is_('(')), None)
            if k is not None and d[k - 1].up in ('KEY', 'UNIQUE') and not any(t.up == 'FOREIGN' for t in d):
                end = match(d, k)
                if d[k - 1].up == 'KEY' and ident is not None:     # SQLite allows one primary key
                    if [c[0].text.lower() for c in split_top(d[k + 1:end])] == [ident[0].lower()]:
                        continue
                    d = [Tok('word', 'UNIQUE')] + d[k:end + 1]
                d = d[:end + 1]                                     # drops WITH (...) ON [PRIMARY]
            out.append(d)
        else:
            cd, seed = coldef(d)
            out.append(cd)
            if seed is not None:
                ident = (d[0].text, seed)
    temp = 'TEMP ' if name.text.startswith('#') else ''
    sql = 'CREATE %sTABLE %s (%s)' % (temp, render([name]), ', '.join(render(d) for d in out))
    return sql, name.text, ident and ident[1]


# ---------------------------------------------------------------- result typing

TYPE_ORDER = ['datetime2', 'datetime', 'date', 'time', 'float', 'decimal', 'int', 'bit', 'guid', 'nvarchar', 'varbinary']
INT_FUNCS = {'len', 'length', 'datediff', 'datepart', 'year', 'month', 'day', 'charindex', 'instr', 'unicode',
             'ascii', 'isnumeric', 'db_id', 'datalength', 'sign'}
STR_FUNCS = {'upper', 'lower', 'ltrim', 'rtrim', 'trim', 'substr', 'replace', 'tsql_left', 'tsql_right', 'replicate',
             'space', 'char', 'db_name', 'datename', 'tsql_objname', 'reverse', 'quotename'}
SAME_FUNCS = {'min', 'max', 'ifnull', 'coalesce', 'abs', 'round', 'nullif', 'ceiling', 'floor'}


def sqltype(decl):
    """A declared type -> (kind, size, scale): kind is int (size 1/2/4/8), bit, float (4/8), decimal
    (precision, scale), datetime, date, datetime2/time (scale), nvarchar/varbinary (length, -1 = max,
    None = default), guid."""
    m = re.match(r'\s*"?(\w+)"?\s*(?:\(\s*(\w+|-1)\s*(?:,\s*(\d+)\s*)?\))?', decl or '')
    if not m:
        return None
    b, a, c = m.group(1).lower(), m.group(2), m.group(3)
    n = -1 if a and a.lower() in ('max', '-1') else int(a) if a and a.isdigit() else None
    ints = {'tinyint': 1, 'smallint': 2, 'int': 4, 'integer': 4, 'bigint': 8}
    if b in ints:
        return ('int', ints[b], 0)
    if b in ('bit', 'boolean'):
        return ('bit', 1, 0)
    if b in ('float', 'double', 'real'):
        return ('float', 4 if b == 'real' or n and 0 < n <= 24 else 8, 0)
    if b in ('decimal', 'numeric', 'dec'):
        return ('decimal', n or 18, int(c or 0))
    if b in ('money', 'smallmoney'):
        return ('decimal', 19 if b == 'money' else 10, 4)
    if b in ('datetime', 'smalldatetime', 'date', 'datetime2', 'datetimeoffset', 'time'):
        kind = {'smalldatetime': 'datetime', 'datetimeoffset': 'datetime2'}.get(b, b)
        return (kind, 8, 7 if n is None else n)
    if b in ('char', 'varchar', 'nchar', 'nvarchar', 'text', 'ntext', 'xml', 'sysname', 'string', 'clob'):
        return ('nvarchar', -1 if b in ('text', 'ntext', 'xml', 'clob') else 128 if b == 'sysname' else n, 0)
    if b in ('binary', 'varbinary', 'image', 'blob', 'timestamp', 'rowversion'):
        return ('varbinary', -1 if b in ('image', 'blob') else 8 if b in ('timestamp', 'rowversion') else n, 0)
    if b == 'uniqueidentifier':
        return ('guid', 16, 0)
    return None


def value_type(vals):
    """Type of an expression column that could not be typed from the SQL: from its values."""
    for v in vals:
        if isinstance(v, int):
            return 'bigint' if any(isinstance(x, int) and not -2**31 <= x < 2**31 for x in vals) else 'int'
        if isinstance(v, float):
            return 'float'
        if isinstance(v, bytes):
            return 'varbinary(max)'
        if isinstance(v, str):
            return 'nvarchar(max)' if any(isinstance(x, str) and len(x) > 4000 for x in vals) else 'nvarchar(4000)'
    return 'int'


class Item:
    """One select-list entry: expression tokens, alias, whether it is a plain column reference or *."""
    def __init__(self, toks):
        self.alias, expr = None, toks
        if len(toks) > 2 and toks[-2].up == 'AS':
            self.alias, expr = toks[-1].text, toks[:-2]
        elif len(toks) > 1 and toks[-1].kind in ('id', 'word', 'str') and toks[-1].up not in BREAKS \
                and not (toks[-2].kind == 'op' and toks[-2].text != ')'):
            self.alias, expr = toks[-1].text, toks[:-1]
        self.expr = expr
        self.star = bool(expr) and expr[-1].is_('*') and (len(expr) == 1 or expr[-2].is_('.'))
        self.colref = bool(expr) and all((t.kind in ('id', 'word') and t.up not in BREAKS | {'NULL'}) if n % 2 == 0
                                         else t.is_('.') for n, t in enumerate(expr)) and len(expr) % 2 == 1


def select_items(tt):
    """(items, start, end) of the outermost select list of translated tokens, or (None, 0, 0)."""
    depth, i = 0, None
    for k, t in enumerate(tt):
        depth += t.is_('(') - t.is_(')')
        if depth == 0 and t.up == 'SELECT':
            i = k + 1
            break
    if i is None:
        return None, 0, 0
    while i < len(tt) and tt[i].up in ('DISTINCT', 'ALL'):
        i += 1
    j, depth = i, 0
    while j < len(tt):
        depth += tt[j].is_('(') - tt[j].is_(')')
        if depth == 0 and tt[j].up in ('FROM', 'WHERE', 'GROUP', 'ORDER', 'HAVING', 'UNION', 'LIMIT', 'INTO',
                                       'EXCEPT', 'INTERSECT', 'OPTION'):
            break
        if tt[j].up == 'CASE':
            j = case_end(tt, j)
        j += 1
    return [Item(p) for p in split_top(tt[i:j])], i, j


def etype(toks, col, var):
    """Declared type of a (translated) expression, or None; col(name) and var(key) look up names."""
    while len(toks) > 2 and toks[0].is_('(') and match(toks, 0) == len(toks) - 1:
        toks = toks[1:-1]
    if not toks:
        return None
    parts, ops, cur, depth = [], [], [], 0
    for t in toks:
        depth += t.is_('(') - t.is_(')')
        if depth == 0 and t.kind == 'op' and t.text in '+-*/%' and cur and (cur[-1].kind != 'op' or cur[-1].is_(')')):
            parts.append(cur)
            ops.append(t.text)
            cur = []
        else:
            cur.append(t)
    if ops and cur:
        return combine([etype(p, col, var) for p in parts + [cur]], ops)
    t, w = toks[0], toks[0].up
    if t.is_('-'):
        return etype(toks[1:], col, var)
    if w == 'SELECT':
        items = select_items(toks)[0]
        return etype(items[0].expr, col, var) if items else None
    if w == 'CASE':
        depth = 0
        for k, x in enumerate(toks):
            depth += (x.up == 'CASE') - (x.up == 'END')
            if depth == 1 and x.up in ('THEN', 'ELSE'):
                end = next(m for m in range(k + 1, len(toks)) if toks[m].up in ('WHEN', 'ELSE', 'END')
                           and not sum((y.up == 'CASE') - (y.up == 'END') for y in toks[k + 1:m]))
                found = etype(toks[k + 1:end], col, var)
                if found:
                    return found
        return None
    if len(toks) == 1:
        if t.kind == 'num':
            if re.fullmatch(r'\d+', t.text):
                return 'int' if int(t.text) < 2**31 else 'bigint'
            if 'e' in t.text.lower():
                return 'float'
            return 'decimal(38,%d)' % len(t.text.partition('.')[2])
        if t.kind == 'str':
            return 'nvarchar(%d)' % max(1, len(t.text)) if len(t.text) <= 4000 else 'nvarchar(max)'
        return var(key(t)) if t.kind == 'var' else 'varbinary(max)' if t.kind == 'hex' else \
            col(t.text) if t.kind in ('id', 'word') and w != 'NULL' else None
    if len(toks) == 3 and toks[1].is_('.'):
        return col(toks[2].text)
    if t.kind == 'word' and toks[1].is_('(') and match(toks, 1) == len(toks) - 1:
        f, args = t.text.lower(), split_top(toks[2:-1])
        if f == 'count':
            return 'int'
        if f == 'tsql_convert':
            return args[0][0].text
        if f == 'strftime' or f == 'dateadd':
            return 'datetime'
        if f == 'newid':
            return 'uniqueidentifier'
        if f in INT_FUNCS:
            return 'int'
        if f in STR_FUNCS:
            return 'nvarchar(4000)'
        if f == 'tsql_add':
            return combine([etype(a, col, var) for a in args], ['+'])
        if f in ('sum', 'avg'):
            k = sqltype(etype(args[-1], col, var))
            return None if not k else 'decimal(38,%d)' % k[2] if k[0] == 'decimal' else \
                ('bigint' if k[1] == 8 else 'int') if k[0] in ('int', 'bit') else 'float'
        if f in SAME_FUNCS or f == 'iif':
            return next(filter(None, (etype(a, col, var) for a in args[f == 'iif':])), None)
    return None


def combine(types, ops):
    ts = [(sqltype(t), t) for t in types if t and sqltype(t)]
    if not ts:
        return None
    if all(k[0] == 'nvarchar' for k, _ in ts):
        return 'nvarchar(max)' if any(k[1] == -1 for k, _ in ts) else 'nvarchar(4000)'
    ts = [(k, t) for k, t in ts if k[0] not in ('nvarchar', 'varbinary')] or ts
    best = min(ts, key=lambda kt: TYPE_ORDER.index(kt[0][0]))
    if best[0][0] == 'decimal':
        scale = max(k[2] for k, _ in ts if k[0] == 'decimal')
        return 'decimal(38,%d)' % (max(scale, 6) if '/' in ops else scale)
    if best[0][0] in ('int', 'bit'):
        return 'bigint' if any(k[0] == 'int' and k[1] == 8 for k, _ in ts) else 'int'
    return best[1]


# ---------------------------------------------------------------- values and T-SQL functions

DATE_RE = re.compile(r'^\s*(?:(\d{4})-(\d{1,2})-(\d{1,2})|(\d{1,2})([/.])(\d{1,2})\5(\d{4}))'
                     r'(?:[ T]+(\d{1,2}):(\d{2})(?::(\d{2})(?:\.(\d{1,7}))?)?\s*([AaPp][Mm])?)?\s*$')


def parse_date(s):
    """A date string as SQL Server (us_english) reads it: yyyy-mm-dd, m/d/yyyy, d.m.yyyy [h:mm[:ss[.f]] [AM|PM]]."""
    m = DATE_RE.match(s) if isinstance(s, str) else None
    if not m:
        return None
    y, mo, d, a, sep, b, y2, h, mi, sec, frac, ampm = m.groups()
    if y is None:
        y, (mo, d) = y2, (a, b) if sep == '/' else (b, a)
        if int(mo) > 12:
            mo, d = d, mo
    h = int(h or 0)
    if ampm:
        h = h % 12 + (12 if ampm.upper() == 'PM' else 0)
    try:
        return datetime.datetime(int(y), int(mo), int(d), h, int(mi or 0), int(sec or 0),
                                 int((frac or '0')[:6].ljust(6, '0')))
    except ValueError:
        return None


def fmt_dt(dt):
    """The stored form of a datetime: 'yyyy-mm-dd hh:mm:ss.fff' (sorts and compares as text)."""
    return dt.strftime('%Y-%m-%d %H:%M:%S.') + '%03d' % (dt.microsecond // 1000)


def to_datetime(v):
    if isinstance(v, datetime.datetime):
        return v
    if isinstance(v, (int, float)) and not isinstance(v, bool):
        return datetime.datetime(1900, 1, 1) + datetime.timedelta(days=v)
    dt = parse_date(v)
    if dt is None:
        try:
            dt = datetime.datetime.fromisoformat(str(v).strip())
        except ValueError:
            raise TsqlError(241, 'Conversion failed when converting date and/or time from character string.')
    return dt.replace(tzinfo=None)


def to_number(v, kind):
    try:
        if isinstance(v, bytes):
            return int.from_bytes(v, 'big')
        if isinstance(v, str):
            s = v.strip()
            if kind == 'bit' and s.lower() in ('true', 'false'):
                return int(s.lower() == 'true')
            return float(s) if kind == 'float' or kind != 'int' and re.search('[.eE]', s) else int(s)
        return v
    except ValueError:
        raise TsqlError(245, "Conversion failed when converting the nvarchar value '%s' to data type %s." % (v, kind))


STYLES = {100: '%b %d %Y %I:%M%p', 101: '%m/%d/%Y', 102: '%Y.%m.%d', 103: '%d/%m/%Y', 104: '%d.%m.%Y',
          105: '%d-%m-%Y', 106: '%d %b %Y', 107: '%b %d, %Y', 108: '%H:%M:%S', 110: '%m-%d-%Y', 111: '%Y/%m/%d',
          112: '%Y%m%d', 120: '%Y-%m-%d %H:%M:%S', 121: '%Y-%m-%d %H:%M:%S.%f', 23: '%Y-%m-%d',
          126: '%Y-%m-%dT%H:%M:%S.%f'}
ISO_RE = re.compile(r'^\d{4}-\d{2}-\d{2}( \d{2}:\d{2}:\d{2}(\.\d+)?)?$')


def convert(decl, v, style=None):
    """CONVERT/CAST: the value of v as SQL type decl, in SQLite's representation."""
    t = sqltype(decl)
    if v is None or t is None:
        return v
    kind, n, s = t
    if kind == 'nvarchar':
        if isinstance(v, str) and style is not None and ISO_RE.match(v):
            dt = to_datetime(v)
            fmt = STYLES.get(style) or STYLES.get(style + 100, '%Y-%m-%d %H:%M:%S').replace('%Y', '%y')
            v = dt.strftime(fmt.replace('%f', '%03d' % (dt.microsecond // 1000)))
        elif isinstance(v, float):
            v = repr(v)[:-2] if v.is_integer() and abs(v) < 1e15 else repr(v)
        elif isinstance(v, bytes):
            v = v.decode('utf-8', 'replace')
        v = str(v)
        n = 30 if n is None else n
        return v if n < 0 else v[:n]
    if kind in ('int', 'bit', 'float', 'decimal'):
        num = to_number(v, kind)
        if kind == 'bit':
            return int(bool(num))
        if kind == 'int':
            return int(num)
        if kind == 'float':
            return float(num)
        d = decimal.Decimal(repr(num) if isinstance(num, float) else num)
        d = d.quantize(decimal.Decimal(1).scaleb(-s), decimal.ROUND_HALF_UP)
        return int(d) if s == 0 else float(d)
    if kind == 'datetime' or kind == 'datetime2':
        return fmt_dt(to_datetime(v))
    if kind == 'date':
        return to_datetime(v).strftime('%Y-%m-%d')
    if kind == 'time':
        return fmt_dt(to_datetime(v))[11:]
    if kind == 'varbinary':
        return v if isinstance(v, bytes) else str(v).encode('utf-8') if isinstance(v, str) else \
            int(v).to_bytes(8 if abs(v) >= 2**31 else 4, 'big', signed=True)
    return str(uuid.UUID(str(v))).upper()


def tsql_add(a, b):
    if a is None or b is None:
        return None
    if isinstance(a, (str, bytes)) and type(a) is type(b):
        return a + b
    if isinstance(a, str) or isinstance(b, str):
        text, num = (a, b) if isinstance(a, str) else (b, a)
        if ISO_RE.match(text):
            return fmt_dt(to_datetime(text) + datetime.timedelta(days=num))
        try:
            return to_number(text, 'decimal') + num
        except TsqlError:
            return convert('nvarchar(max)', a) + convert('nvarchar(max)', b)
    return a + b


PARTS = {'year': 'yy', 'yy': 'yy', 'yyyy': 'yy', 'quarter': 'q', 'qq': 'q', 'q': 'q', 'month': 'm', 'mm': 'm',
         'm': 'm', 'dayofyear': 'dy', 'dy': 'dy', 'y': 'dy', 'day': 'd', 'dd': 'd', 'd': 'd', 'week': 'wk',
         'wk': 'wk', 'ww': 'wk', 'weekday': 'dw', 'dw': 'dw', 'hour': 'h', 'hh': 'h', 'minute': 'mi',
         'mi': 'mi', 'n': 'mi', 'second': 's', 'ss': 's', 's': 's', 'millisecond': 'ms', 'ms': 'ms'}
SECONDS = {'h': 3600, 'mi': 60, 's': 1, 'ms': 0.001}


def part(p):
    if p.lower() not in PARTS:
        raise TsqlError(155, "'%s' is not a recognized datepart option." % p)
    return PARTS[p.lower()]


def datediff(p, a, b):
    """Number of datepart boundaries crossed between a and b, as in SQL Server."""
    if a is None or b is None:
        return None
    p, a, b = part(p), to_datetime(a), to_datetime(b)
    if p == 'yy':
        return b.year - a.year
    if p == 'q':
        return (b.year - a.year) * 4 + (b.month - 1) // 3 - (a.month - 1) // 3
    if p == 'm':
        return (b.year - a.year) * 12 + b.month - a.month
    if p in ('d', 'dy', 'dw'):
        return (b.date() - a.date()).days
    if p == 'wk':
        return b.toordinal() // 7 - a.toordinal() // 7
    base = datetime.datetime(1900, 1, 1)
    return math.floor((b - base).total_seconds() / SECONDS[p] + 1e-9) - \
        math.floor((a - base).total_seconds() / SECONDS[p] + 1e-9)


def dateadd(p, n, d):
    if n is None or d is None:
        return None
    p, d, n = part(p), to_datetime(d), int(n)
    if p in ('yy', 'q', 'm'):
        months = d.year * 12 + d.month - 1 + n * {'yy': 12, 'q': 3, 'm': 1}[p]
        y, m = divmod(months, 12)
        last = (datetime.date(y + (m == 11), (m + 1) % 12 + 1, 1) - datetime.timedelta(days=1)).day
        return fmt_dt(d.replace(year=y, month=m + 1, day=min(d.day, last)))
    days = {'d': 1, 'dy': 1, 'dw': 1, 'wk': 7}.get(p)
    delta = datetime.timedelta(days=n * days) if days else datetime.timedelta(seconds=n * SECONDS[p])
    return fmt_dt(d + delta)


def datepart(p, d):
    if d is None:
        return None
    p, d = part(p), to_datetime(d)
    jan1 = datetime.date(d.year, 1, 1)
    return {'yy': d.year, 'q': (d.month - 1) // 3 + 1, 'm': d.month, 'dy': d.timetuple().tm_yday, 'd': d.day,
            'wk': (d.date().toordinal() // 7) - (jan1.toordinal() // 7) + 1, 'dw': d.isoweekday() % 7 + 1,
            'h': d.hour, 'mi': d.minute, 's': d.second, 'ms': d.microsecond // 1000}[p]


def datename(p, d):
    if d is None:
        return None
    if part(p) == 'm':
        return to_datetime(d).strftime('%B')
    return to_datetime(d).strftime('%A') if part(p) == 'dw' else str(datepart(p, d))


def typeinfo(decl, what):
    """INFORMATION_SCHEMA.COLUMNS facts of a declared type: 0 name, 1 length, 2 precision, 3 scale."""
    t = sqltype(decl)
    if what == 0:
        name = re.match(r'\s*"?(\w*)', decl or '').group(1).lower()
        return 'int' if name == 'integer' else name
    if not t:
        return None
    kind, n, s = t
    if what == 1:
        return (n if n is not None else 1) if kind in ('nvarchar', 'varbinary') else None
    precision = {'int': {1: 3, 2: 5, 4: 10, 8: 19}.get(n), 'decimal': n, 'float': 24 if n == 4 else 53}.get(kind)
    return precision if what == 2 else (s if kind in ('int', 'decimal') else None)


def objname(name):
    """The object name of a possibly qualified name: [db].[dbo].[x] -> x."""
    return re.split(r'\.', name)[-1].strip('[]"')


def nocase(a, b):
    """Collation NOCASE as SQL Server's case-insensitive one (SQLite's own folds only ASCII)."""
    a, b = a.casefold(), b.casefold()
    return (a > b) - (a < b)


@functools.lru_cache(maxsize=256)
def like_pattern(pattern, escape):
    out, i = '', 0
    while i < len(pattern):
        c, j = pattern[i], pattern.find(']', i + 2) if pattern[i] == '[' else -1
        if escape and c == escape and i + 1 < len(pattern):
            out, i = out + re.escape(pattern[i + 1]), i + 2
            continue
        if j > 0:                                                  # [abc], [a-z], [^abc]
            body = pattern[i + 1:j]
            out += '[' + '^' * body.startswith('^') + body[body.startswith('^'):].replace('\\', '\\\\') + ']'
            i = j + 1
            continue
        out += '.*' if c == '%' else '.' if c == '_' else re.escape(c)
        i += 1
    return re.compile(out + r'\Z', re.S | re.I)


def like(pattern, value, escape=None):
    """T-SQL LIKE: % _ [set] [^set], case-insensitive."""
    if pattern is None or value is None:
        return None
    return int(bool(like_pattern(str(pattern), escape).match(convert('nvarchar(max)', value))))


def nulls(f):
    """f, returning NULL when any argument is NULL."""
    return lambda *a: None if any(x is None for x in a) else f(*a)


FUNCS = [                                        # (name, number of arguments, function)
    ('like', 2, like),
    ('like', 3, like),
    ('tsql_add', 2, tsql_add),
    ('tsql_convert', -1, lambda t, v, style=None: convert(t, v, style)),
    ('tsql_objname', 1, nulls(objname)),
    ('tsql_typeinfo', 2, typeinfo),
    ('tsql_left', 2, nulls(lambda s, n: str(s)[:max(int(n), 0)])),
    ('tsql_right', 2, nulls(lambda s, n: str(s)[-int(n):] if int(n) > 0 else '')),
    ('datediff', 3, datediff),
    ('dateadd', 3, dateadd),
    ('datepart', 2, datepart),
    ('datename', 2, datename),
    ('year', 1, nulls(lambda d: to_datetime(d).year)),
    ('month', 1, nulls(lambda d: to_datetime(d).month)),
    ('day', 1, nulls(lambda d: to_datetime(d).day)),
    ('len', 1, nulls(lambda s: len(convert('nvarchar(max)', s).rstrip(' ')))),
    ('datalength', 1, nulls(lambda v: len(v) if isinstance(v, bytes) else 2 * len(v) if isinstance(v, str) else 8)),
    ('charindex', -1, nulls(lambda sub, s, start=1: str(s).lower().find(str(sub).lower(), max(int(start), 1) - 1) + 1)),
    ('replicate', 2, nulls(lambda s, n: str(s) * max(int(n), 0))),
    ('space', 1, nulls(lambda n: ' ' * max(int(n), 0))),
    ('ceiling', 1, nulls(lambda x: math.ceil(x))),
    ('floor', 1, nulls(lambda x: math.floor(x))),
    ('ascii', 1, nulls(lambda s: ord(str(s)[0]) if str(s) else None)),
    ('isnumeric', 1, lambda v: int(isinstance(v, (int, float)) or bool(re.fullmatch(r'\s*[-+]?(\d+\.?\d*|\.\d+)\s*', str(v))))),
    ('newid', 0, lambda: str(uuid.uuid4()).upper()),
    ('objectproperty', 2, nulls(lambda i, p: int({'isprocedure': i >= 10**9, 'isusertable': i < 10**9,
                                                  'istable': i < 10**9}.get(p.lower(), False)))),
]


def parse_proc(text):
    """CREATE/ALTER PROCEDURE text -> ([(parameter, declared type, default tokens or None)], body statements)."""
    toks = tokenize(text)
    i = next(k for k, t in enumerate(toks) if t.up in ('PROC', 'PROCEDURE')) + 2
    while i < len(toks) and toks[i].is_('.'):
        i += 2
    j, depth = i, 0
    while j < len(toks) and not (depth == 0 and toks[j].up == 'AS'):
        depth += toks[j].is_('(') - toks[j].is_(')')
        j += 1
    head = toks[i:j]
    if head and head[0].is_('(') and match(head, 0) == len(head) - 1:
        head = head[1:-1]
    params = []
    for p in split_top(split_top(head, 'WITH')[0]) if head else []:
        rest = [t for t in p[1:] if t.up not in ('AS', 'OUTPUT', 'OUT', 'READONLY')]
        eq = next((k for k, t in enumerate(rest) if t.is_('=')), None)
        params.append((key(p[0]), type_text(rest[:eq]), None if eq is None else rest[eq + 1:]))
    return params, parse(toks[j + 1:], text)
