/*
 * Describes option groups through attributes read by reflection. OptionGroupInfo is built once per
 * type and cached under a lock; it holds the categories, the [Persistent] public instance
 * properties in display order, and a controller instance. OptionGroup looks up each option by name
 * in that cached info to get, set or default its value, converting incoming values to the
 * property's type. SimpleOptionGroup keeps its options in two dictionaries instead, filled by
 * AddOption before any get or set. Both throw ArgumentException for an unknown option name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace Devart.Shell.Common.OptionGroup
{
	/// <summary>
	/// An option that is kept: the editor lists it and copies it.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class PersistentAttribute : Attribute
	{
	}

	/// <summary>
	/// The place of an option within its category.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class SortOrderAttribute : Attribute
	{
		public SortOrderAttribute(int order)
		{
			Order = order;
		}

		public int Order { get; }
	}

	/// <summary>
	/// A category of the options of a group: its caption and description are keys of <see cref="ResourceType"/>.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class CategoryInfoAttribute : Attribute
	{
		public CategoryInfoAttribute(string name, Type resourceType, string captionKey, string descriptionKey, int imageIndex, int order)
		{
			Name = name;
			ResourceType = resourceType;
			CaptionKey = captionKey;
			DescriptionKey = descriptionKey;
			ImageIndex = imageIndex;
			Order = order;
		}

		public string Name { get; }

		public Type ResourceType { get; }

		public string CaptionKey { get; }

		public string DescriptionKey { get; }

		public int ImageIndex { get; }

		public int Order { get; }

		/// <summary>
		/// Falls back to Name when ResourceType is null or has no string property named by the key;
		/// Description falls back to the empty string instead.
		/// </summary>
		public string Caption => GetResource(CaptionKey) ?? Name;

		public string Description => GetResource(DescriptionKey) ?? string.Empty;

		private string GetResource(string key)
		{
			// The key names a static property of any visibility; a missing property or a value
			// that is not a string yields null.
			return ResourceType?.GetProperty(key, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static)?.GetValue(null) as string;
		}
	}

	/// <summary>
	/// The <see cref="IOptionGroupController"/> type of an option group.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class OptionGroupControllerAttribute : Attribute
	{
		public OptionGroupControllerAttribute(Type controllerType)
		{
			ControllerType = controllerType;
		}

		public Type ControllerType { get; }
	}

	/// <summary>
	/// What the attributes of an option group type say: its options in order, categories and controller.
	/// </summary>
	public class OptionGroupInfo
	{
		/// <summary>
		/// Keyed by exact runtime type and never pruned, so each type's attributes are read and its
		/// controller created only once for the whole process.
		/// </summary>
		private static readonly Dictionary<Type, OptionGroupInfo> infos = new Dictionary<Type, OptionGroupInfo>();

		private OptionGroupInfo(Type type)
		{
			Categories = type.GetCustomAttributes<CategoryInfoAttribute>(true).OrderBy(c => c.Order).ToList();
			// Options sort first by the index of their [Category] in the ordered Categories; a
			// property with no category or an unlisted one gets -1 from FindIndex and comes first.
			// Within a category, [SortOrder] sorts and a missing one counts as int.MaxValue, so it
			// goes last. Example: categories A (Order 1) and B (Order 0) give B index 0 and A
			// index 1, so every B option precedes A's.
			Options = type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
				.Where(p => p.IsDefined(typeof(PersistentAttribute), true))
				.OrderBy(p => Categories.FindIndex(c => c.Name == p.GetCustomAttribute<CategoryAttribute>()?.Category))
				.ThenBy(p => p.GetCustomAttribute<SortOrderAttribute>()?.Order ?? int.MaxValue)
				.ToList();
			Type controllerType = type.GetCustomAttribute<OptionGroupControllerAttribute>(true)?.ControllerType;
			// One controller instance is shared by every group of this type; its type needs a
			// public parameterless constructor for Activator.CreateInstance.
			Controller = controllerType == null ? null : (IOptionGroupController)Activator.CreateInstance(controllerType);
		}

		public static OptionGroupInfo FromType(Type type)
		{
			lock (infos)
			{
				OptionGroupInfo info;
				// Lookup and store happen inside one lock, so two threads cannot build separate
				// infos for the same type.
				if (!infos.TryGetValue(type, out info))
					infos[type] = info = new OptionGroupInfo(type);
				return info;
			}
		}

		public List<CategoryInfoAttribute> Categories { get; }

		public List<PropertyInfo> Options { get; }

		public IOptionGroupController Controller { get; }

		public string GetCategory(string option)
		{
			// Null when no option has this name or the option has no [Category].
			return Options.FirstOrDefault(p => p.Name == option)?.GetCustomAttribute<CategoryAttribute>()?.Category;
		}
	}

	/// <summary>
	/// An option group whose options are its [Persistent] properties.
	/// </summary>
	public abstract class OptionGroup : IOptionGroup
	{
		/// <summary>
		/// Every member goes through the locked cache lookup rather than holding the info in a
		/// field.
		/// </summary>
		private OptionGroupInfo Info => OptionGroupInfo.FromType(GetType());

		public IEnumerable<string> OptionNames => Info.Options.Select(p => p.Name);

		public bool IsOptionSupported(string name)
		{
			return Info.Options.Any(p => p.Name == name);
		}

		public object GetValue(string name)
		{
			return Find(name).GetValue(this);
		}

		/// <summary>
		/// The option's [DefaultValue], or the default of its type.
		/// </summary>
		public object GetDefaultValue(string name)
		{
			PropertyInfo property = Find(name);
			DefaultValueAttribute attribute = property.GetCustomAttribute<DefaultValueAttribute>();
			if (attribute != null)
				return attribute.Value;
			// Example: an int option without [DefaultValue] gives 0, while a string option gives
			// null.
			return property.PropertyType.IsValueType ? Activator.CreateInstance(property.PropertyType) : null;
		}

		public void SetValue(string name, object value)
		{
			PropertyInfo property = Find(name);
			// A Nullable<T> option converts incoming values to T.
			Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
			if (value != null && !type.IsInstanceOfType(value))
				value = type.IsEnum ? Enum.ToObject(type, value) : Convert.ChangeType(value, type);
			property.SetValue(this, value);
		}

		private PropertyInfo Find(string name)
		{
			PropertyInfo property = Info.Options.FirstOrDefault(p => p.Name == name);
			if (property == null)
				throw new ArgumentException(string.Format("{0} has no option {1}.", GetType().Name, name), "name");
			return property;
		}
	}

	/// <summary>
	/// An option group of options added by name with their defaults.
	/// </summary>
	public class SimpleOptionGroup : IOptionGroup
	{
		private readonly Dictionary<string, object> values = new Dictionary<string, object>();
		private readonly Dictionary<string, object> defaults = new Dictionary<string, object>();

		public IEnumerable<string> OptionNames => values.Keys;

		public void AddOption(string name, object defaultValue)
		{
			// Adding a name again overwrites both its current value and its default.
			values[name] = defaultValue;
			defaults[name] = defaultValue;
		}

		public object GetDefaultValue(string name)
		{
			// Called only so an unknown name throws the same ArgumentException as GetValue rather
			// than the dictionary's KeyNotFoundException.
			GetValue(name);
			return defaults[name];
		}

		public bool IsOptionSupported(string name)
		{
			return values.ContainsKey(name);
		}

		public object GetValue(string name)
		{
			object value;
			if (!values.TryGetValue(name, out value))
				throw new ArgumentException(string.Format("No option {0}.", name), "name");
			return value;
		}

		public void SetValue(string name, object value)
		{
			if (!values.ContainsKey(name))
				throw new ArgumentException(string.Format("No option {0}.", name), "name");
			// Stores the value as given, with no conversion to the default's type.
			values[name] = value;
		}
	}
}
