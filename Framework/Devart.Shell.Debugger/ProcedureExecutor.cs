using System;
using System.Collections;
using System.ComponentModel;
using Devart.DbForge.DbObjects;
using Devart.Shell.Common.AsyncOperation;

namespace Devart.Shell.Debugger
{
	/// <summary>
	/// Runs a stored procedure of a document in the background, asking the user for its parameters first.
	/// </summary>
	public interface IProcedureExecutor
	{
		DbStoredProcedure Procedure { get; set; }

		IDocument Document { get; set; }

		/// <summary>The values of the procedure's parameters, asked for by <see cref="Prepare"/>.</summary>
		IList Parameters { get; }

		bool IsDone { get; }

		bool CancelRequested { get; }

		/// <summary>Raised before the procedure runs; cancelling it stops the run.</summary>
		event EventHandler<CancelEventArgs> StartOperation;

		event EventHandler<AsyncOperationEventArgs> Done;

		/// <summary>Asks for the parameters; false when the user cancelled.</summary>
		bool Prepare();

		void Start(bool async);

		void Cancel();
	}
}
