// Namespaces that the editors import and that hold nothing they use (yet): each is declared here so that the
// using directives resolve. A namespace that gets a real type can lose its entry.

namespace Devart.Common.Diagnostics
{
	/// <summary>
	/// Diagnostics of the program.
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}

namespace Devart.DbForge.Resources
{
	/// <summary>
	/// Resources of the database tools.
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}

namespace Devart.DbForge.Resources.Resources
{
	/// <summary>
	/// Captions of the database tools.
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}

namespace Devart.DbForge.Resources.SqlServer
{
	/// <summary>
	/// Captions of the SQL Server tools.
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}

namespace Devart.DbForge.UI.Docking.Encapsulators
{
	/// <summary>
	/// Docking of the database tools' windows.
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}

namespace Devart.DbForge.Utils.Serialization
{
	/// <summary>
	/// Serialization helpers of the database tools.
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}

namespace Devart.Shell.Commands
{
	/// <summary>
	/// Commands of the shell.
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}

namespace Devart.Shell.Common.Options
{
	/// <summary>
	/// Options pages of the shell.
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}

namespace Devart.Shell.Common.UI
{
	/// <summary>
	/// User interface helpers of the shell.
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}

namespace Devart.Shell.ComponentModel
{
	/// <summary>
	/// Component model helpers of the shell.
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}

namespace Devart.Shell.Controls.Navigators
{
	/// <summary>
	/// Navigation controls of the shell.
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}

namespace Devart.Shell.Controls.Popups
{
	/// <summary>
	/// Popup menus of the shell.
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}

namespace Devart.Shell.Dialogs
{
	/// <summary>
	/// Dialogs of the shell.
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}

namespace Devart.Shell.ExternalEditor
{
	/// <summary>
	/// External editors of the shell.
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}

namespace Devart.Shell.Interfaces.Input
{
	/// <summary>
	/// Input interfaces of the shell.
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}

namespace Devart.Shell.IocService
{
	/// <summary>
	/// The shell's IoC service.
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}

namespace Devart.Shell.MvvmUI.Views
{
	/// <summary>
	/// Views of the shell's MVVM user interface.
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}

namespace Devart.Shell.Ole
{
	/// <summary>
	/// OLE helpers of the shell.
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}

namespace Devart.Shell.Presentation
{
	/// <summary>
	/// Presentation helpers of the shell.
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}

namespace Devart.Shell.Resources
{
	/// <summary>
	/// Resources of the shell.
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}

namespace Devart.Shell.UI
{
	/// <summary>
	/// User interface of the shell.
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}

namespace Devart.Shell.UI.ExternalEditor
{
	/// <summary>
	/// External editor windows of the shell.
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
