using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Devart.Shell.Debugger;

namespace Devart.Shell
{
	public static partial class ServiceManager
	{
		private static readonly List<Action> serviceCreatedWaiters = new List<Action>();

		/// <summary>
		/// The root container with the shell's own implementations, which the providers' registrations may replace.
		/// </summary>
		private static IocContainer CreateRootContainer()
		{
			IocContainer root = new IocContainer(null);
			root.Register<Devart.DbForge.UI.Interfaces.DatabaseComboBoxPresenter, Devart.DbForge.UI.Interfaces.IDatabaseComboBoxPresenter>();
			return root;
		}

		/// <summary>
		/// The shell's own services, used for those nobody registered.
		/// </summary>
		private static readonly Dictionary<Type, Func<object>> shellServices = new Dictionary<Type, Func<object>>
		{
			{ typeof(IEventAggregator), () => new EventAggregator() },
			{ typeof(IOptionsService), () => new OptionsService() },
			{ typeof(IWaitService), () => new WaitService() },
			{ typeof(IImageService), () => new ImageService() },
			{ typeof(IOutputService), () => new OutputService() },
			{ typeof(IStatusBarService), () => new StatusBarService() },
			{ typeof(IVisualStyleService), () => new VisualStyleService() },
			{ typeof(IAsyncOperationService), () => new AsyncOperationService() },
			{ typeof(IErrorReportService), () => new ErrorReportService() },
			{ typeof(ICommandService), () => new CommandService() },
			{ typeof(IDocumentWindowFactory), () => new Controls.DocumentWindowFactory() }
		};

		public static IEventAggregator Events => GetService<IEventAggregator>();

		public static IOptionsService Options => GetService<IOptionsService>();

		public static IWaitService Wait => GetService<IWaitService>();

		public static IImageService Images => GetService<IImageService>();

		public static IOutputService Output => GetService<IOutputService>();

		public static IStatusBarService StatusBar => GetService<IStatusBarService>();

		public static IVisualStyleService VisualStyle => GetService<IVisualStyleService>();

		public static IAsyncOperationService AsyncOperations => GetService<IAsyncOperationService>();

		public static IHelpService Help => TryGetService<IHelpService>();

		public static ITextEditorService TextEditors => TryGetService<ITextEditorService>();

		public static IErrorListService ErrorList => GetService<IErrorListService>();

		public static ICommandBarService CommandBars => GetService<ICommandBarService>();

		public static IDebuggerService Debugger => GetService<IDebuggerService>();

		/// <summary>
		/// Runs <paramref name="created"/> with the service <typeparamref name="T"/> once it is created (now, if it is);
		/// disposing the result runs <paramref name="disposed"/> with it, if it was created by then.
		/// </summary>
		public static IDisposable DoWhenServiceCreated<T>(Action<T> created, Action<T> disposed) where T : class
		{
			T service = null;
			Action waiter = null;
			waiter = () =>
			{
				if (service != null || !IsServiceLoaded<T>())
					return;
				service = TryGetService<T>();
				created(service);
				lock (serviceCreatedWaiters)
					serviceCreatedWaiters.Remove(waiter);
			};
			lock (serviceCreatedWaiters)
				serviceCreatedWaiters.Add(waiter);
			waiter();
			return new DisposeAction(() =>
			{
				lock (serviceCreatedWaiters)
					serviceCreatedWaiters.Remove(waiter);
				if (service != null && disposed != null)
					disposed(service);
			});
		}

		/// <summary>
		/// Tells those who wait for a service that one was created.
		/// </summary>
		private static void OnServiceCreated()
		{
			Action[] waiters;
			lock (serviceCreatedWaiters)
				waiters = serviceCreatedWaiters.ToArray();
			foreach (Action waiter in waiters)
				waiter();
		}

		private class DisposeAction : IDisposable
		{
			private Action action;

			public DisposeAction(Action action)
			{
				this.action = action;
			}

			public void Dispose()
			{
				Action current = action;
				action = null;
				current?.Invoke();
			}
		}
	}

	/// <summary>
	/// The program's settings by category and name; a setting never set has its default.
	/// </summary>
	public interface IOptionsService
	{
		object GetValue(string category, string name);

		void SetValue(string category, string name, object value);
	}

	public class OptionsService : IOptionsService
	{
		private static readonly Dictionary<string, object> defaults = new Dictionary<string, object>
		{
			{ "Document.SplittedDbObjectDocumentViewLayout", true },
			{ "Document.ShowOutputParams", true },
			{ "Document.PinDocumentByDefault", true },
			{ "Document.PinDocumentDbSourceObject", false },
			{ "Document.ShowTableDataView", false },
			{ "Document.UseTransactions", false },
			{ "DbEditor.AskCreateForeignKeyIndex", true },
			{ "DbEditor.CanCreateForeignKeyIndex", true }
		};

		private readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public object GetValue(string category, string name)
		{
			string key = category + "." + name;
			object value;
			lock (values)
				if (values.TryGetValue(key, out value))
					return value;
			if (defaults.TryGetValue(key, out value))
				return value;
			throw new ArgumentException(string.Format("Unknown option {0}.", key), "name");
		}

		public void SetValue(string category, string name, object value)
		{
			lock (values)
				values[category + "." + name] = value;
		}
	}

	/// <summary>
	/// Shows that the program is busy: a wait cursor between matching <see cref="Start"/> and <see cref="Stop"/>.
	/// </summary>
	public interface IWaitService
	{
		void Start();

		void Stop();
	}

	public class WaitService : IWaitService
	{
		private int depth;

		public void Start()
		{
			if (depth++ == 0)
				Cursor.Current = Cursors.WaitCursor;
		}

		public void Stop()
		{
			if (depth > 0 && --depth == 0)
				Cursor.Current = Cursors.Default;
		}
	}

	/// <summary>
	/// The panes of the Output window.
	/// </summary>
	public interface IOutputService
	{
		string ActivePane { get; }

		void OutputString(string pane, string text, bool activate);
	}

	/// <summary>
	/// Writes the output to the trace listeners, each line headed by its pane.
	/// </summary>
	public class OutputService : IOutputService
	{
		public string ActivePane { get; private set; }

		public void OutputString(string pane, string text, bool activate)
		{
			if (activate || ActivePane == null)
				ActivePane = pane;
			Common.Tracer.WriteLine(pane + ": " + text);
		}
	}

	public interface IStatusBarService
	{
		string Text { get; }

		void SetText(string text);

		void Clear();
	}

	public class StatusBarService : IStatusBarService
	{
		public string Text { get; private set; } = string.Empty;

		public void SetText(string text)
		{
			Text = text ?? string.Empty;
		}

		public void Clear()
		{
			Text = string.Empty;
		}
	}

	/// <summary>
	/// Runs work on the user interface thread.
	/// </summary>
	public interface IAsyncOperationService
	{
		Control Target { get; }
	}

	public class AsyncOperationService : IAsyncOperationService
	{
		private Control target;

		public Control Target
		{
			get
			{
				if (target == null)
				{
					target = new Control();
					target.CreateControl();
				}
				return target;
			}
		}
	}

	public enum HelpKeywordUsage
	{
		Keyword,
		Filter,
		/// <summary>
		/// The keyword of the window itself, asked when no other fits.
		/// </summary>
		TopLevel
	}

	/// <summary>
	/// A topic of the help, with how it is used.
	/// </summary>
	public class HelpKeyword
	{
		public HelpKeyword(string keyword, HelpKeywordUsage usage = HelpKeywordUsage.Keyword)
		{
			Keyword = keyword;
			Usage = usage;
		}

		public string Keyword { get; }

		public HelpKeywordUsage Usage { get; }

		public override string ToString()
		{
			return Keyword;
		}
	}

	public interface IHelpService
	{
		IHelpContext CreateEmptyHelpContext();

		void ShowHelp(IHelpContext context);
	}
}

namespace Devart.Shell.Debugger
{
	public interface IDebuggerService
	{
		bool IsDebugging();

		bool IsDocumentDebugging(string moniker);
	}
}
