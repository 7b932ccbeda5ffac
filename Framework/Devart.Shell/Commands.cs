using System;
using System.Collections.Generic;
using System.Drawing;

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

	public class CommandService : ICommandService
	{
		private readonly List<ICommandTarget> handlers = new List<ICommandTarget>();
		private readonly Dictionary<string, ICommand> commands = new Dictionary<string, ICommand>(StringComparer.OrdinalIgnoreCase);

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
	}
}
