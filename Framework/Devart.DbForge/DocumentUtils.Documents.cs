using System.Linq;
using Devart.Shell;

namespace Devart.DbForge
{
	public static partial class DocumentUtils
	{
		/// <summary>
		/// The open object document of the kind <paramref name="objectType"/> that is not pinned, to show another object in; null if none.
		/// </summary>
		public static IDocument FindUnpinnedObjectDocument(string objectType)
		{
			return ServiceManager.Documents.Documents.OfType<IDbObjectDocument>().FirstOrDefault(document => !document.IsPinned && document.DbObject != null && document.DbObject.ObjectType == objectType);
		}
	}
}
