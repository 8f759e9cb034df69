// SqlServerStandIn: a stand-in for SQL Server, for this project's tests and runs only. It is NOT a
// SQL Server. It listens on 127.0.0.1 for TDS 7.4 (what System.Data.SqlClient speaks), translates
// the T-SQL this project's data layer (006_SqlServerDAL) and schema script send into SQLite SQL,
// and lets a SQLite database file do all the real work: every result comes from SQLite.
// Supported: PRELOGIN (no TLS), LOGIN7 (any login), SQL batches, RPC (sp_executesql and stored
// procedures created by the schema script), transaction manager begin/commit/rollback (what
// TransactionScope makes SqlClient send) and attention.
//
// Usage: SqlServerStandIn <port> <database file> <schema script run when the file is new>
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;
using SQLitePCL;

namespace SqlServerStandIn;

static class Program
{
    static readonly object LogLock = new();
    public static void Log(string line) { lock (LogLock) Console.Error.WriteLine($"{DateTime.Now:HH:mm:ss.fff} {Engine.OneLine(line)}"); }

    static int Main(string[] args)
    {
        if (args.Length < 3 || !int.TryParse(args[0], out int port))
        {
            Console.Error.WriteLine("usage: SqlServerStandIn <port> <database file> <schema script>");
            return 2;
        }
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        string dbPath = Path.GetFullPath(args[1]), schema = args[2];
        bool isNew = !File.Exists(dbPath);
        using (var setup = OpenDb(dbPath))
        {
            var eng = new Engine(setup.Handle) { Log = Log };
            if (isNew)
            {
                try { RunSchema(setup, eng, File.ReadAllText(schema)); }
                catch (Exception e)
                {
                    Log($"schema script failed: {e.Message}");
                    setup.Close(); SqliteConnection.ClearAllPools();
                    foreach (var f in new[] { dbPath, dbPath + "-wal", dbPath + "-shm" }) File.Delete(f);
                    return 1;
                }
            }
        }
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Log($"SqlServerStandIn (not a SQL Server) listening on 127.0.0.1:{port}, database {dbPath}{(isNew ? " (new, schema " + schema + " applied)" : "")}");
        int next = 0;
        while (true)
        {
            var client = listener.AcceptTcpClient();
            int id = Interlocked.Increment(ref next);
            new Thread(() => new Session(client, dbPath, id).Run()) { IsBackground = true }.Start();
        }
    }

    public static SqliteConnection OpenDb(string path)
    {
        var c = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path, Pooling = false }.ToString());
        c.Open();
        raw.sqlite3_busy_timeout(c.Handle, 15000);
        Exec(c.Handle, "PRAGMA journal_mode=WAL;");
        Exec(c.Handle, "CREATE TABLE IF NOT EXISTS __standin_procs(name TEXT PRIMARY KEY COLLATE NOCASE, params TEXT, body TEXT);");
        return c;
    }

    public static void Exec(sqlite3 db, string sql)
    {
        if (raw.sqlite3_exec(db, sql, null, null, out string err) != raw.SQLITE_OK) throw new SqlError(50000, "SQLite: " + err);
    }

    /// <summary>Runs the schema script batch by batch (split at GO lines), all in one SQLite transaction.</summary>
    static void RunSchema(SqliteConnection c, Engine eng, string script)
    {
        var batches = Regex.Split(script, @"^\s*GO\s*(?:--.*)?$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
        Exec(c.Handle, "BEGIN");
        var sink = new LogSink();
        foreach (var b in batches)
        {
            if (string.IsNullOrWhiteSpace(b)) continue;
            Log("schema: " + (b.Length > 150 ? b[..150] + "..." : b));
            if (!eng.TryCreateProcedure(b)) eng.Run(b, new Dictionary<string, object>(), sink);
        }
        Exec(c.Handle, "COMMIT");
    }

    sealed class LogSink : IResultSink
    {
        public void ResultSet(List<string> names, List<TdsType> types, List<object[]> rows) { }
        public void Done(long count, int curCmd, bool hasCount) { }
    }
}

/// <summary>One client connection: TDS in, SQLite (own connection per session) behind.</summary>
sealed class Session : IResultSink
{
    const int DONE_MORE = 0x01, DONE_ERROR = 0x02, DONE_COUNT = 0x10, DONE_ATTN = 0x20;
    static long _txCounter;

    readonly TcpClient _client; readonly string _dbPath; readonly int _id;
    TdsPipe _pipe; SqliteConnection _conn; Engine _eng;
    W _out; bool _inProc; long _lastDone = -1;
    ulong _tx; // current transaction descriptor, 0 when none

    public Session(TcpClient c, string dbPath, int id) { _client = c; _dbPath = dbPath; _id = id; }

    void Log(string s) => Program.Log($"[#{_id}] {s}");

    public void Run()
    {
        try
        {
            using var _ = _client;
            _pipe = new TdsPipe(_client.GetStream()) { Spid = (ushort)(50 + _id) };
            while (true)
            {
                var m = _pipe.Read();
                if (m == null) break;
                var (type, status, data) = m.Value;
                _out = new W(); _lastDone = -1; _inProc = false;
                try
                {
                    switch (type)
                    {
                        case 0x12: PreLogin(data); continue;
                        case 0x10: Login(data); continue;
                        case 0x01: Batch(data); break;
                        case 0x03: Rpc(data); break;
                        case 0x0E: TransactionManager(data); break;
                        case 0x06: Log("ATTENTION"); Done(0xFD, DONE_ATTN, 0, 0); break;
                        default: throw new SqlError(50000, $"TDS packet type 0x{type:X2} is not supported by the stand-in");
                    }
                }
                catch (Exception e) when (e is not IOException)
                {
                    int num = e is SqlError se ? se.Number : 50000;
                    Log($"ERROR {num}: {e.Message}");
                    Error(num, e.Message);
                    Done(_inProc ? 0xFE : 0xFD, DONE_ERROR, 0, 0);
                }
                Finish();
                _pipe.Send(0x04, _out.ToArray());
            }
        }
        catch (Exception e) { Log("connection ended: " + e.Message); }
        finally
        {
            if (_tx != 0) Log($"client left with open transaction {_tx}; rolled back");
            _conn?.Dispose();
            Log("disconnected");
        }
    }

    // ---------- login ----------

    void PreLogin(byte[] data)
    {
        Log("PRELOGIN");
        var w = new W();
        // Always answers ENCRYPT_NOT_SUP, so no TLS is ever set up; SQL Server offers encryption,
        // and a client that demands it cannot connect here.
        byte[][] opts = { new byte[] { 13, 0, 0x0F, 0xA1, 0, 0 }, new byte[] { 0x02 /* ENCRYPT_NOT_SUP */ }, new byte[] { 0 }, Array.Empty<byte>(), new byte[] { 0 } };
        int off = opts.Length * 5 + 1;
        for (int i = 0; i < opts.Length; i++)
        {
            w.U8(i); w.U8(off >> 8); w.U8(off); w.U8(opts[i].Length >> 8); w.U8(opts[i].Length);
            off += opts[i].Length;
        }
        w.U8(0xFF);
        foreach (var o in opts) w.Bytes(o);
        _pipe.Send(0x04, w.ToArray());
    }

    /// <summary>
    /// Any login name and password are accepted without a check, unlike SQL Server, which refuses a
    /// failed login; a blank database also falls back to SchoolMarket rather than the login's
    /// default database.
    /// </summary>
    void Login(byte[] d)
    {
        var r = new R(d);
        int packetSize = (int)BitConverter.ToUInt32(d, 8);
        string Field(int at) { int ib = BitConverter.ToUInt16(d, at), cch = BitConverter.ToUInt16(d, at + 2); return Encoding.Unicode.GetString(d, ib, cch * 2); }
        string user = Field(40), db = Field(68);
        if (string.IsNullOrEmpty(db)) db = "SchoolMarket";
        if (packetSize < 512 || packetSize > 32767) packetSize = 4096;
        Log($"LOGIN7 user={user} database={db} packetsize={packetSize}");
        _conn = Program.OpenDb(_dbPath);
        _eng = new Engine(_conn.Handle) { Log = Log };

        var w = new W();
        EnvChange(w, 1, StrVal(db), StrVal("master"));
        EnvChange(w, 7, ByteVal(TdsType.ServerCollation), ByteVal(Array.Empty<byte>()));
        var ack = new W();
        ack.U8(1); ack.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 }); ack.BVarChar("Microsoft SQL Server"); ack.Bytes(new byte[] { 13, 0, 0x0F, 0xA1 });
        w.U8(0xAD); w.U16((int)ack.Pos); w.Append(ack);
        EnvChange(w, 4, StrVal(packetSize.ToString()), StrVal("4096"));
        w.U8(0xFD); w.U16(0); w.U16(0); w.U64(0);
        _pipe.Send(0x04, w.ToArray());
        _pipe.PacketSize = packetSize;
    }

    static byte[] StrVal(string s) { var w = new W(); w.BVarChar(s); return w.ToArray(); }
    static byte[] ByteVal(byte[] b) { var w = new W(); w.U8(b.Length); w.Bytes(b); return w.ToArray(); }

    static void EnvChange(W w, int type, byte[] newVal, byte[] oldVal)
    {
        w.U8(0xE3); w.U16(1 + newVal.Length + oldVal.Length); w.U8(type); w.Bytes(newVal); w.Bytes(oldVal);
    }

    // ---------- requests ----------

    /// <summary>Reads ALL_HEADERS and returns the transaction descriptor it carries (0 if none).</summary>
    ulong Headers(R r)
    {
        if (r.B.Length < 4) return 0;
        uint total = BitConverter.ToUInt32(r.B, r.P);
        if (total < 4 || total > r.B.Length - r.P) return 0; // no ALL_HEADERS (pre-7.2 client)
        int end = r.P + (int)total; r.P += 4;
        ulong desc = 0;
        while (r.P + 6 <= end)
        {
            int start = r.P; uint len = r.U32(); ushort ht = r.U16();
            if (ht == 2) desc = r.U64();
            r.P = start + (int)Math.Max(6, len);
        }
        r.P = end;
        if (desc != 0 && desc != _tx) Log($"note: request carries transaction descriptor {desc} but the session's transaction is {_tx}");
        return desc;
    }

    void Batch(byte[] d)
    {
        var r = new R(d);
        ulong tx = Headers(r);
        string sql = Encoding.Unicode.GetString(d, r.P, d.Length - r.P);
        Log($"BATCH{TxNote(tx)}: {sql}");
        if (!_eng.TryCreateProcedure(sql)) _eng.Run(sql, new Dictionary<string, object>(), this);
    }

    string TxNote(ulong tx) => tx != 0 ? $" (tx {tx})" : "";

    void Rpc(byte[] d)
    {
        var r = new R(d);
        ulong tx = Headers(r);
        ushort nl = r.U16();
        string proc = nl == 0xFFFF ? (r.U16() switch { 10 => "sp_executesql", var x => "procid " + x }) : r.Ucs2(nl);
        r.U16(); // option flags
        var ps = new List<RpcParam>();
        while (!r.End && r.B[r.P] != 0x80 && r.B[r.P] != 0xFF && r.B[r.P] != 0xFE)
        {
            var p = new RpcParam();
            int n = r.U8(); p.Name = r.Ucs2(n);
            byte st = r.U8(); p.Output = (st & 0x01) != 0;
            p.Value = RpcParam.ReadTypedValue(r, out p.Type);
            ps.Add(p);
        }
        // Only the first RPC in a request runs and the rest are dropped with a log line, whereas
        // SQL Server runs every RPC in the request.
        if (!r.End) Log("note: only the first RPC of a batched RPC request is run");
        _inProc = true;
        var vars = new Dictionary<string, object>();
        if (proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
        {
            if (ps.Count == 0 || ps[0].Value is not string stmt) throw new SqlError(214, "Procedure expects parameter '@statement' of type 'ntext/nchar/nvarchar'.");
            foreach (var p in ps.Skip(2)) vars[p.Name.ToLowerInvariant()] = p.Value;
            Log($"RPC sp_executesql{TxNote(tx)}: {stmt} | {string.Join(", ", ps.Skip(2).Select(p => p.Name + "=" + p.Display))}");
            _eng.Run(stmt, vars, this);
        }
        else
        {
            Log($"RPC {proc}{TxNote(tx)}: {string.Join(", ", ps.Select(p => p.Name + (p.Output ? " OUT" : "") + "=" + p.Display))}");
            var found = _eng.FindProcedure(proc) ?? throw new SqlError(2812, $"Could not find stored procedure '{proc}'.");
            for (int i = 0; i < found.Params.Count; i++)
            {
                var decl = found.Params[i];
                var given = ps.FirstOrDefault(p => p.Name.Equals(decl.Name, StringComparison.OrdinalIgnoreCase))
                            ?? (i < ps.Count && ps[i].Name == "" ? ps[i] : null);
                if (given != null) vars[decl.Name.ToLowerInvariant()] = given.Value;
                else if (decl.Default != null) vars[decl.Name.ToLowerInvariant()] = _eng.Evaluate(decl.Default, vars);
                else throw new SqlError(201, $"Procedure or function '{proc}' expects parameter '{decl.Name}', which was not supplied.");
            }
            foreach (var p in ps) if (p.Name != "" && !found.Params.Any(x => x.Name.Equals(p.Name, StringComparison.OrdinalIgnoreCase)))
                throw new SqlError(8145, $"{p.Name} is not a parameter for procedure {proc}.");
            _eng.Run(found.Body, vars, this);
        }
        // The return status is always 0 here, while SQL Server sends the value the procedure
        // returned.
        _out.U8(0x79); _out.I32(0); // RETURNSTATUS
        for (int i = 0; i < ps.Count; i++)
        {
            var p = ps[i];
            if (!p.Output) continue;
            vars.TryGetValue(p.Name.ToLowerInvariant(), out var v);
            var w = new W();
            w.U8(0xAC); w.U16(i); w.BVarChar(p.Name); w.U8(0x01); w.U32(0); w.U16(0x0001);
            p.Type.WriteTypeInfo(w); p.Type.WriteValue(w, v);
            _out.Append(w);
            Log($"  output {p.Name} = {(v == null ? "NULL" : Conv.ToStr(v))}");
        }
        Done(0xFE, 0, 0, 0);
    }

    void TransactionManager(byte[] d)
    {
        var r = new R(d);
        ulong tx = Headers(r);
        ushort req = r.U16();
        var db = _conn.Handle;
        switch (req)
        {
            case 5: // TM_BEGIN_XACT
                {
                    byte iso = r.U8(); string name = r.End ? "" : r.Ucs2(r.U8());
                    Begin(iso, name);
                    break;
                }
            case 7: case 8: // TM_COMMIT_XACT / TM_ROLLBACK_XACT
                {
                    string name = r.End ? "" : r.Ucs2(r.U8());
                    byte flags = r.End ? (byte)0 : r.U8();
                    ulong old = _tx;
                    if (raw.sqlite3_get_autocommit(db) == 0) Program.Exec(db, req == 7 ? "COMMIT" : "ROLLBACK");
                    else if (req == 7) throw new SqlError(3902, "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.");
                    _tx = 0;
                    Log($"TM {(req == 7 ? "COMMIT" : "ROLLBACK")} tx {old} (request carried {tx})");
                    EnvChange(_out, req == 7 ? 9 : 10, ByteVal(Array.Empty<byte>()), ByteVal(BitConverter.GetBytes(old)));
                    if ((flags & 0x01) != 0) { byte iso = r.U8(); string n2 = r.End ? "" : r.Ucs2(r.U8()); Begin(iso, n2); }
                    break;
                }
            default:
                {
                    string what = req switch { 0 => "TM_GET_DTC_ADDRESS", 1 => "TM_PROPAGATE_XACT", 6 => "TM_PROMOTE_XACT", 9 => "TM_SAVE_XACT", _ => "request " + req };
                    Log($"TM {what} refused");
                    // Savepoints, promotion and distributed transactions are refused here with
                    // error 8501, while SQL Server supports savepoints and promotion to a
                    // distributed transaction.
                    throw new SqlError(8501, $"{what}: distributed/promoted transactions and savepoints are not supported by the stand-in.");
                }
        }
        Done(0xFD, 0, 0, 0);
    }

    void Begin(byte iso, string name)
    {
        Program.Exec(_conn.Handle, "BEGIN IMMEDIATE");
        _tx = (ulong)Interlocked.Increment(ref _txCounter);
        Log($"TM BEGIN tx {_tx} isolation={iso}{(name != "" ? " name=" + name : "")}");
        EnvChange(_out, 8, ByteVal(BitConverter.GetBytes(_tx)), ByteVal(Array.Empty<byte>()));
    }

    // ---------- result tokens ----------

    public void ResultSet(List<string> names, List<TdsType> types, List<object[]> rows)
    {
        var w = new W();
        w.U8(0x81); w.U16(names.Count);
        for (int c = 0; c < names.Count; c++) { w.U32(0); w.U16(0x0001 | 0x0008); types[c].WriteTypeInfo(w); w.BVarChar(names[c]); }
        foreach (var row in rows)
        {
            w.U8(0xD1);
            for (int c = 0; c < row.Length; c++) types[c].WriteValue(w, row[c]);
        }
        _out.Append(w); // only whole result sets reach the client; a conversion error drops the set
    }

    public void Done(long count, int curCmd, bool hasCount) =>
        Done(_inProc ? 0xFF : 0xFD, DONE_MORE | (hasCount ? DONE_COUNT : 0), curCmd, count);

    void Done(int token, int status, int curCmd, long count)
    {
        if (token != 0xFE) _lastDone = _out.Pos; else _lastDone = -1;
        _out.U8(token); _out.U16(status); _out.U16(curCmd); _out.U64((ulong)count);
    }

    /// <summary>The last DONE of a batch carries no DONE_MORE; an empty batch still gets one DONE.</summary>
    void Finish()
    {
        if (_out.Pos == 0) { Done(0xFD, 0, 0, 0); return; }
        if (_lastDone >= 0)
        {
            var buf = _out.Ms.GetBuffer();
            if (buf[_lastDone] == 0xFD) buf[_lastDone + 1] &= unchecked((byte)~DONE_MORE);
        }
    }

    void Error(int number, string msg)
    {
        var e = new W();
        // Every error is sent with state 1 and severity 16 whatever its cause, while SQL Server
        // sets these per error.
        e.I32(number); e.U8(1); e.U8(16); e.UsVarChar(msg.Length > 4000 ? msg[..4000] : msg); e.BVarChar("SqlServerStandIn"); e.BVarChar(""); e.I32(1);
        _out.U8(0xAA); _out.U16((int)e.Pos); _out.Append(e);
    }
}
