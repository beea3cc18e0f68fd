#!/usr/bin/env python3
"""Master data tool. Reads the schema src/Master/Master.proto (the one place that holds the
message fields and their numbers) and either
  master.py [dir]      writes the content store's bucket (default data/cfs/local): the tables of
                       data/master/*.json as binary files, the other files there as they are, the
                       scripts data/*.lua as <name>.lua.txt, and index.json listing them (the
                       build of tests/Game.Tests runs this)
  master.py cs         regenerates src/Master/Messages.cs, the message classes (as protoc would)
A *.json file holding a list is a .pb table named after its message ("fang_template.json", or a
part "main-fang_template.json"): its rows as length-delimited messages, in order. One holding
{"message": ..., "rows": {key: row}} is a .pbx file: a varint-delimited PbxHeader indexing each
row's bytes by int (or, with "key": "string", string) key; "message": "tmx" rows are map layouts
in StageDataManager.DecodeTmx's binary form."""
import hashlib, json, os, re, struct, sys

HERE = os.path.dirname(os.path.abspath(__file__))
ROOT = os.path.dirname(HERE)
PROTO = os.path.join(ROOT, 'src', 'Master', 'Master.proto')
SCALARS = {'int32': ('int', 'ReadInt32', '0'), 'int64': ('long', 'ReadInt64', '0'),
           'bool': ('bool', 'ReadBool', 'false'), 'float': ('float', 'ReadFloat', '0'),
           'double': ('double', 'ReadDouble', '0'), 'string': ('string', 'ReadString', '""')}

def parse(text):
    """-> {full name: {'fields': [(label, type, name, number, setter)], 'enums': {name: [(n, v)]}}}"""
    text = re.sub(r'//(?!@).*', '', text)
    msgs, stack, enum = {}, [], None
    for tok in re.finditer(r'message\s+(\w+)\s*\{|enum\s+(\w+)\s*\{|\}|'
                           r'(optional|repeated)\s+([\w.]+)\s+(\w+)\s*=\s*(\d+)\s*;\s*(//@set)?|(\w+)\s*=\s*(-?\d+)\s*;', text):
        m, e, label, typ, name, num, setter, ename, evalue = tok.groups()
        if m:
            stack.append(m); msgs['.'.join(stack)] = {'fields': [], 'enums': {}}
        elif e:
            enum = msgs['.'.join(stack)]['enums'].setdefault(e, [])
        elif tok.group(0) == '}':
            if enum is not None: enum = None
            else: stack.pop()
        elif label:
            msgs['.'.join(stack)]['fields'].append((label, typ, name, int(num), bool(setter)))
        else:
            enum.append((ename, int(evalue)))
    return msgs

def camel(name):
    return ''.join(p[:1].upper() + p[1:] for p in name.split('_'))

def resolve(msgs, scope, typ):
    """A message type named in scope -> its full name; None for scalars and enums."""
    parts = scope.split('.')
    for i in range(len(parts), -1, -1):
        full = '.'.join(parts[:i] + [typ])
        if full in msgs: return full
    return None

def enum_owner(msgs, scope, typ):
    parts = scope.split('.')
    for i in range(len(parts), 0, -1):
        if typ in msgs['.'.join(parts[:i])]['enums']: return '.'.join(parts[:i])
    return None

def cs_name(full):
    return 'global::Master.' + '.Types.'.join(full.split('.'))

# ---- C# message classes -------------------------------------------------------------------
# JSON (Newtonsoft) fills a singular field through its private setter: the client reads the
# server's answers into messages (PresentCommand2's stack items, fangs and armaments).
JSON_SET = '[global::Newtonsoft.Json.JsonProperty] '

def gen_class(msgs, full, ind):
    name = full.split('.')[-1]
    m = msgs[full]
    o = []
    w = lambda s='': o.append(ind + s if s else '')
    w('public sealed partial class %s : pb::GeneratedMessage<%s, %s.Builder> {' % (name, name, name))
    w('  private static readonly %s defaultInstance = new %s().MakeReadOnly();' % (name, name))
    w('  public static %s DefaultInstance { get { return defaultInstance; } }' % name)
    w()
    nested = [k for k in msgs if k.startswith(full + '.') and k.count('.') == full.count('.') + 1]
    if nested or m['enums']:
        w('  public static partial class Types {')
        for en, values in m['enums'].items():
            w('    public enum %s {' % en)
            for vn, vv in values: w('      %s = %d,' % (vn, vv))
            w('    }')
        for n in nested: o.extend(gen_class(msgs, n, ind + '    '))
        w('  }')
        w()
    reads, freeze = [], []
    for label, typ, fname, num, setter in m['fields']:
        prop, var = camel(fname), fname + '_'
        w('  public const int %sFieldNumber = %d;' % (prop, num))
        msg = resolve(msgs, full, typ)
        owner = enum_owner(msgs, full, typ)
        if typ in SCALARS: cs, reader, default = SCALARS[typ]; read = 'input.%s()' % reader
        elif msg: cs = cs_name(msg); read = None
        else:
            cs = cs_name(owner) + '.Types.' + typ if owner else 'global::' + typ
            default = '0'; read = '(%s)input.ReadInt32()' % cs
        if label == 'repeated':
            w('  private pbc::PopsicleList<%s> %s = new pbc::PopsicleList<%s>();' % (cs, var, cs))
            w('  public scg::IList<%s> %sList { get { return %s; } }' % (cs, prop, var))
            w('  public int %sCount { get { return %s.Count; } }' % (prop, var))
            w('  public %s Get%s(int index) { return %s[index]; }' % (cs, prop, var))
            freeze.append(var)
            if msg:
                reads.append('{ var b = %s.CreateBuilder(); input.ReadMessage(b, extensionRegistry); r.%s.Add(b.Build()); }' % (cs, var))
            elif typ == 'string':
                reads.append('r.%s.Add(input.ReadString());' % var)
            else:
                reads.append('input.ReadRepeated(tag, r.%s, i => %s);' % (var, read.replace('input.', 'i.')))
        elif msg:
            w('  private %s %s;' % (cs, var))
            w('  %spublic %s %s { get { return %s ?? %s.DefaultInstance; } private set { %s = value; } }' % (JSON_SET, cs, prop, var, cs, var))
            reads.append('{ var b = %s.CreateBuilder(); input.ReadMessage(b, extensionRegistry); r.%s = b.Build(); }' % (cs, var))
        else:
            w('  private %s %s%s;' % (cs, var, ' = ""' if typ == 'string' else ''))
            w('  %spublic %s %s { get { return %s; } private set { %s = value; } }' % (JSON_SET, cs, prop, var, var))
            reads.append('r.%s = %s;' % (var, read))
        m.setdefault('reads', []).append((prop, reads[-1], label, cs, var, setter))
    w()
    w('  private %s MakeReadOnly() {' % name)
    for v in freeze: w('    %s.MakeReadOnly();' % v)
    w('    return this;')
    w('  }')
    w()
    w('  public static Builder CreateBuilder() { return new Builder(); }')
    w()
    w('  public sealed partial class Builder : pb::GeneratedBuilder<%s, Builder> {' % name)
    w('    public Builder() : base(new %s()) { }' % name)
    w('    public override %s BuildPartial() { return MessageBeingBuilt.MakeReadOnly(); }' % name)
    w()
    for prop, read, label, cs, var, setter in m.get('reads', []):
        if not setter: continue
        if label == 'repeated':
            w('    public Builder AddRange%s(scg::IEnumerable<%s> values) { MessageBeingBuilt.%s.Add(values); return this; }' % (prop, cs, var))
        else:
            w('    public Builder Set%s(%s value) { MessageBeingBuilt.%s = value; return this; }' % (prop, cs, var))
    w('    public override Builder MergeFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {')
    w('      var r = MessageBeingBuilt;')
    w('      uint tag;')
    w('      while (input.ReadTag(out tag)) {')
    w('        switch (pb::WireFormat.GetTagFieldNumber(tag)) {')
    for prop, read, *_ in m.get('reads', []):
        w('          case %sFieldNumber: %s break;' % (prop, read))
    w('          default: input.SkipField(tag); break;')
    w('        }')
    w('      }')
    w('      return this;')
    w('    }')
    w('  }')
    w('}')
    return o

def gen_cs(msgs):
    o = ['// Generated by data/master.py from Master.proto; edit the schema there and run `master.py cs`.',
         '#region Designer generated code', '',
         'using pb = global::Google.ProtocolBuffers;', 'using pbc = global::Google.ProtocolBuffers.Collections;',
         'using scg = global::System.Collections.Generic;', '', 'namespace Master {', '']
    for full in msgs:
        if '.' not in full:
            o.extend(gen_class(msgs, full, ''))
            o.append('')
    o += ['}', '#endregion Designer generated code', '']
    open(os.path.join(ROOT, 'src', 'Master', 'Messages.cs'), 'w').write('\n'.join(o))

# ---- binary tables --------------------------------------------------------------------------
def file_hash(data):
    """The index's hash as the client checks it (FileManager.FileHash.CalcMD5): the md5 in hex, 32 zeros for empty data."""
    return hashlib.md5(data).hexdigest() if data else '0' * 32

def varint(n):
    n &= (1 << 64) - 1
    out = bytearray()
    while True:
        b = n & 0x7f; n >>= 7
        if n: out.append(b | 0x80)
        else: out.append(b); return bytes(out)

def encode(msgs, full, row):
    out = bytearray()
    fields = {f[2]: f for f in msgs[full]['fields']}
    for key, value in row.items():
        if key not in fields: raise KeyError('%s has no field %s' % (full, key))
        label, typ, _, num, _ = fields[key]
        for v in (value if label == 'repeated' else [value]):
            msg = resolve(msgs, full, typ)
            if msg: data = encode(msgs, msg, v); out += varint(num << 3 | 2) + varint(len(data)) + data
            elif typ == 'string': data = v.encode('utf-8'); out += varint(num << 3 | 2) + varint(len(data)) + data
            elif typ == 'float': out += varint(num << 3 | 5) + struct.pack('<f', v)
            elif typ == 'double': out += varint(num << 3 | 1) + struct.pack('<d', v)
            else:
                if isinstance(v, str): v = dict(msgs[enum_owner(msgs, full, typ)]['enums'][typ])[v]
                out += varint(num << 3) + varint(int(v))
    return bytes(out)

def tmx(row):
    """A map layout: width, height, then one plane a field in DecodeTmx's order."""
    w, h = row['width'], row['height']
    out = bytearray([w, h])
    def plane(name, fmt, default):
        cells = row.get(name) or [[default] * w for _ in range(h)]
        for line in cells:
            for c in line:
                if fmt == 's': b = c.encode('utf-8'); out.extend(varint(len(b)) + b)
                else: out.extend(struct.pack('<' + fmt, c))
    for n in ('base', 'back', 'backfront', 'front', 'room', 'enemy', 'item', 'trap'): plane(n, 'H', 0)
    for n in ('event', 'damage'): plane(n, 's', '')
    for n in ('startgoal', 'floortype', 'attribute', 'control', 'specialtype'): plane(n, 'B', 0)
    ids = row.get('ids', [])
    out.extend(struct.pack('<H', len(ids)))
    for s in ids: b = s.encode('utf-8'); out.extend(varint(len(b)) + b)
    return bytes(out)

def build(msgs, out_dir):
    """Writes every table into out_dir, other files of data/master/ as they are, and the
    content store's index.json of them all."""
    os.makedirs(out_dir, exist_ok=True)
    names = {re.sub(r'(?<!^)(?=[A-Z])', '_', k).lower(): k for k in msgs if '.' not in k}
    names['room'] = 'RoomInfo'
    index = []
    for fn in sorted(os.listdir(os.path.join(HERE, 'master'))):
        data = open(os.path.join(HERE, 'master', fn), 'rb').read()
        if fn.endswith('.json'):
            name, table = fn[:-5], json.loads(data)
            if isinstance(table, list):
                full = names[name.split('-')[-1]]
                data = b''.join(varint(len(e)) + e for e in (encode(msgs, full, r) for r in table))
                fn = name + '.pb'
            else:
                entries, bodies = {}, bytearray()
                kind = 'string_index' if table.get('key') == 'string' else 'int_index'
                for key, row in table['rows'].items():
                    body = tmx(row) if table['message'] == 'tmx' else encode(msgs, table['message'], row)
                    entries.setdefault(kind, []).append({'key': key if kind == 'string_index' else int(key), 'offset': len(bodies), 'size': len(body)})
                    bodies += body
                header = encode(msgs, 'PbxHeader', entries)
                data = varint(len(header)) + header + bytes(bodies)
                fn = name + '.pbx'
        open(os.path.join(out_dir, fn), 'wb').write(data)
        index.append({'Filename': fn, 'Hash': file_hash(data), 'Size': len(data), 'Attr': 0})
    # The Lua scripts (data/*.lua); ScriptMachine.LoadFile reads a script's name plus ".txt".
    for fn in sorted(f for f in os.listdir(HERE) if f.endswith('.lua')):
        data = open(os.path.join(HERE, fn), 'rb').read()
        open(os.path.join(out_dir, fn + '.txt'), 'wb').write(data)
        index.append({'Filename': fn + '.txt', 'Hash': file_hash(data), 'Size': len(data), 'Attr': 0})
    json.dump(index, open(os.path.join(out_dir, 'index.json'), 'w'), indent=0)

if __name__ == '__main__':
    msgs = parse(open(PROTO, encoding='utf-8').read())
    if sys.argv[1:] == ['cs']: gen_cs(msgs)
    else: build(msgs, sys.argv[1] if len(sys.argv) > 1 else os.path.join(HERE, 'cfs', 'local'))
