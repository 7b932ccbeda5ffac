/*
 * Edits a database trigger. The code lives in the General page, whose text editor is exposed when
 * that page is a DbTriggerGeneralEditorPage. Activating a page either lets it fill the status bar
 * or resets it to Ready. When the editor is no longer modified, OnChanged also clears the text
 * editor's modified flag.
 */
using Devart.DbForge;
using Devart.DbForge.DbObjects;
using Devart.Shell;
using Devart.Shell.Data;

namespace Devart.DbForge.DbObjects
{
	public class DbTriggerEditor : DbObjectEditor
	{
		public DbTriggerEditor(IIocContainer container)
			: base(container)
		{
			this.editorPages["General"].EditorPageType = typeof(DbTriggerGeneralEditorPage);
			this.editorPages["General"].ImageId = 1029;

			this.objectCreated = DbStringsRes.TriggerCreated;
			this.objectAltered = DbStringsRes.TriggerAltered;
		}

		public override Devart.Shell.ITextEditor TextEditor
		{
			get
			{
				// Null when the page has not been created or is of another type.
				DbTriggerGeneralEditorPage generalEditorPage = this.editorPages["General"].EditorPage as DbTriggerGeneralEditorPage;
				if (generalEditorPage != null)
				{
					return generalEditorPage.TextEditor;
				}
				return null;
			}
		}

		public override IEditorPage ActiveEditorPage
		{
			set
			{
				base.ActiveEditorPage = value;
				// Only pages implementing IStatusBarUser write their own status; for any other
				// page the bar is cleared.
				IStatusBarUser statusBarUser = this.ActiveEditorPage as IStatusBarUser;
				if (statusBarUser != null)
				{
					statusBarUser.SetInfo();
				}
				else
				{
					this.ResetStatusBar();
				}
			}
		}

		protected override string ContextName
		{
			//sets standard editor accelerator context = "CodeObject"
			get
			{
				return "CodeObject";
			}
		}

		private DbTrigger DbTrigger
		{
			get
			{
				return (DbTrigger)this.localObject;
			}
		}

		protected override void OnChanged()
		{
			base.OnChanged();
			if (!this.Modified)
			{
				this.TextEditor.Modified = false;
			}
		}

		internal void ResetStatusBar()
		{
			ServiceManager.StatusBar.Clear();
			ServiceManager.StatusBar.SetText(GlossaryRes.Ready);
		}
	}
}
