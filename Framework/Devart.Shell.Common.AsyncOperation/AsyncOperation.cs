using System;
using System.Threading;

namespace Devart.Shell.Common.AsyncOperation
{
	/// <summary>
	/// A long operation that runs on a worker thread (or on the caller's) and says when it is done, failed or was cancelled.
	/// </summary>
	public abstract class AsyncOperation
	{
		private volatile bool done = true;

		public event EventHandler StartOperation;

		public event EventHandler<AsyncOperationEventArgs> Done;

		public bool IsDone => done;

		public bool CancelRequested { get; private set; }

		/// <summary>
		/// Starts the operation: before returning when <paramref name="synchronously"/> (a caller that is itself a worker), else on a worker thread.
		/// </summary>
		public void Start(bool synchronously)
		{
			if (!done)
				throw new InvalidOperationException("The operation is running.");
			done = false;
			CancelRequested = false;
			StartOperation?.Invoke(this, EventArgs.Empty);
			if (synchronously)
				Run();
			else
				ThreadPool.QueueUserWorkItem(state => Run());
		}

		public virtual void Cancel()
		{
			CancelRequested = true;
		}

		/// <summary>
		/// The work; it looks at <see cref="CancelRequested"/> to stop early.
		/// </summary>
		protected abstract void Execute();

		private void Run()
		{
			Exception error = null;
			try
			{
				Execute();
			}
			catch (Exception exception)
			{
				error = exception;
			}
			done = true;
			Done?.Invoke(this, new AsyncOperationEventArgs(error, CancelRequested));
		}
	}
}

namespace Devart.Shell
{
	public class AsyncOperationEventArgs : EventArgs
	{
		public AsyncOperationEventArgs(Exception error, bool cancelled)
		{
			Error = error;
			Cancelled = cancelled;
		}

		public Exception Error { get; }

		public bool Cancelled { get; }
	}
}
