using System;
using System.Collections.Generic;

namespace Devart.Shell.Interfaces
{
	/// <summary>
	/// The data a document factory keeps for a document: its provider and named properties.
	/// </summary>
	public class BaseDocData : IPropertyProvider
	{
		private readonly Dictionary<string, object> properties = new Dictionary<string, object>();

		public Guid Provider { get; set; }

		public bool IsPropertySupported(string name)
		{
			return name == "Provider" || properties.ContainsKey(name);
		}

		public object GetProperty(string name)
		{
			object value;
			return name == "Provider" ? Provider : properties.TryGetValue(name, out value) ? value : null;
		}

		public void SetProperty(string name, object value)
		{
			if (name == "Provider")
				Provider = (Guid)value;
			else
				properties[name] = value;
		}
	}
}
