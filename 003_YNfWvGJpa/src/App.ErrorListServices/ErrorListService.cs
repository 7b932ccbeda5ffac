/*
 * Sends errors to the shell's task-based Error List through an ErrorListProvider and wraps the
 * Error List tool window as an IWindow. Each IError becomes an ErrorTask whose Document is the
 * error moniker with backslashes replaced. The same normalization lets RemoveErrors find a
 * document's tasks again. Adding stops once shutdown begins, because the DTE OnBeginShutdown event
 * sets a flag. The window wrapper is created lazily from the DTE tool windows, and Count reads the
 * item count through it rather than from the provider's tasks.
 */
using System;
using System.Collections.Generic;
using App.ErrorListWindows;
using Devart;
using Devart.Shell;
using EnvDTE;
using EnvDTE80;
using Microsoft.SqlServer.Management.UI.VSIntegration.Editors;
using Microsoft.SqlServer.Management.UI.VSIntegration.ServiceCache;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace App.ErrorListServices
{
	internal class ErrorListService : IErrorListService, IService
	{
		private DTE2 dte;

		/// <summary>
		/// Held in a field so the DTE events object, and with it the OnBeginShutdown subscription,
		/// stays referenced.
		/// </summary>
		private DTEEvents dteEvents;

		private Dictionary<string, int> documentMap;

		private ErrorListWindow errorListWindow;

		/// <summary>
		/// Set by Disable when the shell begins shutting down. Once it is true, Add calls do
		/// nothing, while Clear and RemoveErrors still work.
		/// </summary>
		private bool disabled;

		private ErrorListProvider errorListProvider;

		private object syncRoot;

		public ErrorListService()
		{
			Devart.DbForge.Integration.IIntegratedServiceProvider serviceProvider = ServiceManager.GetService<Devart.DbForge.Integration.IIntegratedServiceProvider>();
			dte = serviceProvider.GetService<DTE2>();
			dteEvents = dte.Events.DTEEvents;
			dteEvents.OnBeginShutdown += Disable;
			documentMap = new Dictionary<string, int>();
			syncRoot = new object();
			errorListProvider = new ErrorListProvider(serviceProvider);
		}

		private ErrorListWindow GetErrorListWindow()
		{
			if (errorListWindow == null)
			{
				errorListWindow = new ErrorListWindow(dte.ToolWindows.ErrorList);
			}
			return errorListWindow;
		}

		/// <summary>
		/// Each inner Add already calls Show per item; the final Show also covers an empty list.
		/// </summary>
		public void Add(IList<IError> errors)
		{
			if (disabled)
			{
				return;
			}
			foreach (IError item in errors)
			{
				Add(item);
			}
			errorListProvider.Show();
		}

		public void Add(IError error)
		{
			if (!disabled)
			{
				AddTask(error);
				errorListProvider.Show();
			}
		}

		public void Clear()
		{
			errorListProvider.Tasks.Clear();
		}

		/// <summary>
		/// Counts the items shown in the Error List tool window, not the provider's task
		/// collection.
		/// </summary>
		public int Count => GetErrorListWindow().GetErrorList().ErrorItems.Count;

		public event EventHandler<ErrorListEventArgs> ErrorsAdded
		{
			add
			{
			}
			remove
			{
			}
		}

		public event EventHandler<ErrorListEventArgs> ErrorsChanged
		{
			add
			{
			}
			remove
			{
			}
		}

		public event EventHandler<ErrorListEventArgs> ErrorsRemoved
		{
			add
			{
			}
			remove
			{
			}
		}

		public void ForEach(Predicate<IError> action)
		{
		}

		public void RemoveError(IError error)
		{
		}

		public void RemoveErrors(Predicate<IError> match)
		{
		}

		public void RemoveErrors(string moniker)
		{
			// Callers pass the raw moniker; normalizing it here matches how CreateErrorTask stored
			// it.
			moniker = NormalizeMoniker(moniker);
			for (int i = 0; i < errorListProvider.Tasks.Count; i++)
			{
				if (errorListProvider.Tasks[i].Document == moniker)
				{
					// The i-- makes the loop re-check the element that RemoveAt shifts into slot
					// i. For example, with matches at 2 and 3, removing 2 moves the old 3 into
					// slot 2, which is tested next.
					errorListProvider.Tasks.RemoveAt(i--);
				}
			}
		}

		/// <summary>
		/// Only providers that are IDocument have their tasks removed; other providers are ignored.
		/// </summary>
		public void RemoveErrors(IErrorProvider provider)
		{
			if (provider is IDocument document)
			{
				RemoveErrors(document.Moniker);
			}
		}

		public void SelectError(IError error)
		{
		}

		public void SortErrors(Comparison<IError> comparison)
		{
		}

		public object SyncRoot => syncRoot;

		public IWindow Window
		{
			get
			{
				if (errorListWindow == null)
				{
					errorListWindow = new ErrorListWindow(dte.ToolWindows.ErrorList);
				}
				return errorListWindow;
			}
		}

		public IError this[int index] => null;

		public void Load()
		{
		}

		public void Unload()
		{
			// Releases the provider created in the constructor.
			errorListProvider.Dispose();
		}

		private void AddTask(IError error)
		{
			ErrorTask task = CreateErrorTask(error);
			errorListProvider.Tasks.Add(task);
		}

		/// <summary>
		/// Replaces each backslash with '-', so C:\Temp\a.sql becomes C:-Temp-a.sql. Adding and
		/// removing both use this, so stored and searched monikers match.
		/// </summary>
		private static string NormalizeMoniker(string moniker)
		{
			return moniker.Replace('\\', '-');
		}

		private ErrorTask CreateErrorTask(IError error)
		{
			// Categories without a case here keep this default of Error.
			TaskErrorCategory errorCategory = TaskErrorCategory.Error;
			switch (error.Category)
			{
			case ErrorCategory.Error:
			case ErrorCategory.Exception:
			case ErrorCategory.Fatal:
				errorCategory = TaskErrorCategory.Error;
				break;
			case ErrorCategory.Warning:
				errorCategory = TaskErrorCategory.Warning;
				break;
			case ErrorCategory.Info:
			case ErrorCategory.Verbose:
				errorCategory = TaskErrorCategory.Message;
				break;
			}
			ErrorTask errorTask = new ErrorTask();
			errorTask.ErrorCategory = errorCategory;
			errorTask.Category = TaskCategory.Misc;
			errorTask.Text = error.Description;
			errorTask.Document = NormalizeMoniker(error.Moniker);
			// Line and column are fixed at 0, so a task carries no position within the document.
			errorTask.Line = 0;
			errorTask.Column = 0;
			return errorTask;
		}

		private void Disable()
		{
			disabled = true;
		}
	}
}


namespace App.ErrorListWindows
{
	/// <summary>
	/// Adapts the DTE Error List to IWindow by forwarding visibility, activation and closing to its
	/// parent window. Caption, help context, automation and selection members return empty or null
	/// values.
	/// </summary>
	internal class ErrorListWindow : IWindow, IDisposable
	{
		private ErrorList errorList;

		private EventHandler activated;

		public ErrorListWindow(ErrorList errorList)
		{
			this.errorList = errorList;
		}

		public ErrorList GetErrorList()
		{
			return errorList;
		}

		/// <summary>
		/// Activated handlers run after the parent window is activated, and only when at least one
		/// is registered.
		/// </summary>
		public void Activate()
		{
			errorList.Parent.Activate();
			if (activated != null)
			{
				activated(this, new EventArgs());
			}
		}

		public string Caption
		{
			get
			{
				return string.Empty;
			}
			set
			{
			}
		}

		/// <summary>
		/// Reports success only if the parent window is no longer visible after Close.
		/// </summary>
		public bool Close()
		{
			errorList.Parent.Close();
			return !errorList.Parent.Visible;
		}

		public IHelpContext HelpContext
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public object GetAutomationObject()
		{
			return null;
		}

		public void SetAutomationObject(object value)
		{
		}

		public System.Collections.ICollection GetSelectedObjects()
		{
			return null;
		}

		public void SetSelectedObjects(System.Collections.ICollection value)
		{
		}

		public void ShowNoActivate()
		{
			errorList.Parent.Visible = true;
		}

		public bool Visible
		{
			get
			{
				return errorList.Parent.Visible;
			}
			set
			{
				errorList.Parent.Visible = value;
			}
		}

		/// <summary>
		/// Lock-free add: combines the handler with a snapshot and retries if CompareExchange shows
		/// another thread changed the delegate in the meantime.
		/// </summary>
		public void AddActivatedHandler(EventHandler handler)
		{
			EventHandler current = activated;
			EventHandler previous;
			do
			{
				previous = current;
				EventHandler combined = (EventHandler)System.Delegate.Combine(previous, handler);
				current = System.Threading.Interlocked.CompareExchange(ref activated, combined, previous);
			}
			while (current != previous);
		}

		/// <summary>
		/// Same retry pattern as AddActivatedHandler; removing a handler that is not registered
		/// leaves the delegate unchanged.
		/// </summary>
		public void RemoveActivatedHandler(EventHandler handler)
		{
			EventHandler current = activated;
			EventHandler previous;
			do
			{
				previous = current;
				EventHandler remaining = (EventHandler)System.Delegate.Remove(previous, handler);
				current = System.Threading.Interlocked.CompareExchange(ref activated, remaining, previous);
			}
			while (current != previous);
		}

		public void Dispose()
		{
		}
	}
}
