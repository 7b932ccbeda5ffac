/*
 * Unit checks of the shell's event aggregator, two-way data binding, options service and
 * container. Each test builds its own objects and shares no state with the others. The nested
 * event, view model and greeter types exist only to give these checks a payload, a property that
 * raises change notices, and an interface to register and resolve.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Devart.Shell;
using Devart.Shell.Common;
using Devart.Shell.Common.OptionGroup;
using Xunit;

namespace DbForge.Tests
{
	/// <summary>
	/// The rules of the shell framework that the editors rest on.
	/// </summary>
	public class ShellFrameworkTests
	{
		private class NameEvent : CompositePresentationEvent<string>
		{
		}

		private class NameSenderEvent : CompositePresentationEventWithSender<string>
		{
		}

		private class NameViewModel : ViewModelBase
		{
			/// <summary>
			/// Starts as Table1, which the binding test expects the editor to show once the form is
			/// up.
			/// </summary>
			private string name = "Table1";

			public string Name
			{
				get { return name; }
				set
				{
					// Returning early on an equal value means a set to the same name raises no
					// change notice.
					if (name == value)
						return;
					name = value;
					OnPropertyChanged("Name");
				}
			}
		}

		private interface IGreeter
		{
			string Greet();
		}

		private class Greeter : IGreeter
		{
			private readonly string name;

			public Greeter(string name)
			{
				this.name = name;
			}

			public string Greet()
			{
				return "Hello, " + name;
			}
		}

		[Fact]
		public void EventFilterPassesOnlyMatchingPayloads()
		{
			EventAggregator events = new EventAggregator();
			List<string> received = new List<string>();
			// The filter lets through only names starting with T, so Table1 arrives and View1 is
			// dropped.
			events.GetEvent<NameEvent>().Subscribe(received.Add, name => name.StartsWith("T"));
			events.GetEvent<NameEvent>().Publish("Table1");
			events.GetEvent<NameEvent>().Publish("View1");
			// Unsubscribe is given the same method group, received.Add, and Table2 must not arrive
			// afterwards, so the list ends holding only Table1.
			events.GetEvent<NameEvent>().Unsubscribe(received.Add);
			events.GetEvent<NameEvent>().Publish("Table2");
			Assert.Equal(new[] { "Table1" }, received);
		}

		[Fact]
		public void SenderEventFilterSeesTheSender()
		{
			EventAggregator events = new EventAggregator();
			object self = new object();
			List<string> received = new List<string>();
			// The filter receives the publisher as its sender, so the publish from self is dropped
			// and the one from a fresh object passes.
			events.GetEvent<NameSenderEvent>().Subscribe(received.Add, (sender, name) => sender != self);
			events.GetEvent<NameSenderEvent>().Publish(self, "mine");
			events.GetEvent<NameSenderEvent>().Publish(new object(), "theirs");
			Assert.Equal(new[] { "theirs" }, received);
		}

		[Fact]
		public void BindingMovesValuesBothWays()
		{
			using (Form form = new Form())
			{
				TextEdit edit = new TextEdit();
				form.Controls.Add(edit);
				NameViewModel model = new NameViewModel();
				// The OnPropertyChanged update mode is chosen so that setting EditValue is
				// expected to reach the model at once, without the editor being left.
				BindingHelper.Bind(edit, "Text", model, "Name", DataSourceUpdateMode.OnPropertyChanged);
				// The form is shown before the first check of the bound text.
				form.Show();
				Assert.Equal("Table1", edit.Text);
				model.Name = "Customers";
				Assert.Equal("Customers", edit.Text);
				edit.EditValue = "Orders";
				Assert.Equal("Orders", model.Name);
			}
		}

		[Fact]
		public void OptionsHaveDefaultsUntilSet()
		{
			OptionsService options = new OptionsService();
			// Nothing has been set yet, so the default true comes back; after SetValue the stored
			// false is returned instead.
			Assert.Equal(true, options.GetValue("DbEditor", "AskCreateForeignKeyIndex"));
			options.SetValue("DbEditor", "AskCreateForeignKeyIndex", false);
			Assert.Equal(false, options.GetValue("DbEditor", "AskCreateForeignKeyIndex"));
			SimpleOptionGroup group = new SimpleOptionGroup();
			group.AddOption("UseCreateOrReplace", false);
			group.SetValue("UseCreateOrReplace", true);
			// SetValue changes only the current value: the default registered by AddOption stays
			// false.
			Assert.Equal(false, group.GetDefaultValue("UseCreateOrReplace"));
		}

		[Fact]
		public void ContainerResolvesByNameWithArguments()
		{
			// root has no parent. provider is a child of root, and the named registration made on
			// root must be visible through it, while an unnamed one, never made, is not.
			IocContainer root = new IocContainer(null);
			root.Register<Greeter, IGreeter>("Named");
			IocContainer provider = new IocContainer(root);
			Assert.True(provider.IsRegistered<IGreeter>("Named"));
			Assert.False(provider.IsRegistered<IGreeter>());
			// The extra argument Orders goes to the Greeter constructor, so Greet returns Hello,
			// Orders.
			Assert.Equal("Hello, Orders", provider.Resolve<IGreeter>("Named", "Orders").Greet());
		}
	}
}
