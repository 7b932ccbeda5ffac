using System.Configuration;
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
			return bool.TryParse(ConfigurationManager.AppSettings["Feature." + feature], out available) && available;
		}
	}

	public class MessageService : IMessageService
	{
		public void ShowError(IWin32Window owner, string message)
		{
			MessageBox.Show(owner, message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}
}
