using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Devart.Shell.Common.Utils
{
	public static class MiscUtils
	{
		/// <summary>
		/// Puts <paramref name="newControl"/> where <paramref name="oldControl"/> stands (parent, bounds, dock, anchor, tab order) and
		/// makes it the one the caller holds; the old one is disposed when <paramref name="disposeOld"/>.
		/// </summary>
		public static void SubstituteControl<T>(object replacement, ref T oldControl, bool disposeOld) where T : Control
		{
			Control newControl = (Control)replacement;
			Control old = oldControl;
			Control parent = old.Parent;
			newControl.Bounds = old.Bounds;
			newControl.Dock = old.Dock;
			newControl.Anchor = old.Anchor;
			newControl.TabIndex = old.TabIndex;
			newControl.Name = old.Name;
			if (parent != null)
			{
				int index = parent.Controls.GetChildIndex(old);
				parent.Controls.Remove(old);
				parent.Controls.Add(newControl);
				parent.Controls.SetChildIndex(newControl, index);
			}
			if (disposeOld)
				old.Dispose();
			oldControl = newControl as T;
		}

		public static void SetDataToClipboard(string text, string format)
		{
			if (!string.IsNullOrEmpty(text))
				Clipboard.SetData(format, text);
		}

		public static string RemoveEmptyLines(string text)
		{
			if (string.IsNullOrEmpty(text))
				return text;
			return string.Join(Environment.NewLine, text.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None).Where(line => line.Trim().Length > 0));
		}

		/// <summary>
		/// Whether two document monikers name the same document (file paths compare without case).
		/// </summary>
		public static bool CompareMonikers(string moniker1, string moniker2)
		{
			return string.Equals(moniker1, moniker2, StringComparison.OrdinalIgnoreCase);
		}
	}

	public static class WinUtils
	{
		private static float? scaleFactor;

		/// <summary>
		/// The screen's DPI against the 96 DPI the layouts were made for.
		/// </summary>
		public static float ScaleFactor
		{
			get
			{
				if (scaleFactor == null)
					using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
						scaleFactor = graphics.DpiX / 96f;
				return scaleFactor.Value;
			}
		}

		public static bool SystemHasLargeFonts => ScaleFactor > 1f;
	}

	public static class FileUtils
	{
		public static string ReplaceInvalidCharacters(string name, char[] invalidCharacters, string replacement)
		{
			if (string.IsNullOrEmpty(name))
				return name;
			StringBuilder builder = new StringBuilder(name.Length);
			foreach (char character in name)
			{
				if (Array.IndexOf(invalidCharacters, character) >= 0)
					builder.Append(replacement);
				else
					builder.Append(character);
			}
			return builder.ToString();
		}

		/// <summary>
		/// Makes a document name usable as a file name.
		/// </summary>
		public static string ValidateDocumentName(string name)
		{
			return ReplaceInvalidCharacters(name, Path.GetInvalidFileNameChars(), "_");
		}
	}
}

namespace Devart.Shell.Common.Utils
{
	public static class XmlHelper
	{
		/// <summary>
		/// Moves <paramref name="reader"/> to the next tag, which must be the start (or, when <paramref name="end"/>, the end)
		/// tag <paramref name="name"/>; reads past an end tag.
		/// </summary>
		public static void CheckTag(System.Xml.XmlReader reader, string name, bool end)
		{
			reader.MoveToContent();
			System.Xml.XmlNodeType expected = end ? System.Xml.XmlNodeType.EndElement : System.Xml.XmlNodeType.Element;
			if (reader.NodeType != expected || reader.Name != name)
				throw new System.Xml.XmlException(string.Format("<{0}{1}> expected, {2} <{3}> found.", end ? "/" : string.Empty, name, reader.NodeType, reader.Name));
			if (end)
				reader.ReadEndElement();
		}
	}

	public static class RegUtils
	{
		/// <summary>
		/// Where files are saved unless the user picks another folder: a path in the user's documents folder.
		/// </summary>
		public static string DefaultFileDirectory => System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), "dbForge Studio") + System.IO.Path.DirectorySeparatorChar;
	}
}
