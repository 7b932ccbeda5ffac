using System;
using System.Linq;
using System.Windows.Forms;
using Devart.DbForge;
using Devart.DbForge.Integration.Interfaces;
using Devart.Shell;
using SsmsHost;
using Xunit;

namespace DbForge.Tests
{
	public class ToolWindowView : UserControl, IAddinView
	{
	}

	public class IntegrationWindowTests
	{
		private static ISsmsToolWindow CreateToolWindow(MainForm host, Guid id)
		{
			IToolWindowManager manager = ServiceManager.GetService<IToolWindowManager>();
			// Initialize takes the add-in's own copies of the EnvDTE types: called by reflection, as the host does.
			typeof(IToolWindowManager).GetMethod("Initialize").Invoke(manager, new[] { null, host.Dte.Automation });
			return manager.Create(typeof(ToolWindowView), id.ToString(), "Session", null);
		}

		[Fact]
		public void ToolWindowShowsItsViewAndItsVisibilitySurvivesARestart()
		{
			Guid id = Guid.NewGuid();
			using (HostFixture fixture = new HostFixture())
			{
				ISsmsToolWindow window = CreateToolWindow(fixture.Host, id);
				window.Activate();
				Assert.IsType<ToolWindowView>(window.GetView());
				Assert.Same(window.GetView(), fixture.Host.Frames.Single(f => f.PersistenceSlot == id).Page.Controls[0]);
				Assert.True(ServiceManager.Windows.FindToolWindow(id).Visible);
			}
			using (HostFixture fixture = new HostFixture())
			{
				CreateToolWindow(fixture.Host, id);
				Assert.Null(fixture.Host.Frames.Single(f => f.PersistenceSlot == id).Page.Parent);
				Assert.True(ServiceManager.Windows.FindToolWindow(id).Visible);
			}
			Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(@"Software\Devart\dbForge\ToolWindows\" + id.ToString("B"));
		}

		[Fact]
		public void SqlDocumentOpensWithTheTextAndTheConnection()
		{
			using (HostFixture fixture = new HostFixture())
			{
				ServiceManager.GetService<IOpenDocumentProvider>().OpenSqlDocument("SELECT * FROM dbo.Orders", "Data Source=(local);Initial Catalog=Sales", Constants.SqlProviderId, "Sales");
				QueryDocument document = fixture.Host.ActiveQueryDocument;
				Assert.Equal("SELECT * FROM dbo.Orders", document.Text);
				Assert.Equal("Sales", document.Database);
				Assert.Equal("Data Source=(local);Initial Catalog=Sales", document.ConnectionString);
			}
		}
	}
}
