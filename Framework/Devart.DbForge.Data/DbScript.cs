using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using Devart.DbForge.Data;

namespace Devart.DbForge
{
	/// <summary>
	/// A statement of a script.
	/// </summary>
	public interface ISqlStatement
	{
		string Text { get; }

		IDataReader Execute();
	}

	/// <summary>
	/// A script run on a connection, statement by statement (batches split on GO lines).
	/// </summary>
	public interface IDbScript : IDisposable
	{
		string Text { get; }

		IDbConnection Connection { get; set; }

		IEnumerable<ISqlStatement> Statements { get; }

		event EventHandler<ScriptErrorEventArgs> Error;

		void Execute();
	}

}

namespace Devart.DbForge.Data
{
	/// <summary>
	/// An error of a statement of a script.
	/// </summary>
	public class ScriptErrorEventArgs : EventArgs
	{
		public ScriptErrorEventArgs(Exception exception, string statement)
		{
			Exception = exception;
			Statement = statement;
		}

		public Exception Exception { get; }

		public string Statement { get; }

		/// <summary>
		/// Set to go on with the next statement.
		/// </summary>
		public bool Ignore { get; set; }
	}

	/// <summary>
	/// A T-SQL script split into its batches.
	/// </summary>
	public class DbScript : IDbScript
	{
		private class Statement : ISqlStatement
		{
			private readonly DbScript script;

			public Statement(DbScript script, string text)
			{
				this.script = script;
				Text = text;
			}

			public string Text { get; }

			public IDataReader Execute()
			{
				try
				{
					return Command(Text).ExecuteReader();
				}
				catch when (Regex.IsMatch(script.Text, @"^\s*BEGIN\s+TRAN", RegexOptions.Multiline | RegexOptions.IgnoreCase))
				{
					// A refused statement leaves no transaction of the script open on the connection, which is reused.
					Command("IF @@TRANCOUNT > 0 ROLLBACK TRANSACTION").ExecuteNonQuery();
					throw;
				}
			}

			private IDbCommand Command(string text)
			{
				IDbCommand command = script.Connection.CreateCommand();
				command.CommandText = text;
				return command;
			}
		}

		public DbScript(string text)
		{
			Text = text ?? string.Empty;
		}

		public string Text { get; }

		public IDbConnection Connection { get; set; }

		public IEnumerable<ISqlStatement> Statements => SplitBatches(Text).Select(batch => (ISqlStatement)new Statement(this, batch));

		public event EventHandler<ScriptErrorEventArgs> Error;

		/// <summary>
		/// Splits a script on its GO lines, dropping empty batches.
		/// </summary>
		public static IEnumerable<string> SplitBatches(string text)
		{
			return Regex.Split(text ?? string.Empty, @"^\s*GO\s*(?:--.*)?$", RegexOptions.Multiline | RegexOptions.IgnoreCase).Where(batch => batch.Trim().Length > 0);
		}

		public void Execute()
		{
			foreach (ISqlStatement statement in Statements)
				try
				{
					statement.Execute()?.Dispose();
				}
				catch (Exception exception)
				{
					ScriptErrorEventArgs args = new ScriptErrorEventArgs(exception, statement.Text);
					Error?.Invoke(this, args);
					if (!args.Ignore)
						throw;
				}
		}

		public void Dispose()
		{
		}
	}

	/// <summary>
	/// Rows of a result set held in memory.
	/// </summary>
	public interface IDbDataTable
	{
		bool ReturnProviderSpecificTypes { get; set; }

		bool FetchAll { get; set; }

		DataTable Table { get; }

		void Open(IDataReader reader);
	}

	/// <summary>
	/// Rows of a result set held in a data table.
	/// </summary>
	public class DbDataTable : IDbDataTable, System.ComponentModel.IListSource
	{
		public bool ReturnProviderSpecificTypes { get; set; }

		public bool FetchAll { get; set; }

		public DataTable Table { get; } = new DataTable();

		public bool ContainsListCollection => false;

		public void Open(IDataReader reader)
		{
			Table.Load(reader);
		}

		public System.Collections.IList GetList() => ((System.ComponentModel.IListSource)Table).GetList();
	}
}
