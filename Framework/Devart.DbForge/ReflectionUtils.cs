using System;
using System.Reflection;

namespace Devart.DbForge
{
	/// <summary>
	/// Reads members, creates instances and joins events of types known only by name.
	/// </summary>
	public static class ReflectionUtils
	{
		private const BindingFlags AnyMember = BindingFlags.Public | BindingFlags.NonPublic;

		/// <summary>
		/// Gets the value of the field or property <paramref name="name"/> of an object, or a static one of a <see cref="Type"/>.
		/// </summary>
		public static T Get<T>(object target, string name)
		{
			Guard.ArgumentNotNull(target, "target");
			Type type = target as Type;
			BindingFlags flags = AnyMember | (type != null ? BindingFlags.Static : BindingFlags.Instance);
			object instance = type != null ? null : target;
			for (type = type ?? target.GetType(); type != null; type = type.BaseType)
			{
				PropertyInfo property = type.GetProperty(name, flags | BindingFlags.DeclaredOnly);
				if (property != null)
					return (T)property.GetValue(instance, null);
				FieldInfo field = type.GetField(name, flags | BindingFlags.DeclaredOnly);
				if (field != null)
					return (T)field.GetValue(instance);
			}
			throw new MissingMemberException(target.GetType().FullName, name);
		}

		/// <summary>
		/// The types of <paramref name="assembly"/> that can be loaded here (those that need a missing assembly, such as WPF under Mono, left out).
		/// </summary>
		public static Type[] GetLoadableTypes(Assembly assembly)
		{
			try
			{
				return assembly.GetTypes();
			}
			catch (ReflectionTypeLoadException exception)
			{
				return Array.FindAll(exception.Types, type => type != null);
			}
		}

		public static object CreateInstance(Type type, params object[] args)
		{
			return Activator.CreateInstance(type, AnyMember | BindingFlags.Instance, null, args, null);
		}

		/// <summary>
		/// Adds a handler to the event <paramref name="eventName"/> of an object, converting it to the event's delegate type.
		/// </summary>
		public static void AddEventHandler(object target, string eventName, Delegate handler)
		{
			Guard.ArgumentNotNull(target, "target");
			EventInfo eventInfo = target.GetType().GetEvent(eventName, AnyMember | BindingFlags.Instance);
			if (eventInfo == null)
				throw new MissingMemberException(target.GetType().FullName, eventName);
			eventInfo.GetAddMethod(true).Invoke(target, new object[] { Delegate.CreateDelegate(eventInfo.EventHandlerType, handler.Target, handler.Method) });
		}
	}
}
