using System;
using Devart.Shell;

namespace Devart.DbForge.DbEditors
{
	/// <summary>
	/// A visual designer of one SELECT statement: it parses a query's text, lets the user change it and gives the text back.
	/// </summary>
	public interface IQueryBuilder
	{
		IDataConnectionSupport ConnectionSupport { get; set; }

		string Database { get; set; }

		IErrorProvider ErrorProvider { get; set; }

		void AllowChangeStatementType(bool allow);

		/// <summary>Loads a statement; false when the designer can't show it.</summary>
		bool ParseText(string text);

		string GetStatementText(string database);

		void StartDesign(bool refresh);

		void FinishDesign(bool apply);
	}

	/// <summary>
	/// Creates query designers.
	/// </summary>
	public interface IQueryBuilderService
	{
		IQueryBuilder CreateQueryBuilder();
	}
}
