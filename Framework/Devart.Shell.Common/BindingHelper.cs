using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

namespace Devart.Shell.Common
{
	/// <summary>
	/// Binds a property of a control to a property of a view model, both ways.
	/// </summary>
	public static class BindingHelper
	{
		/// <summary>
		/// Binds <paramref name="propertyName"/> of <paramref name="component"/> to <paramref name="dataMember"/> of
		/// <paramref name="dataSource"/>: the control shows the view model's value and follows its PropertyChanged; the
		/// view model gets what the user enters (on each change or on validation, as <paramref name="updateMode"/> says).
		/// State that only the view model decides (Enabled, Visible, ContentVisible, DataSource) is not written back.
		/// The binding is a <see cref="Binding"/> of the control's DataBindings: clearing them ends it.
		/// </summary>
		public static void Bind<T>(T component, string propertyName, object dataSource, string dataMember, DataSourceUpdateMode updateMode)
		{
			Guard.ArgumentNotNull(component, "component");
			Guard.ArgumentNotNull(dataSource, "dataSource");
			if (IsViewModelState(propertyName))
				updateMode = DataSourceUpdateMode.Never;
			IBindableComponent bindable = component as IBindableComponent;
			INotifyPropertyChanged notifying = dataSource as INotifyPropertyChanged;
			if (bindable == null)
			{
				BindOneWay(component, propertyName, dataSource, dataMember);
				return;
			}
			Binding binding = new Binding(propertyName, dataSource, dataMember, true, updateMode);
			// A view model that can't give its value before its object is set is bound when it next changes.
			bool added = Showing(binding, () => TryAdd(bindable, binding));
			System.Reflection.EventInfo editValueChanged = component.GetType().GetEvent("EditValueChanged");
			if (updateMode == DataSourceUpdateMode.OnPropertyChanged && propertyName != "EditValue" && editValueChanged?.EventHandlerType == typeof(EventHandler))
			{
				// An editor's Text or Checked follows its edit value, which may change without their own change events.
				EventHandler write = null;
				write = (sender, e) =>
				{
					if (IsBound(bindable, binding))
					{
						if (binding.DataSourceUpdateMode != DataSourceUpdateMode.Never)
							binding.WriteValue();
					}
					else if (added)
						editValueChanged.RemoveEventHandler(component, write);
				};
				editValueChanged.AddEventHandler(component, write);
			}
			if (notifying == null)
				return;
			PropertyChangedEventHandler handler = null;
			handler = (sender, e) =>
			{
				if (!added)
				{
					added = Showing(binding, () => TryAdd(bindable, binding));
					return;
				}
				if (!IsBound(bindable, binding))
				{
					notifying.PropertyChanged -= handler;
					return;
				}
				if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == dataMember)
					Showing(binding, () => { binding.ReadValue(); return true; });
			};
			notifying.PropertyChanged += handler;
		}

		/// <summary>
		/// Shows the view model's value in the control with nothing written back meanwhile, as in .NET (Mono wrote a null
		/// shown as "" back as "", a change of the object).
		/// </summary>
		private static bool Showing(Binding binding, Func<bool> show)
		{
			DataSourceUpdateMode updateMode = binding.DataSourceUpdateMode;
			binding.DataSourceUpdateMode = DataSourceUpdateMode.Never;
			try
			{
				return show();
			}
			finally
			{
				binding.DataSourceUpdateMode = updateMode;
			}
		}

		private static bool TryAdd(IBindableComponent bindable, Binding binding)
		{
			try
			{
				bindable.DataBindings.Add(binding);
				// Mono leaves a binding removed from its control listening to both sides (.NET detaches it): once removed it moves no value.
				CollectionChangeEventHandler detach = null;
				detach = (sender, e) =>
				{
					if (IsBound(bindable, binding))
						return;
					binding.DataSourceUpdateMode = DataSourceUpdateMode.Never;
					binding.ControlUpdateMode = ControlUpdateMode.Never;
					bindable.DataBindings.CollectionChanged -= detach;
				};
				bindable.DataBindings.CollectionChanged += detach;
				return true;
			}
			catch (System.Reflection.TargetInvocationException)
			{
				bindable.DataBindings.Remove(binding);
				return false;
			}
		}

		private static bool IsBound(IBindableComponent bindable, Binding binding)
		{
			return System.Linq.Enumerable.Contains(System.Linq.Enumerable.Cast<Binding>(bindable.DataBindings), binding);
		}

		private static bool IsViewModelState(string propertyName)
		{
			return propertyName == "Enabled" || propertyName == "Visible" || propertyName == "ContentVisible" || propertyName == "DataSource";
		}

		/// <summary>
		/// Shows the view model's value in a component that has no DataBindings.
		/// </summary>
		private static void BindOneWay(object component, string propertyName, object dataSource, string dataMember)
		{
			PropertyInfo target = component.GetType().GetProperty(propertyName);
			PropertyInfo source = dataSource.GetType().GetProperty(dataMember);
			if (target == null || source == null)
				throw new ArgumentException(string.Format("Cannot bind {0}.{1} to {2}.{3}.", component.GetType().Name, propertyName, dataSource.GetType().Name, dataMember));
			Action push = () => target.SetValue(component, ConvertValue(source.GetValue(dataSource), target.PropertyType));
			push();
			INotifyPropertyChanged notifying = dataSource as INotifyPropertyChanged;
			if (notifying != null)
				notifying.PropertyChanged += (sender, e) =>
				{
					if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == dataMember)
						push();
				};
		}

		private static object ConvertValue(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value))
				return value;
			Type underlying = Nullable.GetUnderlyingType(type) ?? type;
			return underlying.IsEnum ? Enum.ToObject(underlying, value) : Convert.ChangeType(value, underlying);
		}
	}
}
