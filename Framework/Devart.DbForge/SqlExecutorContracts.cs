using System;
using System.Collections.Generic;
using Devart.Shell;

namespace Devart.DbForge
{
	/// <summary>
	/// A SQL text run on a connection as an operation that can run on a worker thread.
	/// </summary>
	public interface IAsyncSqlOperation
	{
		string Sql { get; set; }

		string Moniker { get; set; }

		IDataConnectionSupport ConnectionSupport { get; set; }

		IErrorProvider ErrorProvider { get; set; }

		bool IsDone { get; }

		void SetProperty(string name, object value);

		void Cancel();
	}

	/// <summary>
	/// Runs scripts for the documents: their SQL texts and the scripts that save their objects.
	/// </summary>
	public interface ISqlExecutor : IAsyncSqlOperation
	{
		string Name { get; set; }

		bool ActivateOutput { get; set; }

		/// <summary>
		/// Runs the script <paramref name="getScript"/> makes with <paramref name="options"/>, in the database of <paramref name="target"/> (the
		/// connection's when null).
		/// </summary>
		void SaveSourceObject(Func<ISchemaComparisonOptions, string> getScript, IDbObject target, ISchemaComparisonOptions options);
	}
}
