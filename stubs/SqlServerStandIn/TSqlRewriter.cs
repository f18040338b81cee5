// A stand-in for SQL Server's client (System.Data.SqlClient) over PostgreSQL through Npgsql:
// rewrites the T-SQL that LINQ to SQL writes into PostgreSQL's dialect.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
    internal static class TSqlRewriter
    {
        private const RegexOptions I = RegexOptions.IgnoreCase;

        public static string Rewrite(string sql)
        {
            sql = Regex.Replace(sql, @"\[([^\]]*)\]", "\"$1\"");
            sql = Regex.Replace(sql, @"(\r?\n\s*){2,}(?=\S)", ";\n");
            sql = Regex.Replace(sql, @"\bSCOPE_IDENTITY\(\)", "lastval()", I);
            sql = Regex.Replace(sql, @"\bGETDATE\(\)", "now()", I);
            sql = Regex.Replace(sql, @"\bISNULL\(", "COALESCE(", I);
            sql = Regex.Replace(sql, @"\bLEN\(", "length(", I);
            sql = Regex.Replace(sql, @"\bDATEPART\((\w+),", m => "date_part('" + m.Groups[1].Value.ToLowerInvariant().Replace("dayofyear", "doy") + "',", I);
            // CONVERT calls are taken from the last one back, so an inner one is already a CAST
            // when the outer one is split: CONVERT(NVarChar(MAX),CONVERT(Int,x)) becomes
            // CAST(CAST(x AS Int) AS text).
            for (int at; (at = sql.LastIndexOf("CONVERT(", StringComparison.OrdinalIgnoreCase)) >= 0;)
            {
                int end = Close(sql, at + 7);
                List<string> args = Split(sql.Substring(at + 8, end - at - 8));
                sql = sql.Substring(0, at) + "CAST(" + args[1] + " AS " + PgType(args[0]) + ")" + sql.Substring(end + 1);
            }
            // TOP (n) is removed and LIMIT n is put where its statement or enclosing parenthesis
            // ends: SELECT TOP (1) a FROM t becomes SELECT a FROM t LIMIT 1.
            for (int at; (at = sql.LastIndexOf("TOP (", StringComparison.OrdinalIgnoreCase)) >= 0;)
            {
                int end = Close(sql, at + 4);
                string count = sql.Substring(at + 5, end - at - 5);
                sql = sql.Substring(0, at) + sql.Substring(end + 1).TrimStart();
                int stop = at, depth = 0;
                for (; stop < sql.Length && sql[stop] != ';' && (sql[stop] != ')' || depth > 0); stop++)
                    depth += sql[stop] == '(' ? 1 : sql[stop] == ')' ? -1 : 0;
                sql = sql.Substring(0, stop) + " LIMIT " + count + sql.Substring(stop);
            }
            return sql;
        }

        // Index of the parenthesis that closes the one at open.
        private static int Close(string sql, int open)
        {
            int depth = 0;
            for (int i = open; ; i++)
            {
                if (sql[i] == '(') depth++;
                else if (sql[i] == ')' && --depth == 0) return i;
            }
        }

        private static List<string> Split(string args)
        {
            var parts = new List<string>();
            int depth = 0, start = 0;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == '(') depth++;
                else if (args[i] == ')') depth--;
                else if (args[i] == ',' && depth == 0) { parts.Add(args.Substring(start, i - start).Trim()); start = i + 1; }
            }
            parts.Add(args.Substring(start).Trim());
            return parts;
        }

        private static string PgType(string type)
        {
            string t = type.ToUpperInvariant();
            if (t.Contains("(MAX)") || t == "NTEXT" || t == "TEXT") return "text";
            if (t.StartsWith("NVARCHAR") || t.StartsWith("NCHAR")) return type.Substring(1);
            switch (t)
            {
                case "BIT": case "TINYINT": return "smallint";
                case "DATETIME": case "DATETIME2": case "SMALLDATETIME": return "timestamp";
                case "FLOAT": return "float8";
                case "REAL": return "float4";
                case "MONEY": return "numeric";
                case "UNIQUEIDENTIFIER": return "uuid";
                default: return type;
            }
        }
    }
}
