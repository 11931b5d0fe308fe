// 把门户发来的 T-SQL 改写为 PostgreSQL 语句并逐条执行（只限代码实际用到的写法）
using System.Globalization;
using System.Text.RegularExpressions;
using Npgsql;

// K: ' ' 空白/注释, 's' 字符串, 'q' 引号标识符, 'w' 单词, 'n' 数字, 'v' @变量, 'g' @@全局, 'p' 符号, 'x' 改写结果
sealed record Tok(char K, string T);

// 一条语句：普通语句 (Toks) 或 exec 调用 (Proc + Args)
sealed class Stmt { public List<Tok> Toks; public string Proc; public List<List<Tok>> Args; }

static class TSql
{
    public static string Lit(object v) => v switch
    {
        null or DBNull => "NULL",
        string s => "'" + s.Replace("\0", "").Replace("'", "''") + "'",
        bool b => b ? "'1'" : "'0'",
        byte[] b => "'\\x" + Convert.ToHexString(b) + "'",
        DateTime d => "'" + d.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture).TrimEnd('.') + "'",
        IFormattable f => "'" + f.ToString(null, CultureInfo.InvariantCulture) + "'",
        _ => "'" + v.ToString().Replace("'", "''") + "'",
    };

    // 过程名：去掉引号与方括号，小写，默认模式 dbo
    public static string ProcName(string n)
    {
        var parts = n.Split('.').Select(x => x.Trim().Trim('[', ']', '"').ToLowerInvariant()).Where(x => x != "").ToList();
        // Only the last two non-empty parts are kept, and a bare name gets dbo, so db.dbo.proc
        // becomes "dbo"."proc". A database qualifier is therefore not honoured as SQL Server would
        // honour it.
        if (parts.Count == 1) parts.Insert(0, "dbo");
        return string.Join(".", parts.TakeLast(2).Select(x => "\"" + x + "\""));
    }

    static bool NameChar(char c) => char.IsLetterOrDigit(c) || c == '_' || c == '#' || c == '$';

    public static List<Tok> Lex(string s)
    {
        var r = new List<Tok>();
        int i = 0, n = s.Length;
        while (i < n)
        {
            char c = s[i]; int st = i;
            if (char.IsWhiteSpace(c)) { while (i < n && char.IsWhiteSpace(s[i])) i++; r.Add(new(' ', s[st..i])); }
            else if (c == '-' && i + 1 < n && s[i + 1] == '-') { while (i < n && s[i] != '\n') i++; r.Add(new(' ', " ")); }
            else if (c == '/' && i + 1 < n && s[i + 1] == '*') { int e = s.IndexOf("*/", i + 2); i = e < 0 ? n : e + 2; r.Add(new(' ', " ")); }
            else if (c == '\'')
            {
                for (i++; i < n; i++)
                    if (s[i] == '\'') { if (i + 1 < n && s[i + 1] == '\'') i++; else { i++; break; } }
                r.Add(new('s', s[st..Math.Min(i, n)]));
            }
            else if (c == '"') { int e = s.IndexOf('"', i + 1); i = e < 0 ? n : e + 1; r.Add(new('q', s[st..i])); }
            else if (c == '[') { int e = s.IndexOf(']', i + 1); if (e < 0) e = n; r.Add(new('q', "\"" + s[(i + 1)..e].ToLowerInvariant() + "\"")); i = Math.Min(n, e + 1); }
            else if (c == '@')
            {
                bool g = i + 1 < n && s[i + 1] == '@';
                for (i += g ? 2 : 1; i < n && NameChar(s[i]);) i++;
                r.Add(new(g ? 'g' : 'v', s[st..i]));
            }
            else if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(s[i + 1])))
            {
                while (i < n && (char.IsLetterOrDigit(s[i]) || s[i] == '.')) i++;
                r.Add(new('n', s[st..i]));
            }
            else if (char.IsLetter(c) || c == '_' || c == '#')
            {
                while (i < n && NameChar(s[i])) i++;
                if ((c == 'N' || c == 'n') && i - st == 1 && i < n && s[i] == '\'') continue; // N'…' → '…'
                r.Add(new('w', s[st..i]));
            }
            else { i++; r.Add(new('p', c.ToString())); }
        }
        return r;
    }

    static bool Is(Tok t, params string[] w) => t.K == 'w' && w.Any(x => x.Equals(t.T, StringComparison.OrdinalIgnoreCase));
    static int Skip(List<Tok> t, int i) { while (i < t.Count && t[i].K == ' ') i++; return i; }
    public static string Join(IEnumerable<Tok> t) => string.Concat(t.Select(x => x.T));

    // 按 ;、exec/execute、declare 切分语句；exec 语句带上它的位置参数
    public static List<Stmt> Split(List<Tok> t)
    {
        var res = new List<Stmt>();
        var cur = new List<Tok>();
        int depth = 0;
        void Flush() { if (cur.Any(x => x.K != ' ')) res.Add(new Stmt { Toks = cur }); cur = new(); }
        for (int i = 0; i < t.Count; i++)
        {
            var k = t[i];
            if (k.T == "(") depth++;
            else if (k.T == ")") depth--;
            else if (k.T == ";" && depth <= 0) { Flush(); continue; }
            if (depth <= 0 && Is(k, "exec", "execute"))
            {
                Flush();
                int j = Skip(t, i + 1), st = j;
                while (j < t.Count && (t[j].K == 'w' || t[j].K == 'q' || t[j].T == ".")) j++;
                var ex = new Stmt { Proc = Join(t.GetRange(st, j - st)), Args = new() };
                for (int a = Skip(t, j); a < t.Count; a = Skip(t, a + 1))
                {
                    int v = a;
                    if (t[v].T == "-" && v + 1 < t.Count && t[v + 1].K == 'n') v++;
                    if (!(t[v].K is 's' or 'n' or 'v' or 'g' || Is(t[v], "null"))) break;
                    ex.Args.Add(t[v].K == 'n' ? new() { new('x', "'" + Join(t.GetRange(a, v + 1 - a)) + "'") } : t.GetRange(a, v + 1 - a)); // 数字也作无类型字面值
                    j = v + 1;
                    a = Skip(t, j);
                    if (a >= t.Count || t[a].T != ",") break;
                }
                res.Add(ex);
                i = j - 1;
                continue;
            }
            if (depth <= 0 && k.K == 'w')
            {
                bool inDeclare = cur.FirstOrDefault(x => x.K != ' ') is Tok f && Is(f, "declare");
                if (Is(k, "declare") || (inDeclare && Is(k, "select", "insert", "update", "delete", "set"))) Flush();
            }
            cur.Add(k);
        }
        Flush();
        return res;
    }

    // @变量 → 字面值；@@IDENTITY → lastval()
    public static List<Tok> Subst(List<Tok> t, Dictionary<string, string> vars) => t.Select(k => k.K switch
    {
        'v' => vars.TryGetValue(k.T.ToLowerInvariant(), out var v) ? new Tok('x', v) : throw new Exception($"Must declare the scalar variable \"{k.T}\"."),
        'g' when k.T.Equals("@@identity", StringComparison.OrdinalIgnoreCase) => new Tok('x', "lastval()"),
        _ => k,
    }).ToList();

    // convert(type, x[, style]) 与 dateadd(part, n, x)
    public static List<Tok> Rewrite(List<Tok> t)
    {
        var r = new List<Tok>();
        for (int i = 0; i < t.Count; i++)
        {
            int j = Skip(t, i + 1);
            if (Is(t[i], "convert", "dateadd") && j < t.Count && t[j].T == "(")
            {
                var args = new List<List<Tok>> { new() };
                int depth = 0, e = j + 1;
                for (; e < t.Count; e++)
                {
                    if (t[e].T == "(") depth++;
                    else if (t[e].T == ")" && depth-- == 0) break;
                    if (t[e].T == "," && depth == 0) args.Add(new()); else args[^1].Add(t[e]);
                }
                var a = args.Select(x => Join(Rewrite(x)).Trim()).ToList();
                if (Is(t[i], "dateadd"))
                    r.Add(new('x', $"dateadd('{a[0].ToLowerInvariant()}', {string.Join(", ", a.Skip(1))})"));
                else
                {
                    // The style argument is never read. Any three-argument convert to a char type
                    // with a length goes through tsql_convert120 and is cut to that length. Every
                    // other form becomes a plain cast, whereas SQL Server chooses the output
                    // format by style.
                    var m = Regex.Match(a[0], @"^n?(var)?char\s*\(\s*(\d+)\s*\)$", RegexOptions.IgnoreCase);
                    string type = Regex.Replace(Regex.Replace(a[0], @"^n(?=(var)?char)", "", RegexOptions.IgnoreCase), @"^(small)?datetime2?$", "timestamp", RegexOptions.IgnoreCase);
                    r.Add(new('x', args.Count == 3 && m.Success ? $"left(dbo.tsql_convert120({a[1]}), {m.Groups[2].Value})" : $"cast({a[1]} as {type})"));
                }
                i = e;
                continue;
            }
            r.Add(t[i]);
        }
        return r;
    }
}

sealed partial class Session
{
    // 执行一批 T-SQL；出错时已写好 ERROR + DONE，返回 false
    bool RunSql(string sql, Dictionary<string, string> vars, bool inRpc, TdsOut o)
    {
        byte doneTok = (byte)(inRpc ? 0xFF : 0xFD);
        List<Stmt> stmts;
        try { stmts = TSql.Split(TSql.Lex(sql)); }
        catch (Exception e) { Fail(e, o, doneTok, sql); return false; }
        foreach (var st in stmts)
        {
            string text = null;
            try
            {
                if (st.Proc != null)
                {
                    text = $"select * from {TSql.ProcName(st.Proc)}({string.Join(", ", st.Args.Select(a => TSql.Join(TSql.Subst(a, vars))))})";
                    CallProc(text, new(), o);
                    o.Done((byte)(inRpc ? 0xFF : 0xFE), 0x01, 0, 0);
                }
                else RunStmt(st.Toks, vars, doneTok, o, ref text);
            }
            catch (Exception e) { Fail(e, o, doneTok, text ?? TSql.Join(st.Toks ?? new())); return false; }
        }
        return true;
    }

    void RunStmt(List<Tok> t, Dictionary<string, string> vars, byte doneTok, TdsOut o, ref string text)
    {
        t = t.SkipWhile(x => x.K == ' ').ToList();
        string first = t[0].T.ToLowerInvariant();
        if (first == "declare")
        {
            // Any initializer such as = 5 is ignored, and every variable named in the statement
            // starts as NULL. SQL Server, by contrast, assigns the initial value.
            foreach (var v in t.Where(x => x.K == 'v')) vars[v.T.ToLowerInvariant()] = "NULL";
            return;
        }
        // select @v = 列 … ：去掉赋值目标，执行后把第一行的值存入变量
        var assign = new List<string>();
        if (first == "select")
        {
            int depth = 0;
            for (int i = 1; i < t.Count; i++)
            {
                if (t[i].T == "(") depth++; else if (t[i].T == ")") depth--;
                if (depth != 0) continue;
                if (t[i].K == 'w' && t[i].T.Equals("from", StringComparison.OrdinalIgnoreCase)) break;
                int p = i;
                while (p > 0 && t[p - 1].K == ' ') p--;
                if (t[i].K != 'v' || !(p == 1 || t[p - 1].T == ",")) continue;
                int e = i + 1;
                while (e < t.Count && t[e].K == ' ') e++;
                if (e >= t.Count || t[e].T != "=") continue;
                assign.Add(t[i].T.ToLowerInvariant());
                t.RemoveRange(i, e + 1 - i);
                i--;
            }
        }
        t = TSql.Rewrite(TSql.Subst(t, vars));
        // select [distinct] top N … → … limit N
        if (first == "select")
        {
            int i = 1;
            while (i < t.Count && t[i].K == ' ') i++;
            if (i < t.Count && t[i].T.Equals("distinct", StringComparison.OrdinalIgnoreCase)) { i++; while (i < t.Count && t[i].K == ' ') i++; }
            int j = i + 1;
            while (j < t.Count && t[j].K == ' ') j++;
            if (i < t.Count && t[i].K == 'w' && t[i].T.Equals("top", StringComparison.OrdinalIgnoreCase) && j < t.Count && t[j].K == 'n')
            {
                string n = t[j].T;
                t.RemoveRange(i, j + 1 - i);
                t.Add(new(' ', " ")); t.Add(new('x', "limit " + n));
            }
        }
        text = TSql.Join(t);
        NpgsqlDataReader r0;
        try { r0 = new NpgsqlCommand(text, pg).ExecuteReader(); }
        // SQL Server 把 '' 隐式转换为整数 0：PostgreSQL 拒绝时把空串字面值换成 '0' 再执行一次
        catch (PostgresException e) when (e.SqlState == "22P02" && e.MessageText.EndsWith(": \"\"") && !clientTx)
        {
            text = TSql.Join(t.Select(k => k.T == "''" ? k with { T = "'0'" } : k));
            r0 = new NpgsqlCommand(text, pg).ExecuteReader();
        }
        using var r = r0;
        if (assign.Count > 0)
        {
            int rows = 0;
            // Targets take the first row's columns by position. SQL Server assigns from the last
            // row returned when several rows come back.
            for (; r.Read(); rows++)
                if (rows == 0)
                    for (int k = 0; k < assign.Count && k < r.FieldCount; k++) vars[assign[k]] = TSql.Lit(r.IsDBNull(k) ? null : r.GetValue(k));
            o.Done(doneTok, 0x11, 0xC1, rows);
        }
        else if (r.FieldCount > 0) SendResult(r, o, doneTok);
        else
        {
            r.Close();
            ushort cmd = first switch { "insert" => 0xC3, "update" => 0xC5, "delete" => 0xC4, _ => 0 };
            o.Done(doneTok, (ushort)(cmd != 0 ? 0x11 : 0x01), cmd, cmd != 0 ? r.RecordsAffected : 0);
        }
    }
}
