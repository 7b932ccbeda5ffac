using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Devart.DbForge.Data;
using Devart.Shell;
using Devart.Shell.Common.AsyncOperation;

namespace Devart.DbForge.Sql
{
	/// <summary>
	/// Runs a script batch by batch on the connection's locked ADO.NET connection; stops at the first error unless the script is fragmentary
	/// or "PropertyStopOnError" is false. A batch that returns rows tells their columns.
	/// </summary>
	public class DbScriptExecutor : AsyncOperation, ISqlExecutor
	{
		private readonly Dictionary<string, object> properties = new Dictionary<string, object> { { "PropertyStopOnError", true }, { "ShowErrorMessages", true } };

		public string Sql { get; set; }

		public string Moniker { get; set; }

		public string Name { get; set; }

		public bool ActivateOutput { get; set; } = true;

		public string Database { get; set; }

		public bool IsFragmentaryExecute { get; set; }

		public IDataConnectionSupport ConnectionSupport { get; set; }

		public IErrorProvider ErrorProvider { get; set; }

		public TextSpan SourceLocation { get; set; }

		public event EventHandler<SchemaTableAcquiredEventArgs> SchemaTableAcquired;

		/// <summary>
		/// The errors of the statements of the last run.
		/// </summary>
		public List<ScriptErrorEventArgs> Errors { get; } = new List<ScriptErrorEventArgs>();

		public void SetProperty(string name, object value)
		{
			properties[name] = value;
		}

		public void SaveSourceObject(Func<ISchemaComparisonOptions, string> getScript, IDbObject target, ISchemaComparisonOptions options)
		{
			Sql = getScript(options);
			Run(target?.Owner ?? Database);
		}

		protected override void Execute()
		{
			Run(Database);
		}

		private void Run(string database)
		{
			Errors.Clear();
			ConnectionSupport.Open();
			IDbConnection connection = ConnectionSupport.LockIDbConnection(this);
			try
			{
				if (!string.IsNullOrEmpty(database) && connection.Database != database)
					connection.ChangeDatabase(database);
				if (ActivateOutput)
					QueryHelper.OutputTextToSqlLog(OutputMessageType.Information, Sql, true, ConnectionSupport.ServerInformation);
				using (IDbScript script = ConnectionSupport.CreateScript(Sql))
				{
					script.Connection = connection;
					int offset = 0;
					foreach (ISqlStatement statement in script.Statements)
					{
						if (CancelRequested)
							break;
						int at = Sql.IndexOf(statement.Text, offset, StringComparison.Ordinal);
						offset = at < 0 ? offset : at + statement.Text.Length;
						try
						{
							using (IDataReader reader = statement.Execute())
								if (reader != null && reader.FieldCount > 0)
									SchemaTableAcquired?.Invoke(this, new SchemaTableAcquiredEventArgs(reader.GetSchemaTable()));
						}
						catch (Exception exception)
						{
							Errors.Add(new ScriptErrorEventArgs(exception, statement.Text));
							QueryHelper.OutputTextToSqlLog(OutputMessageType.Error, exception.Message, false, ConnectionSupport.ServerInformation);
							// The error's place is the line the server gives in the statement's batch (else the statement's first line), from the
							// statement's first line: in the script, or in the object's text where the document shows it (SourceLocation).
							int blank = statement.Text.Take(statement.Text.Length - statement.Text.TrimStart().Length).Count(c => c == '\n');
							int within = Math.Max(1, (exception.GetType().GetProperty("LineNumber")?.GetValue(exception) as int? ?? 0) - blank);
							int line = SourceLocation == null ? Sql.Take(Math.Max(at, 0)).Count(c => c == '\n') + blank + within : Math.Min(SourceLocation.StartLine + within, SourceLocation.EndLine + 1);
							ErrorProvider?.AddError(ErrorCategory.Error, exception.Message, Moniker, new TextSpan(line, 1, line, 1));
							if (!IsFragmentaryExecute && !Equals(properties["PropertyStopOnError"], false))
								throw;
						}
					}
				}
			}
			finally
			{
				ConnectionSupport.UnlockIDbConnection(connection);
			}
		}
	}
}
