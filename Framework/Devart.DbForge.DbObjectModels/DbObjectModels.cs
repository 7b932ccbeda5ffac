using System.Collections.Generic;
using System.Linq;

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
