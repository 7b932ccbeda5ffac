using System.Drawing;

namespace Devart.Shell.Images
{
	/// <summary>
	/// Names of the shell's vector images.
	/// </summary>
	public static class ShellImages
	{
		public const string Warning = "Warning";
	}

	/// <summary>
	/// Renders a vector image to a bitmap of the given size (a blank placeholder: the pictures are not part of this source).
	/// </summary>
	public static class XamlImage
	{
		public static Image Load(string name, int width, int height, bool scale)
		{
			return new Bitmap(width, height);
		}
	}
}
