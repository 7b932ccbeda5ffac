using System;
using Devart.DbForge.Integration.Interfaces;
using Devart.Shell;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell.Interop;
using SsmsHost;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DbForge.Tests
{
	/// <summary>
	/// The SSMS stand-in started with the add-in loaded, closed after each test.
	/// </summary>
	public class HostFixture : IDisposable
	{
		public HostFixture()
		{
			Host = new MainForm();
			Host.Start();
		}

		public MainForm Host { get; }

		public void Dispose()
		{
			((IVsPackage)Host.Package).Close();
			Host.Dispose();
		}
	}

	public class IntegrationStartTests : IDisposable
	{
		private readonly HostFixture fixture = new HostFixture();

		public void Dispose()
		{
			fixture.Dispose();
		}

		[Fact]
		public void PackageFinishesStartupAndInstallsCommandTargetProxy()
		{
			Assert.Contains("Startup finished.", fixture.Host.Log);
			object commandTarget = ((System.IServiceProvider)fixture.Host.Package).GetService(typeof(IOleCommandTarget));
			Assert.Equal("App.CommandRouting.CommandTargetProxy", commandTarget.GetType().FullName);
		}

		[Fact]
		public void RegisteredServicesAreTheIntegrationsOwn()
		{
			IUrnStringBuilder urns = ServiceManager.GetService<IUrnStringBuilder>();
			Assert.Equal("Server[@Name='O''Hara']/Database[@Name='Sales']", urns.BuildDatabaseUrn("O'Hara", "Sales"));
			Assert.Equal("ObjectExplorerAdapter", ServiceManager.Container.Resolve<IExplorerService>().GetType().Name);
		}
	}
}

namespace DbForge.Tests
{
	public class IntegrationServicesTests : IDisposable
	{
		private readonly HostFixture fixture = new HostFixture();

		public void Dispose()
		{
			fixture.Dispose();
		}

		[Fact]
		public void SettingsRolledBackComeBackUnchanged()
		{
			Microsoft.SqlServer.Management.UserSettings.Settings<Microsoft.SqlServer.Management.UserSettings.SqlStudio>.Current.Values["Font"] = "Consolas";
			ISSMSSettingsProtector protector = ServiceManager.GetService<ISSMSSettingsProtector>();
			protector.Save();
			Microsoft.SqlServer.Management.UserSettings.Settings<Microsoft.SqlServer.Management.UserSettings.SqlStudio>.Current.Values["Font"] = "Arial";
			protector.Rollback();
			Assert.Equal("Consolas", Microsoft.SqlServer.Management.UserSettings.Settings<Microsoft.SqlServer.Management.UserSettings.SqlStudio>.Current.Values["Font"]);
		}

		[Fact]
		public void ShellDataSourceGivesBackWhatWasSetAndTellsOfTheChange()
		{
			IVisualDataSource dataSource = ServiceManager.GetService<IVisualDataSource>();
			VisualPropertyChangedEventArgs change = null;
			dataSource.PropertyChanged += (sender, e) => change = e;
			dataSource.SetValue("ToolWindowBackground", 0x00FF00);
			Assert.Equal(0x00FF00, dataSource.GetValue("ToolWindowBackground"));
			Assert.True(dataSource.IsCustomValue("ToolWindowBackground"));
			Assert.Equal("ToolWindowBackground", change.PropertyName);
		}
	}
}
