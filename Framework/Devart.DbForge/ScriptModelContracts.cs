using System;
using System.Collections.Generic;
using Devart.Shell;

namespace Devart.DbForge
{
	/// <summary>
	/// What a text belongs to, for the errors found in it.
	/// </summary>
	public enum LocationType
	{
		None,
		Database,
		Column
	}

	/// <summary>
	/// The place a parsed text comes from: a document, an editor's field.
	/// </summary>
	public interface ILocation
	{
		LocationType Type { get; }

		string Moniker { get; }

		Guid ProviderId { get; }
	}

	/// <summary>
	/// A place a parsed text comes from.
	/// </summary>
	public class Location : ILocation
	{
		public Location(LocationType type, string moniker, Guid providerId)
		{
			Type = type;
			Moniker = moniker;
			ProviderId = providerId;
		}

		public LocationType Type { get; }

		public string Moniker { get; }

		public Guid ProviderId { get; }
	}

	/// <summary>
	/// An object declared by a script: its kind, name, place in the text, the objects it holds and the names it uses that the script doesn't declare.
	/// </summary>
	public interface IDbObjectModel
	{
		string Name { get; }

		DbObjectType ObjectType { get; }

		object Location { get; }

		IDbObjectModel Parent { get; }

		DbObjectModels.DbObjectModelMembers Members { get; }

		IList<IDbObjectReference> UnresolvedReferences { get; }
	}

	/// <summary>
	/// A name a script uses, and the object it names when the script or the server's types declare it.
	/// </summary>
	public interface IDbObjectReference
	{
		string Name { get; }

		IDbObjectReference Parent { get; }

		IDbObjectModel Object { get; }

		object Location { get; }
	}

	/// <summary>
	/// The text a repository reads objects from, and the database and schema its names default to.
	/// </summary>
	public interface IDbObjectSourceConnection
	{
		string Text { get; }

		ILocation Location { get; }

		IDictionary<DbObjectType, string> DefaultOwners { get; }
	}

	/// <summary>
	/// The span of a script's text that declares a model.
	/// </summary>
	public interface IScriptLocation
	{
		TextSpan Span { get; }
	}

	/// <summary>
	/// Makes an object of the object model from the model of a script.
	/// </summary>
	public interface IDbObjectTransformer
	{
		void ToDbObjectFromModel(IIocContainer container, DbObjects.DbObject dbObject, IDbObjectModel model);
	}

	/// <summary>
	/// The objects a script declares, as a language service reads them, and what the reading assumes: the connection, the database,
	/// the quoting rule.
	/// </summary>
	public class DbObjectsInfo
	{
		public IDataConnectionSupport ConnectionSupport { get; set; }

		public ServerInformation ServerInformation { get; set; }

		public string Owner { get; set; }

		public bool AnsiQuotes { get; set; } = true;

		public bool HasSyntaxErrors { get; set; }

		/// <summary>
		/// The objects read, by kind ("Table", "View"…).
		/// </summary>
		public Dictionary<string, List<IDbObject>> DbObjects { get; } = new Dictionary<string, List<IDbObject>>(StringComparer.OrdinalIgnoreCase);
	}
}
