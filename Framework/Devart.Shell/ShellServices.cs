/*
 * Reads feature switches from the application settings and shows message dialogs built from plain
 * WinForms controls. Every ShowError, ShowWarning, ShowInformation and AskQuestion call formats
 * its text and passes it to the full ShowMessage overload. That overload builds a dialog with a
 * wrapped label, an optional check box and one row of the caller's buttons. It returns the index
 * of the button used to close it.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;

namespace Devart.Shell
{
	/// <summary>
	/// Features switched on and off by the program's settings: <c>Feature.NAME</c> = true|false.
	/// </summary>
	public class SettingsFeatureService : IFeatureService
	{
		public bool IsAvailable(string feature)
		{
			bool available;
			// A missing or unparsable setting counts as off: "Feature.X" = "True" gives true,
			// while "yes" or no entry gives false.
			return bool.TryParse(ConfigurationManager.AppSettings["Feature." + feature], out available) && available;
		}
	}

	/// <summary>
	/// Messages in a dialog with the caller's buttons and an optional check box.
	/// </summary>
	public class MessageService : IMessageService
	{
		public string DefaultCaption => Application.ProductName;

		private static string Format(string format, object[] args)
		{
			// Without arguments the text skips string.Format, so a plain message containing braces
			// such as "{id}" does not throw a FormatException.
			return args == null || args.Length == 0 ? format : string.Format(format, args);
		}

		public void ShowError(IWin32Window owner, string message)
		{
			ShowMessage(owner, message, DefaultCaption, new[] { GlossaryRes.OkButton }, 0, 0, MessageIcon.Error);
		}

		public void ShowError(IWin32Window owner, string format, params object[] args)
		{
			ShowError(owner, Format(format, args));
		}

		public void ShowError(IWin32Window owner, Exception exception)
		{
			ShowError(owner, exception.Message);
		}

		public void ShowWarning(IWin32Window owner, string format, params object[] args)
		{
			ShowMessage(owner, Format(format, args), DefaultCaption, new[] { GlossaryRes.OkButton }, 0, 0, MessageIcon.Warning);
		}

		public void ShowInformation(IWin32Window owner, string format, params object[] args)
		{
			ShowMessage(owner, Format(format, args), DefaultCaption, new[] { GlossaryRes.OkButton }, 0, 0, MessageIcon.Information);
		}

		public bool AskQuestion(IWin32Window owner, string format, params object[] args)
		{
			// Yes is index 0 and No is index 1, which is also the cancel button, so Escape or the
			// close box answers false.
			return ShowMessage(owner, Format(format, args), DefaultCaption, new[] { GlossaryRes.YesButton, GlossaryRes.NoButton }, 0, 1, MessageIcon.Question) == 0;
		}

		public int ShowMessage(IWin32Window owner, string text, string caption, string[] buttons, int defaultButton, int cancelButton, MessageIcon icon)
		{
			bool isChecked = false;
			return ShowMessage(owner, text, caption, null, buttons, defaultButton, cancelButton, icon, null, ref isChecked);
		}

		public int ShowMessage(IWin32Window owner, string text, string caption, string helpKeyword, string[] buttons, int defaultButton, int cancelButton, MessageIcon icon)
		{
			bool isChecked = false;
			return ShowMessage(owner, text, caption, helpKeyword, buttons, defaultButton, cancelButton, icon, null, ref isChecked);
		}

		/// <summary>
		/// The buttons array must not be null. A defaultButton or cancelButton outside its range
		/// just leaves the form's Accept or Cancel button unset.
		/// </summary>
		public virtual int ShowMessage(IWin32Window owner, string text, string caption, string helpKeyword, string[] buttons, int defaultButton, int cancelButton, MessageIcon icon, string checkText, ref bool isChecked)
		{
			using (Form form = new Form { Text = string.IsNullOrEmpty(caption) ? DefaultCaption : caption, FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent, MinimizeBox = false, MaximizeBox = false, ShowInTaskbar = false, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, Padding = new Padding(12) })
			{
				FlowLayoutPanel panel = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Dock = DockStyle.Fill };
				// The text is sized wrapped at 480 pixels and the buttons kept in one row: Mono measures an auto-sized label as one line
				// and wraps the buttons past the form's edge.
				Label label = new Label { Text = text, Margin = new Padding(0, 0, 0, 12) };
				label.Size = label.GetPreferredSize(new Size(480, 0));
				panel.Controls.Add(label);
				CheckBox check = checkText == null ? null : new CheckBox { Text = checkText, Checked = isChecked, AutoSize = true };
				if (check != null)
					panel.Controls.Add(check);
				FlowLayoutPanel buttonPanel = new FlowLayoutPanel { AutoSize = true, Anchor = AnchorStyles.Right, WrapContents = false };
				// Starting at cancelButton makes a close without any button click, such as the
				// close box, return the cancel index. Each click overwrites this with its own
				// button's index.
				int result = cancelButton;
				for (int i = 0; i < buttons.Length; i++)
				{
					// The loop variable is copied so that each click handler captures its own
					// index, not the final value of i.
					int index = i;
					Button button = new Button { Text = buttons[i], AutoSize = true };
					button.Click += (sender, e) => { result = index; form.Close(); };
					buttonPanel.Controls.Add(button);
					if (i == defaultButton)
						form.AcceptButton = button;
					if (i == cancelButton)
						form.CancelButton = button;
				}
				panel.Controls.Add(buttonPanel);
				form.Controls.Add(panel);
				// The icon is not drawn. Its name is appended to the title instead, for example
				// "Product - Warning".
				if (icon != MessageIcon.None)
					form.Text += " - " + icon;
				form.ShowDialog(owner);
				// The caller's flag is written back only when a check box was shown. Otherwise it
				// keeps the value it had.
				if (check != null)
					isChecked = check.Checked;
				return result;
			}
		}
	}
}
