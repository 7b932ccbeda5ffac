/*
 * Decides whether two SQL Server connection strings log in to the same server as the same user.
 * Each string is parsed into key-value pairs, server and user are read under either of their key
 * names, and integrated logins are matched separately from user-id logins. A string that fails to
 * parse raises InvalidConnectionStringException, carrying the parse error inside.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace Devart.DbForge.Integration
{
	public class InvalidConnectionStringException : Exception
	{
		public InvalidConnectionStringException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}

	/// <summary>
	/// Tells whether two connection strings log in to the same server as the same user.
	/// </summary>
	public interface IConnectionStringComparer
	{
		bool CompareLogins(string connectionString, string otherConnectionString, IEqualityComparer<string> serverNameComparer);
	}

	/// <summary>
	/// Compares SQL Server connection strings by server, integrated security and user.
	/// </summary>
	public class SqlConnectionStringComparer : IConnectionStringComparer
	{
		private static DbConnectionStringBuilder Parse(string connectionString)
		{
			try
			{
				// A null string parses as empty, so every key then reads as an empty string.
				return new DbConnectionStringBuilder { ConnectionString = connectionString ?? string.Empty };
			}
			catch (ArgumentException exception)
			{
				throw new InvalidConnectionStringException(exception.Message, exception);
			}
		}

		/// <summary>
		/// Returns the first key present: for "Data Source", "Server", the string Server=srv gives
		/// "srv". With no key present, the result is empty.
		/// </summary>
		private static string Get(DbConnectionStringBuilder builder, params string[] keys)
		{
			foreach (string key in keys)
			{
				object value;
				if (builder.TryGetValue(key, out value))
					return Convert.ToString(value);
			}
			return string.Empty;
		}

		public bool CompareLogins(string connectionString, string otherConnectionString, IEqualityComparer<string> serverNameComparer)
		{
			DbConnectionStringBuilder first = Parse(connectionString), second = Parse(otherConnectionString);
			// Only "true" or "SSPI", in any case, count as integrated; "yes" or a missing key
			// counts as not integrated.
			bool integrated = string.Equals(Get(first, "Integrated Security"), "true", StringComparison.OrdinalIgnoreCase) || string.Equals(Get(first, "Integrated Security"), "SSPI", StringComparison.OrdinalIgnoreCase);
			bool otherIntegrated = string.Equals(Get(second, "Integrated Security"), "true", StringComparison.OrdinalIgnoreCase) || string.Equals(Get(second, "Integrated Security"), "SSPI", StringComparison.OrdinalIgnoreCase);
			// Example: Server=a;Integrated Security=SSPI against Data Source=A;Integrated
			// Security=true matches under the default comparer, and user ids are skipped because
			// both are integrated.
			return (serverNameComparer ?? StringComparer.OrdinalIgnoreCase).Equals(Get(first, "Data Source", "Server"), Get(second, "Data Source", "Server"))
				&& integrated == otherIntegrated
				&& (integrated || string.Equals(Get(first, "User ID", "UID"), Get(second, "User ID", "UID"), StringComparison.OrdinalIgnoreCase));
		}
	}
}
