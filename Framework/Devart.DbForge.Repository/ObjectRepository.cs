using System;
using System.Collections.Generic;
using System.Linq;
using Devart.DbForge.Repository;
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
}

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

namespace Devart.DbForge.ScriptSupport
{
	/// <summary>
	/// An error of a script that objects are read from.
	/// </summary>
	public class ScriptObjectBuilderException : Exception
	{
		public ScriptObjectBuilderException(IError error) : base(error.Description)
		{
			Error = error;
		}

		public IError Error { get; }
	}
}

namespace Devart.DbForge.DbObjectModels
{
	/// <summary>
	/// The objects a model holds.
	/// </summary>
	public class DbObjectModelMembers : List<IDbObjectModel>
	{
		public IList<IDbObjectModel> GetMembersOfType(DbObjectType type) => this.Where(member => member.ObjectType == type).ToList();

		/// <summary>
		/// The members of <paramref name="type"/>, or of any type when it is null.
		/// </summary>
		public IList<IDbObjectModel> GetMembersByMask(DbObjectType type) => this.Where(member => type == null || member.ObjectType == type).ToList();
	}

	/// <summary>
	/// An object declared by a script.
	/// </summary>
	public class DbObjectModel : IDbObjectModel
	{
		public DbObjectModel(string name, DbObjectType objectType, IDbObjectModel parent, object location)
		{
			Name = name;
			ObjectType = objectType;
			Parent = parent;
			Location = location;
		}

		public string Name { get; }

		public DbObjectType ObjectType { get; }

		public object Location { get; }

		public IDbObjectModel Parent { get; }

		public DbObjectModelMembers Members { get; } = new DbObjectModelMembers();

		public IList<IDbObjectReference> UnresolvedReferences { get; } = new List<IDbObjectReference>();

		/// <summary>
		/// The statements of the script that declare the object.
		/// </summary>
		public IList<object> Definitions { get; } = new List<object>();
	}

	/// <summary>
	/// A name used by a script.
	/// </summary>
	public class DbObjectReference : IDbObjectReference
	{
		public DbObjectReference(string name, IDbObjectReference parent, IDbObjectModel target, object location)
		{
			Name = name;
			Parent = parent;
			Object = target;
			Location = location;
		}

		public string Name { get; }

		public IDbObjectReference Parent { get; }

		public IDbObjectModel Object { get; }

		public object Location { get; }
	}

	/// <summary>
	/// A built-in data type as a script writes it.
	/// </summary>
	public class DataTypeModel : DbObjectModel, IDataTypeModel
	{
		public DataTypeModel(string name, int? length, int? precision, int? scale, object location) : base(name, "DataType", null, location)
		{
			Length = length;
			Precision = precision;
			Scale = scale;
		}

		public int? Length { get; }

		public int? Precision { get; }

		public int? Scale { get; }
	}

	/// <summary>
	/// A column declared by a script, with its data type.
	/// </summary>
	public interface IColumnModel : IDbObjectModel
	{
		IDbObjectReference DataType { get; }
	}

	/// <summary>
	/// A column declared by a script.
	/// </summary>
	public class ColumnModel : DbObjectModel, IColumnModel
	{
		public ColumnModel(string name, IDbObjectModel table, IDbObjectReference dataType, object location) : base(name, DbObjectType.Column, table, location)
		{
			DataType = dataType;
		}

		public IDbObjectReference DataType { get; }
	}
}

namespace Devart.DbForge.DeclarationRepository
{
	/// <summary>
	/// A script as the source of a repository: the text of a code editor's source, or a fixed text.
	/// </summary>
	public class ScriptSourceConnection : IDbObjectSourceConnection
	{
		private readonly Func<string> text;

		public ScriptSourceConnection(string text, ILocation location)
		{
			this.text = () => text;
			Location = location;
		}

		public ScriptSourceConnection(ISource source, ILocation location)
		{
			text = () => source.Text;
			Location = location;
		}

		public string Text => text() ?? string.Empty;

		public ILocation Location { get; }

		public IDictionary<DbObjectType, string> DefaultOwners { get; } = new Dictionary<DbObjectType, string>();
	}

	/// <summary>
	/// The models of a source, as its mapper reads them.
	/// </summary>
	public class ObjectRepository : IObjectRepository
	{
		private readonly RepositoryOptions options;

		private IList<IDbObjectModel> roots = new List<IDbObjectModel>();

		public ObjectRepository(RepositoryOptions options)
		{
			this.options = options;
		}

		public IObjectMapper Mapper { get; set; }

		public void Fill(object filter)
		{
			roots = Mapper.Map(options);
		}

		public IList<IDbObjectModel> GetRootObjects(DbObjectType type) => roots.Where(root => root.ObjectType == type).ToList();
	}
}
