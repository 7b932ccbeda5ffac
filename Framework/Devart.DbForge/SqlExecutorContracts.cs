using System;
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

		/// <summary>
		/// Runs <see cref="Sql"/>: before returning when <paramref name="synchronously"/>, else on a worker thread.
		/// </summary>
		void Start(bool synchronously);

		void Cancel();
	}

	/// <summary>
	/// The columns of a result set a statement returned, before its rows are read.
	/// </summary>
	public class SchemaTableAcquiredEventArgs : EventArgs
	{
		/// <summary>
		/// Stored as given.
		/// </summary>
		public SchemaTableAcquiredEventArgs(System.Data.DataTable schemaTable)
		{
			SchemaTable = schemaTable;
		}

		public System.Data.DataTable SchemaTable { get; }
	}

	/// <summary>
	/// Runs scripts for the documents: their SQL texts and the scripts that save their objects.
	/// </summary>
	public interface ISqlExecutor : IAsyncSqlOperation
	{
		string Name { get; set; }

		bool ActivateOutput { get; set; }

		/// <summary>
		/// The database the SQL runs in (the connection's when empty).
		/// </summary>
		string Database { get; set; }

		/// <summary>
		/// Whether the SQL is a set of independent fragments: each statement runs even when one before it failed.
		/// </summary>
		bool IsFragmentaryExecute { get; set; }

		/// <summary>
		/// Where the document shows the text of the object <see cref="SaveSourceObject"/> saves (lines from 0), when the script is not its
		/// text: an error is placed there at its line in the statement that failed, and within that text.
		/// </summary>
		TextSpan SourceLocation { get; set; }

		/// <summary>
		/// When Start runs on a worker thread, handlers may be called on that thread, so controls
		/// must be reached through Invoke.
		/// </summary>
		event EventHandler<SchemaTableAcquiredEventArgs> SchemaTableAcquired;

		/// <summary>
		/// Runs the script <paramref name="getScript"/> makes with <paramref name="options"/>, in the database of <paramref name="target"/> (the
		/// connection's when null).
		/// </summary>
		void SaveSourceObject(Func<ISchemaComparisonOptions, string> getScript, IDbObject target, ISchemaComparisonOptions options);
	}
}
