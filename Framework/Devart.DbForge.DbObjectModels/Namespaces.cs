// Namespaces of the script models and data documents that parts 001 and 002 import and that hold nothing they use (yet): each
// is declared here so that the using directives resolve. A namespace that gets a real type can lose its entry.

namespace Devart.DbForge.DbObjectModels.Alter
{
	/// <summary>
	/// Models of ALTER statements.
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}

namespace Devart.DbForge.DbObjectModels.Create
{
	/// <summary>
	/// Models of CREATE statements.
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}

namespace Devart.DbForge.DbObjectModels.Schema
{
	/// <summary>
	/// Models of schemas.
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}

namespace Devart.DbForge.Data.Documents
{
	/// <summary>
	/// Documents of the database tools' data layer.
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
