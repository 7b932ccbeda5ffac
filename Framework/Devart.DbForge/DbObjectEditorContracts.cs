using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Devart.Shell;

namespace Devart.DbForge
{
	/// <summary>
	/// What applying an editor's changes to the database came to.
	/// </summary>
	public enum ApplyChangesResult
	{
		Applied,
		NoChanges,
		ApplyCanceled,
		Failed,
		CheckOutFailed
	}

	/// <summary>
	/// The parts a generated script header carries.
	/// </summary>
	[Flags]
	public enum ScriptHeaderExtensions
	{
		None = 0,
		AddScriptExtension = 1,
		AddEofs = 2,
		Signing = 4,
		AddDbSeparator = 8
	}

	/// <summary>
	/// Gives the script of an object when it is asked for.
	/// </summary>
	public delegate string GetScriptAction();

	/// <summary>
	/// A page of an object editor: a control that shows and edits a part of the editor's local object.
	/// </summary>
	public interface IEditorPage
	{
		string Id { get; }

		PageState State { get; set; }

		bool Visible { get; set; }

		IHelpContext HelpContext { get; }

		void SaveControlsState();

		void LoadToControls(IDbObject localObject);

		void SelectSubObject(IDbObject dbObject);

		void BeforeApplyChanges();

		void AfterApplyChanges();

		void Activate();
	}

	/// <summary>
	/// What an object editor knows of one of its pages before and after the page is created.
	/// </summary>
	public interface IEditorPageInfo
	{
		string Name { get; }

		string Title { get; set; }

		string UIContext { get; set; }

		string ShortcutContext { get; set; }

		int ImageId { get; set; }

		Type EditorPageType { get; set; }

		IEditorPage EditorPage { get; set; }

		string HelpKeyword { get; set; }

		bool VisibleByDefault { get; set; }

		PageState State { get; set; }
	}

	/// <summary>
	/// An editor of a database object: its pages over a local copy of the object, applied to the database on demand.
	/// </summary>
	public interface IDbObjectEditor : IDisposable
	{
		bool Modified { get; set; }

		IDbObject LocalObject { get; }

		IEditorPage ActiveEditorPage { get; set; }

		IDocument Document { get; set; }

		event EventHandler DbObjectChanged;

		void Initialize(IDbObject dbObject, IDbObjectDocument document);

		IEnumerable<IEditorPageInfo> GetEditorPages();

		bool ConfirmApplyChanges();

		ApplyChangesResult ApplyChanges();

		string GetCurrentDdlText(bool toUpdateDatabase);

		void Reload(IDbObject dbObject, bool reDescribe);

		IEditorPage LoadEditorPage(IDbObject dbObj, string pageName);

		void SelectSubObject(IDbObject dbObject);
	}

	/// <summary>
	/// A document that edits one database object.
	/// </summary>
	public interface IDbObjectDocument : IDocument
	{
		IDbObject DbObject { get; set; }

		bool IsRunning { get; }

		/// <summary>
		/// Whether the document keeps its object; an unpinned one shows the next object opened of its kind.
		/// </summary>
		bool IsPinned { get; set; }

		IHierarchy DbObjectHierarchy { get; }

		void OpenView(string viewName);

		void ShowView(string viewName);

		void HideView(string viewName);
	}

	/// <summary>
	/// Creates the editors and editor dialogs of a provider's objects.
	/// </summary>
	public interface IDbObjectEditorFactory
	{
		IDbObjectEditor CreateEditor(IDbObject dbObject);

		IDbObjectEditorForm CreateEditorForm(string viewName, string viewGroup);
	}

	/// <summary>
	/// A dialog that edits a sub-object (a column, a foreign key) of an owner object.
	/// </summary>
	public interface IDbObjectEditorForm : IDisposable
	{
		event EventHandler<ValidateChangesEventArgs> ValidateChanges;

		void Initialize(EditorFormMode mode, IDbObject dbObject, IDbObject ownerObject);

		DialogResult ShowDialog();
	}

	/// <summary>
	/// Lets the owner of an editor dialog check the changed object; a warning stops the dialog from closing.
	/// </summary>
	public class ValidateChangesEventArgs : EventArgs
	{
		public ValidateChangesEventArgs(IDbObject dbObject, IDbObject localDbObject)
		{
			DbObject = dbObject;
			LocalDbObject = localDbObject;
		}

		public IDbObject DbObject { get; }

		public IDbObject LocalDbObject { get; }

		public string Warning { get; set; }

		public bool Cancel { get; set; }
	}

	/// <summary>
	/// A dialog that copies an object, under a new name or into another database.
	/// </summary>
	public interface IDbObjectDuplicateForm
	{
		IDbObject Duplicate(IDbObject dbObject);
	}

	/// <summary>
	/// A view of the objects of a collection, one of which is selected.
	/// </summary>
	public interface IDbObjectCollectionViewer
	{
		Devart.DbForge.DbObjects.DbObjectCollection Collection { get; set; }

		object SelectedObject { get; }

		Control Editor { get; }

		void Reload(IDbObjectCollection dbObjectCollection);

		event EventHandler ObjectSelected;

		event EventHandler SelectionChanged;
	}
}

namespace Devart.DbForge.DbObjects
{
	/// <summary>
	/// A view that can select a sub-object of the edited object.
	/// </summary>
	public interface IDbObjectSelectable
	{
		void Select(IDbObject dbObject);
	}

	/// <summary>
	/// Published when a view selects a sub-object (a column, an index, a constraint) of the edited object: the document shows it.
	/// </summary>
	public class DbObjectDocumentDbObjectSelected : CompositePresentationEvent<IDbObject>
	{
	}
}
