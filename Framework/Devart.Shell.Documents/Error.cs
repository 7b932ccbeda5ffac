namespace Devart.Shell.Documents
{
	/// <summary>
	/// An error of a document, shown in the error list: where it is and who navigates to it.
	/// </summary>
	public class Error : IError
	{
		public Error(IErrorProvider errorProvider, ErrorCategory category, string description, string moniker, TextSpan span)
		{
			ErrorProvider = errorProvider;
			Category = category;
			Description = description;
			Moniker = moniker;
			Span = span ?? TextSpan.Empty;
		}

		public IErrorProvider ErrorProvider { get; }

		public ErrorCategory Category { get; }

		public string Description { get; }

		public string Moniker { get; }

		public TextSpan Span { get; }

		public override string ToString()
		{
			return Description;
		}
	}
}
