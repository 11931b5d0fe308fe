// TDS 令牌的编码（发给客户端）与 RPC 参数的解码（客户端发来）
using System.Globalization;
using System.Numerics;
using System.Text;

// 结果列：T = 0x26 INTN, 0x68 BITN, 0x6D FLTN, 0x6A DECIMALN, 0x6F DATETIMN, 0xE7 NVARCHAR(max), 0xA5 VARBINARY(max)
sealed class Col { public string Name; public byte T; public int Len; public byte Prec, Scale; }

sealed class TdsOut
{
    /// <summary>
    /// Every NVARCHAR column and output value is described with this one collation, whereas SQL
    /// Server sends each column's own collation.
    /// </summary>
    public static readonly byte[] Collation = { 0x04, 0x08, 0xD0, 0x00, 0x00 }; // LCID 0x0804 (代码页 936)
    public readonly MemoryStream Ms = new();
    readonly BinaryWriter w;
    long lastDone = -1;

    public TdsOut() { w = new BinaryWriter(Ms); }

    void BVarChar(string v) { w.Write((byte)v.Length); w.Write(Encoding.Unicode.GetBytes(v)); }

    public void EnvChange(byte type, string nv, string ov)
    {
        w.Write((byte)0xE3); w.Write((ushort)(3 + 2 * (nv.Length + ov.Length))); w.Write(type); BVarChar(nv); BVarChar(ov);
    }

    public void EnvChangeBytes(byte type, byte[] nv, byte[] ov)
    {
        w.Write((byte)0xE3); w.Write((ushort)(3 + nv.Length + ov.Length)); w.Write(type);
        w.Write((byte)nv.Length); w.Write(nv); w.Write((byte)ov.Length); w.Write(ov);
    }

    public void LoginAck()
    {
        const string name = "SqlServerStandIn";
        w.Write((byte)0xAD); w.Write((ushort)(10 + 2 * name.Length)); w.Write((byte)1);
        w.Write(new byte[] { 0x74, 0, 0, 4 }); BVarChar(name); w.Write(new byte[] { 12, 0, 0, 0 });
    }

    public void Done(byte token, ushort status, ushort cmd, long count)
    {
        w.Write(token); lastDone = Ms.Position; w.Write(status); w.Write(cmd); w.Write(count);
    }

    // 最后一个 DONE 去掉 DONE_MORE
    public void Finish()
    {
        if (lastDone < 0) Done(0xFD, 0, 0, 0);
        var b = Ms.GetBuffer();
        b[lastDone] &= 0xFE;
    }

    public void Error(string msg, int number = 50000, byte cls = 16)
    {
        if (msg.Length > 4000) msg = msg[..4000];
        const string server = "SqlServerStandIn";
        w.Write((byte)0xAA); w.Write((ushort)(4 + 1 + 1 + 2 + 2 * msg.Length + 1 + 2 * server.Length + 1 + 4));
        // The state is always 1, the procedure name always empty and the line number always 1
        // here, whereas SQL Server reports these from the statement that raised the error.
        w.Write(number); w.Write((byte)1); w.Write(cls);
        w.Write((ushort)msg.Length); w.Write(Encoding.Unicode.GetBytes(msg));
        BVarChar(server); BVarChar(""); w.Write(1);
    }

    public void ReturnStatus(int v) { w.Write((byte)0x79); w.Write(v); }

    public void ColMetadata(List<Col> cols)
    {
        w.Write((byte)0x81); w.Write((ushort)cols.Count);
        foreach (var c in cols) { w.Write(0u); w.Write((ushort)1); TypeInfo(c); BVarChar(c.Name); }
    }

    public void Row(List<Col> cols, object[] v)
    {
        w.Write((byte)0xD1);
        for (int i = 0; i < cols.Count; i++) Value(cols[i], v[i]);
    }

    // OUTPUT 参数按客户端声明的类型送回
    public void ReturnValue(ushort ordinal, Prm p, object v)
    {
        var c = p.T switch
        {
            0x26 or 0x30 or 0x34 or 0x38 or 0x7F => new Col { T = 0x26, Len = p.T == 0x26 ? p.Len : p.T switch { 0x30 => 1, 0x34 => 2, 0x38 => 4, _ => 8 } },
            0x68 or 0x32 => new Col { T = 0x68, Len = 1 },
            0x6D or 0x3B or 0x3E => new Col { T = 0x6D, Len = 8 },
            0x6A or 0x6C => new Col { T = 0x6A, Len = 17, Prec = p.Prec, Scale = p.Scale },
            0x6F or 0x3D or 0x3A or 0x28 or 0x2A => new Col { T = 0x6F, Len = 8 },
            0xA5 or 0xAD or 0x22 => new Col { T = 0xA5 },
            _ => new Col { T = 0xE7 },
        };
        w.Write((byte)0xAC); w.Write(ordinal); BVarChar(p.Name); w.Write((byte)1); w.Write(0u); w.Write((ushort)1);
        TypeInfo(c); Value(c, v);
    }

    void TypeInfo(Col c)
    {
        w.Write(c.T);
        switch (c.T)
        {
            case 0x6A: w.Write((byte)17); w.Write(c.Prec); w.Write(c.Scale); break;
            case 0xE7: w.Write((ushort)0xFFFF); w.Write(Collation); break;
            case 0xA5: w.Write((ushort)0xFFFF); break;
            default: w.Write((byte)c.Len); break;
        }
    }

    void Value(Col c, object v)
    {
        if (v == null || v is DBNull)
        {
            if (c.T == 0xE7 || c.T == 0xA5) w.Write(ulong.MaxValue); else w.Write((byte)0);
            return;
        }
        switch (c.T)
        {
            case 0x26:
                long l = Convert.ToInt64(v is string sv ? sv.Trim() : v, CultureInfo.InvariantCulture);
                w.Write((byte)c.Len);
                w.Write(BitConverter.GetBytes(l), 0, c.Len);
                break;
            case 0x68: w.Write((byte)1); w.Write((byte)(Convert.ToBoolean(v is string bs ? bs != "0" && bs.ToLowerInvariant() != "false" : v) ? 1 : 0)); break;
            case 0x6D:
                w.Write((byte)c.Len);
                if (c.Len == 4) w.Write(Convert.ToSingle(v, CultureInfo.InvariantCulture)); else w.Write(Convert.ToDouble(v, CultureInfo.InvariantCulture));
                break;
            case 0x6A:
                {
                    decimal d = Convert.ToDecimal(v, CultureInfo.InvariantCulture);
                    int[] bits = decimal.GetBits(d);
                    int sc = (bits[3] >> 16) & 0xFF;
                    var m = new BigInteger((uint)bits[0]) | (new BigInteger((uint)bits[1]) << 32) | (new BigInteger((uint)bits[2]) << 64);
                    m = c.Scale >= sc ? m * BigInteger.Pow(10, c.Scale - sc) : m / BigInteger.Pow(10, sc - c.Scale);
                    var mag = new byte[16];
                    m.TryWriteBytes(mag, out _, isUnsigned: true);
                    w.Write((byte)17); w.Write((byte)(d < 0 ? 0 : 1)); w.Write(mag);
                    break;
                }
            case 0x6F:
                {
                    DateTime t = v switch { DateTime x => x.Kind == DateTimeKind.Utc ? x.ToLocalTime() : x, DateOnly x => x.ToDateTime(TimeOnly.MinValue), _ => DateTime.Parse(v.ToString(), CultureInfo.InvariantCulture) };
                    int days = (int)(t.Date - new DateTime(1900, 1, 1)).TotalDays;
                    long ticks = (long)Math.Round((t - t.Date).Ticks / (TimeSpan.TicksPerSecond / 300.0));
                    if (ticks >= 300L * 86400) { days++; ticks = 0; }
                    w.Write((byte)8); w.Write(days); w.Write((uint)ticks);
                    break;
                }
            case 0xA5: Plp(v as byte[] ?? Encoding.UTF8.GetBytes(Str(v))); break;
            default: Plp(Encoding.Unicode.GetBytes(Str(v))); break;
        }
    }

    static string Str(object v) => v switch
    {
        DateTime d => d.ToString(d.TimeOfDay == TimeSpan.Zero ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture),
        bool b => b ? "1" : "0",
        byte[] b => Convert.ToHexString(b),
        Array a => string.Join(",", a.Cast<object>()),
        IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
        _ => v.ToString(),
    };

    void Plp(byte[] b)
    {
        w.Write((ulong)b.Length);
        if (b.Length > 0) { w.Write((uint)b.Length); w.Write(b); }
        w.Write(0u);
    }
}

static class TdsIn
{
    static readonly Encoding Gbk = Encoding.GetEncoding(936);

    public static Prm ReadParam(BinaryReader b)
    {
        var p = new Prm();
        p.Name = Encoding.Unicode.GetString(b.ReadBytes(b.ReadByte() * 2));
        p.Out = (b.ReadByte() & 1) != 0;
        byte t = p.T = b.ReadByte();
        switch (t)
        {
            case 0x1F: break;
            case 0x30: p.V = b.ReadByte(); break;
            case 0x32: p.V = b.ReadByte() != 0; break;
            case 0x34: p.V = b.ReadInt16(); break;
            case 0x38: p.V = b.ReadInt32(); break;
            case 0x7F: p.V = b.ReadInt64(); break;
            case 0x3B: p.V = b.ReadSingle(); break;
            case 0x3E: p.V = b.ReadDouble(); break;
            case 0x3A: case 0x3D: case 0x3C: case 0x7A: p.V = Fixed(t, b.ReadBytes(t == 0x3A || t == 0x7A ? 4 : 8)); break;
            case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24:
                {
                    p.Len = b.ReadByte();
                    int l = b.ReadByte();
                    if (l > 0) p.V = Fixed(t, b.ReadBytes(l));
                    break;
                }
            case 0x6A: case 0x6C:
                {
                    p.Len = b.ReadByte(); p.Prec = b.ReadByte(); p.Scale = b.ReadByte();
                    int l = b.ReadByte();
                    if (l == 0) break;
                    bool pos = b.ReadByte() == 1;
                    string digits = new BigInteger(b.ReadBytes(l - 1), isUnsigned: true).ToString().PadLeft(p.Scale + 1, '0');
                    if (p.Scale > 0) digits = digits.Insert(digits.Length - p.Scale, ".");
                    p.V = decimal.Parse((pos ? "" : "-") + digits, CultureInfo.InvariantCulture);
                    break;
                }
            case 0x28:
                if (b.ReadByte() == 3) p.V = Date(b.ReadBytes(3));
                break;
            case 0x29: case 0x2A: case 0x2B:
                {
                    p.Scale = b.ReadByte();
                    int l = b.ReadByte();
                    if (l == 0) break;
                    var raw = b.ReadBytes(l);
                    int tl = l - (t == 0x29 ? 0 : 3) - (t == 0x2B ? 2 : 0);
                    long units = 0;
                    for (int i = tl - 1; i >= 0; i--) units = (units << 8) | raw[i];
                    var time = TimeSpan.FromTicks(units * (long)Math.Pow(10, 7 - p.Scale));
                    // For datetimeoffset the offset bytes are skipped and the result is a plain
                    // DateTime without the offset, whereas SQL Server keeps the offset as part of
                    // the value.
                    p.V = t == 0x29 ? time : Date(raw[tl..(tl + 3)]) + time;
                    break;
                }
            case 0xA7: case 0xAF: case 0xE7: case 0xEF: case 0xA5: case 0xAD:
                {
                    int max = p.Len = b.ReadUInt16();
                    // The collation bytes of a character parameter are skipped, and char, varchar
                    // and text values are always decoded as code page 936, whereas SQL Server
                    // decodes them by the collation the client sent.
                    if (t != 0xA5 && t != 0xAD) b.ReadBytes(5);
                    byte[] v;
                    if (max == 0xFFFF) v = Plp(b);
                    else { int l = b.ReadUInt16(); v = l == 0xFFFF ? null : b.ReadBytes(l); }
                    p.V = v == null ? null : t switch { 0xE7 or 0xEF => Encoding.Unicode.GetString(v), 0xA7 or 0xAF => Gbk.GetString(v), _ => v };
                    break;
                }
            case 0x23: case 0x63: case 0x22:
                {
                    b.ReadInt32();
                    if (t != 0x22) b.ReadBytes(5);
                    int l = b.ReadInt32();
                    var v = l < 0 ? null : b.ReadBytes(l);
                    p.V = v == null ? null : t switch { 0x63 => Encoding.Unicode.GetString(v), 0x23 => Gbk.GetString(v), _ => v };
                    break;
                }
            // Any other type code, such as xml or table-valued parameters, ends the read with an
            // exception, whereas SQL Server accepts those types.
            default: throw new NotSupportedException($"TDS parameter type 0x{t:X2} ({p.Name})");
        }
        return p;
    }

    static DateTime Date(byte[] d) => new DateTime(1, 1, 1).AddDays(d[0] | d[1] << 8 | d[2] << 16);

    static object Fixed(byte t, byte[] v)
    {
        switch (t)
        {
            case 0x26: return v.Length switch { 1 => v[0], 2 => BitConverter.ToInt16(v), 4 => BitConverter.ToInt32(v), _ => BitConverter.ToInt64(v) };
            case 0x68: return v[0] != 0;
            case 0x6D: return v.Length == 4 ? BitConverter.ToSingle(v) : BitConverter.ToDouble(v);
            case 0x24: return new Guid(v);
            case 0x6E: case 0x3C: case 0x7A:
                return (v.Length == 4 ? BitConverter.ToInt32(v) : ((long)BitConverter.ToInt32(v) << 32) | BitConverter.ToUInt32(v, 4)) / 10000m;
            default: // datetime / smalldatetime
                return v.Length == 4
                    ? new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(v)).AddMinutes(BitConverter.ToUInt16(v, 2))
                    : new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(v)).AddTicks((long)Math.Round(BitConverter.ToUInt32(v, 4) * (TimeSpan.TicksPerSecond / 300.0)));
        }
    }

    static byte[] Plp(BinaryReader b)
    {
        ulong total = b.ReadUInt64();
        if (total == ulong.MaxValue) return null;
        var ms = new MemoryStream();
        for (uint n; (n = b.ReadUInt32()) != 0;) ms.Write(b.ReadBytes((int)n));
        return ms.ToArray();
    }
}
