using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Devart.Shell;
using Devart.Shell.Controls;

namespace Devart.DbForge.Utils
{
	/// <summary>
	/// The names a rename dialog works with.
	/// </summary>
	public class RenameOptions
	{
		public string OldName { get; set; }

		public string NewName { get; set; }
	}

	/// <summary>
	/// The Rename dialog: the new name of an object in its location, with what the renaming should also look at.
	/// OK is enabled while the name is not empty; <see cref="OnApply"/> renames (an error keeps the dialog open).
	/// </summary>
	public class RenameForm : SizeableDialog
	{
		protected readonly IIocContainer container;
		protected readonly ISchemaObjectNameConverter nameConverter;
		protected LabelControl lbLocation = new LabelControl { Text = "Location:", Location = new Point(9, 12), AutoSize = true };
		protected TextEdit edLocation = new TextEdit { Location = new Point(90, 9), Width = 290, ReadOnly = true };
		protected LabelControl lbRename = new LabelControl { Text = "New name:", Location = new Point(9, 40), AutoSize = true };
		protected TextEdit edRename = new TextEdit { Location = new Point(90, 37), Width = 290 };
		protected CheckEdit chkComments = new CheckEdit { Text = "Rename in comments", Location = new Point(9, 66), Width = 180 };
		protected CheckEdit chkStrings = new CheckEdit { Text = "Rename in strings", Location = new Point(200, 66), Width = 180 };
		protected CheckEdit chkOverloads = new CheckEdit { Text = "Rename overloads", Location = new Point(9, 90), Width = 180 };
		protected CheckEdit chkPreview = new CheckEdit { Text = "Preview changes", Location = new Point(200, 90), Width = 180 };
		protected SimpleButton btOk = new SimpleButton { Text = GlossaryRes.OkButton, Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
		protected SimpleButton btCancel = new SimpleButton { Text = GlossaryRes.CancelButton, DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Bottom | AnchorStyles.Right };

		public RenameForm(IIocContainer container)
		{
			this.container = container;
			nameConverter = container.Resolve<ISchemaObjectNameConverter>();
			Text = "Rename";
			ClientSize = new Size(395, 160);
			btOk.Location = new Point(ClientSize.Width - 170, ClientSize.Height - 32);
			btCancel.Location = new Point(ClientSize.Width - 85, ClientSize.Height - 32);
			Controls.AddRange(new Control[] { lbLocation, edLocation, lbRename, edRename, chkComments, chkStrings, chkOverloads, chkPreview, btOk, btCancel });
			AcceptButton = btOk;
			CancelButton = btCancel;
			edRename.EditValueChanged += (sender, e) => OnRenameTextChanged();
			btOk.Click += (sender, e) =>
			{
				try
				{
					OnApply();
					DialogResult = DialogResult.OK;
				}
				catch (Exception exception)
				{
					ServiceManager.HandleException(this, exception);
				}
			};
		}

		public RenameOptions Options { get; } = new RenameOptions();

		/// <summary>
		/// The user accepted the new name.
		/// </summary>
		protected virtual void OnApply()
		{
			Options.NewName = edRename.Text;
		}

		/// <summary>
		/// The new name changed: OK is enabled while it is not empty.
		/// </summary>
		protected virtual void OnRenameTextChanged()
		{
			Options.NewName = edRename.Text;
			btOk.Enabled = !string.IsNullOrEmpty(edRename.Text?.Trim());
		}
	}
}
