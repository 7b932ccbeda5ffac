using System;
using System.Collections.Generic;

namespace Devart.Shell
{
	public enum ErrorCategory
	{
		Error,
		Exception,
		Fatal,
		Warning,
		Info,
		Information,
		Verbose
	}

	/// <summary>
	/// An error shown in the error list, found in the document <see cref="Moniker"/>.
	/// </summary>
	public interface IError
	{
		ErrorCategory Category { get; }

		string Description { get; }

		string Moniker { get; }

		TextSpan Span { get; }

		IErrorProvider ErrorProvider { get; }
	}

	/// <summary>
	/// What reports errors and navigates to them.
	/// </summary>
	public interface IErrorProvider
	{
		/// <summary>
		/// Adds an error at <paramref name="value"/> (a <see cref="TextSpan"/>) of the text of <paramref name="moniker"/>.
		/// </summary>
		IError AddError(ErrorCategory category, string description, string moniker, object value);

		bool CanNavigate(IError error);

		void NavigateToError(IError error);

		void OnRemoveError(IError error);
	}

	public class ErrorListEventArgs : EventArgs
	{
		public ErrorListEventArgs(IList<IError> errors)
		{
			Errors = errors;
		}

		public IList<IError> Errors { get; }
	}

	public interface IErrorListService
	{
		event EventHandler<ErrorListEventArgs> ErrorsAdded;

		event EventHandler<ErrorListEventArgs> ErrorsChanged;

		event EventHandler<ErrorListEventArgs> ErrorsRemoved;

		int Count { get; }

		object SyncRoot { get; }

		IWindow Window { get; }

		IError this[int index] { get; }

		void Add(IList<IError> errors);

		void Add(IError error);

		void Clear();

		void ForEach(Predicate<IError> action);

		void RemoveError(IError error);

		void RemoveErrors(Predicate<IError> match);

		void RemoveErrors(string moniker);

		void RemoveErrors(IErrorProvider provider);

		void SelectError(IError error);

		void SortErrors(Comparison<IError> comparison);
	}
}
