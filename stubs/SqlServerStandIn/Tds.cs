// TDS wire helpers for the SQL Server stand-in: packet framing, a little-endian token writer,
// column/parameter type descriptions and their value encodings (only the types this project uses).
using System.Buffers.Binary;
using System.Globalization;
using System.Net.Sockets;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn;

/// <summary>Reads and writes whole TDS messages (one or more packets) on a socket.</summary>
sealed class TdsPipe
{
    readonly NetworkStream _s;
    public int PacketSize = 4096;
    /// <summary>
    /// The session id is a fixed value here, 51 by default, and the same value goes into every
    /// packet header, while SQL Server assigns each connection its own session id.
    /// </summary>
    public ushort Spid = 51;
    byte _packetId;

    public TdsPipe(NetworkStream s) { _s = s; }

    /// <summary>Returns (type, payload) of the next message, or null when the client has gone.</summary>
    public (byte Type, byte Status, byte[] Data)? Read()
    {
        var ms = new MemoryStream();
        var hdr = new byte[8];
        byte type = 0, firstStatus = 0;
        bool first = true;
        while (true)
        {
            if (!Fill(hdr, 8)) return null;
            int len = (hdr[2] << 8) | hdr[3];
            if (first) { type = hdr[0]; firstStatus = hdr[1]; first = false; }
            var body = new byte[Math.Max(0, len - 8)];
            if (!Fill(body, body.Length)) return null;
            ms.Write(body);
            if ((hdr[1] & 0x01) != 0) break;
        }
        return (type, firstStatus, ms.ToArray());
    }

    bool Fill(byte[] buf, int n)
    {
        int got = 0;
        while (got < n)
        {
            int r;
            try { r = _s.Read(buf, got, n - got); } catch (IOException) { return false; }
            if (r <= 0) return false;
            got += r;
        }
        return true;
    }

    public void Send(byte type, byte[] payload)
    {
        int max = PacketSize - 8, off = 0;
        do
        {
            int n = Math.Min(max, payload.Length - off);
            var pkt = new byte[n + 8];
            pkt[0] = type;
            pkt[1] = (byte)(off + n >= payload.Length ? 0x01 : 0x00);
            pkt[2] = (byte)((n + 8) >> 8); pkt[3] = (byte)(n + 8);
            pkt[4] = (byte)(Spid >> 8); pkt[5] = (byte)Spid;
            pkt[6] = ++_packetId; pkt[7] = 0;
            Buffer.BlockCopy(payload, off, pkt, 8, n);
            _s.Write(pkt, 0, pkt.Length);
            off += n;
        } while (off < payload.Length);
        _s.Flush();
    }
}

/// <summary>Little-endian byte writer for TDS tokens.</summary>
sealed class W
{
    public readonly MemoryStream Ms = new();
    public long Pos => Ms.Position;
    public void U8(int v) => Ms.WriteByte((byte)v);
    public void U16(int v) { Span<byte> b = stackalloc byte[2]; BinaryPrimitives.WriteUInt16LittleEndian(b, (ushort)v); Ms.Write(b); }
    public void U32(uint v) { Span<byte> b = stackalloc byte[4]; BinaryPrimitives.WriteUInt32LittleEndian(b, v); Ms.Write(b); }
    public void I32(int v) => U32((uint)v);
    public void U64(ulong v) { Span<byte> b = stackalloc byte[8]; BinaryPrimitives.WriteUInt64LittleEndian(b, v); Ms.Write(b); }
    public void Bytes(byte[] b) => Ms.Write(b);
    public void BVarChar(string s) { s ??= ""; U8(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
    public void UsVarChar(string s) { s ??= ""; U16(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
    public void Append(W other) => other.Ms.WriteTo(Ms);
    public byte[] ToArray() => Ms.ToArray();
}

/// <summary>Little-endian reader over a request payload.</summary>
sealed class R
{
    public readonly byte[] B; public int P;
    public R(byte[] b, int p = 0) { B = b; P = p; }
    public bool End => P >= B.Length;
    public byte U8() => B[P++];
    public ushort U16() { var v = BinaryPrimitives.ReadUInt16LittleEndian(B.AsSpan(P)); P += 2; return v; }
    public uint U32() { var v = BinaryPrimitives.ReadUInt32LittleEndian(B.AsSpan(P)); P += 4; return v; }
    public ulong U64() { var v = BinaryPrimitives.ReadUInt64LittleEndian(B.AsSpan(P)); P += 8; return v; }
    public byte[] Take(int n) { var r = B.AsSpan(P, n).ToArray(); P += n; return r; }
    public string Ucs2(int chars) { var s = Encoding.Unicode.GetString(B, P, chars * 2); P += chars * 2; return s; }
}

enum CT { Int1, Int2, Int4, Int8, Bit, Float, Decimal, VarChar, NVarChar, Date, DateTime, VarBinary }

/// <summary>Type of a column or a parameter as sent on the wire. MaxLen is in bytes, -1 means (max).</summary>
sealed class TdsType
{
    public CT T; public int MaxLen; public byte Prec = 18, Scale;

    /// <summary>
    /// Every varchar and nvarchar column is described with this one collation, while SQL Server
    /// sends the collation of each column.
    /// </summary>
    public static readonly byte[] ServerCollation = { 0x04, 0x08, 0xD0, 0x00, 0x00 }; // Chinese_PRC_CI_AS, LCID 0x0804
    public static Encoding Gbk => Encoding.GetEncoding(936);

    public void WriteTypeInfo(W w)
    {
        switch (T)
        {
            case CT.Int1: w.U8(0x26); w.U8(1); break;
            case CT.Int2: w.U8(0x26); w.U8(2); break;
            case CT.Int4: w.U8(0x26); w.U8(4); break;
            case CT.Int8: w.U8(0x26); w.U8(8); break;
            case CT.Bit: w.U8(0x68); w.U8(1); break;
            case CT.Float: w.U8(0x6D); w.U8(8); break;
            case CT.Decimal: w.U8(0x6A); w.U8(DecLen(Prec)); w.U8(Prec); w.U8(Scale); break;
            case CT.VarChar: w.U8(0xA7); w.U16(MaxLen < 0 ? 0xFFFF : MaxLen); w.Bytes(ServerCollation); break;
            case CT.NVarChar: w.U8(0xE7); w.U16(MaxLen < 0 ? 0xFFFF : MaxLen); w.Bytes(ServerCollation); break;
            case CT.Date: w.U8(0x28); break;
            case CT.DateTime: w.U8(0x6F); w.U8(8); break;
            case CT.VarBinary: w.U8(0xA5); w.U16(MaxLen < 0 ? 0xFFFF : MaxLen); break;
        }
    }

    static int DecLen(int prec) => 1 + (prec <= 9 ? 4 : prec <= 19 ? 8 : prec <= 28 ? 12 : 16);

    /// <summary>Writes one value (a SQLite value: null, long, double, string or byte[]) in this type.</summary>
    public void WriteValue(W w, object v)
    {
        switch (T)
        {
            case CT.Int1: case CT.Int2: case CT.Int4: case CT.Int8:
                {
                    if (v == null) { w.U8(0); break; }
                    long x = Conv.ToLong(v);
                    int n = T == CT.Int1 ? 1 : T == CT.Int2 ? 2 : T == CT.Int4 ? 4 : 8;
                    w.U8(n);
                    for (int i = 0; i < n; i++) w.U8((int)(x >> (8 * i)));
                    break;
                }
            case CT.Bit:
                if (v == null) w.U8(0); else { w.U8(1); w.U8(Conv.ToLong(v) != 0 ? 1 : 0); }
                break;
            case CT.Float:
                if (v == null) w.U8(0); else { w.U8(8); w.U64((ulong)BitConverter.DoubleToInt64Bits(Conv.ToDouble(v))); }
                break;
            case CT.Decimal:
                {
                    if (v == null) { w.U8(0); break; }
                    decimal d = Math.Round(Conv.ToDecimal(v), Scale, MidpointRounding.AwayFromZero);
                    var bi = new BigInteger(d * Pow10(Scale));
                    int n = DecLen(Prec);
                    w.U8(n);
                    w.U8(bi.Sign >= 0 ? 1 : 0);
                    var mag = BigInteger.Abs(bi).ToByteArray(isUnsigned: true, isBigEndian: false);
                    for (int i = 0; i < n - 1; i++) w.U8(i < mag.Length ? mag[i] : 0);
                    break;
                }
            case CT.VarChar: case CT.NVarChar: case CT.VarBinary:
                {
                    byte[] b = v == null ? null
                        : T == CT.VarBinary ? (v as byte[] ?? Encoding.UTF8.GetBytes(Conv.ToStr(v)))
                        : T == CT.VarChar ? Gbk.GetBytes(Conv.ToStr(v))
                        : Encoding.Unicode.GetBytes(Conv.ToStr(v));
                    if (MaxLen >= 0)
                    {
                        if (b == null) w.U16(0xFFFF); else { w.U16(b.Length); w.Bytes(b); }
                    }
                    else if (b == null) w.U64(ulong.MaxValue);
                    else
                    {
                        w.U64((ulong)b.Length);
                        if (b.Length > 0) { w.U32((uint)b.Length); w.Bytes(b); }
                        w.U32(0);
                    }
                    break;
                }
            case CT.Date:
                {
                    if (v == null) { w.U8(0); break; }
                    int days = (Conv.ToDate(v).Date - DateTime.MinValue).Days;
                    w.U8(3); w.U8(days); w.U8(days >> 8); w.U8(days >> 16);
                    break;
                }
            case CT.DateTime:
                {
                    if (v == null) { w.U8(0); break; }
                    var dt = Conv.ToDate(v);
                    int days = (dt.Date - new DateTime(1900, 1, 1)).Days;
                    long ticks = (long)Math.Round(dt.TimeOfDay.TotalMilliseconds * 0.3);
                    if (ticks >= 300L * 86400) { days++; ticks = 0; }
                    w.U8(8); w.I32(days); w.U32((uint)ticks);
                    break;
                }
        }
    }

    static decimal Pow10(int n) { decimal r = 1; for (int i = 0; i < n; i++) r *= 10; return r; }

    /// <summary>SQL Server-style type from a SQLite declared type such as "DECIMAL(18,2)" or "NVARCHAR(10)"; null when unknown.</summary>
    public static TdsType FromDeclared(string decl)
    {
        if (string.IsNullOrWhiteSpace(decl)) return null;
        var d = decl.ToUpperInvariant().Replace(" ", "");
        int lp = d.IndexOf('(');
        string name = lp < 0 ? d : d.Substring(0, lp);
        string[] args = lp < 0 ? Array.Empty<string>() : d.Substring(lp + 1).TrimEnd(')').Split(',');
        int Len(int dflt) => args.Length == 0 ? dflt : args[0] == "MAX" ? -1 : int.Parse(args[0], CultureInfo.InvariantCulture);
        switch (name)
        {
            case "TINYINT": return new TdsType { T = CT.Int1 };
            case "SMALLINT": return new TdsType { T = CT.Int2 };
            case "INT": case "INTEGER": return new TdsType { T = CT.Int4 };
            case "BIGINT": return new TdsType { T = CT.Int8 };
            case "BIT": return new TdsType { T = CT.Bit };
            // REAL becomes an 8-byte float here, while SQL Server describes real as a 4-byte
            // float.
            case "FLOAT": case "REAL": case "DOUBLE": return new TdsType { T = CT.Float };
            case "DECIMAL": case "NUMERIC":
                return new TdsType { T = CT.Decimal, Prec = (byte)(args.Length > 0 ? int.Parse(args[0]) : 18), Scale = (byte)(args.Length > 1 ? int.Parse(args[1]) : 0) };
            // MONEY is described as decimal(19,4) in this stub, while SQL Server sends money
            // columns with its own money type.
            case "MONEY": return new TdsType { T = CT.Decimal, Prec = 19, Scale = 4 };
            case "VARCHAR": case "CHAR":
                { int n = Len(1); return new TdsType { T = CT.VarChar, MaxLen = n > 8000 ? -1 : n }; }
            case "NVARCHAR": case "NCHAR":
                { int n = Len(1); return new TdsType { T = CT.NVarChar, MaxLen = n < 0 || n > 4000 ? -1 : n * 2 }; }
            // TEXT becomes Unicode nvarchar(max) here, while SQL Server sends text as its own
            // non-Unicode legacy type.
            case "TEXT": case "NTEXT": return new TdsType { T = CT.NVarChar, MaxLen = -1 };
            case "DATE": return new TdsType { T = CT.Date };
            // SMALLDATETIME and DATETIME2 are described as 8-byte datetime in this stub, while SQL
            // Server sends smalldatetime in 4 bytes and datetime2 as its own type with fractional
            // precision.
            case "DATETIME": case "SMALLDATETIME": case "DATETIME2": return new TdsType { T = CT.DateTime };
            // BINARY(n) loses its length and becomes varbinary(max) here, while SQL Server sends
            // binary(n) as a fixed-length type of n bytes.
            case "BLOB": case "VARBINARY": case "BINARY": case "IMAGE": return new TdsType { T = CT.VarBinary, MaxLen = -1 };
        }
        return null;
    }

    /// <summary>Type of an expression column, from the values SQLite produced.</summary>
    public static TdsType FromValues(IEnumerable<object> values)
    {
        bool anyLong = false, anyDouble = false, anyString = false, anyBlob = false, big = false; int maxStr = 0;
        foreach (var v in values)
        {
            switch (v)
            {
                case long l: anyLong = true; if (l < int.MinValue || l > int.MaxValue) big = true; break;
                case double: anyDouble = true; break;
                case string s: anyString = true; maxStr = Math.Max(maxStr, s.Length); break;
                case byte[]: anyBlob = true; break;
            }
        }
        if (anyString || (anyBlob && (anyLong || anyDouble))) return new TdsType { T = CT.NVarChar, MaxLen = maxStr > 4000 ? -1 : 8000 };
        if (anyBlob) return new TdsType { T = CT.VarBinary, MaxLen = -1 };
        if (anyDouble) return new TdsType { T = CT.Float };
        if (anyLong) return new TdsType { T = big ? CT.Int8 : CT.Int4 };
        return new TdsType { T = CT.NVarChar, MaxLen = 8000 };
    }
}

/// <summary>A parameter as read from an RPC request.</summary>
sealed class RpcParam
{
    public string Name;          // with the leading @ as the client sent it ("" if unnamed)
    public bool Output;
    public TdsType Type;         // for echoing output values
    public object Value;         // SQLite-ready: null, long, double, string, byte[]
    public string Display => Value == null ? "NULL" : Value is string s ? "'" + s + "'" : Value is byte[] b ? "0x(" + b.Length + " bytes)" : Conv.ToStr(Value);

    /// <summary>Reads TYPE_INFO and the value that follows it (MS-TDS 2.2.5.4 / 2.2.6.6).</summary>
    public static object ReadTypedValue(R r, out TdsType echo)
    {
        byte t = r.U8();
        echo = new TdsType { T = CT.NVarChar, MaxLen = 8000 };
        switch (t)
        {
            // fixed-length types
            case 0x30: echo = new TdsType { T = CT.Int1 }; return (long)r.U8();
            case 0x34: echo = new TdsType { T = CT.Int2 }; return (long)(short)r.U16();
            case 0x38: echo = new TdsType { T = CT.Int4 }; return (long)(int)r.U32();
            case 0x7F: echo = new TdsType { T = CT.Int8 }; return (long)r.U64();
            case 0x32: echo = new TdsType { T = CT.Bit }; return (long)r.U8();
            case 0x3E: echo = new TdsType { T = CT.Float }; return BitConverter.Int64BitsToDouble((long)r.U64());
            case 0x3B: echo = new TdsType { T = CT.Float }; return (double)BitConverter.Int32BitsToSingle((int)r.U32());
            case 0x3D: echo = new TdsType { T = CT.DateTime }; return Conv.DateText(ReadDateTime(r, 8));
            case 0x3A: echo = new TdsType { T = CT.DateTime }; return Conv.DateText(ReadDateTime(r, 4));
            case 0x1F: return null; // NULLTYPE
            case 0x26: // INTN
                {
                    byte max = r.U8(); byte len = r.U8();
                    echo = new TdsType { T = max == 1 ? CT.Int1 : max == 2 ? CT.Int2 : max == 4 ? CT.Int4 : CT.Int8 };
                    return len switch { 0 => null, 1 => (long)r.U8(), 2 => (long)(short)r.U16(), 4 => (long)(int)r.U32(), _ => (object)(long)r.U64() };
                }
            case 0x68: { r.U8(); byte len = r.U8(); echo = new TdsType { T = CT.Bit }; return len == 0 ? null : (long)r.U8(); }
            case 0x6D:
                {
                    r.U8(); byte len = r.U8(); echo = new TdsType { T = CT.Float };
                    if (len == 0) return null;
                    return len == 4 ? (double)BitConverter.Int32BitsToSingle((int)r.U32()) : BitConverter.Int64BitsToDouble((long)r.U64());
                }
            case 0x6E: case 0x3C: case 0x7A: // MONEYN / MONEY / SMALLMONEY
                {
                    byte len = t == 0x3C ? (byte)8 : t == 0x7A ? (byte)4 : (byte)0;
                    if (t == 0x6E) { r.U8(); len = r.U8(); }
                    echo = new TdsType { T = CT.Decimal, Prec = 19, Scale = 4 };
                    if (len == 0) return null;
                    long raw = len == 4 ? (int)r.U32() : ((long)(int)r.U32() << 32) | r.U32();
                    return (double)(raw / 10000m);
                }
            case 0x6F:
                {
                    r.U8(); byte len = r.U8(); echo = new TdsType { T = CT.DateTime };
                    return len == 0 ? null : Conv.DateText(ReadDateTime(r, len));
                }
            case 0x6A: case 0x6C: case 0x37: case 0x3F: // DECIMALN / NUMERICN / DECIMAL / NUMERIC
                {
                    r.U8(); byte prec = r.U8(), scale = r.U8(); byte len = r.U8();
                    echo = new TdsType { T = CT.Decimal, Prec = prec, Scale = scale };
                    if (len == 0) return null;
                    byte sign = r.U8();
                    var mag = new BigInteger(r.Take(len - 1), isUnsigned: true, isBigEndian: false);
                    double d = (double)mag / Math.Pow(10, scale);
                    if (mag < new BigInteger(decimal.MaxValue)) d = (double)((decimal)mag / (decimal)Math.Pow(10, scale));
                    return sign == 0 ? -d : d;
                }
            case 0x28: // DATEN
                {
                    byte len = r.U8(); echo = new TdsType { T = CT.Date };
                    if (len == 0) return null;
                    int days = r.U8() | (r.U8() << 8) | (r.U8() << 16);
                    return Conv.DateText(DateTime.MinValue.AddDays(days));
                }
            case 0x29: case 0x2A: case 0x2B: // TIMEN / DATETIME2N / DATETIMEOFFSETN
                {
                    byte scale = r.U8(); byte len = r.U8(); echo = new TdsType { T = CT.DateTime };
                    if (len == 0) return null;
                    int tlen = scale <= 2 ? 3 : scale <= 4 ? 4 : 5;
                    ulong units = 0; for (int i = 0; i < tlen; i++) units |= (ulong)r.U8() << (8 * i);
                    var tod = TimeSpan.FromTicks((long)(units * (ulong)Math.Pow(10, 7 - scale)));
                    if (t == 0x29) return tod.ToString(@"hh\:mm\:ss", CultureInfo.InvariantCulture);
                    int days = r.U8() | (r.U8() << 8) | (r.U8() << 16);
                    // The zone offset is read and dropped, so the text keeps the UTC date and time
                    // sent on the wire, while SQL Server keeps the offset with the value.
                    if (t == 0x2B) r.U16();
                    return Conv.DateText(DateTime.MinValue.AddDays(days).Add(tod));
                }
            case 0x24: // GUID
                { r.U8(); byte len = r.U8(); return len == 0 ? null : new Guid(r.Take(16)).ToString(); }
            case 0xA7: case 0xAF: case 0xE7: case 0xEF: case 0xA5: case 0xAD:
                {
                    ushort max = r.U16();
                    bool isText = t != 0xA5 && t != 0xAD, isUni = t == 0xE7 || t == 0xEF;
                    byte[] coll = isText ? r.Take(5) : null;
                    echo = new TdsType { T = isUni ? CT.NVarChar : isText ? CT.VarChar : CT.VarBinary, MaxLen = max == 0xFFFF ? -1 : max };
                    byte[] data;
                    if (max == 0xFFFF) data = ReadPlp(r);
                    else { ushort len = r.U16(); data = len == 0xFFFF ? null : r.Take(len); }
                    if (data == null) return null;
                    if (!isText) return data;
                    return isUni ? Encoding.Unicode.GetString(data) : Conv.EncodingOf(coll).GetString(data);
                }
            case 0x23: case 0x63: case 0x22: // TEXT / NTEXT / IMAGE (legacy form)
                {
                    r.U32(); byte[] coll = t == 0x22 ? null : r.Take(5);
                    uint len = r.U32();
                    if (len == 0xFFFFFFFF) return null;
                    var data = r.Take((int)len);
                    return t == 0x22 ? data : t == 0x63 ? Encoding.Unicode.GetString(data) : Conv.EncodingOf(coll).GetString(data);
                }
        }
        // Parameter types without a case above, such as xml or sql_variant, end the request with
        // this exception, while SQL Server accepts them.
        throw new NotSupportedException($"parameter type 0x{t:X2} is not supported by the stand-in");
    }

    static byte[] ReadPlp(R r)
    {
        ulong total = r.U64();
        if (total == ulong.MaxValue) return null;
        var ms = new MemoryStream();
        while (true) { uint n = r.U32(); if (n == 0) break; ms.Write(r.Take((int)n)); }
        return ms.ToArray();
    }

    static DateTime ReadDateTime(R r, int len)
    {
        if (len == 4) { ushort days = r.U16(), mins = r.U16(); return new DateTime(1900, 1, 1).AddDays(days).AddMinutes(mins); }
        int d = (int)r.U32(); uint ticks = r.U32();
        return new DateTime(1900, 1, 1).AddDays(d).AddMilliseconds(Math.Round(ticks / 0.3));
    }
}

/// <summary>Conversions between SQLite values and the wire.</summary>
static class Conv
{
    public const string DateFormat = "yyyy-MM-dd HH:mm:ss";
    static readonly string[] DateFormats = { "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-dd", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-ddTHH:mm:ss.FFFFFFF", "yyyy-MM-dd HH:mm" };

    public static string DateText(DateTime d) => d.ToString(DateFormat, CultureInfo.InvariantCulture);

    public static long ToLong(object v) => v switch
    {
        long l => l,
        double d => (long)Math.Round(d),
        string s => long.TryParse(s.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var l) ? l
                    : double.TryParse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? (long)d
                    : throw new SqlError(245, $"Conversion failed when converting the varchar value '{s}' to data type int."),
        _ => throw new SqlError(245, "Conversion to int failed.")
    };

    public static double ToDouble(object v) => v switch
    {
        long l => l,
        double d => d,
        string s => double.TryParse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? d
                    : throw new SqlError(8114, $"Error converting data type varchar '{s}' to float."),
        _ => throw new SqlError(8114, "Error converting to float.")
    };

    public static decimal ToDecimal(object v) => v switch
    {
        long l => l,
        double d => (decimal)d,
        string s => decimal.TryParse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out var m) ? m
                    : throw new SqlError(8114, $"Error converting data type varchar '{s}' to numeric."),
        _ => throw new SqlError(8114, "Error converting to numeric.")
    };

    public static string ToStr(object v) => v switch
    {
        null => null,
        string s => s,
        long l => l.ToString(CultureInfo.InvariantCulture),
        double d => d.ToString("R", CultureInfo.InvariantCulture),
        byte[] b => Convert.ToHexString(b),
        _ => Convert.ToString(v, CultureInfo.InvariantCulture)
    };

    public static DateTime ToDate(object v)
    {
        if (v is string s && DateTime.TryParseExact(s.Trim(), DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var d)) return d;
        throw new SqlError(241, $"Conversion failed when converting date and/or time from character string ('{ToStr(v)}').");
    }

    /// <summary>Code page of a 5-byte TDS collation (LCID based; sort ids are not used by this project).</summary>
    public static Encoding EncodingOf(byte[] coll)
    {
        if (coll == null) return TdsType.Gbk;
        int lcid = coll[0] | (coll[1] << 8) | ((coll[2] & 0x0F) << 16);
        int cp = lcid switch { 0x0804 => 936, 0x1004 => 936, 0x0404 => 950, 0x0411 => 932, 0x0412 => 949, 0x0409 => 1252, 0x0809 => 1252, _ => 0 };
        if (cp == 0) { try { cp = CultureInfo.GetCultureInfo(lcid).TextInfo.ANSICodePage; } catch { cp = 1252; } }
        return Encoding.GetEncoding(cp);
    }
}

/// <summary>An error reported to the client as an ERROR token (number, message).</summary>
sealed class SqlError : Exception
{
    public int Number;
    public SqlError(int number, string message) : base(message) { Number = number; }
}
