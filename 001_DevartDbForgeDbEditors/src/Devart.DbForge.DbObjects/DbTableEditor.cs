/*
 * Edits a database table. The constructor sets up the General page, and with a comparison service
 * the editor builds alter and DDL scripts through ObjectEditHelper; otherwise it uses the base
 * versions. Both synchronization option sets get the same model adjustments. Before changes are
 * applied, each foreign key is checked, and if the helper asks for a unique key on the referenced
 * table and it is confirmed, that key is created on a clone of the table, scripted by diff, posted
 * and registered. LoadToControls clears the cached list of referenced tables.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Devart.DbForge;
using Devart.Shell;
using Devart.Shell.Controls;
using Devart.Shell.Data;

namespace Devart.DbForge.DbObjects
{
	public class DbTableEditor : DbObjectEditor
	{
		// fields

		private IList<IDbTable> referencedTables;
		protected string tableMenuName = GlossaryRes.TableMenu;
		/// <summary>
		/// Set from the document by the Document setter; the cast throws if the document is not an
		/// ICommandTarget.
		/// </summary>
		private ICommandTarget targetForFile;

		// constructors

		public DbTableEditor(IIocContainer container)
			: base(container)
		{
			this.EditorPages["General"].ShortcutContext = "TableEditor";
			this.EditorPages["General"].EditorPageType = typeof(DbTableGeneralEditorPage);
			this.EditorPages["General"].ImageId = 1009;
			this.EditorPages["General"].Title = DbEditorsSR.ObjectEditorColumnsTitle;

			this.objectCreated = DbStringsRes.TableCreated;
			this.objectAltered = DbStringsRes.TableAltered;
		}

		// properties

		public bool HasPrimaryKey
		{
			get
			{
				return this.DbTable != null && this.DbTable.PrimaryKey != null;
			}
		}

		public override Devart.Shell.IDocument Document
		{
			get
			{
				return base.Document;
			}
			set
			{
				// The change is tested before assigning, because afterwards the two would always
				// be equal; a null document keeps the previous target.
				bool changed = base.Document != value;
				base.Document = value;
				if (changed && value != null)
				{
					this.targetForFile = (ICommandTarget)this.Document;
				}
			}
		}

		protected virtual bool CanContainsConstraintsPage
		{
			get
			{
				return true;
			}
		}

		// methods

		internal IList<IDbTable> ReferencedDbTables
		{
			get
			{
				// Created lazily; LoadToControls sets the field to null, so the next read after a
				// reload returns a new empty list.
				if (this.referencedTables == null)
				{
					this.referencedTables = new List<IDbTable>();
				}
				return this.referencedTables;
			}
		}

		private DbTable DbTable
		{
			get
			{
				return (DbTable)this.localObject;
			}
		}

		public override string GetCurrentAlterText(bool toUpdateDatabase)
		{
			if (this.ComparisonService != null)
			{
				// Diffs the edited local table against the object returned by GetDbObject, using
				// the minimal option set.
				return ObjectEditHelper.GetAlterTableScript(this.DbTable, this.GetDbObject(), this.MinimalSynchronizationOptions);
			}
			return base.GetCurrentAlterText(toUpdateDatabase);
		}

		public override string GetCurrentDdlText(bool toUpdateDatabase)
		{
			// Applies only when updating the database. Unlike the alter text, no existing object
			// is passed to compare against.
			if (this.ComparisonService != null && toUpdateDatabase)
			{
				return ObjectEditHelper.GetAlterTableScript(this.DbTable, null, toUpdateDatabase ? this.MinimalSynchronizationOptions : this.SynchronizationOptions);
			}
			return base.GetCurrentDdlText(toUpdateDatabase);
		}

		// options override

		protected override void TuneMinimalSynchronizationOptions(IOptionGroup options)
		{
			base.TuneMinimalSynchronizationOptions(options);
			UpdateModelSynchronizationOptions(options);
		}

		protected override void TuneSynchronizationOptions(IOptionGroup options)
		{
			base.TuneSynchronizationOptions(options);
			UpdateModelSynchronizationOptions(options);
		}

		/// <summary>
		/// Shared by both Tune overrides. UseColumnOldName is registered only when it is not yet
		/// supported, so tuning twice does not add a second group, and options that are not a
		/// container are left without it.
		/// </summary>
		private static void UpdateModelSynchronizationOptions(IOptionGroup options)
		{
			options.SetValue("IgnoreWhiteSpace", true);
			options.SetValue("OpenedFromDocumentEditor", true);
			IOptionGroupsContainer container = options as IOptionGroupsContainer;
			if (container != null && !options.IsOptionSupported("UseColumnOldName"))
			{
				container.RegisterOptionGroup(new GenericOptions(new KeyValuePair<string, object>[] { new KeyValuePair<string, object>("UseColumnOldName", true) }));
			}
		}

		protected override void LoadToControls(DbObject dbObject)
		{
			base.LoadToControls(dbObject);
			this.referencedTables = null;
		}

		protected virtual void ExecuteApplyChangesInternal() { }

		protected override bool ExecuteApplyChanges(string text)
		{
			// The subclass hook runs before the base apply logic.
			ExecuteApplyChangesInternal();
			return base.ExecuteApplyChanges(text);
		}

		protected override void BeforeApplyChanges()
		{
			base.BeforeApplyChanges();

			// Runs after the base preparation, so any unique keys are posted to the referenced
			// tables before the edited table's own script.
			this.CheckEditorSupportsForeignKeyUniqueIndex();
		}

		protected virtual DbIndex CreateReferencedUk(IDbTable table)
		{
			return (DbIndex)table.CreateConstraint("UniqueKey");
		}

		protected virtual void AddReferencedUk(IDbTable table, DbIndex uk)
		{
			table.Constraints.Add(uk);
		}

		private void CheckEditorSupportsForeignKeyUniqueIndex()
		{
			foreach (IDbObject child in this.DbTable.Constraints)
			{
				if (child.ObjectType == "ForeignKey")
				{
					DbForeignKey fKey = ((DbForeignKey)child);
					// A null result, including any object that is not a DbTable, skips this
					// foreign key.
					DbTable referencedTable = fKey.ConnectionSupport.CreateObjectByType(fKey.FullReferencedName, true, false, false, null, new string[] { "Table" }) as DbTable;
					if (referencedTable != null)
					{
						referencedTable.PartialDescribe(true, new string[] { "General" });
						// Skips when there is no comparison service, when the helper says no key
						// is needed, or when the confirmation returns false.
						if (this.ComparisonService == null || !ObjectEditHelper.NeedToGenerateReferencedKey(fKey, referencedTable)
							|| !ObjectEditHelper.ConfirmForeignKeyIndexCreation(fKey))
						{
							continue;
						}
						// The clone is edited so that referencedTable stays as the before state
						// for the diff below.
						IDbTable newReferencedTable = (IDbTable)referencedTable.CloneTo(null);
						DbIndex uk = CreateReferencedUk(newReferencedTable);
						foreach (string columnName in fKey.ReferencedColumns)
						{
							DbColumn column = (DbColumn)newReferencedTable.Columns[columnName];
							uk.Columns.Add(column);
						}
						// The same generated name goes to the key and to the foreign key's
						// ReferencedConstraint, so the foreign key points at the new key.
						fKey.ReferencedConstraint = uk.Name = uk.GenerateDefaultName();
						AddReferencedUk(newReferencedTable, uk);
						// The diff of clone against original yields the script adding the key.
						// After posting, the clone is described again and handed to the object
						// manager.
						string script = ComparisonService.GetAlterScript(newReferencedTable, referencedTable, this.SynchronizationOptions, true, false, true);
						ObjectEditHelper.Post(script, newReferencedTable);
						newReferencedTable.PartialDescribe(true, new string[] { "General" });
						newReferencedTable.ConnectionSupport.DbObjectManager.ModifyObject(newReferencedTable);
					}
				}
			}
		}

		protected void ShowPopupMenu(ICommandBar popupMenu, Point position)
		{
			popupMenu.ShowPopup(position, null);
		}
	}
}
