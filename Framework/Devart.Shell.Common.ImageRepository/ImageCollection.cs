using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Devart.Shell.Common.ImageRepository
{
	/// <summary>
	/// A list of images that controls show by index; it stands wherever an <see cref="ImageList"/> is asked for.
	/// </summary>
	public class ImageCollection : Component
	{
		public ImageCollection(IContainer container)
		{
			container?.Add(this);
		}

		public ImageList Images { get; } = new ImageList { ColorDepth = ColorDepth.Depth32Bit };

		public Size ImageSize
		{
			get { return Images.ImageSize; }
			set { Images.ImageSize = value; }
		}

		public int Count => Images.Images.Count;

		public void Add(Image image)
		{
			Images.Images.Add(image);
		}

		public static implicit operator ImageList(ImageCollection collection)
		{
			return collection?.Images;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				Images.Dispose();
			base.Dispose(disposing);
		}
	}
}
