using System;
using System.Linq;
using Devart.Shell;

namespace Devart.DbForge.DbObjects.SqlServer
{
	/// <summary>
	/// A SQL Server primary or unique key.
	/// </summary>
	public class SqlUniqueKey : DbUniqueKey, IDbSystemNamedObject
	{
		public SqlUniqueKey(IIocContainer container, string name, DbObject owner) : base(container, name, owner)
		{
		}

		public SqlUniqueKey(IIocContainer container, string name, bool isPrimary, DbObject table) : base(container, name, table)
		{
			IsPrimary = isPrimary;
		}

		public bool IsSystemNamed { get; set; }

		public string Comment { get; set; }
	}

	/// <summary>
	/// A SQL Server foreign key.
	/// </summary>
	public class SqlForeignKey : DbForeignKey, IDbSystemNamedObject
	{
		public SqlForeignKey(IIocContainer container, string name, DbObject owner) : base(container, name, owner)
		{
		}

		public bool IsNotForReplication { get; set; }

		/// <summary>
		/// True when the key was enabled WITH NOCHECK and the server has not checked the rows.
		/// </summary>
		public bool IsNotTrusted { get; set; }

		public bool IsSystemNamed { get; set; }

		public string Comment { get; set; }
	}

	/// <summary>
	/// A SQL Server CHECK constraint.
	/// </summary>
	public class SqlCheckConstraint : DbCheckConstraint, IDbSystemNamedObject
	{
		public SqlCheckConstraint(IIocContainer container, string name, DbObject owner) : base(container, name, owner)
		{
		}

		public bool IsSystemNamed { get; set; }

		public bool IsNotForReplication { get; set; }

		public bool IsNotTrusted { get; set; }

		public string Comment { get; set; }
	}

	/// <summary>
	/// A DEFAULT constraint of a column: <see cref="DbCheckConstraint.Condition"/> holds its expression.
	/// </summary>
	public class SqlDefaultConstraint : SqlCheckConstraint
	{
		public SqlDefaultConstraint(IIocContainer container, string name, DbObject owner) : base(container, name, owner)
		{
		}

		public override string Type => "DefaultConstraint";
	}
}
