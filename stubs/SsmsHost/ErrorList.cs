// The SSMS stand-in's error list: the errors the add-in lists, shown in the host's Error List pane. The add-in's own
// ErrorListService lists them through the VS SDK's ErrorListProvider, which needs WPF and so cannot run under Mono:
// the host registers this one in its place once the package is loaded.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Devart.DbForge.Integration;
using Devart.Shell;

namespace SsmsHost
{
	public class ErrorListPane : IErrorListService
	{
		private readonly ListView view;

		public ErrorListPane(ListView view, object errorListToolWindow)
		{
			this.view = view;
			// The add-in's own window over the shell's Error List tool window; the class is internal to the add-in.
			Window = (IWindow)typeof(SqlVsPackage).Assembly.GetType("App.ErrorListWindows.ErrorListWindow", true).GetConstructors()[0].Invoke(new[] { errorListToolWindow });
			view.Columns.Add("Description", 500);
			view.Columns.Add("File", 250);
			view.Columns.Add("Line", 50);
		}

		public List<IError> Errors { get; } = new List<IError>();

		public event EventHandler<ErrorListEventArgs> ErrorsAdded { add { } remove { } }

		public event EventHandler<ErrorListEventArgs> ErrorsChanged { add { } remove { } }

		public event EventHandler<ErrorListEventArgs> ErrorsRemoved { add { } remove { } }

		public int Count => Errors.Count;

		public object SyncRoot => Errors;

		public IWindow Window { get; }

		public IError this[int index] => Errors[index];

		private void Show()
		{
			view.Items.Clear();
			foreach (IError error in Errors)
				view.Items.Add(new ListViewItem(new[] { error.Description, error.Moniker, error.Span == null ? string.Empty : error.Span.StartLine.ToString() }) { Tag = error });
		}

		public void Add(IList<IError> errors)
		{
			Errors.AddRange(errors);
			Show();
		}

		public void Add(IError error)
		{
			Errors.Add(error);
			Show();
		}

		public void Clear()
		{
			Errors.Clear();
			Show();
		}

		public void ForEach(Predicate<IError> action) => new List<IError>(Errors).ForEach(error => action(error));

		public void RemoveError(IError error)
		{
			Errors.Remove(error);
			Show();
		}

		public void RemoveErrors(Predicate<IError> match)
		{
			Errors.RemoveAll(match);
			Show();
		}

		public void RemoveErrors(string moniker) => RemoveErrors(error => error.Moniker == moniker);

		public void RemoveErrors(IErrorProvider provider) => RemoveErrors(error => error.ErrorProvider == provider);

		public void SelectError(IError error)
		{
		}

		public void SortErrors(Comparison<IError> comparison)
		{
			Errors.Sort(comparison);
			Show();
		}
	}
}
