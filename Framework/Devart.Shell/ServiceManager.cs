using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Devart.Shell.Common;

namespace Devart.Shell
{
	/// <summary>
	/// The shell's services: each is registered once by its interface and created when first asked for.
	/// </summary>
	public static partial class ServiceManager
	{
		private static readonly Dictionary<Type, Func<object>> factories = new Dictionary<Type, Func<object>>();
		private static readonly Dictionary<Type, object> services = new Dictionary<Type, object>();
		private static readonly Dictionary<Guid, IIocContainer> providerContainers = new Dictionary<Guid, IIocContainer>();
		private static IocContainer container = CreateRootContainer();

		/// <summary>
		/// Registers the service <typeparamref name="T"/>, created by <paramref name="factory"/> when first asked for.
		/// </summary>
		public static void RegisterService<T>(Func<object> factory)
		{
			lock (services)
			{
				services.Remove(typeof(T));
				factories[typeof(T)] = factory;
			}
		}

		public static void AddService<T>(T service)
		{
			RegisterService<T>(() => service);
		}

		public static bool IsServiceLoaded<T>()
		{
			lock (services)
				return services.ContainsKey(typeof(T));
		}

		public static T TryGetService<T>() where T : class
		{
			Func<object> factory;
			lock (services)
			{
				object service;
				if (services.TryGetValue(typeof(T), out service))
					return (T)service;
				if (!factories.TryGetValue(typeof(T), out factory) && !shellServices.TryGetValue(typeof(T), out factory))
					return null;
			}
			object created = factory();
			lock (services)
			{
				object service;
				if (services.TryGetValue(typeof(T), out service))
					return (T)service;
				services[typeof(T)] = created;
			}
			(created as IService)?.Load();
			OnServiceCreated();
			return (T)created;
		}

		public static T GetService<T>() where T : class
		{
			T service = TryGetService<T>();
			if (service == null)
				throw new InvalidOperationException(string.Format("Service {0} is not registered.", typeof(T).Name));
			return service;
		}

		/// <summary>
		/// Unloads every created service and forgets all registrations.
		/// </summary>
		public static void Reset()
		{
			List<object> loaded;
			lock (services)
			{
				loaded = new List<object>(services.Values);
				services.Clear();
				factories.Clear();
				providerContainers.Clear();
				container = CreateRootContainer();
			}
			foreach (IService service in loaded.OfType<IService>())
			{
				try
				{
					service.Unload();
				}
				catch (Exception exception)
				{
					Tracer.WriteException(exception);
				}
			}
		}

		/// <summary>
		/// The root IoC container.
		/// </summary>
		public static IIocContainer Container => container;

		/// <summary>
		/// Gets the IoC container of a data provider; its registrations fall back on the root container.
		/// </summary>
		public static IIocContainer GetContainer(Guid providerId)
		{
			lock (services)
			{
				IIocContainer providerContainer;
				if (!providerContainers.TryGetValue(providerId, out providerContainer))
					providerContainers[providerId] = providerContainer = new IocContainer(container);
				return providerContainer;
			}
		}

		public static IFeatureService Features => GetService<IFeatureService>();

		public static IWindowService Windows => GetService<IWindowService>();

		public static ICommandService Commands => GetService<ICommandService>();

		public static IPropertyBrowserService PropertyBrowser => GetService<IPropertyBrowserService>();

		public static IDocumentService Documents => GetService<IDocumentService>();

		public static IMessageService Messages => GetService<IMessageService>();

		public static IShell Shell => GetService<IShell>();

		public static IWin32Window MainWindow => TryGetService<IShell>()?.MainWindow;

		/// <summary>
		/// Reports an exception that an action raised: traced, then shown to the user.
		/// </summary>
		public static void HandleException(object sender, Exception exception)
		{
			// The user's cancel (a question or preview answered Cancel) is no error.
			if (exception is OperationCanceledException)
				return;
			Tracer.WriteException(exception);
			TryGetService<IMessageService>()?.ShowError(MainWindow, exception.Message);
		}
	}
}
