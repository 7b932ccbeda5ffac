using System.Collections.Generic;
using Devart.DbForge;

namespace Devart.Shell.Common.Document
{
	/// <summary>
	/// A document connected to a database.
	/// </summary>
	public interface IConnectable
	{
		IDataConnectionSupport ConnectionSupport { get; set; }
	}

	/// <summary>
	/// A document that can show two of its views at once (the editor above its text).
	/// </summary>
	public interface ISupportSplittedLayout
	{
		bool IsLayoutActive { get; }

		IDocumentView MainView { get; set; }

		IList<IDocumentView> VisibleViews { get; }

		bool CanSwapViews { get; }

		Alignment ViewButtonsPosition { get; }
	}

	/// <summary>
	/// A document that keeps options in the project it belongs to.
	/// </summary>
	public interface IPersistProjectOptions
	{
		bool LoadProjectOptions(System.Xml.XmlTextReader reader);
	}

	/// <summary>
	/// A document that can belong to a project.
	/// </summary>
	public interface IProjectDocument
	{
	}
}

namespace Devart.Shell
{
	public enum Alignment
	{
		Left,
		Right,
		Top,
		Bottom
	}

	/// <summary>
	/// The object to create exists already.
	/// </summary>
	public class ObjectAlreadyExistsException : MessageException
	{
		public ObjectAlreadyExistsException(string message)
			: base(message)
		{
		}
	}
}

namespace Devart.Shell.Controls
{
	/// <summary>
	/// A Save dialog that also asks for the encoding of the file.
	/// </summary>
	public class FileDialogWithEncoding
	{
		private readonly System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog();

		public event System.ComponentModel.CancelEventHandler FileOk
		{
			add { dialog.FileOk += value; }
			remove { dialog.FileOk -= value; }
		}

		/// <summary>
		/// Whether the user may pick another encoding than <see cref="Encoding"/> (a plain Save dialog keeps it).
		/// </summary>
		public bool AllowChangeEncoding { get; set; }

		public System.Text.Encoding Encoding { get; set; } = System.Text.Encoding.UTF8;

		public bool OverwritePrompt
		{
			get { return dialog.OverwritePrompt; }
			set { dialog.OverwritePrompt = value; }
		}

		public string FileName
		{
			get { return dialog.FileName; }
			set { dialog.FileName = value; }
		}

		public string Filter
		{
			get { return dialog.Filter; }
			set { dialog.Filter = value; }
		}

		public int FilterIndex
		{
			get { return dialog.FilterIndex; }
			set { dialog.FilterIndex = value; }
		}

		public string InitialDirectory
		{
			get { return dialog.InitialDirectory; }
			set { dialog.InitialDirectory = value; }
		}

		public bool AddExtension
		{
			get { return dialog.AddExtension; }
			set { dialog.AddExtension = value; }
		}

		public string DefaultExt
		{
			get { return dialog.DefaultExt; }
			set { dialog.DefaultExt = value; }
		}

		public bool RestoreDirectory
		{
			get { return dialog.RestoreDirectory; }
			set { dialog.RestoreDirectory = value; }
		}

		public System.Windows.Forms.DialogResult ShowDialog(System.Windows.Forms.IWin32Window owner)
		{
			return dialog.ShowDialog(owner);
		}
	}
}
