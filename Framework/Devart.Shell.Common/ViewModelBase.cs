using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Devart.Shell.Common
{
	/// <summary>
	/// A view model: tells its views which property changed.
	/// </summary>
	public class ViewModelBase : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnPropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>
		/// Raises <see cref="PropertyChanged"/> for <paramref name="propertyName"/> whenever <paramref name="source"/>
		/// raises it for <paramref name="sourcePropertyName"/>.
		/// </summary>
		protected void TranslatePropertyChange(string propertyName, INotifyPropertyChanged source, string sourcePropertyName)
		{
			if (source == null)
				return;
			source.PropertyChanged += (sender, e) =>
			{
				if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == sourcePropertyName)
					OnPropertyChanged(propertyName);
			};
		}
	}

	/// <summary>
	/// The base of views shown for a view model.
	/// </summary>
	public class ViewBase : UserControl
	{
		public ViewBase()
		{
			Font = VisualStyleConstants.FontUI;
		}
	}
}
