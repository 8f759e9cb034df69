// T-SQL side of the SQL Server stand-in: tokenising, the few translations this project's T-SQL
// needs before SQLite runs it, statement splitting, and a small interpreter for IF/BEGIN/END/SET
// (used for batches and for the stored procedures the schema script creates).
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using SQLitePCL;

namespace SqlServerStandIn;

enum TK { WS, Word, Bracket, Str, Param, Num, Op, LParen, RParen, Semi, Comma }

sealed record Tok(TK K, string Text)
{
    public string Up => K == TK.Word ? Text.ToUpperInvariant() : null;
    public bool Is(string word) => K == TK.Word && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase);
    public override string ToString() => Text;
}

static class Lexer
{
    public static List<Tok> Lex(string s)
    {
        var t = new List<Tok>();
        int i = 0, n = s.Length;
        while (i < n)
        {
            char c = s[i];
            int st = i;
            if (char.IsWhiteSpace(c)) { while (i < n && char.IsWhiteSpace(s[i])) i++; t.Add(new(TK.WS, s[st..i])); }
            else if (c == '-' && i + 1 < n && s[i + 1] == '-') { while (i < n && s[i] != '\n') i++; t.Add(new(TK.WS, " ")); }
            else if (c == '/' && i + 1 < n && s[i + 1] == '*') { int e = s.IndexOf("*/", i + 2, StringComparison.Ordinal); i = e < 0 ? n : e + 2; t.Add(new(TK.WS, " ")); }
            else if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < n && s[i + 1] == '\'' && (i == 0 || !IsWordChar(s[i - 1]))))
            {
                if (c != '\'') i++;            // N'...' : SQLite strings are Unicode already
                int q = i++;
                while (i < n) { if (s[i] == '\'') { if (i + 1 < n && s[i + 1] == '\'') i += 2; else { i++; break; } } else i++; }
                t.Add(new(TK.Str, s[q..i]));
            }
            else if (c == '[') { i++; while (i < n) { if (s[i] == ']') { if (i + 1 < n && s[i + 1] == ']') i += 2; else { i++; break; } } else i++; } t.Add(new(TK.Bracket, s[st..i])); }
            else if (c == '"') { i++; while (i < n && s[i] != '"') i++; i = Math.Min(n, i + 1); t.Add(new(TK.Bracket, s[st..i])); }
            else if (c == '@') { i++; while (i < n && (IsWordChar(s[i]) || s[i] == '@')) i++; t.Add(new(TK.Param, s[st..i])); }
            else if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(s[i + 1])))
            {
                while (i < n && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                if (i < n && (s[i] == 'e' || s[i] == 'E')) { i++; if (i < n && (s[i] == '+' || s[i] == '-')) i++; while (i < n && char.IsDigit(s[i])) i++; }
                t.Add(new(TK.Num, s[st..i]));
            }
            else if (IsWordChar(c)) { while (i < n && IsWordChar(s[i])) i++; t.Add(new(TK.Word, s[st..i])); }
            else if (c == '(') { i++; t.Add(new(TK.LParen, "(")); }
            else if (c == ')') { i++; t.Add(new(TK.RParen, ")")); }
            else if (c == ';') { i++; t.Add(new(TK.Semi, ";")); }
            else if (c == ',') { i++; t.Add(new(TK.Comma, ",")); }
            else
            {
                string two = i + 1 < n ? s.Substring(i, 2) : "";
                if (two is "<=" or ">=" or "<>" or "!=" or "||" or "!<" or "!>") { i += 2; t.Add(new(TK.Op, two)); }
                else { i++; t.Add(new(TK.Op, c.ToString())); }
            }
        }
        return t;
    }

    static bool IsWordChar(char c) => char.IsLetterOrDigit(c) || c == '_' || c == '$' || c == '#';

    public static string Join(IEnumerable<Tok> toks) => string.Concat(toks.Select(x => x.Text)).Trim();
}

/// <summary>Where results go: the TDS session turns these into tokens.</summary>
interface IResultSink
{
    void ResultSet(List<string> names, List<TdsType> types, List<object[]> rows);
    void Done(long count, int curCmd, bool hasCount);
}

/// <summary>Runs T-SQL text (batches and procedure bodies) against one SQLite connection.</summary>
sealed class Engine
{
    readonly sqlite3 _db;
    public Action<string> Log = _ => { };
    public Engine(sqlite3 db) { _db = db; }

    // ---------- statement splitting ----------

    static readonly HashSet<string> StartWords = new(StringComparer.OrdinalIgnoreCase)
    { "SELECT", "INSERT", "UPDATE", "DELETE", "CREATE", "DROP", "ALTER", "IF", "ELSE", "BEGIN", "END", "SET", "DECLARE", "RETURN", "PRINT", "EXEC", "EXECUTE", "WHILE", "TRUNCATE" };

    static Tok PrevSig(List<Tok> t, int i) { for (int j = i - 1; j >= 0; j--) if (t[j].K != TK.WS) return t[j]; return null; }

    /// <summary>Collects one statement from t[i..], stopping at ';' or where the next statement starts.</summary>
    static List<Tok> Collect(List<Tok> t, ref int i, bool stopAtSelect = false)
    {
        var r = new List<Tok>();
        int depth = 0, caseDepth = 0;
        string first = null; bool valuesSeen = false, any = false;
        for (; i < t.Count; i++)
        {
            var k = t[i];
            bool wasAny = any;
            if (k.K != TK.WS) any = true;
            if (k.K == TK.LParen) depth++;
            else if (k.K == TK.RParen) depth--;
            else if (depth == 0 && k.K == TK.Semi) { i++; break; }
            else if (depth == 0 && k.K == TK.Word)
            {
                string u = k.Up;
                if (u == "CASE") caseDepth++;
                else if (u == "END" && caseDepth > 0) { caseDepth--; r.Add(k); continue; }
                if (u == "VALUES") valuesSeen = true;
                if (!wasAny) first = u;
                else if (caseDepth == 0 && StartWords.Contains(u))
                {
                    var prev = PrevSig(t, i)?.Up;
                    bool cont = u switch
                    {
                        "SELECT" => !stopAtSelect && ((first == "INSERT" && !valuesSeen) || first == "CREATE" || prev is "UNION" or "ALL" or "EXCEPT" or "INTERSECT"),
                        "SET" => first == "UPDATE",
                        "INSERT" or "UPDATE" or "DELETE" => prev == "ON",
                        "IF" => first is "CREATE" or "DROP",
                        "DROP" => first == "ALTER",
                        _ => false
                    };
                    if (!cont) break;
                }
            }
            r.Add(k);
        }
        return r;
    }

    // ---------- parsing into a tiny tree ----------

    abstract record Node;
    sealed record SqlNode(List<Tok> Toks) : Node;
    sealed record SetNode(string Var, List<Tok> Expr) : Node;
    sealed record IfNode(List<Tok> Cond, Node Then, Node Else) : Node;
    sealed record BlockNode(List<Node> Body) : Node;
    sealed record DeclareNode(List<string> Vars) : Node;
    sealed record NopNode(string What) : Node;
    sealed record ReturnNode : Node;

    static void SkipWs(List<Tok> t, ref int i) { while (i < t.Count && (t[i].K == TK.WS || t[i].K == TK.Semi)) i++; }
    static int NextSig(List<Tok> t, int i) { while (i < t.Count && t[i].K == TK.WS) i++; return i; }

    static List<Node> ParseList(List<Tok> t, ref int i, bool untilEnd)
    {
        var list = new List<Node>();
        while (true)
        {
            SkipWs(t, ref i);
            if (i >= t.Count) { if (untilEnd) throw new SqlError(102, "Incorrect syntax: BEGIN without END."); break; }
            if (untilEnd && t[i].Is("END")) { i++; break; }
            list.Add(ParseStmt(t, ref i));
        }
        return list;
    }

    static Node ParseStmt(List<Tok> t, ref int i)
    {
        SkipWs(t, ref i);
        if (i >= t.Count) return new NopNode("");
        var k = t[i];
        switch (k.Up)
        {
            case "BEGIN":
                {
                    int j = NextSig(t, i + 1);
                    if (j < t.Count && (t[j].Is("TRAN") || t[j].Is("TRANSACTION")))
                        throw new SqlError(50000, "BEGIN TRAN inside a batch is not supported by the stand-in; use the transaction manager requests.");
                    i++;
                    return new BlockNode(ParseList(t, ref i, true));
                }
            case "IF":
                {
                    i++;
                    var cond = Collect(t, ref i, stopAtSelect: true);
                    if (cond.Count > 0 && cond[0].K == TK.Word && cond[0].Is("IF")) cond.RemoveAt(0);
                    var then = ParseStmt(t, ref i);
                    int j = i; SkipWs(t, ref j);
                    Node els = null;
                    if (j < t.Count && t[j].Is("ELSE")) { i = j + 1; els = ParseStmt(t, ref i); }
                    return new IfNode(cond, then, els);
                }
            case "SET":
                {
                    int j = NextSig(t, i + 1);
                    if (j < t.Count && t[j].K == TK.Param)
                    {
                        string name = t[j].Text;
                        int e = NextSig(t, j + 1);
                        if (e >= t.Count || t[e].Text != "=") throw new SqlError(102, $"Incorrect syntax near '{name}'.");
                        int s = e + 1;
                        var expr = Collect(t, ref s, stopAtSelect: true);
                        // Collect starts fresh, so a leading SELECT inside the expression would stop it at once; the
                        // procedure bodies use SET @x = (SELECT ...) which keeps the SELECT inside parentheses.
                        i = s;
                        return new SetNode(name, expr);
                    }
                    var opt = Collect(t, ref i);
                    return new NopNode(Lexer.Join(opt));
                }
            case "DECLARE":
                {
                    var d = Collect(t, ref i);
                    return new DeclareNode(d.Where(x => x.K == TK.Param).Select(x => x.Text).ToList());
                }
            case "RETURN":
                Collect(t, ref i);
                return new ReturnNode();
            case "ELSE": case "END":
                throw new SqlError(156, $"Incorrect syntax near the keyword '{k.Text}'.");
            case "GO":
                i++; return new NopNode("GO");
        }
        return new SqlNode(Collect(t, ref i));
    }

    // ---------- running ----------

    /// <summary>Runs a batch or a procedure body; vars are the @variables (lower-case names, with @).</summary>
    public void Run(string sql, Dictionary<string, object> vars, IResultSink sink)
    {
        var toks = Lexer.Lex(sql);
        int i = 0;
        var nodes = ParseList(toks, ref i, false);
        foreach (var n in nodes) if (!Exec(n, vars, sink)) break;
    }

    bool Exec(Node n, Dictionary<string, object> vars, IResultSink sink)
    {
        switch (n)
        {
            case BlockNode b:
                foreach (var x in b.Body) if (!Exec(x, vars, sink)) return false;
                return true;
            case IfNode f:
                {
                    var v = Scalar("SELECT CASE WHEN (" + Lexer.Join(f.Cond) + ") THEN 1 ELSE 0 END", f.Cond, vars);
                    // A condition counts as true only when SQLite returns the integer 1; a NULL or
                    // 0 result runs the ELSE branch, as SQL Server treats an unknown condition as
                    // not true.
                    if (v is long l && l == 1) return Exec(f.Then, vars, sink);
                    return f.Else == null || Exec(f.Else, vars, sink);
                }
            case SetNode s:
                vars[s.Var.ToLowerInvariant()] = Scalar("SELECT (" + Lexer.Join(s.Expr) + ")", s.Expr, vars);
                return true;
            case DeclareNode d:
                // Unlike SQL Server, the declared type and any initial value in DECLARE @x INT = 5
                // are ignored here: every listed variable starts as null and later holds whatever
                // SQLite type SET stores.
                foreach (var v in d.Vars) vars[v.ToLowerInvariant()] = null;
                return true;
            // RETURN stops the batch or procedure, but any return value after it is discarded, so
            // a caller never sees the status code that SQL Server would give.
            case ReturnNode: return false;
            case NopNode: return true;
            case SqlNode q:
                if (q.Toks.Count > 0) Statement(q.Toks, vars, sink);
                return true;
        }
        return true;
    }

    object Scalar(string sqlText, List<Tok> exprToks, Dictionary<string, object> vars)
    {
        var toks = Lexer.Lex(sqlText);
        object result = null;
        RunSqlite(Translate(toks, vars), vars, (names, types, rows) => { if (rows.Count > 0) result = rows[0][0]; }, null);
        return result;
    }

    void Statement(List<Tok> toks, Dictionary<string, object> vars, IResultSink sink)
    {
        string first = toks.FirstOrDefault(x => x.K == TK.Word)?.Up ?? "";
        int curCmd = first switch { "SELECT" => 0xC1, "INSERT" => 0xC3, "DELETE" => 0xC4, "UPDATE" => 0xC5, _ => 0 };
        string sql = Translate(toks, vars);
        bool gotRows = false;
        RunSqlite(sql, vars, (names, types, rows) => { gotRows = true; sink.ResultSet(names, types, rows); sink.Done(rows.Count, 0xC1, true); },
            changes => { if (!gotRows) sink.Done(curCmd is 0xC3 or 0xC4 or 0xC5 ? changes : 0, curCmd, curCmd is 0xC3 or 0xC4 or 0xC5); });
    }

    // ---------- translation ----------

    /// <summary>The T-SQL-to-SQLite rewrites this project needs.</summary>
    public static string Translate(List<Tok> src, Dictionary<string, object> vars)
    {
        var t = src.ToList();
        var o = new List<Tok>();
        for (int i = 0; i < t.Count; i++)
        {
            var k = t[i];
            if (k.K == TK.Word)
            {
                int a = NextSig(t, i + 1);
                bool call = a < t.Count && t[a].K == TK.LParen;
                int b = call ? NextSig(t, a + 1) : -1;
                bool emptyCall = call && b < t.Count && t[b].K == TK.RParen;
                if (emptyCall && (k.Is("GETDATE") || k.Is("SYSDATETIME") || k.Is("CURRENT_TIMESTAMP")))
                { o.Add(new(TK.Word, "(datetime('now','localtime'))")); i = b; continue; }
                // last_insert_rowid() is not limited to the current scope and gives 0 rather than
                // NULL when nothing has been inserted on the connection, unlike SCOPE_IDENTITY;
                // @@IDENTITY below is mapped the same way.
                if (emptyCall && k.Is("SCOPE_IDENTITY")) { o.Add(new(TK.Word, "last_insert_rowid()")); i = b; continue; }
                if (call && k.Is("ISNULL")) { o.Add(new(TK.Word, "IFNULL")); continue; }
                // SQLite's LENGTH counts trailing spaces, while SQL Server's LEN ignores them, so
                // 'ab  ' gives 4 here and 2 there.
                if (call && k.Is("LEN")) { o.Add(new(TK.Word, "LENGTH")); continue; }
                if (k.Is("COLLATE") && NextSig(t, i + 1) is int c && c < t.Count)
                {
                    string name = t[c].Text.ToUpperInvariant();
                    o.Add(k); o.Add(new(TK.WS, " "));
                    // SQLite's NOCASE folds only ASCII letters, so a SQL Server _CI_ collation
                    // that also ignores case for accented or other non-ASCII letters compares
                    // differently.
                    o.Add(new(TK.Word, name.Contains("_CS") || name.Contains("_BIN") || name == "BINARY" ? "BINARY" : name == "RTRIM" ? "RTRIM" : "NOCASE"));
                    i = c; continue;
                }
            }
            if (k.K == TK.Param && k.Text.Equals("@@IDENTITY", StringComparison.OrdinalIgnoreCase)) { o.Add(new(TK.Word, "last_insert_rowid()")); continue; }
            // SQL Server picks concatenation from the operand types; here '+' becomes '||' only
            // when a neighbouring token is a literal, a string-valued variable or a CAST/CONVERT
            // to a character type, so two text columns joined by '+' are added numerically by
            // SQLite.
            if (k.K == TK.Op && k.Text == "+" && (Stringy(t, i, -1, vars) || Stringy(t, i, +1, vars))) { o.Add(new(TK.Op, "||")); continue; }
            o.Add(k);
        }
        string sql = Lexer.Join(o);
        if (o.FirstOrDefault(x => x.K == TK.Word) is Tok f && f.Is("CREATE") && Regex.IsMatch(sql, @"^\s*CREATE\s+TABLE\b", RegexOptions.IgnoreCase))
            sql = TranslateCreateTable(sql);
        return sql;
    }

    /// <summary>True when the operand on that side of a '+' is text, so '+' means string concatenation.</summary>
    static bool Stringy(List<Tok> t, int plus, int dir, Dictionary<string, object> vars)
    {
        int j = plus + dir;
        while (j >= 0 && j < t.Count && t[j].K == TK.WS) j += dir;
        if (j < 0 || j >= t.Count) return false;
        var k = t[j];
        if (k.K == TK.Str) return true;
        if (k.K == TK.Param) return vars != null && vars.TryGetValue(k.Text.ToLowerInvariant(), out var v) && v is string;
        int open, close;
        if (dir < 0 && k.K == TK.RParen)
        {
            close = j; int d = 0; open = j;
            for (; open >= 0; open--) { if (t[open].K == TK.RParen) d++; else if (t[open].K == TK.LParen && --d == 0) break; }
            if (open < 0) return false;
            int fn = open - 1; while (fn >= 0 && t[fn].K == TK.WS) fn--;
            if (fn < 0 || !(t[fn].Is("CAST") || t[fn].Is("CONVERT"))) return false;
        }
        else if (dir > 0 && (k.Is("CAST") || k.Is("CONVERT")))
        {
            open = NextSig(t, j + 1); if (open >= t.Count || t[open].K != TK.LParen) return false;
            int d = 0; close = open;
            for (; close < t.Count; close++) { if (t[close].K == TK.LParen) d++; else if (t[close].K == TK.RParen && --d == 0) break; }
        }
        else return false;
        for (int x = open; x < close && x < t.Count; x++)
            if (t[x].K == TK.Word && t[x].Up is "VARCHAR" or "NVARCHAR" or "CHAR" or "NCHAR" or "TEXT" or "NTEXT") return true;
        return false;
    }

    /// <summary>IDENTITY(1,1) PRIMARY KEY becomes INTEGER PRIMARY KEY AUTOINCREMENT; character columns compare without case, as under a _CI_ collation.</summary>
    static string TranslateCreateTable(string sql)
    {
        var idRx = new Regex(@"\b(?:INT|INTEGER|BIGINT)\s+IDENTITY\s*\(\s*\d+\s*,\s*\d+\s*\)((?:\s+NOT\s+NULL)?)\s+PRIMARY\s+KEY(?:\s+(?:NON)?CLUSTERED)?", RegexOptions.IgnoreCase);
        // The seed and increment are dropped, so IDENTITY(100,5) numbers rows 1, 2, 3 as SQLite
        // AUTOINCREMENT does, instead of 100, 105, 110 as SQL Server would.
        sql = idRx.Replace(sql, "INTEGER PRIMARY KEY AUTOINCREMENT$1");
        if (Regex.IsMatch(sql, @"\bIDENTITY\b", RegexOptions.IgnoreCase))
            throw new SqlError(50000, "The stand-in needs each IDENTITY column to be declared 'INT IDENTITY(1,1) PRIMARY KEY'.");
        sql = Regex.Replace(sql, @"\b(N?VARCHAR|N?CHAR)\s*\(\s*(\d+|MAX)\s*\)(?!\s+COLLATE)", "$0 COLLATE NOCASE", RegexOptions.IgnoreCase);
        sql = Regex.Replace(sql, @"\bPRIMARY\s+KEY\s+(?:NON)?CLUSTERED\b", "PRIMARY KEY", RegexOptions.IgnoreCase);
        return sql;
    }

    // ---------- SQLite ----------

    /// <summary>Runs SQL on SQLite. onRows gets each result set (even one with no rows); onChanges the change count of a statement without columns.</summary>
    void RunSqlite(string sql, Dictionary<string, object> vars, Action<List<string>, List<TdsType>, List<object[]>> onRows, Action<long> onChanges)
    {
        string rest = sql;
        while (!string.IsNullOrWhiteSpace(rest))
        {
            int rc = raw.sqlite3_prepare_v2(_db, rest, out sqlite3_stmt stmt, out string tail);
            if (rc != raw.SQLITE_OK) throw new SqlError(SqliteNumber(), "SQLite: " + raw.sqlite3_errmsg(_db).utf8_to_string() + " [" + OneLine(rest) + "]");
            rest = tail;
            if (stmt == null || stmt.IsInvalid) continue;
            using (stmt)
            {
                int pc = raw.sqlite3_bind_parameter_count(stmt);
                for (int p = 1; p <= pc; p++)
                {
                    string pname = raw.sqlite3_bind_parameter_name(stmt, p).utf8_to_string();
                    if (pname == null) throw new SqlError(137, "Positional parameters are not supported.");
                    if (!vars.TryGetValue(pname.ToLowerInvariant(), out var v)) throw new SqlError(137, $"Must declare the scalar variable \"{pname}\".");
                    switch (v)
                    {
                        case null: raw.sqlite3_bind_null(stmt, p); break;
                        case long l: raw.sqlite3_bind_int64(stmt, p, l); break;
                        case double d: raw.sqlite3_bind_double(stmt, p, d); break;
                        case string s: raw.sqlite3_bind_text(stmt, p, s); break;
                        case byte[] b: raw.sqlite3_bind_blob(stmt, p, b); break;
                    }
                }
                int cols = raw.sqlite3_column_count(stmt);
                var rows = new List<object[]>();
                while (true)
                {
                    rc = raw.sqlite3_step(stmt);
                    if (rc == raw.SQLITE_DONE) break;
                    if (rc != raw.SQLITE_ROW) throw new SqlError(SqliteNumber(), "SQLite: " + raw.sqlite3_errmsg(_db).utf8_to_string());
                    var row = new object[cols];
                    for (int c = 0; c < cols; c++)
                    {
                        row[c] = raw.sqlite3_column_type(stmt, c) switch
                        {
                            raw.SQLITE_INTEGER => raw.sqlite3_column_int64(stmt, c),
                            raw.SQLITE_FLOAT => raw.sqlite3_column_double(stmt, c),
                            raw.SQLITE_TEXT => raw.sqlite3_column_text(stmt, c).utf8_to_string(),
                            raw.SQLITE_BLOB => raw.sqlite3_column_blob(stmt, c).ToArray(),
                            _ => null
                        };
                    }
                    rows.Add(row);
                }
                if (cols > 0)
                {
                    var names = new List<string>(); var types = new List<TdsType>();
                    for (int c = 0; c < cols; c++)
                    {
                        string name = raw.sqlite3_column_name(stmt, c).utf8_to_string() ?? "";
                        string origin = raw.sqlite3_column_origin_name(stmt, c).utf8_to_string();
                        // An unaliased expression has no name in SQL Server (e.g. COUNT(*)).
                        if (origin == null && Regex.IsMatch(name, @"[()\s*+\-/|']")) name = "";
                        names.Add(name);
                        var ty = TdsType.FromDeclared(raw.sqlite3_column_decltype(stmt, c).utf8_to_string()) ?? TdsType.FromValues(rows.Select(r => r[c]));
                        if (ty.T == CT.Int4 && rows.Any(r => r[c] is long l && (l < int.MinValue || l > int.MaxValue))) ty = new TdsType { T = CT.Int8 };
                        types.Add(ty);
                    }
                    onRows(names, types, rows);
                }
                else onChanges?.Invoke(raw.sqlite3_changes(_db));
            }
        }
    }

    int SqliteNumber()
    {
        int ext = raw.sqlite3_extended_errcode(_db);
        // Only the SQLite primary-key, unique, NOT NULL and foreign-key errors are mapped to SQL
        // Server numbers; every other failure reports 50000 instead of the specific number SQL
        // Server would raise.
        return ext switch { 1555 or 2067 => 2627, 1299 => 515, 787 => 547, _ => 50000 }; // PK/UNIQUE, NOT NULL, FK
    }

    public static string OneLine(string s) => Regex.Replace(s ?? "", @"\s+", " ").Trim();

    // ---------- stored procedures ----------

    public sealed record ProcParam(string Name, string Type, bool Output, string Default);

    /// <summary>If the batch is CREATE [OR ALTER] PROC[EDURE], stores it and returns true.</summary>
    public bool TryCreateProcedure(string batch)
    {
        var t = Lexer.Lex(batch);
        int i = NextSig(t, 0);
        if (i >= t.Count) return false;
        bool alter = t[i].Is("ALTER");
        if (!t[i].Is("CREATE") && !alter) return false;
        int j = NextSig(t, i + 1);
        if (j < t.Count && t[j].Is("OR")) { j = NextSig(t, NextSig(t, j + 1) + 1); alter = true; }
        if (j >= t.Count || !(t[j].Is("PROC") || t[j].Is("PROCEDURE"))) return false;
        j = NextSig(t, j + 1);
        string name = t[j].Text.Trim('[', ']');
        int d = NextSig(t, j + 1);
        // Any schema prefix is discarded and procedures are stored by bare name, so dbo.P and
        // other.P collide here, whereas SQL Server keeps them apart.
        if (d < t.Count && t[d].Text == ".") { d = NextSig(t, d + 1); name = t[d].Text.Trim('[', ']'); d = NextSig(t, d + 1); }
        int asAt = d; int depth = 0;
        for (; asAt < t.Count; asAt++)
        {
            if (t[asAt].K == TK.LParen) depth++; else if (t[asAt].K == TK.RParen) depth--;
            else if (depth == 0 && t[asAt].Is("AS")) break;
        }
        if (asAt >= t.Count) throw new SqlError(156, "CREATE PROCEDURE without AS.");
        string pars = Lexer.Join(t.Skip(d).Take(asAt - d));
        string body = Lexer.Join(t.Skip(asAt + 1));
        ParseProcParams(pars); // validate now
        using var q = Prep(alter ? "INSERT OR REPLACE INTO __standin_procs(name,params,body) VALUES(?,?,?)" : "INSERT INTO __standin_procs(name,params,body) VALUES(?,?,?)");
        raw.sqlite3_bind_text(q, 1, name); raw.sqlite3_bind_text(q, 2, pars); raw.sqlite3_bind_text(q, 3, body);
        if (raw.sqlite3_step(q) != raw.SQLITE_DONE)
            throw new SqlError(2714, $"There is already an object named '{name}' in the database.");
        Log($"stored procedure {name}({OneLine(pars)})");
        return true;
    }

    sqlite3_stmt Prep(string sql)
    {
        if (raw.sqlite3_prepare_v2(_db, sql, out sqlite3_stmt s) != raw.SQLITE_OK) throw new SqlError(50000, "SQLite: " + raw.sqlite3_errmsg(_db).utf8_to_string());
        return s;
    }

    public (List<ProcParam> Params, string Body)? FindProcedure(string name)
    {
        name = name.Trim();
        int dot = name.LastIndexOf('.');
        if (dot >= 0) name = name[(dot + 1)..];
        name = name.Trim('[', ']');
        using var q = Prep("SELECT params, body FROM __standin_procs WHERE name = ? COLLATE NOCASE");
        raw.sqlite3_bind_text(q, 1, name);
        if (raw.sqlite3_step(q) != raw.SQLITE_ROW) return null;
        return (ParseProcParams(raw.sqlite3_column_text(q, 0).utf8_to_string()), raw.sqlite3_column_text(q, 1).utf8_to_string());
    }

    /// <summary>"@a INT, @b NVARCHAR(10) = N'x', @c TINYINT OUTPUT" (optionally in parentheses); also parses sp_executesql's @params.</summary>
    public static List<ProcParam> ParseProcParams(string text)
    {
        var t = Lexer.Lex(text ?? "").Where(x => x.K != TK.WS).ToList();
        if (t.Count >= 2 && t[0].K == TK.LParen && t[^1].K == TK.RParen) t = t.Skip(1).Take(t.Count - 2).ToList();
        var list = new List<ProcParam>();
        var cur = new List<Tok>(); int depth = 0;
        void Flush()
        {
            if (cur.Count == 0) return;
            if (cur[0].K != TK.Param) throw new SqlError(102, $"Incorrect syntax near '{cur[0].Text}'.");
            bool output = cur.Any(x => x.Is("OUTPUT") || x.Is("OUT"));
            int eq = cur.FindIndex(x => x.Text == "=");
            var typeToks = cur.Skip(1).Take((eq < 0 ? cur.Count : eq) - 1).Where(x => !(x.Is("OUTPUT") || x.Is("OUT") || x.Is("READONLY")));
            string dflt = eq < 0 ? null : string.Join(" ", cur.Skip(eq + 1).Where(x => !(x.Is("OUTPUT") || x.Is("OUT"))).Select(x => x.Text));
            list.Add(new ProcParam(cur[0].Text, string.Concat(typeToks.Select(x => x.Text)), output, dflt));
            cur.Clear();
        }
        foreach (var k in t)
        {
            if (k.K == TK.LParen) depth++; else if (k.K == TK.RParen) depth--;
            if (k.K == TK.Comma && depth == 0) Flush(); else cur.Add(k);
        }
        Flush();
        return list;
    }

    /// <summary>Evaluates a parameter default such as 0 or N'x'.</summary>
    public object Evaluate(string expr, Dictionary<string, object> vars) => Scalar("SELECT (" + expr + ")", null, vars);
}
