using System;
using Devart.Shell;
using EnvDTE80;

namespace Devart.DbForge.Integration
{
	/// <summary>
	/// The host's services (DTE, shell, Object Explorer) by type.
	/// </summary>
	public interface IIntegratedServiceProvider : IServiceProvider
	{
		T GetService<T>();
	}

	/// <summary>
	/// Asks the host for its services and registers the add-in's implementations of the shell's services.
	/// </summary>
	public abstract class IntegratedServiceProvider : IIntegratedServiceProvider
	{
		private readonly DTE2 dte;
		private IServiceProvider serviceProvider;

		/// <param name="serviceProvider">The host's service provider; <b>null</b> to ask the DTE object.</param>
		protected IntegratedServiceProvider(DTE2 dte, IServiceProvider serviceProvider)
		{
			Guard.ArgumentNotNull(dte, "dte");
			this.dte = dte;
			this.serviceProvider = serviceProvider;
		}

		public object GetService(Type serviceType)
		{
			if (serviceType.IsInstanceOfType(dte))
				return dte;
			if (serviceProvider == null)
				serviceProvider = dte as IServiceProvider ?? new Microsoft.VisualStudio.Shell.ServiceProvider((Microsoft.VisualStudio.OLE.Interop.IServiceProvider)dte);
			return serviceProvider.GetService(serviceType);
		}

		public T GetService<T>()
		{
			return (T)GetService(typeof(T));
		}

		/// <summary>
		/// Registers the add-in's services.
		/// </summary>
		public abstract void Register();

		/// <summary>
		/// Registers <typeparamref name="TImplementation"/> as the service <typeparamref name="TService"/>, created when first asked for.
		/// </summary>
		protected void RegisterService<TService, TImplementation>() where TImplementation : TService, new()
		{
			ServiceManager.RegisterService<TService>(() => new TImplementation());
		}
	}
}
