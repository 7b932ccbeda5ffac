using System.Collections.Generic;

namespace Devart.Shell
{
	/// <summary>
	/// Named options with values.
	/// </summary>
	public interface IOptionGroup
	{
		IEnumerable<string> OptionNames { get; }

		bool IsOptionSupported(string name);

		object GetValue(string name);

		object GetDefaultValue(string name);

		void SetValue(string name, object value);
	}

	/// <summary>
	/// Says how the options of a group are shown and edited; names are option names.
	/// </summary>
	public interface IOptionGroupController
	{
		string GetName(object context, IOptionGroup group, string name);

		string GetDisplayText(object context, IOptionGroup group, string name);

		string GetDescription(object context, IOptionGroup group, string name);

		bool IsEnabled(object context, IOptionGroup group, string name);

		bool IsVisible(object context, IOptionGroup group, string name);

		object GetDefaultValue(object context, IOptionGroup group, string name);

		object GetValue(object context, IOptionGroup group, string name);

		/// <summary>
		/// Sets the option; <paramref name="optionsToRefresh"/> gets the names of the options whose values changed with it.
		/// </summary>
		bool SetValue(object context, IOptionGroup group, string name, object value, IList<string> optionsToRefresh);

		bool OnValueChanging(object context, IOptionGroup group, string name, object newValue, IList<string> optionsToRefresh);
	}
}
