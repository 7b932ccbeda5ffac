using System;
using System.Drawing;
using System.Windows;
using Devart.Shell;
using Microsoft.VisualStudio.TextManager.Interop;

namespace Devart.DbForge.Integration.Interfaces
{
	public interface IEditorAdapterService
	{
		FrameworkElement GetHostElement(IVsTextView textView);
	}

	/// <summary>
	/// Draws markers over the text of a host text view.
	/// </summary>
	public interface INativeTextHighlighter
	{
		event EventHandler LayoutChanged;

		void Attach(IVsTextView textView, EnvDTE80.DTE2 dte);

		FrameworkElement GetVisualElement();

		void ClearAdornments();

		System.Windows.Media.Geometry GetMarkerGeometry(int spanStart, int spanEnd, ref object span);

		void RenderMarker(Rectangle wordRange, Color backColor, Color borderColor, System.Drawing.Drawing2D.DashStyle dashStyle);
	}

	/// <summary>
	/// Opens SQL documents of the host with a text and a connection.
	/// </summary>
	public interface IOpenDocumentProvider
	{
		void OpenSqlDocument(IDbObject dbObject, string connectionString, Guid providerGuid, string database);

		void OpenSqlDocument(string text, string connectionString, Guid providerGuid);

		void OpenSqlDocument(string text, string connectionString, Guid providerGuid, string database);

		IDocument OpenBlankDocument(string extension, string connectionString, Guid providerGuid, string database);

		IDocument OpenDocumentFromFile(string fileName, string connectionString, Guid providerGuid, string database);
	}

	public class VisualPropertyChangedEventArgs : EventArgs
	{
		public VisualPropertyChangedEventArgs(string propertyName, object oldValue, object newValue)
		{
			PropertyName = propertyName;
			OldValue = oldValue;
			NewValue = newValue;
		}

		public string PropertyName { get; }

		public object OldValue { get; }

		public object NewValue { get; }
	}

	/// <summary>
	/// Values of the host's user interface (theme colors, fonts) by name.
	/// </summary>
	public interface IVisualDataSource
	{
		event EventHandler<VisualPropertyChangedEventArgs> PropertyChanged;

		bool IsCustomValue(string propertyName);

		object GetValue(string propertyName);

		void SetValue(string propertyName, object value);
	}

	/// <summary>
	/// Backs up the host's user settings and puts them back.
	/// </summary>
	public interface ISSMSSettingsProtector
	{
		void Save();

		void Rollback();
	}
}
