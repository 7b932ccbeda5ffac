using System;
using System.Collections.Generic;
using Devart.Shell;

namespace Devart.DbForge.Repository
{
	/// <summary>
	/// Takes the errors a repository meets; true when it has shown them.
	/// </summary>
	public interface IErrorHandler
	{
		bool ProcessException(Exception ex, ErrorCategory category);
	}

	/// <summary>
	/// The objects of a script can't be bound to the server's: the script declares them in another database than its source's.
	/// </summary>
	public class BindServerModelsException : Exception
	{
		public BindServerModelsException(string message) : base(message)
		{
		}
	}

	/// <summary>
	/// Where a repository reads from and whom it tells of errors.
	/// </summary>
	public class RepositoryOptions
	{
		public RepositoryOptions(IDbObjectSourceConnection sourceConnection)
		{
			SourceConnection = sourceConnection;
		}

		public IDbObjectSourceConnection SourceConnection { get; }

		public IErrorHandler ErrorHandler { get; set; }
	}

	/// <summary>
	/// Reads the objects of a source into models.
	/// </summary>
	public interface IObjectMapper
	{
		/// <summary>
		/// The root (database) models of the source; errors go to the options' error handler, or are thrown when it doesn't take them.
		/// </summary>
		IList<IDbObjectModel> Map(RepositoryOptions options);
	}

	/// <summary>
	/// The models of the objects of a source, filled by its mapper.
	/// </summary>
	public interface IObjectRepository
	{
		IObjectMapper Mapper { get; set; }

		void Fill(object filter);

		IList<IDbObjectModel> GetRootObjects(DbObjectType type);
	}

	/// <summary>
	/// A span of a script's text (lines and columns from 0).
	/// </summary>
	public class ScriptLocation : IScriptLocation
	{
		public ScriptLocation(TextSpan span)
		{
			Span = span;
		}

		public TextSpan Span { get; }
	}
}
