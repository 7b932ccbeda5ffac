/*
 * Represents one DML trigger row: bindable name, type, event and flag values, shell commands for
 * edit, enable and disable, and change notifications when the object manager reports the trigger
 * modified. OnDbObjectChanged clears Trigger, rebinds to the new connection's manager and reloads
 * the trigger through CreateObjectByType. Except for NameValue, the values read Trigger, so they
 * rely on that reload. Command checks and invocations both find the command by name and category
 * and route it through the popup provider registered for SqlTrigger. Each throws
 * InvalidOperationException when the command is not found or the provider does not handle it.
 */
namespace App.TriggerItems
{
    using System;
    using System.ComponentModel;
    using Devart.DbForge;
    using Devart.DbForge.DbObjects;
    using Devart.DbForge.DbObjects.SqlServer;
    using Devart.Shell.Common;
    using Devart.Shell.Interfaces;
    using Devart.Shell;

    internal class TriggerItemViewModel : DbObjectViewModel
    {
        private IDataConnectionSupport connectionSupport;
        private SqlDmlTrigger trigger;

        /// <summary>
        /// Read from DbObject rather than Trigger, so the name is available even before the trigger
        /// is loaded.
        /// </summary>
        [Bindable(true)]
        public string NameValue
        {
            get
            {
                if (DbObject != null)
                {
                    return DbObject.Name;
                }

                return string.Empty;
            }
        }

        [Bindable(true)]
        public string TypeValue
        {
            get
            {
                if (DbObject != null)
                {
                    return Trigger.Type;
                }

                return string.Empty;
            }
        }

        [Bindable(true)]
        public string EventValue
        {
            get
            {
                if (DbObject != null)
                {
                    return Trigger.Event;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// True when there is no object; with an object whose IsDisabled is true it yields false.
        /// </summary>
        [Bindable(true)]
        public bool IsEnabledValue
        {
            get
            {
                return !(DbObject != null && Trigger.IsDisabled);
            }
        }

        /// <summary>
        /// Equivalent to DbObject == null || IsNotForReplication, so it reads true when no object
        /// is set.
        /// </summary>
        [Bindable(true)]
        public bool IsNotForReplicationValue
        {
            get
            {
                return !(DbObject != null && !Trigger.IsNotForReplication);
            }
        }

        [Bindable(true)]
        public bool IsEncryptedValue
        {
            // False when no object is set.
            get
            {
                return DbObject != null && Trigger.IsEncrypted;
            }
        }

        public bool CanEdit()
        {
            return IsCommandEnabled("EditTrigger", "Database", Trigger);
        }

        public bool CanEnable()
        {
            return IsCommandEnabled("EnableTrigger", "Database", Trigger);
        }

        public bool CanDisable()
        {
            return IsCommandEnabled("DisableTrigger", "Database", Trigger);
        }

        /// <summary>
        /// Deletion is not gated by a command check, unlike edit, enable and disable.
        /// </summary>
        public bool CanDelete()
        {
            return true;
        }

        [Bindable(true)]
        public SqlDmlTrigger Trigger
        {
            get
            {
                return trigger;
            }

            set
            {
                trigger = value;
            }
        }

        private IDataConnectionSupport GetConnectionSupport()
        {
            return connectionSupport;
        }

        private void SetConnectionSupport(IDataConnectionSupport value)
        {
            // Same swap pattern as the collection: skip an unchanged value and unhook the old
            // manager before hooking the new one.
            if (connectionSupport == value)
            {
                return;
            }

            if (connectionSupport != null)
            {
                connectionSupport.DbObjectManager.ObjectModified -= OnObjectModified;
            }

            connectionSupport = value;

            if (connectionSupport != null)
            {
                connectionSupport.DbObjectManager.ObjectModified += OnObjectModified;
            }
        }

        public void Edit()
        {
            InvokeCommand("EditTrigger", "Database", Trigger);
        }

        public void Enable()
        {
            InvokeCommand("EnableTrigger", "Database", Trigger);
        }

        public void Disable()
        {
            InvokeCommand("DisableTrigger", "Database", Trigger);
        }

        public void Delete()
        {
            // Deletion goes through the trigger's own connection hierarchy rather than a shell
            // command.
            Trigger.ConnectionSupport.Hierarchy.DeleteObject(Trigger, true);
        }

        protected override void DisposeInternal()
        {
            base.DisposeInternal();

            // Detaches ObjectModified so a disposed row no longer receives notifications.
            SetConnectionSupport(null);
        }

        protected override void OnDbObjectChanged()
        {
            base.OnDbObjectChanged();

            // Cleared first so that, without connection support, Trigger is null rather than the
            // previous object's trigger.
            Trigger = null;

            SetConnectionSupport(DbObject.ConnectionSupport);

            if (GetConnectionSupport() != null)
            {
                Trigger = GetConnectionSupport().CreateObjectByType(DbObject.FullName, true, false, true, null, new string[] { DbObject.ObjectType }) as SqlDmlTrigger;
            }
        }

        /// <summary>
        /// After the popup provider has updated the command's state for the target, the answer is
        /// read from command.Enabled.
        /// </summary>
        private bool IsCommandEnabled(string commandName, string category, object target)
        {
            ICommand command = ServiceManager.Commands.FindCommand(commandName, category);

            if (command == null)
            {
                throw new InvalidOperationException(string.Format("Command is not found: '{0}''{1}'", commandName, category));
            }

            ICommandTarget commandTarget = (ICommandTarget)(ServiceManager.CommandBars as IPopupService).GetPopupProvider(typeof(SqlTrigger));

            // Any status other than Handled means the provider could not evaluate the command, and
            // it is reported as an exception.
            if (commandTarget.UpdateCommand(command, target) != CommandStatus.Handled)
            {
                throw new InvalidOperationException("Popup provider is not found");
            }

            return command.Enabled;
        }

        private void InvokeCommand(string commandName, string category, object target)
        {
            ICommand command = ServiceManager.Commands.FindCommand(commandName, category);

            if (command == null)
            {
                throw new InvalidOperationException(string.Format("Command is not found: '{0}''{1}'", commandName, category));
            }

            ICommandTarget commandTarget = (ICommandTarget)(ServiceManager.CommandBars as IPopupService).GetPopupProvider(typeof(SqlTrigger));

            // A provider that does not handle the invocation also throws, naming the command and
            // category.
            if (commandTarget.InvokeCommand(command, target) != CommandStatus.Handled)
            {
                throw new InvalidOperationException(string.Format("Invoke failed: '{0}''{1}'", commandName, category));
            }
        }

        private void OnObjectModified(object sender, DbObjectEventArgs e)
        {
            // Matched by reference against the loaded trigger; on a match, the row's displayed
            // values are re-raised so bindings re-read them.
            if (Trigger == e.DbObject)
            {
                OnPropertyChanged("NameValue");
                OnPropertyChanged("TypeValue");
                OnPropertyChanged("EventValue");
                OnPropertyChanged("IsEnabledValue");
                OnPropertyChanged("IsEncryptedValue");
            }
        }
    }
}
