using System;
using System.Collections.Generic;
using System.Drawing;
using Devart.DbForge.Interfaces;
using Devart.Shell;

namespace Devart.DbForge.Utils
{
	/// <summary>
	/// Popups of the add-in inside the host, whose menus come from the package's command table.
	/// </summary>
	public abstract class AddinPopupServiceBase : IPopupService
	{
		private readonly Dictionary<Type, object> popupProviders = new Dictionary<Type, object>();

		public virtual void ShowPopup(string barName, Point location, ICommandTarget commandTarget)
		{
		}

		public void RegisterPopupProvider(Type objectType, object provider)
		{
			popupProviders[objectType] = provider;
		}

		/// <summary>
		/// The provider registered for <paramref name="objectType"/> or its nearest base type.
		/// </summary>
		public virtual object GetPopupProvider(Type objectType)
		{
			for (Type type = objectType; type != null; type = type.BaseType)
			{
				object provider;
				if (popupProviders.TryGetValue(type, out provider))
					return provider;
			}
			return null;
		}
	}
}
