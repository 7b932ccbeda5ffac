using System.Globalization;
using Devart.DbForge.DbObjects.SqlServer;
using Devart.Shell;

namespace Devart.DbForge.Integration
{
	/// <summary>
	/// The commands the editors' trigger lists run on a trigger of the server (category "Database"): EditTrigger opens its
	/// document, EnableTrigger and DisableTrigger switch it on the server and tell the object's listeners.
	/// </summary>
	internal class TriggerCommandTarget : ICommandTarget
	{
		public string ShortcutContext => string.Empty;

		/// <summary>
		/// The target runs its three commands only; it takes no handlers of others.
		/// </summary>
		public void RegisterCommandHandlers(string commandName, string commandGroup, CommandHandler invoke, CommandHandler update)
		{
		}

		public CommandStatus UpdateCommand(ICommand command, object instance)
		{
			SqlTrigger trigger = instance as SqlTrigger;
			if (trigger == null)
				return CommandStatus.Unsupported;
			switch (command.Name)
			{
				case "EditTrigger":
					command.Enabled = true;
					return CommandStatus.Handled;
				case "EnableTrigger":
				case "DisableTrigger":
					command.Enabled = trigger.IsDisabled == (command.Name == "EnableTrigger");
					return CommandStatus.Handled;
			}
			return CommandStatus.Unsupported;
		}

		public CommandStatus InvokeCommand(ICommand command, object instance)
		{
			SqlTrigger trigger = instance as SqlTrigger;
			if (trigger == null || UpdateCommand(command, instance) != CommandStatus.Handled)
				return CommandStatus.Unsupported;
			if (command.Name == "EditTrigger")
			{
				DocumentUtils.EditObject(trigger.ConnectionSupport.Hierarchy, trigger, false);
				return CommandStatus.Handled;
			}
			bool disable = command.Name == "DisableTrigger";
			ISchemaObjectNameConverter names = SchemaObjectNameConverter.Default;
			QueryHelper.ExecuteScript(trigger.ConnectionSupport, string.Format(CultureInfo.InvariantCulture, "{0} TRIGGER {1}.{2} ON {3}.{4}", disable ? "DISABLE" : "ENABLE",
				names.QuoteName(trigger.SchemaName), names.QuoteName(trigger.Name), names.QuoteName(trigger.SchemaName), names.QuoteName(trigger.TableName)));
			trigger.IsDisabled = disable;
			trigger.ConnectionSupport.DbObjectManager.ModifyObject(trigger);
			return CommandStatus.Handled;
		}
	}
}
