using System.ComponentModel;

namespace Devart.DbForge
{
	/// <summary>
	/// The Data view of an object document: rows of the object, with changes the user has not applied yet.
	/// </summary>
	public interface IDataView
	{
		bool IsModified { get; }

		void ApplyPendingChanges();

		/// <summary>Empties the view; <paramref name="keepPendingChanges"/> keeps the changes not applied.</summary>
		void Clear(bool keepPendingChanges);
	}

	/// <summary>
	/// What a compile message reports.
	/// </summary>
	public enum CompilerMessageType
	{
		Compile,
		SaveAndCompile
	}

	/// <summary>
	/// Compiles source objects (procedures, functions, triggers) and words what it did.
	/// </summary>
	public interface IDbObjectCompiler
	{
		string GetCompileMessage(IDbObject dbObject, CompilerMessageType messageType);
	}

	/// <summary>
	/// What the property browser shows for a selected object.
	/// </summary>
	public static class BrowseComponentBuilder
	{
		/// <summary>
		/// The object itself, which the property browser shows by its browsable properties; null for no object.
		/// </summary>
		public static object GetBrowseComponent(string objectType, object dbObject, string name)
		{
			return dbObject;
		}
	}
}
