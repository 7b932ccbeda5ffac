/*
 * Converts T-SQL object names between typed, quoted and script forms. IsQuoted and ClearQuotes
 * accept either [bracketed] or "double-quoted" names and underlie Compare, NormalizeObjectName,
 * Split and GetDbObjectFullName. Validate, Build and QuoteName always write brackets, doubling any
 * ] inside. The converter keeps no per-instance state, so the shared Default instance can serve
 * every caller; the keyword set is static and read-only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Devart.DbForge
{
	/// <summary>
	/// What a name converter allows, checks or does to a name.
	/// </summary>
	[Flags]
	public enum ValidateOptions
	{
		None = 0,
		AllowQuotes = 1,
		AllowKeywords = 2,
		CheckKeywords = 4,
		CaseInsensitive = 8,
		SimpleQuotes = 16,
		QuotedName = 32,
		DecorateIfNeed = 64,
		ContextAware = 128,
		CheckObjectExists = 256,
		NameOnly = 512,
		IgnoreServerType = 1024,
		FromServerAnsiQuotedIdentifiersSet = 2048,
		SelectQuotes = 4096,
		Length = 8192,
		FirstAlpha = 16384,
		NoSpaces = 32768,
		TrimEnds = 65536,
		TrimNames = 131072,
		AllowAnyName = 262144,
		SuppressNormalizing = 524288,
		QuoteAlways = 1048576,
		DoubleQuote = 2097152,
		Bracket = 4194304,
		BackApostrophe = 8388608,
		Apostrophe = 16777216,
		LeftBracket = 33554432,
		CellEditing = 67108864,
		CheckQuotedIdentifier = 134217728,
		ObjectName = 268435456,
		Triggers = 536870912,
		Style = 1073741824,
		/// <summary>
		/// The top bit, equal to int.MinValue; unchecked is needed because the literal 0x80000000
		/// lies outside the int range.
		/// </summary>
		UseReservedWords = unchecked((int)0x80000000)
	}

	/// <summary>
	/// How a built name is written.
	/// </summary>
	public enum SchemaObjectNameFormat
	{
		Full,
		Escape
	}

	/// <summary>
	/// Quoting, splitting, comparing and validating names of database objects.
	/// </summary>
	public interface ISchemaObjectNameConverter
	{
		string IdentQuoteBegin { get; }

		string IdentQuoteEnd { get; }

		/// <summary>
		/// Compares two names as the server does (quotes ignored, case-insensitively); like <see cref="string.Compare(string, string)"/>.
		/// </summary>
		int Compare(string name1, string name2, ValidateOptions options = ValidateOptions.AllowQuotes);

		/// <summary>
		/// The name ready for a script: quoted when it is not a regular identifier (or always with QuoteAlways).
		/// </summary>
		string Validate(string name, ValidateOptions options = ValidateOptions.AllowQuotes);

		/// <summary>
		/// A name typed by a user as the object's name: trimmed, its quotes taken off.
		/// </summary>
		string NormalizeObjectName(string name);

		string ClearQuotes(string name);

		string QuoteName(string name);

		string DoubleStringQuote(string text);

		string MakeUnicodeString(string literal);

		string ToDefaultCase(string text);

		string Build(params string[] parts);

		string Build(SchemaObjectNameFormat format, params string[] parts);

		string Build(SchemaObjectNameFormat format, ValidateOptions options, params string[] parts);

		/// <summary>
		/// Splits a multipart name into its parts (quotes taken off when <paramref name="clearQuotes"/>).
		/// </summary>
		string[] Split(string name, bool clearQuotes = true, bool keepEmpty = false);

		string GetDbObjectFullName(string name, string[] ownerParts, bool quote);
	}

	/// <summary>
	/// T-SQL names: [bracketed] or "double-quoted" identifiers, regular identifiers left bare, case-insensitive comparing.
	/// </summary>
	public class SchemaObjectNameConverter : ISchemaObjectNameConverter
	{
		/// <summary>
		/// Stateless shared instance; PlainDbLanguageService returns it as its NameConverter.
		/// </summary>
		public static readonly SchemaObjectNameConverter Default = new SchemaObjectNameConverter();

		/// <summary>
		/// Reserved words that force quoting; the comparer makes "select" match SELECT.
		/// </summary>
		private static readonly HashSet<string> keywords = new HashSet<string>(("ADD ALL ALTER AND ANY AS ASC AUTHORIZATION BACKUP BEGIN BETWEEN BREAK BROWSE BULK BY CASCADE CASE CHECK CHECKPOINT CLOSE CLUSTERED " +
			"COALESCE COLLATE COLUMN COMMIT COMPUTE CONSTRAINT CONTAINS CONTAINSTABLE CONTINUE CONVERT CREATE CROSS CURRENT CURRENT_DATE CURRENT_TIME " +
			"CURRENT_TIMESTAMP CURRENT_USER CURSOR DATABASE DBCC DEALLOCATE DECLARE DEFAULT DELETE DENY DESC DISK DISTINCT DISTRIBUTED DOUBLE DROP DUMP " +
			"ELSE END ERRLVL ESCAPE EXCEPT EXEC EXECUTE EXISTS EXIT EXTERNAL FETCH FILE FILLFACTOR FOR FOREIGN FREETEXT FREETEXTTABLE FROM FULL FUNCTION " +
			"GOTO GRANT GROUP HAVING HOLDLOCK IDENTITY IDENTITY_INSERT IDENTITYCOL IF IN INDEX INNER INSERT INTERSECT INTO IS JOIN KEY KILL LEFT LIKE " +
			"LINENO LOAD MERGE NATIONAL NOCHECK NONCLUSTERED NOT NULL NULLIF OF OFF OFFSETS ON OPEN OPENDATASOURCE OPENQUERY OPENROWSET OPENXML OPTION OR " +
			"ORDER OUTER OVER PERCENT PIVOT PLAN PRECISION PRIMARY PRINT PROC PROCEDURE PUBLIC RAISERROR READ READTEXT RECONFIGURE REFERENCES REPLICATION " +
			"RESTORE RESTRICT RETURN REVERT REVOKE RIGHT ROLLBACK ROWCOUNT ROWGUIDCOL RULE SAVE SCHEMA SECURITYAUDIT SELECT SEMANTICKEYPHRASETABLE " +
			"SESSION_USER SET SETUSER SHUTDOWN SOME STATISTICS SYSTEM_USER TABLE TABLESAMPLE TEXTSIZE THEN TO TOP TRAN TRANSACTION TRIGGER TRUNCATE " +
			"TRY_CONVERT TSEQUAL UNION UNIQUE UNPIVOT UPDATE UPDATETEXT USE USER VALUES VARYING VIEW WAITFOR WHEN WHERE WHILE WITH WITHIN WRITETEXT").Split(' '), StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// Matches the brackets QuoteName writes, not the double quotes ClearQuotes also accepts.
		/// </summary>
		public string IdentQuoteBegin => "[";

		public string IdentQuoteEnd => "]";

		private static bool IsQuoted(string name)
		{
			// Only the first and last characters are checked, so "[a]b]" counts as quoted, while a
			// lone "[" or a mixed "[x\"" does not.
			return name.Length >= 2 && (name[0] == '[' && name[name.Length - 1] == ']' || name[0] == '"' && name[name.Length - 1] == '"');
		}

		/// <summary>
		/// True for a regular identifier: a letter, _, @ or # first, then letters, digits, @, $, # or _, and no reserved word.
		/// </summary>
		public static bool IsRegularIdentifier(string name)
		{
			// Examples: "Name1" and "#tmp" pass; "1abc", "my table" and "Order" (a keyword) fail.
			// char.IsLetter also accepts non-Latin letters.
			return !string.IsNullOrEmpty(name) && name.Length <= 128 && (char.IsLetter(name[0]) || name[0] == '_' || name[0] == '@' || name[0] == '#')
				&& name.All(character => char.IsLetterOrDigit(character) || character == '_' || character == '@' || character == '#' || character == '$') && !keywords.Contains(name);
		}

		public int Compare(string name1, string name2, ValidateOptions options = ValidateOptions.AllowQuotes)
		{
			// Names are trimmed, then stripped of quotes, so " [dbo] " and "DBO" compare as 0. A
			// null name passes through as null, and string.Compare sorts it before any string.
			return string.Compare(ClearQuotes(name1?.Trim()), ClearQuotes(name2?.Trim()), StringComparison.OrdinalIgnoreCase);
		}

		public string Validate(string name, ValidateOptions options = ValidateOptions.AllowQuotes)
		{
			if (name == null)
				return null;
			// With AllowAnyName, a quoted name is quoted again: "[a]" becomes "[[a]]]".
			if (IsQuoted(name) && (options & ValidateOptions.AllowAnyName) == 0)
				return name;
			// Examples: "order" gives "[order]", "Name1" stays bare, and with QuoteAlways "Name1"
			// gives "[Name1]".
			return (options & ValidateOptions.QuoteAlways) != 0 || !IsRegularIdentifier(name) ? QuoteName(name) : name;
		}

		public string NormalizeObjectName(string name)
		{
			return ClearQuotes(name?.Trim());
		}

		public string ClearQuotes(string name)
		{
			if (name == null || !IsQuoted(name))
				return name;
			string inner = name.Substring(1, name.Length - 2);
			// Doubled closers are unescaped: "[a]]b]" gives a]b, and "x""y" in double quotes gives
			// x"y.
			return name[0] == '[' ? inner.Replace("]]", "]") : inner.Replace("\"\"", "\"");
		}

		public string QuoteName(string name)
		{
			// A null name yields "[]".
			return "[" + (name ?? string.Empty).Replace("]", "]]") + "]";
		}

		public string DoubleStringQuote(string text)
		{
			// Doubles apostrophes for use inside a '...' literal without adding the outer quotes:
			// O'Neil gives O''Neil.
			return (text ?? string.Empty).Replace("'", "''");
		}

		public string MakeUnicodeString(string literal)
		{
			// The literal must already carry its quotes: "'abc'" gives "N'abc'".
			return "N" + literal;
		}

		public string ToDefaultCase(string text)
		{
			return text;
		}

		public string Build(params string[] parts)
		{
			return Build(SchemaObjectNameFormat.Full, ValidateOptions.AllowQuotes, parts);
		}

		public string Build(SchemaObjectNameFormat format, params string[] parts)
		{
			return Build(format, ValidateOptions.AllowQuotes, parts);
		}

		public string Build(SchemaObjectNameFormat format, ValidateOptions options, params string[] parts)
		{
			// Empty parts are dropped and every unquoted part is bracketed, even a regular one:
			// ("dbo", "", "T") gives "[dbo].[T]".
			return string.Join(".", parts.Where(part => !string.IsNullOrEmpty(part)).Select(part => IsQuoted(part) ? part : QuoteName(part)));
		}

		public string[] Split(string name, bool clearQuotes = true, bool keepEmpty = false)
		{
			List<string> parts = new List<string>();
			StringBuilder part = new StringBuilder();
			// Holds the expected closing character while inside a quoted part, and '\0' outside;
			// dots inside quotes do not split.
			char close = '\0';
			string text = name ?? string.Empty;
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				if (close != '\0')
				{
					part.Append(c);
					if (c == close)
					{
						// A doubled closer is an escape, so the part stays open: "[x]]y].z" yields
						// "[x]]y]" and then "z".
						if (i + 1 < text.Length && text[i + 1] == close)
							part.Append(text[++i]);
						else
							close = '\0';
					}
				}
				else if (c == '[' || c == '"')
				{
					close = c == '[' ? ']' : '"';
					part.Append(c);
				}
				else if (c == '.')
				{
					// Parts are trimmed, so "db . t" yields "db" and "t".
					parts.Add(part.ToString().Trim());
					part.Clear();
				}
				else
					part.Append(c);
			}
			// The text after the last dot becomes the final part; an empty name yields one empty
			// part, which is dropped unless keepEmpty is set.
			parts.Add(part.ToString().Trim());
			// "db..t" gives db, t by default, or db, "", t with keepEmpty. An unclosed "[a.b"
			// stays one part with its bracket, since ClearQuotes needs the closing ].
			return parts.Where(textItem => keepEmpty || textItem.Length > 0).Select(textItem => clearQuotes ? ClearQuotes(textItem) : textItem).ToArray();
		}

		public string GetDbObjectFullName(string name, string[] ownerParts, bool quote)
		{
			// Owner parts come first and quotes are removed before rejoining; a null ownerParts
			// means no owner. For name "T" and owner "[dbo]", quote gives "[dbo].[T]" and no quote
			// gives "dbo.T".
			string[] parts = (ownerParts ?? new string[0]).Concat(new[] { name }).Select(ClearQuotes).ToArray();
			return quote ? Build(parts) : string.Join(".", parts.Where(text => !string.IsNullOrEmpty(text)));
		}
	}
}
