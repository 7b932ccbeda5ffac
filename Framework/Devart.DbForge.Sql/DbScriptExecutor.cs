using System;
using System.Collections.Generic;
using System.Data;
using Devart.DbForge.Data;
using Devart.Shell;
using Devart.Shell.Common.AsyncOperation;

namespace Devart.DbForge.Sql
{
	/// <summary>
	/// Runs a script batch by batch on the connection's locked ADO.NET connection; stops at the first error unless "PropertyStopOnError" is false.
	/// </summary>
	public class DbScriptExecutor : AsyncOperation, ISqlExecutor
	{
		private readonly Dictionary<string, object> properties = new Dictionary<string, object> { { "PropertyStopOnError", true }, { "ShowErrorMessages", true } };

		public string Sql { get; set; }

		public string Moniker { get; set; }

		public string Name { get; set; }

		public bool ActivateOutput { get; set; } = true;

		public IDataConnectionSupport ConnectionSupport { get; set; }

		public IErrorProvider ErrorProvider { get; set; }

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
			Run(target?.Owner);
		}

		protected override void Execute()
		{
			Run(null);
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
				using (IDbScript script = ConnectionSupport.CreateScript(Sql))
				{
					script.Connection = connection;
					script.Error += (sender, args) =>
					{
						Errors.Add(args);
						QueryHelper.OutputTextToSqlLog(OutputMessageType.Error, args.Exception.Message, false, ConnectionSupport.ServerInformation);
						args.Ignore = Equals(properties["PropertyStopOnError"], false);
					};
					if (ActivateOutput)
						QueryHelper.OutputTextToSqlLog(OutputMessageType.Information, Sql, true, ConnectionSupport.ServerInformation);
					script.Execute();
				}
			}
			finally
			{
				ConnectionSupport.UnlockIDbConnection(connection);
			}
		}
	}
}
