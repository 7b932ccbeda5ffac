using System;
using System.Collections.Generic;
using System.Drawing;
using Devart.DbForge.Integration;
using Devart.DbForge.Integration.Interfaces;
using Microsoft.VisualStudio.OLE.Interop;

namespace Devart.Shell
{
	public enum CommandStatus
	{
		Unsupported,
		Supported,
		/// <summary>
		/// The handler ran the command; nobody else should.
		/// </summary>
		Handled,
		Done
	}

	[Flags]
	public enum CommandBehaviour
	{
		None = 0,
		/// <summary>
		/// The command's text is set by its handler, not by the menu.
		/// </summary>
		DoNotTouchText = 1
	}

	/// <summary>
	/// A command of the shell, shown by menus and answered by command targets.
	/// </summary>
	public interface ICommand
	{
		/// <summary>
		/// The command's name within its <see cref="Category"/> ("UpdateDatabase" in "Document").
		/// </summary>
		string Name { get; }

		string Category { get; }

		string Text { get; set; }

		string ToolTip { get; set; }

		Image Image { get; }

		bool Enabled { get; set; }

		bool Visible { get; set; }

		CommandBehaviour Behaviour { get; }
	}

	/// <summary>
	/// Answers commands: updates their state and runs them. Handlers can be registered by command name and group.
	/// </summary>
	public interface ICommandTarget
	{
		/// <summary>
		/// The context that picks the keyboard shortcuts while the target is active.
		/// </summary>
		string ShortcutContext { get; }

		void RegisterCommandHandlers(string commandName, string commandGroup, CommandHandler invoke, CommandHandler update);

		CommandStatus UpdateCommand(ICommand command, object instance);

		CommandStatus InvokeCommand(ICommand command, object instance);
	}

	/// <summary>
	/// Updates and runs commands through the command targets: the one given, then the registered handlers.
	/// </summary>
	public interface ICommandService
	{
		CommandStatus UpdateCommand(ICommand command, ICommandTarget target);

		CommandStatus InvokeCommand(ICommand command, ICommandTarget target);

		void RegisterCommandHandler(ICommandTarget handler);

		/// <summary>
		/// The command named <paramref name="name"/> in <paramref name="category"/>; created on first request.
		/// </summary>
		ICommand FindCommand(string name, string category);
	}

	public class Command : ICommand
	{
		public Command(string text, Image image = null, CommandBehaviour behaviour = CommandBehaviour.None)
		{
			Text = text;
			Image = image;
			Behaviour = behaviour;
			Enabled = true;
			Visible = true;
		}

		public string Name { get; set; }

		public string Category { get; set; }

		public string Text { get; set; }

		public string ToolTip { get; set; }

		public Image Image { get; }

		public bool Enabled { get; set; }

		public bool Visible { get; set; }

		public CommandBehaviour Behaviour { get; }
	}

	/// <summary>
	/// The shell's commands; also the host's commands (by group and id) that run them, answered for a tool window's
	/// control as its command target.
	/// </summary>
	public class CommandService : ICommandService, IVsCommandService
	{
		private readonly List<ICommandTarget> handlers = new List<ICommandTarget>();
		private readonly Dictionary<string, ICommand> commands = new Dictionary<string, ICommand>(StringComparer.OrdinalIgnoreCase);
		private readonly Dictionary<IdentifiedCommand, ICommand> hostCommands = new Dictionary<IdentifiedCommand, ICommand>();

		public ICommand FindCommand(string name, string category)
		{
			lock (commands)
			{
				ICommand command;
				if (!commands.TryGetValue(category + "." + name, out command))
					commands[category + "." + name] = command = new Command(name) { Name = name, Category = category };
				return command;
			}
		}

		public void RegisterCommandHandler(ICommandTarget handler)
		{
			handlers.Add(handler);
		}

		/// <summary>
		/// The target of commands given none: the active window's document, or the window itself.
		/// </summary>
		private static ICommandTarget ActiveTarget()
		{
			IWindow window = ServiceManager.TryGetService<IWindowService>()?.ActiveWindow;
			return (window as IDocumentWindow)?.Document as ICommandTarget ?? window as ICommandTarget;
		}

		private CommandStatus Route(ICommandTarget target, Func<ICommandTarget, CommandStatus> action)
		{
			target = target ?? ActiveTarget();
			if (target != null && action(target) != CommandStatus.Unsupported)
				return CommandStatus.Supported;
			foreach (ICommandTarget handler in handlers.ToArray())
				if (action(handler) != CommandStatus.Unsupported)
					return CommandStatus.Supported;
			return CommandStatus.Unsupported;
		}

		public CommandStatus UpdateCommand(ICommand command, ICommandTarget target)
		{
			return Route(target, t => t.UpdateCommand(command, null));
		}

		public CommandStatus InvokeCommand(ICommand command, ICommandTarget target)
		{
			return Route(target, t => t.InvokeCommand(command, null));
		}

		/// <summary>
		/// Makes the host command <paramref name="id"/> run <paramref name="command"/>.
		/// </summary>
		public void AddHostCommand(IdentifiedCommand id, ICommand command)
		{
			hostCommands[id] = command;
		}

		/// <summary>
		/// The command that the host command <paramref name="id"/> runs; <b>null</b> if none.
		/// </summary>
		public ICommand FindHostCommand(IdentifiedCommand id)
		{
			ICommand command;
			hostCommands.TryGetValue(id, out command);
			return command;
		}

		/// <summary>
		/// The state of the host command, as <paramref name="target"/> or the registered handlers answer it; its text
		/// stays the command table's. <paramref name="secondTarget"/> is not asked: the registered handlers follow
		/// <paramref name="target"/>.
		/// </summary>
		public int QueryStatus(ref Guid commandGroup, uint commandCount, OLECMD[] oleCommands, IntPtr commandText, ICommandTarget target, ICommandTarget secondTarget)
		{
			ICommand command = FindHostCommand(new IdentifiedCommand(commandGroup, oleCommands[0].cmdID));
			if (command == null)
				return (int)Constants.OLECMDERR_E_NOTSUPPORTED;
			OLECMDF status = OLECMDF.OLECMDF_SUPPORTED;
			if (UpdateCommand(command, target) == CommandStatus.Supported)
			{
				if (command.Enabled)
					status |= OLECMDF.OLECMDF_ENABLED;
				if (!command.Visible)
					status |= OLECMDF.OLECMDF_INVISIBLE;
			}
			oleCommands[0].cmdf = (uint)status;
			return 0;
		}

		/// <summary>
		/// Runs the host command on <paramref name="target"/> or the registered handlers.
		/// </summary>
		public int Exec(ref Guid commandGroup, uint commandId, uint options, IntPtr input, IntPtr output, ICommandTarget target, ICommandTarget secondTarget)
		{
			ICommand command = FindHostCommand(new IdentifiedCommand(commandGroup, commandId));
			if (command == null)
				return (int)Constants.OLECMDERR_E_NOTSUPPORTED;
			InvokeCommand(command, target);
			return 0;
		}
	}
}
