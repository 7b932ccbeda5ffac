// Stand-in for SQL Server (no server can run here): T-SQL built-in functions registered in SQLite. Functions that read
// the catalog (OBJECT_ID, TYPE_NAME, ...) are rewritten to subqueries by the Translator instead. Mono.Data.Sqlite
// registers functions for every SQLite connection of the process, so all names carry the TSQL_ prefix (the Translator
// renames calls) to leave other SQLite users alone; TSQL_STANDIN_* are the stand-in's own helpers.
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    /// <summary>
    /// Registers T-SQL built-in scalar functions as SQLite functions. Dates gives the date
    /// functions a shared text format, parsing, and datepart-name normalization.
    /// </summary>
    static class Dates
    {
        public const string Format = "yyyy-MM-dd HH:mm:ss.fff";
        public static string Now => DateTime.Now.ToString(Format, CultureInfo.InvariantCulture);
        public static DateTime? Parse(object value) =>
            value == null || value is DBNull ? (DateTime?)null : value is DateTime date ? date : DateTime.Parse(value.ToString(), CultureInfo.InvariantCulture);
        public static bool IsDate(string text) => Regex.IsMatch(text, @"^\d{4}-\d{2}-\d{2}") && DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out _);
        public static string Part(object part) => (part?.ToString() ?? "").ToLowerInvariant().Trim('\'', '"', '[', ']');
    }

    [SqliteFunction(Name = "TSQL_GETDATE", Arguments = 0, FuncType = FunctionType.Scalar)]
    sealed class GetDateFunction : SqliteFunction { public override object Invoke(object[] a) => Dates.Now; }

    [SqliteFunction(Name = "TSQL_SYSDATETIME", Arguments = 0, FuncType = FunctionType.Scalar)]
    sealed class SysDateTimeFunction : SqliteFunction { public override object Invoke(object[] a) => Dates.Now; }

    [SqliteFunction(Name = "TSQL_GETUTCDATE", Arguments = 0, FuncType = FunctionType.Scalar)]
    sealed class GetUtcDateFunction : SqliteFunction { public override object Invoke(object[] a) => DateTime.UtcNow.ToString(Dates.Format, CultureInfo.InvariantCulture); }

    [SqliteFunction(Name = "TSQL_NEWID", Arguments = 0, FuncType = FunctionType.Scalar)]
    sealed class NewIdFunction : SqliteFunction { public override object Invoke(object[] a) => Guid.NewGuid().ToString().ToUpperInvariant(); }

    [SqliteFunction(Name = "TSQL_LEN", Arguments = 1, FuncType = FunctionType.Scalar)]
    sealed class LenFunction : SqliteFunction { public override object Invoke(object[] a) => a[0] is DBNull ? (object)DBNull.Value : Convert.ToString(a[0], CultureInfo.InvariantCulture).TrimEnd(' ').Length; }

    [SqliteFunction(Name = "TSQL_DATALENGTH", Arguments = 1, FuncType = FunctionType.Scalar)]
    sealed class DataLengthFunction : SqliteFunction
    {
        /// <summary>
        /// Any value that is neither text nor bytes counts as 8 here, and text counts 2 bytes per
        /// character. In SQL Server the size follows the type, for example 4 for int.
        /// </summary>
        public override object Invoke(object[] a) => a[0] is DBNull ? DBNull.Value : a[0] is byte[] bytes ? bytes.Length : a[0] is string text ? text.Length * 2 : (object)8;
    }

    [SqliteFunction(Name = "TSQL_CHARINDEX", Arguments = -1, FuncType = FunctionType.Scalar)]
    sealed class CharIndexFunction : SqliteFunction
    {
        public override object Invoke(object[] a)
        {
            if (a[0] is DBNull || a[1] is DBNull) return DBNull.Value;
            var start = a.Length > 2 ? Math.Max(0, Convert.ToInt32(a[2]) - 1) : 0;
            var text = a[1].ToString();
            return start > text.Length ? 0 : text.IndexOf(a[0].ToString(), start, StringComparison.OrdinalIgnoreCase) + 1;
        }
    }

    [SqliteFunction(Name = "TSQL_CONCAT", Arguments = -1, FuncType = FunctionType.Scalar)]
    sealed class ConcatFunction : SqliteFunction { public override object Invoke(object[] a) => string.Concat(a.Select(v => v is DBNull ? "" : Convert.ToString(v, CultureInfo.InvariantCulture))); }

    [SqliteFunction(Name = "TSQL_REVERSE", Arguments = 1, FuncType = FunctionType.Scalar)]
    sealed class ReverseFunction : SqliteFunction { public override object Invoke(object[] a) => a[0] is DBNull ? (object)DBNull.Value : new string(a[0].ToString().Reverse().ToArray()); }

    [SqliteFunction(Name = "TSQL_REPLICATE", Arguments = 2, FuncType = FunctionType.Scalar)]
    sealed class ReplicateFunction : SqliteFunction { public override object Invoke(object[] a) => a[0] is DBNull ? (object)DBNull.Value : string.Concat(Enumerable.Repeat(a[0].ToString(), Convert.ToInt32(a[1]))); }

    [SqliteFunction(Name = "TSQL_SPACE", Arguments = 1, FuncType = FunctionType.Scalar)]
    sealed class SpaceFunction : SqliteFunction { public override object Invoke(object[] a) => new string(' ', Convert.ToInt32(a[0])); }

    [SqliteFunction(Name = "TSQL_QUOTENAME", Arguments = -1, FuncType = FunctionType.Scalar)]
    sealed class QuoteNameFunction : SqliteFunction
    {
        public override object Invoke(object[] a)
        {
            var quote = a.Length > 1 ? a[1].ToString() : "[";
            // Only "[" gets a different closing character; any other quote closes with itself. SQL
            // Server pairs "(" with ")" and rejects unsupported quote characters.
            var close = quote == "[" ? "]" : quote;
            return a[0] is DBNull ? (object)DBNull.Value : quote + a[0].ToString().Replace(close, close + close) + close;
        }
    }

    [SqliteFunction(Name = "TSQL_PARSENAME", Arguments = 2, FuncType = FunctionType.Scalar)]
    sealed class ParseNameFunction : SqliteFunction
    {
        public override object Invoke(object[] a)
        {
            if (a[0] is DBNull) return DBNull.Value;
            var parts = Names.Split(a[0].ToString());
            var index = parts.Count - Convert.ToInt32(a[1]);
            return index >= 0 && index < parts.Count && parts[index] != "" ? parts[index] : (object)DBNull.Value;
        }
    }

    [SqliteFunction(Name = "TSQL_ISNUMERIC", Arguments = 1, FuncType = FunctionType.Scalar)]
    sealed class IsNumericFunction : SqliteFunction { public override object Invoke(object[] a) => a[0] is DBNull ? 0 : double.TryParse(a[0].ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out _) ? 1 : 0; }

    [SqliteFunction(Name = "TSQL_STUFF", Arguments = 4, FuncType = FunctionType.Scalar)]
    sealed class StuffFunction : SqliteFunction
    {
        public override object Invoke(object[] a)
        {
            if (a[0] is DBNull) return DBNull.Value;
            var text = a[0].ToString();
            var start = Convert.ToInt32(a[1]) - 1;
            if (start < 0 || start > text.Length) return DBNull.Value;
            // A negative length makes Remove throw here. SQL Server returns NULL.
            return text.Remove(start, Math.Min(Convert.ToInt32(a[2]), text.Length - start)).Insert(start, a[3] is DBNull ? "" : a[3].ToString());
        }
    }

    [SqliteFunction(Name = "TSQL_STANDIN_ADD", Arguments = 2, FuncType = FunctionType.Scalar)]
    sealed class AddFunction : SqliteFunction
    {
        public override object Invoke(object[] a)
        {
            if (a[0] is DBNull || a[1] is DBNull) return DBNull.Value;
            if (a[0] is string first && a[1] is string second) return first + second;
            if (a[0] is string text && Dates.IsDate(text)) return Dates.Parse(text).Value.AddDays(Convert.ToDouble(a[1], CultureInfo.InvariantCulture)).ToString(Dates.Format, CultureInfo.InvariantCulture);
            if (a[0] is long left && a[1] is long right) return left + right;
            return Convert.ToDouble(a[0], CultureInfo.InvariantCulture) + Convert.ToDouble(a[1], CultureInfo.InvariantCulture);
        }
    }

    // T-SQL LIKE: %, _, [set], [^set], [a-z] and ESCAPE, case-insensitive like the default collation.
    [SqliteFunction(Name = "TSQL_STANDIN_LIKE", Arguments = -1, FuncType = FunctionType.Scalar)]
    sealed class LikeFunction : SqliteFunction
    {
        static readonly Dictionary<string, Regex> Cache = new Dictionary<string, Regex>();

        public override object Invoke(object[] a)
        {
            if (a[0] is DBNull || a[1] is DBNull) return DBNull.Value;
            var pattern = Convert.ToString(a[0], CultureInfo.InvariantCulture);
            var escape = a.Length > 2 && !(a[2] is DBNull) ? a[2].ToString() : null;
            var key = pattern + "\0" + escape;
            if (!Cache.TryGetValue(key, out var regex)) Cache[key] = regex = new Regex(ToRegex(pattern, escape), RegexOptions.IgnoreCase | RegexOptions.Singleline);
            return regex.IsMatch(Convert.ToString(a[1], CultureInfo.InvariantCulture)) ? 1 : 0;
        }

        static string ToRegex(string pattern, string escape)
        {
            var regex = new StringBuilder("^");
            for (var i = 0; i < pattern.Length; i++)
            {
                var c = pattern[i];
                if (escape != null && c.ToString() == escape && i + 1 < pattern.Length) regex.Append(Regex.Escape(pattern[++i].ToString()));
                else if (c == '%') regex.Append(".*");
                else if (c == '_') regex.Append('.');
                else if (c == '[' && pattern.IndexOf(']', i + 1) is int close && close > i)
                {
                    var set = pattern.Substring(i + 1, close - i - 1);
                    var negated = set.StartsWith("^");
                    regex.Append(negated ? "[^" : "[").Append((negated ? set.Substring(1) : set).Replace("\\", "\\\\").Replace("[", "\\[")).Append(']');
                    i = close;
                }
                else regex.Append(Regex.Escape(c.ToString()));
            }
            return regex.Append('$').ToString();
        }
    }

    [SqliteFunction(Name = "TSQL_SCOPE_IDENTITY", Arguments = 0, FuncType = FunctionType.Scalar)]
    sealed class ScopeIdentityFunction : SqliteFunction { public override object Invoke(object[] a) => Executor.Current?.Session.LastIdentity ?? DBNull.Value; }

    [SqliteFunction(Name = "TSQL_STANDIN_IDENTITY", Arguments = 1, FuncType = FunctionType.Scalar)]
    sealed class NoteIdentityFunction : SqliteFunction
    {
        public override object Invoke(object[] a)
        {
            if (Executor.Current != null) Executor.Current.Session.LastIdentity = a[0];
            return a[0];
        }
    }

    [SqliteFunction(Name = "TSQL_DB_NAME", Arguments = -1, FuncType = FunctionType.Scalar)]
    sealed class DbNameFunction : SqliteFunction
    {
        public override object Invoke(object[] a) => a.Length == 0 || a[0] is DBNull ? Executor.Current?.Session.Database
            : (object)Executor.Current?.Server.DatabaseById(Convert.ToInt64(a[0]))?.Name ?? DBNull.Value;
    }

    [SqliteFunction(Name = "TSQL_DB_ID", Arguments = -1, FuncType = FunctionType.Scalar)]
    sealed class DbIdFunction : SqliteFunction
    {
        public override object Invoke(object[] a)
        {
            var server = Executor.Current?.Server;
            if (a.Length == 0 || a[0] is DBNull) return server?.Database(Executor.Current.Session.Database).Id;
            return server != null && server.HasDatabase(a[0].ToString()) ? server.Database(a[0].ToString()).Id : (object)DBNull.Value;
        }
    }

    [SqliteFunction(Name = "TSQL_SERVERPROPERTY", Arguments = 1, FuncType = FunctionType.Scalar)]
    sealed class ServerPropertyFunction : SqliteFunction
    {
        public override object Invoke(object[] a)
        {
            var server = Executor.Current?.Server;
            // Gives fixed answers rather than describing a running instance.
            switch (a[0].ToString().ToLowerInvariant())
            {
                case "productversion": return "13.0.4001.0";
                case "productlevel": return "SP1";
                case "productmajorversion": return "13";
                case "productminorversion": return "0";
                case "productbuild": return "4001";
                case "islocaldb": return 0;
                case "isxtpsupported": return 1;
                case "edition": return "Developer Edition (64-bit)";
                case "engineedition": return 3;
                case "servername": case "machinename": return server?.Name;
                case "collation": return "SQL_Latin1_General_CP1_CI_AS";
                case "isclustered": case "isfulltextinstalled": case "isintegratedsecurityonly": case "ishadrenabled": return 0;
                case "instancename": return DBNull.Value;
                default: return DBNull.Value;
            }
        }
    }

    [SqliteFunction(Name = "TSQL_FULLTEXTSERVICEPROPERTY", Arguments = 1, FuncType = FunctionType.Scalar)]
    sealed class FullTextServicePropertyFunction : SqliteFunction { public override object Invoke(object[] a) => 0; }

    [SqliteFunction(Name = "TSQL_DATABASEPROPERTYEX", Arguments = 2, FuncType = FunctionType.Scalar)]
    sealed class DatabasePropertyFunction : SqliteFunction
    {
        public override object Invoke(object[] a)
        {
            // The database-name argument is ignored, so the answers are the same for any name. SQL
            // Server returns NULL for a database that does not exist.
            switch (a[1].ToString().ToLowerInvariant())
            {
                case "collation": return "SQL_Latin1_General_CP1_CI_AS";
                case "status": return "ONLINE";
                case "updateability": return "READ_WRITE";
                case "useraccess": return "MULTI_USER";
                case "recovery": return "FULL";
                case "version": return 852;
                default: return DBNull.Value;
            }
        }
    }

    [SqliteFunction(Name = "TSQL_DATEADD", Arguments = 3, FuncType = FunctionType.Scalar)]
    sealed class DateAddFunction : SqliteFunction
    {
        public override object Invoke(object[] a)
        {
            var date = Dates.Parse(a[2]);
            if (date == null || a[1] is DBNull) return DBNull.Value;
            var n = Convert.ToInt32(a[1]);
            var d = date.Value;
            switch (Dates.Part(a[0]))
            {
                case "year": case "yy": case "yyyy": d = d.AddYears(n); break;
                case "month": case "mm": case "m": d = d.AddMonths(n); break;
                case "day": case "dd": case "d": case "dayofyear": case "dy": case "y": case "weekday": case "dw": d = d.AddDays(n); break;
                case "week": case "wk": case "ww": d = d.AddDays(7 * n); break;
                case "hour": case "hh": d = d.AddHours(n); break;
                case "minute": case "mi": case "n": d = d.AddMinutes(n); break;
                case "second": case "ss": case "s": d = d.AddSeconds(n); break;
                // Quarter and any unknown datepart fall through to milliseconds here. SQL Server
                // adds quarters for quarter and raises an error for an invalid datepart.
                default: d = d.AddMilliseconds(n); break;
            }
            return d.ToString(Dates.Format, CultureInfo.InvariantCulture);
        }
    }

    [SqliteFunction(Name = "TSQL_DATEDIFF", Arguments = 3, FuncType = FunctionType.Scalar)]
    sealed class DateDiffFunction : SqliteFunction
    {
        public override object Invoke(object[] a)
        {
            var start = Dates.Parse(a[1]);
            var end = Dates.Parse(a[2]);
            if (start == null || end == null) return DBNull.Value;
            switch (Dates.Part(a[0]))
            {
                case "year": case "yy": case "yyyy": return end.Value.Year - start.Value.Year;
                case "month": case "mm": case "m": return (end.Value.Year - start.Value.Year) * 12 + end.Value.Month - start.Value.Month;
                case "day": case "dd": case "d": return (long)(end.Value.Date - start.Value.Date).TotalDays;
                // The elapsed time is truncated here. SQL Server counts boundaries crossed, so
                // from 10:59 to 11:00 gives 0 hours here but 1 in SQL Server.
                case "hour": case "hh": return (long)(end.Value - start.Value).TotalHours;
                case "minute": case "mi": case "n": return (long)(end.Value - start.Value).TotalMinutes;
                case "second": case "ss": case "s": return (long)(end.Value - start.Value).TotalSeconds;
                // Week, quarter and unknown dateparts fall through to milliseconds, unlike in SQL
                // Server.
                default: return (long)(end.Value - start.Value).TotalMilliseconds;
            }
        }
    }

    [SqliteFunction(Name = "TSQL_DATEPART", Arguments = 2, FuncType = FunctionType.Scalar)]
    sealed class DatePartFunction : SqliteFunction
    {
        public override object Invoke(object[] a)
        {
            var date = Dates.Parse(a[1]);
            if (date == null) return DBNull.Value;
            switch (Dates.Part(a[0]))
            {
                case "year": case "yy": case "yyyy": return date.Value.Year;
                case "month": case "mm": case "m": return date.Value.Month;
                case "day": case "dd": case "d": return date.Value.Day;
                case "hour": case "hh": return date.Value.Hour;
                case "minute": case "mi": case "n": return date.Value.Minute;
                case "second": case "ss": case "s": return date.Value.Second;
                case "dayofyear": case "dy": case "y": return date.Value.DayOfYear;
                // Sunday is always 1 here. In SQL Server the weekday number depends on SET
                // DATEFIRST.
                case "weekday": case "dw": return (int)date.Value.DayOfWeek + 1;
                // Quarter and week fall through to milliseconds here, unlike in SQL Server.
                default: return date.Value.Millisecond;
            }
        }
    }

    [SqliteFunction(Name = "TSQL_YEAR", Arguments = 1, FuncType = FunctionType.Scalar)]
    sealed class YearFunction : SqliteFunction { public override object Invoke(object[] a) => (object)Dates.Parse(a[0])?.Year ?? DBNull.Value; }

    [SqliteFunction(Name = "TSQL_MONTH", Arguments = 1, FuncType = FunctionType.Scalar)]
    sealed class MonthFunction : SqliteFunction { public override object Invoke(object[] a) => (object)Dates.Parse(a[0])?.Month ?? DBNull.Value; }

    [SqliteFunction(Name = "TSQL_DAY", Arguments = 1, FuncType = FunctionType.Scalar)]
    sealed class DayFunction : SqliteFunction { public override object Invoke(object[] a) => (object)Dates.Parse(a[0])?.Day ?? DBNull.Value; }
}
