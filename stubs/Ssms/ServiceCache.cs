// Stand-in for SSMS's service cache (SSMS is not available here): the project of files opened outside a solution.
using Microsoft.VisualStudio.Shell.Interop;

namespace Microsoft.SqlServer.Management.UI.VSIntegration.ServiceCache
{
	public static class VsExternalFilesManager
	{
		/// <summary>
		/// The host's project of external files; the host sets it.
		/// </summary>
		public static IVsProject ExternalFilesProject { get; set; }

		public static int GetExternalFilesProject(out IVsProject project)
		{
			project = ExternalFilesProject;
			return project == null ? -2147467259 : 0;
		}
	}
}
