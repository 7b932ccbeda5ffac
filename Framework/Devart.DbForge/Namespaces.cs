// Namespaces that part 001 imports and that hold nothing it uses (yet): each is declared here so that the using
// directives resolve. A namespace that gets a real type can lose its entry.

namespace Devart.Data.Model
{
	/// <summary>
	/// The data model of the database tools.
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}

namespace Devart.DbForge.Core
{
	/// <summary>
	/// The core of the database tools.
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}

namespace Devart.DbForge.Data.Interfaces
{
	/// <summary>
	/// Interfaces of the database tools' data layer.
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}

namespace Devart.DbForge.DbDataEditors
{
	/// <summary>
	/// Editors of table data.
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}

namespace Devart.DbForge.Evolution.Actions
{
	/// <summary>
	/// Actions of the schema evolution.
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}

namespace Devart.DbForge.IDE
{
	/// <summary>
	/// The development environment of the database tools.
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}

namespace Devart.DbForge.ModelAdapters
{
	/// <summary>
	/// Adapters between the object model and the data model.
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}

namespace Devart.DbForge.ObjectEditors
{
	/// <summary>
	/// Object editors.
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}

namespace Devart.DbForge.Xml
{
	/// <summary>
	/// XML support of the database tools.
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
