using System.Drawing;

namespace Devart.Shell.Plugins
{
	/// <summary>
	/// Images of the editors' buttons (blank placeholders of the right size: the pictures are not part of this source).
	/// </summary>
	public static class Resource
	{
		public static Image ReferenceTableRefresh => new Bitmap(16, 16);
	}
}
