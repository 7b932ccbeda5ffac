using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Devart.Shell
{
	/// <summary>
	/// Colors of the visual style, also the tint an image is drawn in.
	/// </summary>
	public enum SkinColors
	{
		All,
		Blue,
		Bluish,
		Dark,
		DisabledText,
		MainText,
		TextDisabledColorID,
		Window,
		WindowText
	}

	/// <summary>
	/// Named images of the shell.
	/// </summary>
	public enum ImageName
	{
		Add = 10001,
		Find,
		InsertBefore,
		MoveDown,
		MoveUp,
		PrimaryKey,
		Trash
	}

	/// <summary>
	/// Ids of the shell's images by use.
	/// </summary>
	public static class ImageIndices
	{
		public const int Remove = 8;
		public const int DeleteColumn = 52;
		public const int MoveDown = 54;
		public const int MoveUp = 55;
	}

	/// <summary>
	/// The shell's images by id, all kept in one image list so that controls can show them by index.
	/// </summary>
	public interface IImageService
	{
		ImageList ImageList { get; }

		Size ImageSize { get; }

		Image GetImage(int imageId);

		Image GetImage(int imageId, SkinColors colors);

		/// <summary>
		/// The image <paramref name="imageId"/> drawn at the given size.
		/// </summary>
		Image GetImage(int imageId, int width, int height);

		int GetImageIndex(int imageId);

		int GetImageIndex(int imageId, SkinColors colors);

		int GetImageIndex(ImageName name);

		int GetImageIndex(ImageName name, SkinColors colors);
	}

	/// <summary>
	/// Blank placeholder images of the right size (the product's pictures are not part of this source).
	/// </summary>
	public class ImageService : IImageService
	{
		private readonly Dictionary<string, int> indices = new Dictionary<string, int>();

		public ImageList ImageList { get; } = new ImageList { ImageSize = new Size(16, 16), ColorDepth = ColorDepth.Depth32Bit };

		public Size ImageSize => ImageList.ImageSize;

		public Image GetImage(int imageId)
		{
			return GetImage(imageId, SkinColors.All);
		}

		public Image GetImage(int imageId, SkinColors colors)
		{
			return ImageList.Images[GetImageIndex(imageId, colors)];
		}

		public Image GetImage(int imageId, int width, int height)
		{
			return new Bitmap(GetImage(imageId), width, height);
		}

		public int GetImageIndex(int imageId)
		{
			return GetImageIndex(imageId, SkinColors.All);
		}

		public int GetImageIndex(int imageId, SkinColors colors)
		{
			string key = imageId + "/" + colors;
			lock (indices)
			{
				int index;
				if (!indices.TryGetValue(key, out index))
				{
					ImageList.Images.Add(key, new Bitmap(ImageSize.Width, ImageSize.Height));
					indices[key] = index = ImageList.Images.Count - 1;
				}
				return index;
			}
		}

		public int GetImageIndex(ImageName name)
		{
			return GetImageIndex((int)name, SkinColors.All);
		}

		public int GetImageIndex(ImageName name, SkinColors colors)
		{
			return GetImageIndex((int)name, colors);
		}
	}

	/// <summary>
	/// Colors and fonts of the visual style; <see cref="StyleChanged"/> is raised when the user picks another.
	/// </summary>
	public interface IVisualStyleService
	{
		event EventHandler StyleChanged;

		Color GetColor(SkinColors color);
	}

	public class VisualStyleService : IVisualStyleService
	{
		public event EventHandler StyleChanged;

		public Color GetColor(SkinColors color)
		{
			switch (color)
			{
				case SkinColors.DisabledText:
				case SkinColors.TextDisabledColorID:
					return SystemColors.GrayText;
				case SkinColors.Window:
					return SystemColors.Window;
				case SkinColors.Blue:
				case SkinColors.Bluish:
					return SystemColors.Highlight;
				default:
					return SystemColors.WindowText;
			}
		}

		public void OnStyleChanged()
		{
			StyleChanged?.Invoke(this, EventArgs.Empty);
		}
	}

	public static class VisualStyleConstants
	{
		// One font for all: SystemFonts makes a new font on each call, which nothing disposes.
		public static Font FontUI { get; } = SystemFonts.MessageBoxFont ?? Control.DefaultFont;
	}
}

namespace Devart.Shell.Controls
{
	/// <summary>
	/// Ids of the images built into the controls.
	/// </summary>
	public static class DevartEmbeddedImages
	{
		public const int Refresh16 = 2701;
	}
}
