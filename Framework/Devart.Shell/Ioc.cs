using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Devart.Shell
{
	/// <summary>
	/// Resolves registered services, building them with their constructor's dependencies.
	/// </summary>
	public interface IIocContainer
	{
		T Resolve<T>(params object[] args);

		T Resolve<T>(string name, params object[] args);

		bool IsRegistered<T>();

		bool IsRegistered<T>(string name);

		/// <summary>
		/// A dependency on <typeparamref name="T"/> resolved when its value is first asked for.
		/// </summary>
		IIocDependency<T> CreateDependency<T>();
	}

	public interface IIocDependency<T>
	{
		T Value { get; }
	}

	public interface IIocContainerBuilder
	{
		/// <summary>
		/// Registers <paramref name="implementation"/> as <paramref name="service"/> under <paramref name="name"/> (or none).
		/// </summary>
		void Register(Type implementation, Type service, string name, bool singleton);

		void RegisterInstance(Type service, object instance, string name);
	}

	/// <summary>
	/// A module that registers its types in a container; found by <see cref="IocRegistrationAttribute"/>.
	/// </summary>
	public interface IIocModuleRegistration
	{
		void Register(IIocContainerBuilder builder);
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class IocRegistrationAttribute : Attribute
	{
		/// <summary>
		/// The feature the module belongs to; the module is registered only when it is available.
		/// </summary>
		public string Feature { get; set; }
	}

	public static class IocContainerExtentions
	{
		public static void Register<TImplementation, TService>(this IIocContainerBuilder builder, string name = null) where TImplementation : TService
		{
			builder.Register(typeof(TImplementation), typeof(TService), name, false);
		}

		public static void RegisterSingletone<TImplementation, TService>(this IIocContainerBuilder builder, string name = null) where TImplementation : TService
		{
			builder.Register(typeof(TImplementation), typeof(TService), name, true);
		}

		public static T Resolve<T>(this IIocContainer container, params object[] args)
		{
			return container.Resolve<T>(args);
		}

		public static void RegisterInstance<TService>(this IIocContainerBuilder builder, TService instance, string name = null)
		{
			builder.RegisterInstance(typeof(TService), instance, name);
		}

		/// <summary>
		/// Registers every module of <paramref name="assembly"/> marked with <see cref="IocRegistrationAttribute"/> whose feature is available.
		/// </summary>
		public static void RegisterModules(this IIocContainerBuilder builder, Assembly assembly, Func<string, bool> isFeatureAvailable)
		{
			foreach (Type type in Devart.DbForge.ReflectionUtils.GetLoadableTypes(assembly).Where(t => typeof(IIocModuleRegistration).IsAssignableFrom(t) && !t.IsAbstract))
			{
				IocRegistrationAttribute attribute = type.GetCustomAttribute<IocRegistrationAttribute>();
				if (attribute != null && (attribute.Feature == null || isFeatureAvailable(attribute.Feature)))
					((IIocModuleRegistration)Activator.CreateInstance(type)).Register(builder);
			}
		}
	}

	/// <summary>
	/// A container with an optional parent: what is not registered here is resolved by the parent.
	/// </summary>
	public class IocContainer : IIocContainer, IIocContainerBuilder
	{
		private class Registration
		{
			public Type Implementation;
			public bool Singleton;
			public object Instance;
		}

		private readonly IocContainer parent;
		private readonly Dictionary<string, Registration> registrations = new Dictionary<string, Registration>();

		public IocContainer(IocContainer parent)
		{
			this.parent = parent;
		}

		private static string Key(Type service, string name)
		{
			return service.FullName + "|" + name;
		}

		public void Register(Type implementation, Type service, string name, bool singleton)
		{
			lock (registrations)
				registrations[Key(service, name)] = new Registration { Implementation = implementation, Singleton = singleton };
		}

		public void RegisterInstance(Type service, object instance, string name)
		{
			lock (registrations)
				registrations[Key(service, name)] = new Registration { Instance = instance, Singleton = true };
		}

		private Registration Find(Type service, string name)
		{
			Registration registration;
			lock (registrations)
				registrations.TryGetValue(Key(service, name), out registration);
			return registration ?? parent?.Find(service, name);
		}

		public bool IsRegistered<T>()
		{
			return IsRegistered<T>(null);
		}

		public bool IsRegistered<T>(string name)
		{
			return Find(typeof(T), name) != null;
		}

		public IIocDependency<T> CreateDependency<T>()
		{
			return new Dependency<T>(this);
		}

		private class Dependency<T> : IIocDependency<T>
		{
			private readonly IocContainer container;
			private T value;
			private bool resolved;

			public Dependency(IocContainer container)
			{
				this.container = container;
			}

			public T Value
			{
				get
				{
					if (!resolved)
					{
						value = container.Resolve<T>();
						resolved = true;
					}
					return value;
				}
			}
		}

		public T Resolve<T>(params object[] args)
		{
			return (T)Resolve(typeof(T), null, args);
		}

		public T Resolve<T>(string name, params object[] args)
		{
			return (T)Resolve(typeof(T), name, args);
		}

		private object Resolve(Type service, string name, object[] args)
		{
			if (service == typeof(IIocContainer))
				return this;
			Registration registration = Find(service, name);
			if (registration == null)
				throw new InvalidOperationException(string.Format("Type {0} is not registered{1}.", service.FullName, name == null ? string.Empty : " as \"" + name + "\""));
			if (!registration.Singleton)
				return Create(registration.Implementation, args ?? new object[0]);
			lock (registration)
				return registration.Instance ?? (registration.Instance = Create(registration.Implementation, args ?? new object[0]));
		}

		/// <summary>
		/// Creates <paramref name="type"/> with the constructor that takes the given arguments in order, its other
		/// parameters resolved from the container; the constructor with the most parameters it can fill wins.
		/// </summary>
		private object Create(Type type, object[] args)
		{
			foreach (ConstructorInfo constructor in type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).OrderByDescending(c => c.GetParameters().Length))
			{
				object[] values;
				if (TryFill(constructor.GetParameters(), args, out values))
					return constructor.Invoke(values);
			}
			throw new InvalidOperationException(string.Format("No constructor of {0} takes the given {1} argument(s).", type.FullName, args.Length));
		}

		private bool TryFill(ParameterInfo[] parameters, object[] args, out object[] values)
		{
			values = new object[parameters.Length];
			int next = 0;
			for (int i = 0; i < parameters.Length; i++)
			{
				Type parameterType = parameters[i].ParameterType;
				if (next < args.Length && (args[next] == null ? !parameterType.IsValueType : parameterType.IsInstanceOfType(args[next])))
					values[i] = args[next++];
				else if (parameterType == typeof(IIocContainer))
					values[i] = this;
				else if (parameterType.IsInterface && Find(parameterType, null) != null)
					values[i] = Resolve(parameterType, null, null);
				else
					return false;
			}
			return next == args.Length;
		}
	}
}
