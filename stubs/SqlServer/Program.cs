// SqlServerStandIn: a stand-in for SQL Server for this portal, not a real server.
// It speaks the part of TDS 7.4 that Mono's System.Data.SqlClient uses (login, SQL batches, RPC,
// sp_executesql, transactions, attention) and hands every request to PostgreSQL through Npgsql,
// one PostgreSQL connection per client connection. The few T-SQL forms the portal sends are
// rewritten in TSql.cs; what PostgreSQL can host itself (getdate, isnull, text +) is in tsql.sql.
// Settings: EIP_TDS_PORT (default 1433), EIP_PG (Npgsql connection string).
using System.Data;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Npgsql;

static class Program
{
    public static string PgConn;

    static void Main()
    {
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        int port = int.Parse(Environment.GetEnvironmentVariable("EIP_TDS_PORT") ?? "1433");
        PgConn = Environment.GetEnvironmentVariable("EIP_PG")
            ?? "Host=127.0.0.1;Port=5432;Database=eip;Username=eip;Password=eip;Search Path=dbo,public";
        using (var c = new NpgsqlConnection(PgConn))
        {
            c.Open();
            using var cmd = new NpgsqlCommand(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "tsql.sql")), c);
            cmd.ExecuteNonQuery();
        }
        // Binds only to the loopback address, unlike SQL Server, which can accept connections on
        // other interfaces.
        var l = new TcpListener(IPAddress.Loopback, port);
        l.Start();
        Console.WriteLine($"listening on 127.0.0.1:{port}");
        while (true)
        {
            var client = l.AcceptTcpClient();
            new Thread(() => new Session(client).Run()) { IsBackground = true }.Start();
        }
    }
}

// 客户端的一个 RPC 参数
sealed class Prm
{
    public string Name; public bool Out; public byte T; public int Len; public byte Prec, Scale;
    public object V; public object OutV; public bool Got;
}

sealed partial class Session
{
    readonly TcpClient client;
    readonly NetworkStream s;
    NpgsqlConnection pg;
    int packetSize = 4096;
    byte packetId;
    bool clientTx;
    long txId;

    public Session(TcpClient c) { client = c; s = c.GetStream(); }

    public void Run()
    {
        try
        {
            while (true)
            {
                var (type, status, data) = ReadMessage();
                if (data == null) break;
                if (type == 0x12) { Send(PreLogin(), 4); continue; }
                var o = new TdsOut();
                if ((status & 0x18) != 0 && type != 0x10) ResetConnection(o);
                try
                {
                    switch (type)
                    {
                        case 0x10: Login(data, o); break;
                        case 0x01: RunSql(Encoding.Unicode.GetString(data, Headers(data), data.Length - Headers(data)), new(), false, o); break;
                        case 0x03: Rpc(data, o); break;
                        case 0x0E: Tm(data, o); break;
                        case 0x06: o.Done(0xFD, 0x20, 0, 0); break; // ATTENTION（Mono 在读完结果后才发）：回确认
                        default: throw new NotSupportedException($"TDS packet type {type}");
                    }
                }
                catch (Exception e) when (e is not IOException)
                {
                    o.Error(e.Message); o.Done(0xFD, 2, 0, 0);
                }
                o.Finish();
                Send(o.Ms.ToArray(), 4);
            }
        }
        catch (Exception e) when (e is IOException or EndOfStreamException) { }
        catch (Exception e) { Console.Error.WriteLine(e); }
        finally { pg?.Dispose(); client.Close(); }
    }

    static int Headers(byte[] d) => d.Length >= 4 ? BitConverter.ToInt32(d, 0) : 0;

    (byte, byte, byte[]) ReadMessage()
    {
        var ms = new MemoryStream();
        byte type = 0, status = 0;
        var h = new byte[8];
        for (bool first = true; ; first = false)
        {
            if (!ReadFull(h, 8)) return (0, 0, null);
            int len = (h[2] << 8) | h[3];
            var body = new byte[len - 8];
            if (!ReadFull(body, body.Length)) return (0, 0, null);
            if (first) { type = h[0]; status = h[1]; }
            ms.Write(body);
            if ((h[1] & 1) != 0) return (type, status, ms.ToArray());
        }
    }

    bool ReadFull(byte[] b, int n)
    {
        for (int i = 0; i < n;)
        {
            int r = s.Read(b, i, n - i);
            if (r <= 0) return false;
            i += r;
        }
        return true;
    }

    void Send(byte[] data, byte type)
    {
        int max = packetSize - 8, pos = 0;
        do
        {
            int n = Math.Min(max, data.Length - pos);
            bool last = pos + n >= data.Length;
            var p = new byte[n + 8];
            p[0] = type; p[1] = (byte)(last ? 1 : 0); p[2] = (byte)((n + 8) >> 8); p[3] = (byte)(n + 8);
            p[6] = ++packetId;
            Buffer.BlockCopy(data, pos, p, 8, n);
            s.Write(p);
            pos += n;
        } while (pos < data.Length);
    }

    static byte[] PreLogin()
    {
        // VERSION, ENCRYPTION = NOT_SUP, INSTOPT, THREADID, MARS
        var opts = new (byte, byte[])[] { (0, new byte[] { 12, 0, 7, 0xD0, 0, 0 }), (1, new byte[] { 2 }), (2, new byte[] { 0 }), (3, new byte[0]), (4, new byte[] { 0 }) };
        var ms = new MemoryStream();
        int off = opts.Length * 5 + 1;
        foreach (var (t, v) in opts) { ms.Write(new[] { t, (byte)(off >> 8), (byte)off, (byte)(v.Length >> 8), (byte)v.Length }); off += v.Length; }
        ms.WriteByte(0xFF);
        foreach (var (_, v) in opts) ms.Write(v);
        return ms.ToArray();
    }

    void Login(byte[] d, TdsOut o)
    {
        int ps = BitConverter.ToInt32(d, 8);
        if (ps >= 512 && ps <= 32767) packetSize = ps;
        int ibDb = BitConverter.ToUInt16(d, 68), cchDb = BitConverter.ToUInt16(d, 70);
        // The requested database name is only echoed back in the ENVCHANGE. Every session uses the
        // one EIP_PG connection string, whereas SQL Server switches to the named database.
        string db = cchDb > 0 ? Encoding.Unicode.GetString(d, ibDb, cchDb * 2) : "eip";
        // The login's user name and password are never checked: any client is accepted whenever
        // the PostgreSQL connection opens. SQL Server, by contrast, authenticates the login.
        try
        {
            pg = new NpgsqlConnection(Program.PgConn);
            pg.Open();
        }
        catch (Exception e)
        {
            o.Error("Login failed: " + e.Message, 18456, 14);
            o.Done(0xFD, 2, 0, 0);
            return;
        }
        o.EnvChange(1, db, "master");
        o.EnvChangeBytes(7, TdsOut.Collation, new byte[0]);
        o.LoginAck();
        o.EnvChange(4, packetSize.ToString(), "4096");
        o.Done(0xFD, 0, 0, 0);
    }

    // 连接池复用连接时（包头 RESETCONNECTION），撤销未完成的事务
    void ResetConnection(TdsOut o)
    {
        // Only an open client transaction is undone. SQL Server's connection reset also clears
        // other session state, such as temporary tables and SET options, which stays as it was
        // here.
        if (clientTx) { try { Pg("ROLLBACK"); } catch { } clientTx = false; }
        o.EnvChangeBytes(18, new byte[0], new byte[0]);
    }

    void Pg(string sql)
    {
        using var c = new NpgsqlCommand(sql, pg);
        c.ExecuteNonQuery();
    }

    void Fail(Exception e, TdsOut o, byte doneTok, string sql)
    {
        string msg = e is PostgresException pe ? pe.MessageText : e.Message;
        Console.Error.WriteLine($"error: {msg}\n  sql: {sql}");
        o.Error(msg);
        o.Done(doneTok, 0x03, 0, 0);
        if (pg.State != ConnectionState.Open) { pg.Close(); pg.Open(); clientTx = false; }
    }

    void Tm(byte[] d, TdsOut o)
    {
        int p = Headers(d);
        ushort rt = BitConverter.ToUInt16(d, p);
        var desc = BitConverter.GetBytes(txId);
        try
        {
            switch (rt)
            {
                case 5:
                    if (!clientTx) { Pg("BEGIN"); clientTx = true; desc = BitConverter.GetBytes(++txId); }
                    o.EnvChangeBytes(8, desc, new byte[0]);
                    break;
                case 7:
                case 8:
                    if (clientTx) { clientTx = false; Pg(rt == 7 ? "COMMIT" : "ROLLBACK"); }
                    o.EnvChangeBytes((byte)(rt == 7 ? 9 : 10), new byte[0], desc);
                    break;
            }
            o.Done(0xFD, 0, 0, 0);
        }
        catch (Exception e) { Fail(e, o, 0xFD, "transaction request " + rt); }
    }

    void Rpc(byte[] d, TdsOut o)
    {
        var b = new BinaryReader(new MemoryStream(d));
        b.BaseStream.Position = Headers(d);
        while (b.BaseStream.Position < d.Length)
        {
            ushort nl = b.ReadUInt16();
            int procId = 0; string name = null;
            if (nl == 0xFFFF) procId = b.ReadUInt16();
            else name = Encoding.Unicode.GetString(b.ReadBytes(nl * 2));
            b.ReadUInt16();
            var ps = new List<Prm>();
            while (b.BaseStream.Position < d.Length)
            {
                int nb = d[b.BaseStream.Position];
                if (nb == 0x80 || nb == 0xFE || nb == 0xFF) { b.ReadByte(); break; }
                ps.Add(TdsIn.ReadParam(b));
            }
            bool ok;
            string bare = name?.Split('.').Last().Trim('[', ']', '"').ToLowerInvariant();
            if (procId == 10 || bare == "sp_executesql")
            {
                var vars = new Dictionary<string, string>();
                foreach (var p in ps.Skip(2)) vars[p.Name.ToLowerInvariant()] = TSql.Lit(p.V);
                ok = RunSql(ps[0].V as string ?? "", vars, true, o);
            }
            else if (bare == "sp_reset_connection") ok = true;
            else if (procId != 0) throw new NotSupportedException($"RPC procedure id {procId}");
            else ok = RunProcRpc(name, ps, o);
            if (ok)
            {
                o.ReturnStatus(0);
                for (int i = 0; i < ps.Count; i++)
                    if (ps[i].Out) o.ReturnValue((ushort)i, ps[i], ps[i].Got ? ps[i].OutV : ps[i].V);
                o.Done(0xFE, 0x01, 0, 0);
            }
            else o.Done(0xFE, 0x03, 0, 0);
        }
    }

    bool RunProcRpc(string name, List<Prm> ps, TdsOut o)
    {
        var args = ps.Select(p => $"\"{p.Name.TrimStart('@').ToLowerInvariant()}\" => {TSql.Lit(p.V)}");
        string sql = $"select * from {TSql.ProcName(name)}({string.Join(", ", args)})";
        try { CallProc(sql, ps.Where(p => p.Out).ToList(), o); return true; }
        catch (Exception e) { Fail(e, o, 0xFF, sql); return false; }
    }

    // 以函数调用代替存储过程：refcursor 列 → 结果集；void → 无；有 OUTPUT 参数 → 按列名取回；其余 → 结果集
    void CallProc(string sql, List<Prm> outs, TdsOut o)
    {
        bool own = !clientTx;
        if (own) Pg("BEGIN");
        try
        {
            var cursors = new List<string>();
            using (var c = new NpgsqlCommand(sql, pg))
            using (var r = c.ExecuteReader())
            {
                var oids = Enumerable.Range(0, r.FieldCount).Select(i => r.GetDataTypeOID(i)).ToList();
                if (oids.Count == 1 && oids[0] == 2278) { }
                else if (oids.Count > 0 && oids.All(x => x == 1790))
                {
                    while (r.Read())
                        for (int i = 0; i < r.FieldCount; i++)
                            if (!r.IsDBNull(i)) cursors.Add(r.GetString(i));
                }
                else if (outs.Count > 0)
                {
                    if (r.Read())
                        for (int i = 0; i < r.FieldCount; i++)
                        {
                            var p = outs.FirstOrDefault(x => string.Equals(x.Name.TrimStart('@'), r.GetName(i), StringComparison.OrdinalIgnoreCase));
                            if (p != null) { p.OutV = r.IsDBNull(i) ? null : r.GetValue(i); p.Got = true; }
                        }
                }
                else SendResult(r, o, 0xFF);
            }
            foreach (var name in cursors)
            {
                using var c = new NpgsqlCommand($"FETCH ALL FROM \"{name.Replace("\"", "\"\"")}\"", pg);
                using var r = c.ExecuteReader();
                SendResult(r, o, 0xFF);
            }
            if (own) Pg("COMMIT");
        }
        catch
        {
            if (own) try { Pg("ROLLBACK"); } catch { }
            throw;
        }
    }

    // 读出一个结果集（整个缓存），按 PostgreSQL 类型定列类型后发出
    static int SendResult(NpgsqlDataReader r, TdsOut o, byte doneTok)
    {
        var rows = new List<object[]>();
        while (r.Read())
        {
            var v = new object[r.FieldCount];
            for (int i = 0; i < v.Length; i++)
                v[i] = r.IsDBNull(i) ? null : r.GetDataTypeOID(i) switch { 1082 or 1114 or 1184 => r.GetDateTime(i), _ => r.GetValue(i) };
            rows.Add(v);
        }
        var cols = new List<Col>();
        for (int i = 0; i < r.FieldCount; i++)
        {
            var c = new Col { Name = r.GetName(i) };
            switch (r.GetDataTypeOID(i))
            {
                case 21: c.T = 0x26; c.Len = 2; break;
                case 23: c.T = 0x26; c.Len = 4; break;
                case 20: case 26: c.T = 0x26; c.Len = 8; break;
                case 16: c.T = 0x68; c.Len = 1; break;
                case 700: c.T = 0x6D; c.Len = 4; break;
                case 701: c.T = 0x6D; c.Len = 8; break;
                // Numeric columns always report precision 38. Their scale is the largest scale
                // among the returned values, capped at 28: values 1.5 and 2.125 give scale 3, and
                // no rows give 0. SQL Server instead reports the column's declared precision and
                // scale.
                case 1700:
                    c.T = 0x6A; c.Len = 17; c.Prec = 38;
                    c.Scale = (byte)Math.Min(28, rows.Select(x => x[i] is decimal m ? (int)m.Scale : 0).DefaultIfEmpty(0).Max());
                    break;
                case 1082: case 1114: case 1184: c.T = 0x6F; c.Len = 8; break;
                case 17: c.T = 0xA5; break;
                default: c.T = 0xE7; break;
            }
            cols.Add(c);
        }
        o.ColMetadata(cols);
        foreach (var row in rows) o.Row(cols, row);
        o.Done(doneTok, 0x11, 0xC1, rows.Count);
        return rows.Count;
    }
}
