using System;
using System.Windows.Forms;
using Devart.Shell;
using EnvDTE80;
using Microsoft.VisualStudio.ComponentModelHost;
using Microsoft.VisualStudio.Editor;
using Microsoft.VisualStudio.TextManager.Interop;
using OleServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;

namespace Devart.DbForge.Integration
{
	/// <summary>
	/// Creates the text editors of the add-in from the host's editor with the language service of each editor type.
	/// </summary>
	public abstract class AddInTextEditorService : ITextEditorService
	{
		protected virtual Guid GetEditorLanguageService(TextEditorType editorType)
		{
			return Guid.Empty;
		}

		protected abstract ICodeEditor CreateCodeEditor(Guid languageServiceGuid);

		public ITextEditor CreateEditor(TextEditorType editorType)
		{
			return CreateCodeEditor(GetEditorLanguageService(editorType));
		}
	}

	/// <summary>
	/// Puts the host's code window into the control that hosts the editor.
	/// </summary>
	public abstract class CoreEditorImplementation
	{
		protected readonly Control hostControl;
		protected readonly OleServiceProvider serviceProvider;
		private IVsTextLines textLines;

		protected CoreEditorImplementation(Control hostControl, DTE2 dte, Guid languageServiceGuid)
		{
			this.hostControl = hostControl;
			serviceProvider = (OleServiceProvider)dte;
			IVsEditorAdaptersFactoryService factory = ServiceManager.GetService<IIntegratedServiceProvider>().GetService<SComponentModel>() is IComponentModel model ? model.GetService<IVsEditorAdaptersFactoryService>() : null;
			textLines = (IVsTextLines)factory.CreateVsTextBufferAdapter(serviceProvider);
			textLines.InitializeContent(string.Empty, 0);
			textLines.SetLanguageServiceID(ref languageServiceGuid);
			IVsCodeWindow codeWindow = factory.CreateVsCodeWindowAdapter(serviceProvider);
			codeWindow.SetBuffer(textLines);
			AssignEditorParent(codeWindow);
		}

		protected abstract void AssignEditorParent(IVsCodeWindow codeWindow);

		public string Text
		{
			get
			{
				int line, column;
				string text;
				textLines.GetLastLineIndex(out line, out column);
				textLines.GetLineText(0, 0, line, column, out text);
				return text;
			}
			set
			{
				int line, column;
				textLines.GetLastLineIndex(out line, out column);
				IntPtr buffer = System.Runtime.InteropServices.Marshal.StringToCoTaskMemUni(value ?? string.Empty);
				try
				{
					textLines.ReplaceLines(0, 0, line, column, buffer, (value ?? string.Empty).Length, null);
				}
				finally
				{
					System.Runtime.InteropServices.Marshal.FreeCoTaskMem(buffer);
				}
			}
		}
	}

	/// <summary>
	/// A code editor of the add-in: a control hosting the host's code window.
	/// </summary>
	public abstract class CoreEditorBase : UserControl, ICodeEditor
	{
		private readonly CoreEditorImplementation implementation;

		protected CoreEditorBase(DTE2 dte, Guid languageServiceGuid)
		{
			Control hostControl = CreateHostControl();
			hostControl.Dock = DockStyle.Fill;
			Controls.Add(hostControl);
			implementation = CreateEditorImplementation(hostControl, dte, languageServiceGuid);
		}

		protected abstract Control CreateHostControl();

		protected abstract CoreEditorImplementation CreateEditorImplementation(Control hostControl, DTE2 dte, Guid languageServiceGuid);

		public override string Text
		{
			get { return implementation.Text; }
			set
			{
				implementation.Text = value;
				Modified = true;
			}
		}

		public bool Modified { get; set; }
	}
}
