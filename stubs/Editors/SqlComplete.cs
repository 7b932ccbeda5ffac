// Stands in for dbForge SQL Complete's code completion, which is not to be had here: editors are "hosted" without
// completion windows, and server scopes are not collected.
using Devart.DbForge;
using Devart.Shell;

namespace Devart.DbForge.StandIns
{
	/// <summary>
	/// Code completion joined to nothing: it only keeps whether the editor is hosted.
	/// </summary>
	public class SqlCompleteStandIn : ISqlCompleteWindowMultiHostHelper
	{
		public SqlCompleteStandIn(IIocContainer container, object editor, IDocument document)
		{
		}

		public bool IsHosted { get; private set; }

		public void CreateAdapterHelpers(object host)
		{
			IsHosted = true;
		}

		public void RemoveAdapterHelpers()
		{
			IsHosted = false;
		}

		public void Dispose()
		{
			IsHosted = false;
		}
	}
}

namespace Devart.DbForge
{
	/// <summary>
	/// Code completion's scopes: without completion there is nothing to collect.
	/// </summary>
	public static class SqlCompleteUtils
	{
		public static void AddServerScope(IDataConnectionSupport connectionSupport, string database, bool refresh, bool loadObjects)
		{
		}
	}
}
