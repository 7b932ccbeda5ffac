using System;
using System.Collections.Generic;
using System.Data;
using Devart.DbForge.Data;
using Devart.Shell.Common;

namespace Devart.DbForge
{
	/// <summary>
	/// Kind of a line of the SQL log.
	/// </summary>
	public enum OutputMessageType
	{
		Information,
		Message,
		Output,
		Error,
		Finish
	}

	/// <summary>
	/// Runs queries and scripts on a connection's locked ADO.NET connection.
	/// </summary>
	public static class QueryHelper
	{
		private static T Run<T>(IDataConnectionSupport connectionSupport, string sql, IDictionary<string, object> parameters, Func<IDbCommand, T> action)
		{
			connectionSupport.Open();
			IDbConnection connection = connectionSupport.LockIDbConnection();
			try
			{
				using (IDbCommand command = connection.CreateCommand())
				{
					command.CommandText = sql;
					if (parameters != null)
						foreach (KeyValuePair<string, object> pair in parameters)
						{
							IDbDataParameter parameter = command.CreateParameter();
							parameter.ParameterName = pair.Key;
							parameter.Value = pair.Value ?? DBNull.Value;
							command.Parameters.Add(parameter);
						}
					return action(command);
				}
			}
			finally
			{
				connectionSupport.UnlockIDbConnection(connection);
			}
		}

		/// <summary>
		/// Runs <paramref name="sql"/> and gives its reader to <paramref name="read"/>.
		/// </summary>
		public static void ExecuteReader(IDataConnectionSupport connectionSupport, string sql, Action<IDataReader> read, IDictionary<string, object> parameters = null)
		{
			Run(connectionSupport, sql, parameters, command =>
			{
				using (IDataReader reader = command.ExecuteReader())
					read(reader);
				return 0;
			});
		}

		/// <summary>
		/// The first column of the first row, null when there is no row.
		/// </summary>
		public static object ExecuteScalar(IDataConnectionSupport connectionSupport, string sql, IDictionary<string, object> parameters = null)
		{
			return Run(connectionSupport, sql, parameters, command => command.ExecuteScalar());
		}

		/// <summary>
		/// Runs a script batch by batch (batches split on GO lines).
		/// </summary>
		public static void ExecuteScript(IDataConnectionSupport connectionSupport, string script)
		{
			Run(connectionSupport, "", null, command =>
			{
				foreach (string batch in DbScript.SplitBatches(script))
				{
					command.CommandText = batch;
					command.ExecuteNonQuery();
				}
				return 0;
			});
		}

		public static void OutputTextToSqlLog(OutputMessageType type, string text, bool isSql, ServerInformation serverInformation)
		{
			Tracer.WriteLine(type + ": " + text);
		}
	}
}
