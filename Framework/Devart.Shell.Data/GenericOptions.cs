using System.Collections.Generic;
using Devart.Shell.Common.OptionGroup;

namespace Devart.Shell.Data
{
	/// <summary>
	/// An option group made of other option groups: its options are theirs.
	/// </summary>
	public interface IOptionGroupsContainer
	{
		void RegisterOptionGroup(IOptionGroup group);
	}

	/// <summary>
	/// An option group of the given options with their defaults.
	/// </summary>
	public class GenericOptions : SimpleOptionGroup
	{
		public GenericOptions(IEnumerable<KeyValuePair<string, object>> options)
		{
			foreach (KeyValuePair<string, object> option in options)
				AddOption(option.Key, option.Value);
		}
	}
}
