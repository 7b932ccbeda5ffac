using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Devart.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.Win32;

namespace Devart.DbForge.Integration.Services
{
	/// <summary>
	/// The host's tool windows by id, each kept once it has been asked for; the active window and the modal mode.
	/// </summary>
	public abstract class PackageWindowService : IWindowService, IService
	{
		protected class ToolWindowHolder
		{
			public Guid Id;

			public VsToolWindow Window;
		}

		protected readonly List<ToolWindowHolder> toolWindows = new List<ToolWindowHolder>();
		private int modalDepth;

		public event Action<IWindow> WindowActivated;

		public IWindow ActiveWindow { get; private set; }

		/// <summary>
		/// The owner of modal dialogs: the main window.
		/// </summary>
		public IWin32Window DialogOwner => ServiceManager.MainWindow;

		public bool IsModal => modalDepth > 0;

		public IToolWindow FindToolWindow(Guid id)
		{
			return FindToolWindowInternal(id);
		}

		public void EnterModalMode(IntPtr owner)
		{
			modalDepth++;
		}

		public void LeaveModalMode()
		{
			if (modalDepth > 0)
				modalDepth--;
		}

		/// <summary>
		/// Creates the window that shows <paramref name="document"/> with the host's window factory.
		/// </summary>
		public IDocumentWindow CreateDocumentWindow(IDocument document)
		{
			IDocumentWindowFactory factory = ServiceManager.TryGetService<IDocumentWindowFactory>();
			if (factory == null)
				throw new InvalidOperationException("The host shows no document windows.");
			return factory.CreateDocumentWindow(document);
		}

		public void OnWindowActivated(IWindow window)
		{
			ActiveWindow = window;
			WindowActivated?.Invoke(window);
		}

		protected VsToolWindow FindToolWindowInternal(Guid id)
		{
			ToolWindowHolder holder = toolWindows.Find(h => h.Id == id);
			if (holder == null)
			{
				IVsUIShell uiShell = ServiceManager.GetService<IIntegratedServiceProvider>().GetService<SVsUIShell>() as IVsUIShell;
				toolWindows.Add(holder = new ToolWindowHolder { Id = id, Window = uiShell == null ? null : new VsToolWindow(id, uiShell) });
			}
			return holder.Window;
		}

		/// <summary>
		/// The registry key that keeps the layout of the tool windows.
		/// </summary>
		protected RegistryKey GetKey()
		{
			return Registry.CurrentUser.CreateSubKey(@"Software\Devart\dbForge\ToolWindows");
		}

		/// <summary>
		/// Runs <paramref name="action"/> on each subkey of <paramref name="key"/> named by a window id, then closes the key.
		/// </summary>
		protected void ProcessRegistryKeys(RegistryKey key, Action<Guid, RegistryKey> action)
		{
			using (key)
			{
				foreach (string name in key.GetSubKeyNames())
				{
					Guid id;
					if (!Guid.TryParse(name, out id))
						continue;
					using (RegistryKey subKey = key.OpenSubKey(name))
						action(id, subKey);
				}
			}
		}

		public virtual void Load()
		{
		}

		public virtual void Unload()
		{
		}
	}
}
