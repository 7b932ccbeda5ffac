using System;
using Devart.Shell.Common.Utils;

namespace Devart.Shell
{
	/// <summary>
	/// Tells errors meant for the user as they are from errors to report.
	/// </summary>
	public interface IErrorReportService
	{
		bool IsMessageException(object sender, Exception exception);
	}

	public class ErrorReportService : IErrorReportService
	{
		public bool IsMessageException(object sender, Exception exception)
		{
			for (Exception current = exception; current != null; current = current.InnerException)
				if (current is MessageException)
					return true;
			return false;
		}
	}

	/// <summary>
	/// A component that declares a shortcut context (the keyboard shortcuts of an editor).
	/// </summary>
	public interface IShortcutContextComponent
	{
	}

	/// <summary>
	/// Declares a shortcut context: its id, the resource key of its name in <see cref="Resource"/>, the feature it belongs to.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ShortcutContextAttribute : Attribute
	{
		public string Id { get; set; }

		public string Name { get; set; }

		public Type Resource { get; set; }

		public string Feature { get; set; }
	}

	/// <summary>
	/// A command whose control is a list (a combo box of the toolbar).
	/// </summary>
	public interface IListCommand : ICommand
	{
		int SelectedIndex { get; set; }

		void Clear();

		void AddItem(string text, int imageIndex);
	}

	/// <summary>
	/// A command that a document puts on the toolbar or a menu: the command, its place and the kind of control.
	/// </summary>
	public class CommandInfo
	{
		public CommandInfo(ICommand command, int position, CommandBarControlType controlType)
		{
			Command = command;
			Position = position;
			ControlType = controlType;
		}

		public ICommand Command { get; }

		public int Position { get; }

		public CommandBarControlType ControlType { get; }
	}
}

namespace Devart.Shell.Controls
{
	/// <summary>
	/// A window that has a bar manager, for menus the controls inside it show.
	/// </summary>
	public interface IBarManagerProvider
	{
		DevExpress.XtraBars.BarManager BarManager { get; }
	}
}
