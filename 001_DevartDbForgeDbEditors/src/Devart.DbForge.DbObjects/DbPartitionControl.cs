/*
 * Provides a partition-clause editor: type combos for partitioning and subpartitioning, two grids
 * of partition and subpartition column names, and a tree of partitions and subpartitions whose
 * nodes carry DbPartition objects in Tag. Assigning PartitionClause loads the controls. Combo
 * changes reset the clause through OnPartitionTypeChanged and SetSubpartitionType. Selecting a
 * tree node fills the name, value and quantity editors, and InnerCheckName writes their edits back
 * on Enter or validation. Grid row edits are copied into the clause's column lists by
 * OnDataRowChanged. The loading, selectTree and autoChange flags suppress DbObjectChanged and stop
 * programmatic writes from being taken as user edits.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using Crownwood.DotNetMagic.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Devart.Shell;
using Devart.Shell.Controls;
using DevExpress.XtraBars;
using Devart.DbForge;

namespace Devart.DbForge.DbObjects
{
	public class DbPartitionControl : XtraUserControl
	{
		private GridColumn gcPartitionColumns;
		protected DevExpress.XtraGrid.GridControl dgPartitionColumns;
		protected DevExpress.XtraGrid.Views.Grid.GridView dgPartitionColumnsView;
		protected RepositoryItemComboBox riPartitionColumns;
		protected DevExpress.XtraGrid.GridControl dgSubPartitionColumns;
		protected DevExpress.XtraGrid.Views.Grid.GridView dgSubPartitionColumnsView;
		private GridColumn gcSubPartitionColumns;
		protected DevExpress.XtraEditors.ComboBoxEdit cbPartitionType;
		protected DevExpress.XtraEditors.ComboBoxEdit cbSubPartitionType;
		protected DevExpress.XtraEditors.SimpleButton btAdd;
		protected DevExpress.XtraEditors.SimpleButton btRemove;
		protected CustomTreeView tvPartitionTree;
		private RepositoryItemComboBox riSubPartitionColumns;
		private DataSet dataSet1;
		protected DataTable dtPartitionColumns;
		protected DataTable dtSubPartitionColumns;
		private DataColumn colPartitionColumns;
		protected LineControl lineControl;
		private DataColumn colSubPartitionColumns;
		protected PopupMenu popupMenu;
		protected BarButtonItem miAddPartition;
		private BarButtonItem miAddSubPartition;
		protected BarButtonItem miRemove;
		
		/// <summary>
		/// When true, OnDbObjectChanged, OnDataRowChanged and the type-change handlers skip their
		/// model writes and notifications.
		/// </summary>
		protected bool loading = false;
		/// <summary>
		/// Set while the code itself writes into the editors, so their TextChanged and ValueChanged
		/// handlers do not mark a pending user edit or write the quantity back.
		/// </summary>
		protected bool autoChange = false;
		/// <summary>
		/// Set only while LoadToControls sets the partition-type combo, so the change event raised
		/// from that is not reported.
		/// </summary>
		private bool selectTree;
		/// <summary>
		/// Set by user typing in the name or value editor; InnerCheckName does nothing unless it is
		/// set and clears it when it finishes.
		/// </summary>
		private bool changeName = false;
		private DbPartitionClause partitionClause = null;
		protected Devart.DbForge.ISchemaObjectNameConverter nameConverter = null;

        /// <summary>
        /// Used to determine whether remove operation of last hash sub-partition will be allowed or not
        /// </summary>
		protected bool allowRemoveHashPartition;

        /// <summary>
        /// Used to determine whether remove confirmation question will be shown
		/// </summary>
		protected bool suppressDeleteQuestion;

		protected DevExpress.XtraEditors.ComboBoxEdit cbType;
		protected DevExpress.XtraEditors.ButtonEdit edValue;
		protected DevExpress.XtraEditors.TextEdit edName;
		protected DevExpress.XtraEditors.SpinEdit udQuantity;
		protected DevExpress.XtraEditors.MemoEdit edPartitionExpression;
		protected DevExpress.XtraEditors.MemoEdit edSubpartitionExpression;
		protected MemoPopupEdit edComment;
		private Panel pnPartitionEditors;
		private Panel pnSubpartitionEditors;
		private DevExpress.XtraLayout.LayoutControl lcMain;
		private DevExpress.XtraLayout.LayoutControlGroup lcgRoot;
		private DevExpress.XtraLayout.LayoutControlItem lciPartitionTree;
		private DevExpress.XtraLayout.LayoutControlItem lciSubpartitionType;
		protected DevExpress.XtraLayout.LayoutControlItem lciPartitionEditors;
		protected DevExpress.XtraLayout.LayoutControlItem lciSubpartitionEditors;
		private DevExpress.XtraLayout.LayoutControlItem lciLine;
		private DevExpress.XtraLayout.LayoutControlItem lciAdd;
		private DevExpress.XtraLayout.LayoutControlItem lciRemove;
		private DevExpress.XtraLayout.EmptySpaceItem esiEmpty;
		private DevExpress.XtraLayout.LayoutControlItem lciName;
		private DevExpress.XtraLayout.LayoutControlItem lciValue;
		protected DevExpress.XtraLayout.LayoutControlItem lciType;
		private DevExpress.XtraLayout.LayoutControlItem lciQuantity;
		protected DevExpress.XtraLayout.LayoutControlItem lciComment;
		private DevExpress.XtraLayout.LayoutControlItem lciPartitionType;
		private bool isNew;

		public DbPartitionControl()
		{
			// InitializeResource renames the DataColumns from resources, so the grid columns'
			// FieldName is re-pointed afterwards or the grids would bind to a missing field.
			InitializeComponent();
			InitializeResource();	
			gcPartitionColumns.FieldName = colPartitionColumns.ColumnName;
			gcSubPartitionColumns.FieldName = colSubPartitionColumns.ColumnName;
			// Overrides the quantity caption that InitializeResource just set;
			// OnPartitionTypeChanged switches it between the partition and subpartition captions
			// later.
			lciQuantity.Text = DbEditorsSR.PartitionControl_SubPartitionQuantity;
			InitializeMenu();
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual DbPartitionClause PartitionClause
		{
			get { return partitionClause; }
			set
			{
				partitionClause = value;
				// IsNew is set before LoadToControls runs so overriding loaders can read it; a
				// null clause also counts as new.
				IsNew = (partitionClause == null || partitionClause.OwnerTable.IsNotCreated);
				LoadToControls();
			}
		}

		protected bool IsNew
		{
			get { return isNew; }
			set { isNew = value; }
		}

		protected Devart.DbForge.ISchemaObjectNameConverter NameConverter
		{
			get
			{
				// Resolved lazily from the service container of the clause's provider and then
				// cached, so the first use needs a non-null partitionClause.
				if (nameConverter == null)
				{
					nameConverter = ServiceManager.GetContainer(partitionClause.ConnectionSupport.Provider).Resolve<Devart.DbForge.ISchemaObjectNameConverter>();
				}
				return nameConverter;
			}
		}

		public virtual void LoadToControls()
		{
			// The tree is cleared in every case, even when the method returns early below.
			tvPartitionTree.Nodes.Clear();
			
			// Nothing else is reset for a missing clause or for a table already marked
			// Partitioned.
			if (partitionClause == null || partitionClause.OwnerTable.Partitioned)
				return;
			// Selecting the first type item raises the combo's SelectedIndexChanged handler when
			// the index changes. When loading is false, that handler clears the clause and sets
			// its type from that item. selectTree keeps the resulting DbObjectChanged from being
			// raised.
			try
			{
				selectTree = true;
				cbPartitionType.SelectedIndex = 0;
			}
			finally
			{
				selectTree = false;
			}				
		}

		 /// <summary>
		 /// Returns an empty string when the clause can be applied, otherwise a message for the
		 /// user. For example, Range with no partitions returns Partition_EnterPartition, while
		 /// Hash with no partitions passes.
		 /// </summary>
		 public virtual string BeforeApplyChanges()
        {
			if (PartitionClause == null || PartitionClause.PartitionType == PartitionType.Undefined)
				return string.Empty;

            if (!IsHashType(PartitionClause.PartitionType) && PartitionClause.Partitions.Count == 0)
				return DbEditorsSR.Partition_EnterPartition;
			
			return string.Empty;
		}
		
		public virtual void AfterApplyChanges()
        {
            // UpdateControls is empty here, so the effect comes only from an overriding class.
            UpdateControls(false);
        }

        public virtual void UpdateControls(bool isNew)
        {
        }

		/// <summary>
		/// Each name becomes one row. The rows are added with action Add, which OnDataRowChanged
		/// does not copy back into the collection. The editable argument is not read in this base
		/// version.
		/// </summary>
		protected virtual void LoadPartitionColumns(bool editable)
		{
			dtPartitionColumns.Clear();
			foreach (object name in partitionClause.PartitionColumns)
			{
				DataRow row = dtPartitionColumns.NewRow();
				row[0] = name;
				dtPartitionColumns.Rows.Add(row);
			}
		}

		protected virtual void LoadSubPartitionColumns(bool editable)
		{
			dtSubPartitionColumns.Clear();
			foreach (object name in partitionClause.SubPartitionColumns)
			{
				DataRow row = dtSubPartitionColumns.NewRow();
				row[0] = name;
				dtSubPartitionColumns.Rows.Add(row);
			}
		}

		/// <summary>
		/// Partition nodes take the partition name and subpartition nodes take ToString of the
		/// subpartition. Selecting the first node raises AfterSelect, which fills the editors for
		/// it.
		/// </summary>
		protected virtual void LoadTree()
		{
			foreach (DbPartition part in partitionClause.Partitions)
			{
				Node node = new Node(part.Name);
				node.Tag = part;
				foreach (object subpart in part.SubPartitions)
				{
					Node childNode = new Node(subpart.ToString());
					childNode.Tag = subpart;
					node.Nodes.Add(childNode);
				}
				tvPartitionTree.Nodes.Add(node);
			}

			if (tvPartitionTree.Nodes.Count > 0)
				tvPartitionTree.SelectedNode = tvPartitionTree.Nodes[0];
		}

		/// <summary>
		/// Type display strings not found in a combo's items are written as free text, and the
		/// whole control is then disabled. The control stays enabled only when both types come from
		/// the lists.
		/// </summary>
		protected void SetPartitionTypes()
		{
            loading = true;
			string type = PartitionTypeToString(PartitionClause.PartitionType);
			
			bool fromList = true;

			if (cbPartitionType.Properties.Items.IndexOf(type) == -1)
			{
				cbPartitionType.Text = type;
				fromList = false;
			}
			else
				cbPartitionType.SelectedIndex = cbPartitionType.Properties.Items.IndexOf(type);
			
			type = PartitionTypeToString(PartitionClause.SubPartitionType);
			if (cbSubPartitionType.Properties.Items.IndexOf(type) == -1)
			{
				cbSubPartitionType.Text = type;
				fromList = false;
			}
			else
				cbSubPartitionType.SelectedIndex = cbSubPartitionType.Properties.Items.IndexOf(type);
			
			if (fromList)
				EnableControls();
			else
				DisableControls();
		}

		protected void OnDbObjectChanged()
		{
			// Changes made during loading or tree reloading are never reported to subscribers.
			if (loading || selectTree)
				return;
			
			if (DbObjectChanged != null)
				DbObjectChanged(this, EventArgs.Empty);
		}

		protected virtual void ShowPopupMenu(Point place, bool showRemove)
		{
			// Local-index clauses never allow adding from the menu.
			if (PartitionClause.IsLocalIndex)
			{
				miAddPartition.Enabled = false;
				miAddSubPartition.Enabled = false;
			}
			else
			{
				miAddPartition.Enabled = true;

				// Adding a subpartition needs a selected node to attach to and a defined
				// subpartition type.
				miAddSubPartition.Enabled = (tvPartitionTree.SelectedNode != null && PartitionClause.SubPartitionType != PartitionType.Undefined);
			}

			miRemove.Visibility = showRemove ? BarItemVisibility.Always : BarItemVisibility.Never;
			// The menu's remove item follows the Remove button, so UpdateRemoveButton rules apply
			// to both.
			miRemove.Enabled = btRemove.Enabled;

			this.popupMenu.ShowPopup(place);
		}

		/// <summary>
		/// The base class cannot build partitions; every path through AddItem ends here unless a
		/// subclass overrides this.
		/// </summary>
		protected virtual DbPartition CreatePartition(string text, PartitionLevel level)
		{
			throw new InvalidOperationException();
		}

		/// <summary>
		/// The level picks both the target collection in the clause and the default-name stem
		/// passed to GetDefaultObjectName. Subpartition uses the selected partition, or the parent
		/// of a selected subpartition, with the partition's name plus the converted "_SUBPARTITION"
		/// stem. The new object is marked IsNotCreated, added to the model and the tree, then
		/// selected so the editors show it.
		/// </summary>
		protected virtual void AddItem(NodeCollection parent, PartitionLevel level)
		{
			string name;
			DbObjectCollection coll;
			
			if (level == PartitionLevel.Partition)
			{
				coll = this.partitionClause.Partitions;
				name = DbObjectCollection.GetDefaultObjectName(this.partitionClause.Partitions, new string[] { this.JustifyName("PARTITION")});
			}
			else if (level == PartitionLevel.Subpartition)
			{
				DbPartition part;
				// A null Parent means the selected node is a top-level partition.
				if (tvPartitionTree.SelectedNode.Parent == null)
					part = tvPartitionTree.SelectedNode.Tag as DbPartition;
				else
					part = tvPartitionTree.SelectedNode.Parent.Tag as DbPartition;
				
				coll = part.SubPartitions;
				name = DbObjectCollection.GetDefaultObjectName(coll, new string[] { part.Name + this.JustifyName("_SUBPARTITION")});
			}
			else
			{
				coll = this.partitionClause.Template;
				name = DbObjectCollection.GetDefaultObjectName(partitionClause.Template, new string[] { this.JustifyName("SUBPARTITION")});
			}
			
			DbPartition dbPart = CreatePartition(name, level);
			dbPart.IsNotCreated = true;
			coll.Add(dbPart);
			Node node = new Node(name);
			node.Tag = dbPart;
			parent.Add(node);

			tvPartitionTree.SelectedNode = node;
			OnDbObjectChanged();
		}

		protected virtual void GetAvailableNotUsedColumns(IList items, IList alreadySelected)
		{
		}
		
		/// <summary>
		/// Enables Remove by these rules. No node: disabled. A new object or a template: enabled.
		/// An existing hash-type object: disabled unless allowRemoveHashPartition is set. Otherwise
		/// it is enabled only if another already-created sibling exists. Example: P1 is created and
		/// P2 is new; with P1 selected, P2 does not count, so Remove stays disabled.
		/// </summary>
		protected void UpdateRemoveButton(Node node)
		{
			if (node == null)
			{
				btRemove.Enabled = false;
				return;
			}
			DbPartition part = (DbPartition)node.Tag;

			if (part.IsNotCreated || part.PartitionLevel == PartitionLevel.Template)
			{
				btRemove.Enabled = true;
				return;
			}

			if (!allowRemoveHashPartition && IsHashType(part.PartitionType))
			{
				btRemove.Enabled = false;
				return;
			}

			bool onlyOne = true;
			if (part.PartitionLevel == PartitionLevel.Partition)
			{
				foreach (DbPartition item in partitionClause.Partitions)
				{
					if (item != part && !item.IsNotCreated)
					{
						onlyOne = false;
						break;
					}
				}
			}
			else
			{
				// Subpartition level: the siblings are the subpartitions of the parent node's
				// partition.
				foreach (DbPartition item in (node.Parent.Tag as DbPartition).SubPartitions)
				{
					if (item != part && !item.IsNotCreated)
					{
						onlyOne = false;
						break;
					}
				}
			}
			btRemove.Enabled = !onlyOne;
		}

		protected string[] ConvertPartitionTypeToString(PartitionType[] partTypes)
		{
			string[] types = new string[partTypes.Length];
			
			for (int i = 0; i < partTypes.Length; i++)
				types[i] = this.PartitionTypeToString(partTypes[i]);

			return types;
		}

		private void DisableControls()
		{
			Enabled = false;
		}

		private void EnableControls()
		{
			Enabled = true;
		}

		/// <summary>
		/// Gives the localized caption for each known type and the enum name for any other value.
		/// StringToPartitionType maps the captions back.
		/// </summary>
		private string PartitionTypeToString(PartitionType type)
		{
			switch (type)
			{
				case PartitionType.Undefined:
					return DbEditorsSR.PartitionTypeNone;
				case PartitionType.Range:
					return DbEditorsSR.PartitionTypeRange;
				case PartitionType.List:
					return DbEditorsSR.PartitionTypeList;
				case PartitionType.Hash:
					return DbEditorsSR.PartitionTypeHash;
				case PartitionType.LinearHash:
					return DbEditorsSR.PartitionTypeLinearHash;
				case PartitionType.Key:
					return DbEditorsSR.PartitionTypeKey;
				case PartitionType.LinearKey:
					return DbEditorsSR.PartitionTypeLinearKey;
				case PartitionType.RangeColumns:
					return DbEditorsSR.PartitionTypeRangeColumns;
				case PartitionType.ListColumns:
					return DbEditorsSR.PartitionTypeListColumns;
				default:
					return type.ToString();
			}
		}

		/// <summary>
		/// With no node, the editors are cleared and only the quantity stays editable, for
		/// hash-type partitioning, showing the clause's count.
		/// </summary>
		protected virtual void TreeAfterSelect(Node node)
		{
			if (node == null)
			{
				edValue.Enabled = edName.Enabled = btRemove.Enabled = false;
				edValue.Text = edName.Text = String.Empty;
				if (IsHashType(PartitionClause.PartitionType))
				{
					udQuantity.Enabled = true;
					udQuantity.Value = PartitionClause.SubPartitionHashQuantity;
				}
				else
				{
					udQuantity.Enabled = false;
					udQuantity.Value = 0;
				}
				return;
			}
			
			DbPartition part = (DbPartition)node.Tag;
			
			edName.Enabled = true;
			// Hash-type partitions have no value list, so the value editor is disabled for them.
			edValue.Enabled = !IsHashType(part.PartitionType);

			// The name is shown quoted; InnerCheckName normalizes the typed text back before
			// comparing it with node texts.
			edName.Text = NameConverter.Validate(part.Name, ValidateOptions.QuoteAlways);
			edValue.Text = part.CriteriaText;

			PartitionType pType = part.PartitionType;

			// The ellipsis button opens the criteria dialog. List types always allow it; range
			// types allow it only for partitions not yet created.
			edValue.Properties.Buttons[0].Enabled =
				DbPartition.InList(pType, new PartitionType[] { PartitionType.List, PartitionType.ListColumns })
				|| (DbPartition.InList(pType, new PartitionType[] { PartitionType.Range, PartitionType.RangeColumns }) && part.IsNotCreated);

			// Typing in the value box is allowed only when the dialog button is allowed and the
			// clause is not a local index.
			if (this.PartitionClause.IsLocalIndex)
				edValue.Properties.ReadOnly = true;
			else
				edValue.Properties.ReadOnly = !edValue.Properties.Buttons[0].Enabled;

			this.UpdateAddBtnText();
		}

		/// <summary>
		/// The caption reflects OnBtAddClick: with a subpartition type it opens a menu, otherwise
		/// it adds a partition directly.
		/// </summary>
		protected void UpdateAddBtnText()
		{
			if (this.PartitionClause.SubPartitionType != PartitionType.Undefined)
                btAdd.Text = DbEditorsRes.DbPartitionControl_btAdd_Text;
			else
				btAdd.Text = DbEditorsSR.PartitionAddBtnText;
		}
		
		/// <summary>
		/// Controls are enabled from the new type: the grid, the tree and Add need a defined type,
		/// and subpartitioning is offered only for Range. Outside loading, the clause is then wiped
		/// and rebuilt for the new type.
		/// </summary>
		protected virtual void OnPartitionTypeChanged(PartitionType newType)
		{
			dgPartitionColumns.Enabled = tvPartitionTree.Enabled = btAdd.Enabled = (newType != PartitionType.Undefined);
			cbSubPartitionType.Enabled = (newType == PartitionType.Range);

			// Hash types and Undefined show the partition-quantity caption; the spinner is enabled
			// only for a hash type. The value shown here is the old count, and the caller's
			// TreeAfterSelect(null) refreshes it to 1 after the reset below.
			if (IsHashType(newType) || newType == PartitionType.Undefined)
			{
				udQuantity.Enabled = (newType != PartitionType.Undefined);
				udQuantity.Value = PartitionClause.SubPartitionHashQuantity;
				lciQuantity.Text = DbEditorsSR.PartitionControl_PartitionQuantity;
			}
			else
			{
				udQuantity.Enabled = false;
				lciQuantity.Text = DbEditorsSR.PartitionControl_SubPartitionQuantity;
			}

            if (!loading)
                partitionClause.SubPartitionType = PartitionType.Undefined;

			this.UpdateAddBtnText();

			if (loading)
			{
				// While loading, the clause is left untouched; Remove is enabled for any type but
				// the first item.
				btRemove.Enabled = (cbPartitionType.SelectedIndex != 0);
				return;
			}
			
			partitionClause.Clear();
			partitionClause.Filled = true;
			partitionClause.PartitionType = newType;
			// Resetting the subpartition combo raises its handler, which clears subpartition
			// columns and adds that grid's blank row.
			cbSubPartitionType.SelectedIndex = 0;
			dataSet1.Clear();
			// Each column grid keeps one blank trailing row as the slot for a new entry;
			// OnDataRowChanged and RemoveRow depend on it being last.
			this.dtPartitionColumns.Rows.Add(this.dtPartitionColumns.NewRow());
			tvPartitionTree.Nodes.Clear();
			this.partitionClause.OwnerTable.Partitioned = (this.partitionClause.PartitionType != PartitionType.Undefined);
			partitionClause.SubPartitionHashQuantity = 1;
		}

		/// <summary>
		/// Also clears the subpartition column list and leaves the grid with only its blank
		/// trailing row.
		/// </summary>
		protected virtual void SetSubpartitionType(PartitionType newType)
		{
			PartitionClause.SubPartitionType = newType;
			partitionClause.SubPartitionColumns.Clear();
			dtSubPartitionColumns.Clear();
			dtSubPartitionColumns.Rows.Add(dtSubPartitionColumns.NewRow());
		}
		
		protected virtual void OnSubPartitionTypeChanged(PartitionType newType)
		{
			// Outside loading, a subpartition type change drops all existing subpartitions from
			// the model and the tree.
			if (!loading)
			{
				this.SetSubpartitionType(newType);
				foreach (Node node in tvPartitionTree.Nodes)
				{
					if (node.Tag is DbPartition)
						((DbPartition)node.Tag).SubPartitions.Clear();
					node.Nodes.Clear();
				}

				this.UpdateAddBtnText();
			}
		}
		
		/// <summary>
		/// Subpartitions always go under the top-level partition, whether that partition or one of
		/// its children is selected.
		/// </summary>
		protected virtual void AddSubPartition(Node selNode)
        {
			if (selNode.Parent == null)
				AddItem(selNode.Nodes, PartitionLevel.Subpartition);
			else
				AddItem(selNode.Parent.Nodes, PartitionLevel.Subpartition);
		}

		/// <summary>
		/// The node is removed only if RemoveItem removed the object from its collection. After
		/// removal, the editors are refreshed for whatever node the tree now selects.
		/// </summary>
		protected virtual void OnNodeRemove(Node selNode)
		{
			if (selNode.Parent == null)
			{
				if (!RemoveItem(selNode.Tag, DbEditorsSR.PartitionControl_DeletePartition, partitionClause.Partitions))
					return;
			}
			else
			{
				if (!RemoveItem(selNode.Tag, DbEditorsSR.PartitionControl_DeleteSubpartition, ((DbPartition)selNode.Parent.Tag).SubPartitions))
					return;
			}

			selNode.Remove();
			OnTreeAfterSelect(tvPartitionTree.SelectedNode);
			OnDbObjectChanged();
		}

		/// <summary>
		/// Applies pending edits for the selected node and returns false when the name is rejected.
		/// For example, renaming P2 to "P1" while P1 exists warns and returns false;
		/// OnTxName_Validating then cancels validation. Quantity and value are applied only after
		/// the name passes.
		/// </summary>
		private bool InnerCheckName()
		{
			if (!changeName)
				return true;

			Node selNode = tvPartitionTree.SelectedNode;
			if (selNode == null)
				return true;

			DbPartition part = (DbPartition)selNode.Tag;
			string partName = NameConverter.NormalizeObjectName(edName.Text);
			// Disabled name editors, or text that normalizes to the current name, skip the name
			// checks.
			if ((edName.Enabled && selNode.Text != partName))
			{
				if (String.IsNullOrEmpty(partName))
				{
					ServiceManager.Messages.ShowWarning(this, DbErrorsRes.DbObjectEditor_EmptyName);
					return false;
				}

				// The name must be unique across partitions and subpartitions together. The
				// selected node cannot match itself, since its text differs from partName.
				foreach (Node node in tvPartitionTree.Nodes)
				{
					if (node.Text == partName)
					{
						ServiceManager.Messages.ShowWarning(this, String.Format(DbEditorsSR.PartitionAlreadyExists, edName.Text));
						return false;
					}

					foreach (Node childNode in node.Nodes)
					{
						if (childNode.Text == partName)
						{
							ServiceManager.Messages.ShowWarning(this, string.Format(DbEditorsSR.PartitionAlreadyExists, edName.Text));
							return false;
						}
					}
				}

				part.Name = selNode.Text = partName;
			}
			
			if (udQuantity.Enabled && PartitionClause.SubPartitionHashQuantity != udQuantity.Value)
				PartitionClause.SubPartitionHashQuantity = Convert.ToInt32(udQuantity.Value);
			
			// The typed value is parsed into Criteria and the normalized text is written back
			// under autoChange, so that write does not set changeName again.
			if (edValue.Enabled && part.CriteriaText != edValue.Text)
			{
				part.Criteria.Clear();
				part.LoadCriteria(edValue.Text);
				changeName = false;
				autoChange = true;
				try
				{
					edValue.Text = part.CriteriaText;
				}
				finally
				{
					autoChange = false;
				}
			}

			OnDbObjectChanged();
			changeName = false;
			return true;
		}

		private void InitializeMenu()
		{
			// At design time there is no main window to supply a BarManager, so the menu is not
			// built.
			if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
				return;

			BarManager barManager = (ServiceManager.MainWindow as IBarManagerProvider).BarManager;

			this.popupMenu = new PopupMenu(barManager);
			this.miAddPartition = new BarButtonItem(barManager, DbEditorsSR.PartitionControl_AddPartition);
			this.miAddPartition.ItemClick += new ItemClickEventHandler(this.OnMiAddPartitionClick);
			this.miAddSubPartition = new BarButtonItem(barManager, DbEditorsSR.PartitionControl_AddSubPartition);
			this.miAddSubPartition.ItemClick += new ItemClickEventHandler(this.OnMiAddSubPartitionClick);
			this.miRemove = new BarButtonItem(barManager, DbEditorsSR.PartitionControl_Remove);
			this.miRemove.ItemClick += new ItemClickEventHandler(this.OnMiRemoveClick);
			this.popupMenu.AddItems(new BarItem[] { this.miAddPartition, this.miAddSubPartition, this.miRemove});
			// Starts a new group at Remove, separating it from the add items.
			this.miRemove.Links[0].BeginGroup = true;
		}

		/// <summary>
		/// Objects not yet created are removed without asking, as they are when
		/// suppressDeleteQuestion is set. Otherwise the user must confirm, and a no leaves the
		/// collection unchanged.
		/// </summary>
		protected bool RemoveItem(object tag, string question, DbObjectCollection owner)
		{
			if ((tag as DbObject).IsNotCreated || this.suppressDeleteQuestion || ServiceManager.Messages.AskQuestion(this, question))
			{
				owner.Remove(tag as DbObject);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Rebuilt each time a cell editor opens. For List, only the first row gets choices and
		/// other rows get an empty list. The column list is chosen by comparing the type with the
		/// clause's partition type. A subclass fills the names through GetAvailableNotUsedColumns.
		/// </summary>
		private void UpdateComboBox(GridView gridView, IList names, PartitionType type)
		{
			names.Clear();
			
			if (type == PartitionType.List && gridView.FocusedRowHandle != 0)
				return;

			ArrayList collection = null;

			if (type == this.PartitionClause.PartitionType)
				collection = this.PartitionClause.PartitionColumns;
			else
				collection = this.PartitionClause.SubPartitionColumns;	

			this.GetAvailableNotUsedColumns(names, collection);
		}

		private PartitionType StringToPartitionType(string type)
		{
			if (type == DbEditorsSR.PartitionTypeRange)
				return PartitionType.Range;
			if (type == DbEditorsSR.PartitionTypeList)
				return PartitionType.List;
			if (type == DbEditorsSR.PartitionTypeHash)
				return PartitionType.Hash;
			if (type == DbEditorsSR.PartitionTypeLinearHash)
				return PartitionType.LinearHash;
			if (type == DbEditorsSR.PartitionTypeKey)
				return PartitionType.Key;
			if (type == DbEditorsSR.PartitionTypeLinearKey)
				return PartitionType.LinearKey;
			if (type == DbEditorsSR.PartitionTypeRangeColumns)
				return PartitionType.RangeColumns;
			if (type == DbEditorsSR.PartitionTypeListColumns)
				return PartitionType.ListColumns;
			return PartitionType.Undefined;
		}

		/// <summary>
		/// The blank trailing row cannot be deleted. The row's value is removed from the collection
		/// by value, and the grid row is then deleted.
		/// </summary>
		private void RemoveRow(DataTable dtColumns, GridView gridView, IList collection)
		{
			DataRow row = gridView.GetDataRow(gridView.FocusedRowHandle);
			if (row == null)
				return;

			if (row == dtColumns.Rows[dtColumns.Rows.Count - 1])
				return;

			collection.Remove(row[0]);
			gridView.DeleteRow(gridView.FocusedRowHandle);

			// int.MinValue is the grid's invalid row handle; focus is moved off it after deleting.
			if (gridView.FocusedRowHandle == int.MinValue)
				gridView.FocusedRowHandle = int.MinValue + 1;
		}

		/// <summary>
		/// Copies an edited row into the collection at the row's index. Example: with rows ["a",
		/// blank], setting the blank row to "b" appends "b", since Count 1 &lt;= index 1, and adds
		/// a new blank row. An emptied row that is not last is removed from the table after its
		/// slot was assigned the empty value.
		/// </summary>
		private void OnDataRowChanged(System.Data.DataRowChangeEventArgs e, DataTable dtPColumnList, GridView dgPColumnListView, ArrayList collection)
		{
			if (loading)
				return;

			if (e.Action == DataRowAction.Change)
			{
				int idx = dtPColumnList.Rows.IndexOf(e.Row);
				bool isEmpty = (e.Row[0].ToString() == String.Empty);

				if (collection.Count <= idx)
				{
					if (!isEmpty)
						collection.Add(e.Row[0]);
				}
				else
					collection[idx] = e.Row[0];
				
				bool isLast = (e.Row == dtPColumnList.Rows[dtPColumnList.Rows.Count - 1]);

				if (isEmpty)
				{
					if (!isLast)
						dtPColumnList.Rows.Remove(e.Row);
				}
				else if (isLast)
				{
					dtPColumnList.Rows.Add(dtPColumnList.NewRow());
					dgPColumnListView.RefreshData();
				}
			}
			OnDbObjectChanged();
		}

		/// <summary>
		/// Puts generated default names in the provider's default letter case.
		/// </summary>
		private string JustifyName(string text)
		{
			return this.NameConverter.ToDefaultCase(text);
		}

		public static bool IsHashType(PartitionType pType)
		{
			return DbPartition.InList(pType, new PartitionType[]
				{
					PartitionType.Hash, PartitionType.LinearHash, PartitionType.Key, PartitionType.LinearKey });
		}

		/// <summary>
		/// The second argument is true for list types. Only an OK result refreshes the editor from
		/// CriteriaText and reports a change.
		/// </summary>
		private void EditValue()
		{
			DbPartition dbPartition = (DbPartition)this.tvPartitionTree.SelectedNode.Tag;
			StringsEditorForm editor = new StringsEditorForm(dbPartition.Criteria, DbPartition.InList(dbPartition.PartitionType,
				new PartitionType[]{ PartitionType.List, PartitionType.ListColumns}));
			if (editor.ShowDialog(this) != DialogResult.OK)
				return;

			this.edValue.Text = dbPartition.CriteriaText;
			this.OnDbObjectChanged();
		}

		/// <summary>
		/// Setting autoChange stops the editor writes in TreeAfterSelect from counting as user
		/// edits or changing the quantity.
		/// </summary>
		protected void OnTreeAfterSelect(Node node)
		{
            try
            {
                autoChange = true;
                TreeAfterSelect(node);
            }
            finally
            {
                autoChange = false;
            }
		}

		private void OnMiAddPartitionClick(object sender, ItemClickEventArgs e)
		{
			this.AddItem(this.tvPartitionTree.Nodes, PartitionLevel.Partition);
		}

		private void OnMiAddSubPartitionClick(object sender, ItemClickEventArgs e)
		{
			this.AddSubPartition(this.tvPartitionTree.SelectedNode);
		}

		private void OnMiRemoveClick(object sender, ItemClickEventArgs e)
		{
			OnBtRemoveClick(sender, e);
		}

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.cbPartitionType = new DevExpress.XtraEditors.ComboBoxEdit();
			this.lcMain = new DevExpress.XtraLayout.LayoutControl();
			this.btRemove = new DevExpress.XtraEditors.SimpleButton();
			this.cbType = new DevExpress.XtraEditors.ComboBoxEdit();
			this.btAdd = new DevExpress.XtraEditors.SimpleButton();
			this.tvPartitionTree = new Devart.Shell.Controls.CustomTreeView();
			this.udQuantity = new DevExpress.XtraEditors.SpinEdit();
			this.edComment = new Devart.Shell.Controls.MemoPopupEdit();
			this.edValue = new DevExpress.XtraEditors.ButtonEdit();
			this.lineControl = new Devart.Shell.Controls.LineControl();
			this.edName = new DevExpress.XtraEditors.TextEdit();
			this.pnSubpartitionEditors = new System.Windows.Forms.Panel();
			this.dgSubPartitionColumns = new DevExpress.XtraGrid.GridControl();
			this.dtSubPartitionColumns = new System.Data.DataTable();
			this.colSubPartitionColumns = new System.Data.DataColumn();
			this.dgSubPartitionColumnsView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gcSubPartitionColumns = new DevExpress.XtraGrid.Columns.GridColumn();
			this.riSubPartitionColumns = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.edSubpartitionExpression = new DevExpress.XtraEditors.MemoEdit();
			this.pnPartitionEditors = new System.Windows.Forms.Panel();
			this.dgPartitionColumns = new DevExpress.XtraGrid.GridControl();
			this.dtPartitionColumns = new System.Data.DataTable();
			this.colPartitionColumns = new System.Data.DataColumn();
			this.dgPartitionColumnsView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gcPartitionColumns = new DevExpress.XtraGrid.Columns.GridColumn();
			this.riPartitionColumns = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.edPartitionExpression = new DevExpress.XtraEditors.MemoEdit();
			this.cbSubPartitionType = new DevExpress.XtraEditors.ComboBoxEdit();
			this.lcgRoot = new DevExpress.XtraLayout.LayoutControlGroup();
			this.lciPartitionType = new DevExpress.XtraLayout.LayoutControlItem();
			this.lciSubpartitionType = new DevExpress.XtraLayout.LayoutControlItem();
			this.lciPartitionEditors = new DevExpress.XtraLayout.LayoutControlItem();
			this.lciSubpartitionEditors = new DevExpress.XtraLayout.LayoutControlItem();
			this.lciPartitionTree = new DevExpress.XtraLayout.LayoutControlItem();
			this.lciLine = new DevExpress.XtraLayout.LayoutControlItem();
			this.lciAdd = new DevExpress.XtraLayout.LayoutControlItem();
			this.lciRemove = new DevExpress.XtraLayout.LayoutControlItem();
			this.esiEmpty = new DevExpress.XtraLayout.EmptySpaceItem();
			this.lciName = new DevExpress.XtraLayout.LayoutControlItem();
			this.lciValue = new DevExpress.XtraLayout.LayoutControlItem();
			this.lciType = new DevExpress.XtraLayout.LayoutControlItem();
			this.lciQuantity = new DevExpress.XtraLayout.LayoutControlItem();
			this.lciComment = new DevExpress.XtraLayout.LayoutControlItem();
			this.dataSet1 = new System.Data.DataSet();
			((System.ComponentModel.ISupportInitialize)(this.cbPartitionType.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbPartitionType)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcMain)).BeginInit();
			this.lcMain.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cbType.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbType)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.udQuantity.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.udQuantity)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edComment.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edComment)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edValue.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edValue)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edName)).BeginInit();
			this.pnSubpartitionEditors.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgSubPartitionColumns)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dtSubPartitionColumns)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dgSubPartitionColumnsView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.riSubPartitionColumns)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edSubpartitionExpression.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edSubpartitionExpression)).BeginInit();
			this.pnPartitionEditors.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgPartitionColumns)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dtPartitionColumns)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dgPartitionColumnsView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.riPartitionColumns)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edPartitionExpression.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edPartitionExpression)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbSubPartitionType.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbSubPartitionType)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcgRoot)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciPartitionType)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciSubpartitionType)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciPartitionEditors)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciSubpartitionEditors)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciPartitionTree)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciLine)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciAdd)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciRemove)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.esiEmpty)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciName)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciValue)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciType)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciQuantity)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciComment)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSet1)).BeginInit();
			this.SuspendLayout();
			// 
			// cbPartitionType
			// 
			this.cbPartitionType.Location = new System.Drawing.Point(0, 16);
			this.cbPartitionType.Margin = new System.Windows.Forms.Padding(0);
			this.cbPartitionType.Name = "cbPartitionType";
			this.cbPartitionType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbPartitionType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.cbPartitionType.Size = new System.Drawing.Size(246, 20);
			this.cbPartitionType.StyleController = this.lcMain;
			this.cbPartitionType.TabIndex = 1;
			this.cbPartitionType.SelectedIndexChanged += new System.EventHandler(this.OnPartitionTypeComboSelectedIndexChanged);
			// 
			// lcMain
			// 
			this.lcMain.AllowCustomizationMenu = false;
			this.lcMain.Controls.Add(this.btRemove);
			this.lcMain.Controls.Add(this.cbType);
			this.lcMain.Controls.Add(this.btAdd);
			this.lcMain.Controls.Add(this.tvPartitionTree);
			this.lcMain.Controls.Add(this.udQuantity);
			this.lcMain.Controls.Add(this.edComment);
			this.lcMain.Controls.Add(this.edValue);
			this.lcMain.Controls.Add(this.lineControl);
			this.lcMain.Controls.Add(this.edName);
			this.lcMain.Controls.Add(this.pnSubpartitionEditors);
			this.lcMain.Controls.Add(this.pnPartitionEditors);
			this.lcMain.Controls.Add(this.cbSubPartitionType);
			this.lcMain.Controls.Add(this.cbPartitionType);
			this.lcMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lcMain.Location = new System.Drawing.Point(0, 0);
			this.lcMain.Margin = new System.Windows.Forms.Padding(0);
			this.lcMain.Name = "lcMain";
			this.lcMain.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(546, 372, 949, 644);
			this.lcMain.Root = this.lcgRoot;
			this.lcMain.Size = new System.Drawing.Size(500, 390);
			this.lcMain.TabIndex = 22;
			this.lcMain.Text = "layoutControl1";
			// 
			// btRemove
			// 
			this.btRemove.Enabled = false;
			this.btRemove.Location = new System.Drawing.Point(83, 368);
			this.btRemove.Margin = new System.Windows.Forms.Padding(8, 8, 8, 0);
			this.btRemove.Name = "btRemove";
			this.btRemove.Size = new System.Drawing.Size(75, 22);
			this.btRemove.StyleController = this.lcMain;
			this.btRemove.TabIndex = 10;
			this.btRemove.Text = "&Remove";
			this.btRemove.Click += new System.EventHandler(this.OnBtRemoveClick);
			// 
			// cbType
			// 
			this.cbType.Enabled = false;
			this.cbType.Location = new System.Drawing.Point(254, 282);
			this.cbType.Margin = new System.Windows.Forms.Padding(0);
			this.cbType.Name = "cbType";
			this.cbType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.cbType.Size = new System.Drawing.Size(246, 20);
			this.cbType.SelectedIndexChanged += new System.EventHandler(this.cbType_SelectedIndexChanged); 
			this.cbType.QueryPopUp += new System.ComponentModel.CancelEventHandler(this.OnType_QueryPopUp);
			this.cbType.StyleController = this.lcMain;
			this.cbType.TabIndex = 20;
			// 
			// btAdd
			// 
			this.btAdd.Enabled = false;
			this.btAdd.Location = new System.Drawing.Point(0, 368);
			this.btAdd.Margin = new System.Windows.Forms.Padding(0, 8, 0, 0);
			this.btAdd.Name = "btAdd";
			this.btAdd.Size = new System.Drawing.Size(75, 22);
			this.btAdd.StyleController = this.lcMain;
			this.btAdd.TabIndex = 9;
			this.btAdd.Text = "Add&...";
			this.btAdd.Click += new System.EventHandler(this.OnBtAddClick);
			// 
			// tvPartitionTree
			// 
			this.tvPartitionTree.AutoEdit = false;
			this.tvPartitionTree.BorderStyle = Crownwood.DotNetMagic.Controls.TreeBorderStyle.FixedSingle;
			this.tvPartitionTree.Enabled = false;
			this.tvPartitionTree.FocusNode = null;
			this.tvPartitionTree.ForeColor = System.Drawing.SystemColors.WindowText;
			this.tvPartitionTree.HotBackColor = System.Drawing.Color.Empty;
			this.tvPartitionTree.HotForeColor = System.Drawing.Color.Empty;
			this.tvPartitionTree.IgnoreEnsureDisplayedH = true;
			this.tvPartitionTree.Location = new System.Drawing.Point(0, 178);
			this.tvPartitionTree.Margin = new System.Windows.Forms.Padding(0);
			this.tvPartitionTree.Name = "tvPartitionTree";
			this.tvPartitionTree.SelectedNode = null;
			this.tvPartitionTree.SelectedNoFocusBackColor = System.Drawing.SystemColors.Control;
			this.tvPartitionTree.Size = new System.Drawing.Size(246, 182);
			this.tvPartitionTree.TabIndex = 11;
			this.tvPartitionTree.AfterSelect += new Crownwood.DotNetMagic.Controls.NodeEventHandler(this.OnTvPartitionTreeAfterSelect);
			this.tvPartitionTree.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnTvPartitionTreeKeyDown);
			this.tvPartitionTree.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnTvPartitionTreeKeyUp);
			this.tvPartitionTree.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnTvPartitionTreeMouseDown);
			// udQuantity
			// 
			this.udQuantity.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.udQuantity.Enabled = false;
			this.udQuantity.Location = new System.Drawing.Point(254, 326);
			this.udQuantity.Margin = new System.Windows.Forms.Padding(0);
			this.udQuantity.Name = "udQuantity";
			this.udQuantity.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.udQuantity.Properties.IsFloatValue = false;
			this.udQuantity.Properties.Mask.EditMask = "N00";
			this.udQuantity.Properties.MaxValue = new decimal(new int[] {
            128,
            0,
            0,
            0});
			this.udQuantity.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.udQuantity.Size = new System.Drawing.Size(246, 20);
			this.udQuantity.StyleController = this.lcMain;
			this.udQuantity.TabIndex = 19;
			this.udQuantity.ValueChanged += new System.EventHandler(this.OnUpDownValueChanged);
			this.udQuantity.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
			// 
			// edComment
			// 
			this.edComment.Enabled = false;
			this.edComment.Location = new System.Drawing.Point(254, 370);
			this.edComment.Margin = new System.Windows.Forms.Padding(0);
			this.edComment.Name = "edComment";
			this.edComment.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.edComment.Size = new System.Drawing.Size(246, 20);
			this.edComment.StyleController = this.lcMain;
			this.edComment.TabIndex = 23;
			this.edComment.Visible = false;
			// 
			// edValue
			// 
			this.edValue.EditValue = "";
			this.edValue.Enabled = false;
			this.edValue.Location = new System.Drawing.Point(254, 238);
			this.edValue.Margin = new System.Windows.Forms.Padding(0);
			this.edValue.Name = "edValue";
			this.edValue.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.edValue.Properties.ValidateOnEnterKey = true;
			this.edValue.Properties.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(OnBtErrorClick);
			this.edValue.Size = new System.Drawing.Size(246, 20);
			this.edValue.StyleController = this.lcMain;
			this.edValue.TabIndex = 15;
			this.edValue.TextChanged += new System.EventHandler(OnEditValueTextChanged);
			this.edValue.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
			this.edValue.Validating += new System.ComponentModel.CancelEventHandler(this.OnTxName_Validating);
			// 
			// lineControl
			// 
			this.lineControl.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.lineControl.LineLocation = DevExpress.XtraEditors.LineLocation.Center;
			this.lineControl.LineVisible = true;
			this.lineControl.Location = new System.Drawing.Point(50, 157);
			this.lineControl.Margin = new System.Windows.Forms.Padding(0);
			this.lineControl.Name = "lineControl";
			this.lineControl.Size = new System.Drawing.Size(450, 13);
			this.lineControl.StyleController = this.lcMain;
			this.lineControl.TabIndex = 20;
			// 
			// edName
			// 
			this.edName.Enabled = false;
			this.edName.Location = new System.Drawing.Point(254, 194);
			this.edName.Margin = new System.Windows.Forms.Padding(0);
			this.edName.Name = "edName";
			this.edName.Size = new System.Drawing.Size(246, 20);
			this.edName.StyleController = this.lcMain;
			this.edName.TabIndex = 13;
			this.edName.TextChanged += new System.EventHandler(this.OnEditValueTextChanged);
			this.edName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
			this.edName.Validating += new System.ComponentModel.CancelEventHandler(this.OnTxName_Validating);
			// 
			// pnSubpartitionEditors
			// 
			this.pnSubpartitionEditors.Controls.Add(this.dgSubPartitionColumns);
			this.pnSubpartitionEditors.Controls.Add(this.edSubpartitionExpression);
			this.pnSubpartitionEditors.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnSubpartitionEditors.Location = new System.Drawing.Point(254, 60);
			this.pnSubpartitionEditors.Margin = new System.Windows.Forms.Padding(0);
			this.pnSubpartitionEditors.Name = "pnSubpartitionEditors";
			this.pnSubpartitionEditors.Size = new System.Drawing.Size(246, 89);
			this.pnSubpartitionEditors.TabIndex = 13;
			// 
			// dgSubPartitionColumns
			// 
			this.dgSubPartitionColumns.DataSource = this.dtSubPartitionColumns;
			this.dgSubPartitionColumns.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dgSubPartitionColumns.Enabled = false;
			this.dgSubPartitionColumns.Location = new System.Drawing.Point(0, 0);
			this.dgSubPartitionColumns.MainView = this.dgSubPartitionColumnsView;
			this.dgSubPartitionColumns.Margin = new System.Windows.Forms.Padding(0);
			this.dgSubPartitionColumns.Name = "dgSubPartitionColumns";
			this.dgSubPartitionColumns.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riSubPartitionColumns});
			this.dgSubPartitionColumns.Size = new System.Drawing.Size(246, 89);
			this.dgSubPartitionColumns.TabIndex = 7;
			this.dgSubPartitionColumns.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.dgSubPartitionColumnsView});
			// 
			// dtSubPartitionColumns
			// 
			this.dtSubPartitionColumns.Columns.AddRange(new System.Data.DataColumn[] {
            this.colSubPartitionColumns});
			this.dtSubPartitionColumns.TableName = "SubPartitionColumns";
			this.dtSubPartitionColumns.RowChanged += new System.Data.DataRowChangeEventHandler(this.colSubPartitionColumns_RowChanged);
			// 
			// colSubPartitionColumns
			// 
			this.colSubPartitionColumns.ColumnName = "PColumns";
			this.colSubPartitionColumns.DataType = typeof(object);
			// 
			// dgSubPartitionColumnsView
			// 
			this.dgSubPartitionColumnsView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcSubPartitionColumns});
			this.dgSubPartitionColumnsView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
			this.dgSubPartitionColumnsView.GridControl = this.dgSubPartitionColumns;
			this.dgSubPartitionColumnsView.Name = "dgSubPartitionColumnsView";
			this.dgSubPartitionColumnsView.OptionsCustomization.AllowColumnMoving = false;
			this.dgSubPartitionColumnsView.OptionsCustomization.AllowColumnResizing = false;
			this.dgSubPartitionColumnsView.OptionsCustomization.AllowFilter = false;
			this.dgSubPartitionColumnsView.OptionsCustomization.AllowGroup = false;
			this.dgSubPartitionColumnsView.OptionsCustomization.AllowSort = false;
			this.dgSubPartitionColumnsView.OptionsHint.ShowCellHints = false;
			this.dgSubPartitionColumnsView.OptionsHint.ShowColumnHeaderHints = false;
			this.dgSubPartitionColumnsView.OptionsMenu.EnableColumnMenu = false;
			this.dgSubPartitionColumnsView.OptionsMenu.EnableFooterMenu = false;
			this.dgSubPartitionColumnsView.OptionsMenu.EnableGroupPanelMenu = false;
			this.dgSubPartitionColumnsView.OptionsNavigation.EnterMoveNextColumn = true;
			this.dgSubPartitionColumnsView.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.dgSubPartitionColumnsView.OptionsSelection.EnableAppearanceFocusedRow = false;
			this.dgSubPartitionColumnsView.OptionsView.ShowColumnHeaders = false;
			this.dgSubPartitionColumnsView.OptionsView.ShowDetailButtons = false;
			this.dgSubPartitionColumnsView.OptionsView.ShowGroupPanel = false;
			this.dgSubPartitionColumnsView.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.dgSubPartitionColumnsView_ShowingEditor);
			this.dgSubPartitionColumnsView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnSubPartitionColumnsGridViewKeyDown);
			this.dgSubPartitionColumnsView.Click += new System.EventHandler(this.OnSubpartitionColumnsViewClick);
			// 
			// gcSubPartitionColumns
			// 
			this.gcSubPartitionColumns.Caption = "Subpartition columns";
			this.gcSubPartitionColumns.ColumnEdit = this.riSubPartitionColumns;
			this.gcSubPartitionColumns.Name = "gcSubPartitionColumns";
			this.gcSubPartitionColumns.Visible = true;
			this.gcSubPartitionColumns.VisibleIndex = 0;
			// 
			// riSubPartitionColumns
			// 
			this.riSubPartitionColumns.AutoHeight = false;
			this.riSubPartitionColumns.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.riSubPartitionColumns.Name = "riSubPartitionColumns";
			this.riSubPartitionColumns.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.riSubPartitionColumns.SelectedValueChanged += new System.EventHandler(this.riSubPartitionColumns_SelectedValueChanged);
			this.riSubPartitionColumns.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnSubPartitionColumnsGridViewKeyDown);
			// 
			// edSubpartitionExpression
			// 
			this.edSubpartitionExpression.Dock = System.Windows.Forms.DockStyle.Fill;
			this.edSubpartitionExpression.Location = new System.Drawing.Point(0, 0);
			this.edSubpartitionExpression.Margin = new System.Windows.Forms.Padding(0);
			this.edSubpartitionExpression.Name = "edSubpartitionExpression";
			this.edSubpartitionExpression.Size = new System.Drawing.Size(246, 89);
			this.edSubpartitionExpression.TabIndex = 9;
			this.edSubpartitionExpression.UseOptimizedRendering = true;
			this.edSubpartitionExpression.Visible = false;
			// 
			// pnPartitionEditors
			// 
			this.pnPartitionEditors.Controls.Add(this.dgPartitionColumns);
			this.pnPartitionEditors.Controls.Add(this.edPartitionExpression);
			this.pnPartitionEditors.Location = new System.Drawing.Point(0, 60);
			this.pnPartitionEditors.Margin = new System.Windows.Forms.Padding(0);
			this.pnPartitionEditors.Name = "pnPartitionEditors";
			this.pnPartitionEditors.Size = new System.Drawing.Size(246, 89);
			this.pnPartitionEditors.TabIndex = 12;
			// 
			// dgPartitionColumns
			// 
			this.dgPartitionColumns.DataSource = this.dtPartitionColumns;
			this.dgPartitionColumns.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dgPartitionColumns.Enabled = false;
			this.dgPartitionColumns.Location = new System.Drawing.Point(0, 0);
			this.dgPartitionColumns.MainView = this.dgPartitionColumnsView;
			this.dgPartitionColumns.Margin = new System.Windows.Forms.Padding(0);
			this.dgPartitionColumns.Name = "dgPartitionColumns";
			this.dgPartitionColumns.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riPartitionColumns});
			this.dgPartitionColumns.Size = new System.Drawing.Size(246, 89);
			this.dgPartitionColumns.TabIndex = 3;
			this.dgPartitionColumns.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.dgPartitionColumnsView});
			// 
			// dtPartitionColumns
			// 
			this.dtPartitionColumns.Columns.AddRange(new System.Data.DataColumn[] {
            this.colPartitionColumns});
			this.dtPartitionColumns.TableName = "PartitionColumns";
			this.dtPartitionColumns.RowChanged += new System.Data.DataRowChangeEventHandler(this.colPColumns_RowChanged);
			// 
			// colPartitionColumns
			// 
			this.colPartitionColumns.ColumnName = "PColumns";
			this.colPartitionColumns.DataType = typeof(object);
			// 
			// dgPartitionColumnsView
			// 
			this.dgPartitionColumnsView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcPartitionColumns});
			this.dgPartitionColumnsView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
			this.dgPartitionColumnsView.GridControl = this.dgPartitionColumns;
			this.dgPartitionColumnsView.Name = "dgPartitionColumnsView";
			this.dgPartitionColumnsView.OptionsCustomization.AllowColumnMoving = false;
			this.dgPartitionColumnsView.OptionsCustomization.AllowColumnResizing = false;
			this.dgPartitionColumnsView.OptionsCustomization.AllowFilter = false;
			this.dgPartitionColumnsView.OptionsCustomization.AllowGroup = false;
			this.dgPartitionColumnsView.OptionsCustomization.AllowSort = false;
			this.dgPartitionColumnsView.OptionsHint.ShowCellHints = false;
			this.dgPartitionColumnsView.OptionsHint.ShowColumnHeaderHints = false;
			this.dgPartitionColumnsView.OptionsMenu.EnableColumnMenu = false;
			this.dgPartitionColumnsView.OptionsMenu.EnableFooterMenu = false;
			this.dgPartitionColumnsView.OptionsMenu.EnableGroupPanelMenu = false;
			this.dgPartitionColumnsView.OptionsNavigation.EnterMoveNextColumn = true;
			this.dgPartitionColumnsView.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.dgPartitionColumnsView.OptionsSelection.EnableAppearanceFocusedRow = false;
			this.dgPartitionColumnsView.OptionsView.ShowColumnHeaders = false;
			this.dgPartitionColumnsView.OptionsView.ShowDetailButtons = false;
			this.dgPartitionColumnsView.OptionsView.ShowGroupPanel = false;
			this.dgPartitionColumnsView.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.dgPartitionColumnsView_ShowingEditor);
			this.dgPartitionColumnsView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnColumnsGridViewKeyDown);
			this.dgPartitionColumnsView.Click += new System.EventHandler(this.OnColumnsViewClick);
			// 
			// gcPartitionColumns
			// 
			this.gcPartitionColumns.Caption = "Partition columns";
			this.gcPartitionColumns.ColumnEdit = this.riPartitionColumns;
			this.gcPartitionColumns.Name = "gcPartitionColumns";
			this.gcPartitionColumns.Visible = true;
			this.gcPartitionColumns.VisibleIndex = 0;
			// 
			// riPartitionColumns
			// 
			this.riPartitionColumns.AutoHeight = false;
			this.riPartitionColumns.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.riPartitionColumns.Name = "riPartitionColumns";
			this.riPartitionColumns.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.riPartitionColumns.SelectedValueChanged += new System.EventHandler(this.riPartitionColumns_SelectedValueChanged);
			this.riPartitionColumns.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnColumnsGridViewKeyDown);
			// 
			// edPartitionExpression
			// 
			this.edPartitionExpression.Dock = System.Windows.Forms.DockStyle.Fill;
			this.edPartitionExpression.Location = new System.Drawing.Point(0, 0);
			this.edPartitionExpression.Margin = new System.Windows.Forms.Padding(0);
			this.edPartitionExpression.Name = "edPartitionExpression";
			this.edPartitionExpression.Size = new System.Drawing.Size(246, 89);
			this.edPartitionExpression.TabIndex = 8;
			this.edPartitionExpression.UseOptimizedRendering = true;
			this.edPartitionExpression.Visible = false;
			// 
			// cbSubPartitionType
			// 
			this.cbSubPartitionType.Enabled = false;
			this.cbSubPartitionType.Location = new System.Drawing.Point(254, 16);
			this.cbSubPartitionType.Margin = new System.Windows.Forms.Padding(0);
			this.cbSubPartitionType.Name = "cbSubPartitionType";
			this.cbSubPartitionType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbSubPartitionType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.cbSubPartitionType.Size = new System.Drawing.Size(246, 20);
			this.cbSubPartitionType.StyleController = this.lcMain;
			this.cbSubPartitionType.TabIndex = 5;
			this.cbSubPartitionType.SelectedIndexChanged += new System.EventHandler(this.OnSubPartitionTypeComboSelectedIndexChanged);
			// 
			// lcgRoot
			// 
			this.lcgRoot.CustomizationFormText = "Root";
			this.lcgRoot.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.lcgRoot.GroupBordersVisible = false;
			this.lcgRoot.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciPartitionType,
            this.lciSubpartitionType,
            this.lciPartitionEditors,
            this.lciSubpartitionEditors,
            this.lciPartitionTree,
            this.lciLine,
            this.lciName,
            this.lciValue,
            this.lciType,
            this.lciQuantity,
            this.lciComment,
            this.lciAdd,
            this.lciRemove,
            this.esiEmpty});
			this.lcgRoot.Location = new System.Drawing.Point(0, 0);
			this.lcgRoot.Name = "Root";
			this.lcgRoot.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.lcgRoot.Size = new System.Drawing.Size(500, 390);
			this.lcgRoot.Text = "Root";
			this.lcgRoot.TextVisible = false;
			// 
			// lciPartitionType
			// 
			this.lciPartitionType.Control = this.cbPartitionType;
			this.lciPartitionType.CustomizationFormText = "Partition t&ype:";
			this.lciPartitionType.Location = new System.Drawing.Point(0, 0);
			this.lciPartitionType.Name = "lciPartitionType";
			this.lciPartitionType.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 4, 0, 0);
			this.lciPartitionType.Size = new System.Drawing.Size(250, 36);
			this.lciPartitionType.Text = "Partition t&ype:";
			this.lciPartitionType.TextLocation = DevExpress.Utils.Locations.Top;
			this.lciPartitionType.TextSize = new System.Drawing.Size(124, 13);
			// 
			// lciSubpartitionType
			// 
			this.lciSubpartitionType.Control = this.cbSubPartitionType;
			this.lciSubpartitionType.CustomizationFormText = "Su&bpartition type:";
			this.lciSubpartitionType.Location = new System.Drawing.Point(250, 0);
			this.lciSubpartitionType.Name = "lciSubpartitionType";
			this.lciSubpartitionType.Padding = new DevExpress.XtraLayout.Utils.Padding(4, 0, 0, 0);
			this.lciSubpartitionType.Size = new System.Drawing.Size(250, 36);
			this.lciSubpartitionType.Text = "Su&bpartition type:";
			this.lciSubpartitionType.TextLocation = DevExpress.Utils.Locations.Top;
			this.lciSubpartitionType.TextSize = new System.Drawing.Size(124, 13);
			// 
			// lciPartitionEditors
			// 
			this.lciPartitionEditors.Control = this.pnPartitionEditors;
			this.lciPartitionEditors.CustomizationFormText = "Partition co&lumns:";
			this.lciPartitionEditors.Location = new System.Drawing.Point(0, 36);
			this.lciPartitionEditors.Name = "lciPartitionEditors";
			this.lciPartitionEditors.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 4, 8, 0);
			this.lciPartitionEditors.Size = new System.Drawing.Size(250, 113);
			this.lciPartitionEditors.Text = "Partition co&lumns:";
			this.lciPartitionEditors.TextLocation = DevExpress.Utils.Locations.Top;
			this.lciPartitionEditors.TextSize = new System.Drawing.Size(124, 13);
			// 
			// lciSubpartitionEditors
			// 
			this.lciSubpartitionEditors.Control = this.pnSubpartitionEditors;
			this.lciSubpartitionEditors.CustomizationFormText = "&Subpartition columns:";
			this.lciSubpartitionEditors.Location = new System.Drawing.Point(250, 36);
			this.lciSubpartitionEditors.Name = "lciSubpartitionEditors";
			this.lciSubpartitionEditors.Padding = new DevExpress.XtraLayout.Utils.Padding(4, 0, 8, 0);
			this.lciSubpartitionEditors.Size = new System.Drawing.Size(250, 113);
			this.lciSubpartitionEditors.Text = "&Subpartition columns:";
			this.lciSubpartitionEditors.TextLocation = DevExpress.Utils.Locations.Top;
			this.lciSubpartitionEditors.TextSize = new System.Drawing.Size(124, 13);
			// 
			// lciPartitionTree
			// 
			this.lciPartitionTree.Control = this.tvPartitionTree;
			this.lciPartitionTree.CustomizationFormText = "lciPartitionTree";

			this.lciPartitionTree.Location = new System.Drawing.Point(0, 170);
			this.lciPartitionTree.Name = "lciPartitionTree";
			this.lciPartitionTree.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 4, 8, 0);
			this.lciPartitionTree.Size = new System.Drawing.Size(250, 190);
			this.lciPartitionTree.Text = "lciPartitionTree";
			this.lciPartitionTree.TextSize = new System.Drawing.Size(0, 0);
			this.lciPartitionTree.TextToControlDistance = 0;
			this.lciPartitionTree.TextVisible = false;
			// 
			// lciLine
			// 
			this.lciLine.Control = this.lineControl;
			this.lciLine.CustomizationFormText = "Partitions";
			this.lciLine.Location = new System.Drawing.Point(0, 149);
			this.lciLine.Name = "lciLine";
			this.lciLine.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 8, 0);
			this.lciLine.Size = new System.Drawing.Size(500, 21);
			this.lciLine.Text = "Partitions";
			this.lciLine.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
			this.lciLine.TextSize = new System.Drawing.Size(45, 13);
			this.lciLine.TextToControlDistance = 5;
			// 
			// lciAdd
			// 
			this.lciAdd.Control = this.btAdd;
			this.lciAdd.CustomizationFormText = "lciAdd";
			this.lciAdd.Location = new System.Drawing.Point(0, 360);
			this.lciAdd.Name = "lciAdd";
			this.lciAdd.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 8, 0);
			this.lciAdd.Size = new System.Drawing.Size(75, 30);
			this.lciAdd.Text = "lciAdd";
			this.lciAdd.TextSize = new System.Drawing.Size(0, 0);
			this.lciAdd.TextToControlDistance = 0;
			this.lciAdd.TextVisible = false;
			// 
			// lciRemove
			// 
			this.lciRemove.Control = this.btRemove;
			this.lciRemove.CustomizationFormText = "lciRemove";
			this.lciRemove.Location = new System.Drawing.Point(75, 360);
			this.lciRemove.Name = "lciRemove";
			this.lciRemove.Padding = new DevExpress.XtraLayout.Utils.Padding(8, 0, 8, 0);
			this.lciRemove.Size = new System.Drawing.Size(83, 30);
			this.lciRemove.Text = "lciRemove";
			this.lciRemove.TextSize = new System.Drawing.Size(0, 0);
			this.lciRemove.TextToControlDistance = 0;
			this.lciRemove.TextVisible = false;
			// 
			// esiEmpty
			// 
			this.esiEmpty.AllowHotTrack = false;
			this.esiEmpty.CustomizationFormText = "esiEmpty";
			this.esiEmpty.Location = new System.Drawing.Point(158, 360);
			this.esiEmpty.Name = "esiEmpty";
			this.esiEmpty.Size = new System.Drawing.Size(92, 30);
			this.esiEmpty.Text = "esiEmpty";
			this.esiEmpty.TextSize = new System.Drawing.Size(0, 0);
			// 
			// lciName
			// 
			this.lciName.Control = this.edName;
			this.lciName.CustomizationFormText = "&Name:";
			this.lciName.Location = new System.Drawing.Point(250, 170);
			this.lciName.Name = "lciName";
			this.lciName.Padding = new DevExpress.XtraLayout.Utils.Padding(4, 0, 8, 0);
			this.lciName.Size = new System.Drawing.Size(250, 44);
			this.lciName.Text = "&Name:";
			this.lciName.TextLocation = DevExpress.Utils.Locations.Top;
			this.lciName.TextSize = new System.Drawing.Size(124, 13);
			// 
			// lciValue
			// 
			this.lciValue.Control = this.edValue;
			this.lciValue.CustomizationFormText = "Val&ue:";
			this.lciValue.Location = new System.Drawing.Point(250, 214);
			this.lciValue.Name = "lciValue";
			this.lciValue.Padding = new DevExpress.XtraLayout.Utils.Padding(4, 0, 8, 0);
			this.lciValue.Size = new System.Drawing.Size(250, 44);
			this.lciValue.Text = "Val&ue:";
			this.lciValue.TextLocation = DevExpress.Utils.Locations.Top;
			this.lciValue.TextSize = new System.Drawing.Size(124, 13);
			// 
			// lciType
			// 
			this.lciType.Control = this.cbType;
			this.lciType.CustomizationFormText = "T&ype:";
			this.lciType.Location = new System.Drawing.Point(250, 258);
			this.lciType.Name = "lciType";
			this.lciType.Padding = new DevExpress.XtraLayout.Utils.Padding(4, 0, 8, 0);
			this.lciType.Size = new System.Drawing.Size(250, 44);
			this.lciType.Text = "T&ype:";
			this.lciType.TextLocation = DevExpress.Utils.Locations.Top;
			this.lciType.TextSize = new System.Drawing.Size(124, 13);
			// 
			// lciQuantity
			// 
			this.lciQuantity.Control = this.udQuantity;
			this.lciQuantity.CustomizationFormText = "&Quantity of subpartitions:";
			this.lciQuantity.Location = new System.Drawing.Point(250, 302);
			this.lciQuantity.Name = "lciQuantity";
			this.lciQuantity.Padding = new DevExpress.XtraLayout.Utils.Padding(4, 0, 8, 0);
			this.lciQuantity.Size = new System.Drawing.Size(250, 44);
			this.lciQuantity.Text = "&Quantity of subpartitions:";
			this.lciQuantity.TextLocation = DevExpress.Utils.Locations.Top;
			this.lciQuantity.TextSize = new System.Drawing.Size(124, 13);
			// 
			// lciComment
			// 
			this.lciComment.Control = this.edComment;
			this.lciComment.CustomizationFormText = "C&omment:";
			this.lciComment.Location = new System.Drawing.Point(250, 346);
			this.lciComment.Name = "lciComment";
			this.lciComment.Padding = new DevExpress.XtraLayout.Utils.Padding(4, 0, 8, 0);
			this.lciComment.Size = new System.Drawing.Size(250, 44);
			this.lciComment.Text = "C&omment:";
			this.lciComment.TextLocation = DevExpress.Utils.Locations.Top;
			this.lciComment.TextSize = new System.Drawing.Size(124, 13);
			this.lciComment.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
			// 
			// dataSet1
			// 
			this.dataSet1.DataSetName = "NewDataSet";
			this.dataSet1.Locale = new System.Globalization.CultureInfo("uk-UA");
			this.dataSet1.Tables.AddRange(new System.Data.DataTable[] {
            this.dtPartitionColumns,
            this.dtSubPartitionColumns});
			// 
			// DbPartitionControl
			// 
			this.Controls.Add(this.lcMain);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.MinimumSize = new System.Drawing.Size(500, 390);
			this.Name = "DbPartitionControl";
			this.Size = new System.Drawing.Size(500, 390);
			((System.ComponentModel.ISupportInitialize)(this.cbPartitionType.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbPartitionType)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcMain)).EndInit();
			this.lcMain.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.cbType.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbType)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.udQuantity.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.udQuantity)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edComment.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edComment)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edValue.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edValue)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edName.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edName)).EndInit();
			this.pnSubpartitionEditors.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dgSubPartitionColumns)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dtSubPartitionColumns)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dgSubPartitionColumnsView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.riSubPartitionColumns)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edSubpartitionExpression.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edSubpartitionExpression)).EndInit();
			this.pnPartitionEditors.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dgPartitionColumns)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dtPartitionColumns)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dgPartitionColumnsView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.riPartitionColumns)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edPartitionExpression.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edPartitionExpression)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbSubPartitionType.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbSubPartitionType)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcgRoot)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciPartitionType)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciSubpartitionType)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciPartitionEditors)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciSubpartitionEditors)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciPartitionTree)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciLine)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciAdd)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciRemove)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.esiEmpty)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciName)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciValue)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciType)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciQuantity)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciComment)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSet1)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Resource texts replace the designer captions. Renaming the DataColumns is why the
		/// constructor reassigns the grid FieldNames afterwards.
		/// </summary>
		private void InitializeResource()
		{
			this.colPartitionColumns.ColumnName = DbEditorsRes.DbPartitionControl_colPartitionColumns_ColumnName;
			this.colSubPartitionColumns.ColumnName = DbEditorsRes.DbPartitionControl_colSubPartitionColumns_ColumnName;
			this.gcPartitionColumns.Caption = DbEditorsRes.DbPartitionControl_gcPartitionColumns_Caption;
			this.gcSubPartitionColumns.Caption = DbEditorsRes.DbPartitionControl_gcSubPartitionColumns_Caption;
			this.btAdd.Text = DbEditorsRes.DbPartitionControl_btAdd_Text;
			this.btRemove.Text = DbEditorsRes.DbPartitionControl_btRemove_Text;
			this.lcMain.Text = DbEditorsRes.DbPartitionControl_lcMain_Text;
			this.lcgRoot.Text = DbEditorsRes.DbPartitionControl_lcgRoot_Text;
			this.lciPartitionType.Text = DbEditorsRes.DbPartitionControl_lciPartitionType_Text;
			this.lciSubpartitionType.Text = DbEditorsRes.DbPartitionControl_lciSubpartitionType_Text;
			this.lciPartitionEditors.Text = DbEditorsRes.DbPartitionControl_lciPartitionEditors_Text;
			this.lciSubpartitionEditors.Text = DbEditorsRes.DbPartitionControl_lciSubpartitionEditors_Text;
			this.lciLine.Text = DbEditorsRes.DbPartitionControl_lciLine_Text;
			this.lciPartitionTree.Text = DbEditorsRes.DbPartitionControl_lciPartitionTree_Text;
			this.lciAdd.Text = DbEditorsRes.DbPartitionControl_lciAdd_Text;
			this.lciRemove.Text = DbEditorsRes.DbPartitionControl_lciRemove_Text;
			this.esiEmpty.Text = DbEditorsRes.DbPartitionControl_esiEmpty_Text;
			this.lciName.Text = DbEditorsRes.DbPartitionControl_lciName_Text;
			this.lciValue.Text = DbEditorsRes.DbPartitionControl_lciValue_Text;
			this.lciType.Text = DbEditorsRes.DbPartitionControl_lciType_Text;
			this.lciQuantity.Text = DbEditorsRes.DbPartitionControl_lciQuantity_Text;
			this.lciComment.Text = DbEditorsRes.DbPartitionControl_lciComment_Text;
		}

		#region Event Handlers

		private void OnPartitionTypeComboSelectedIndexChanged(object sender, EventArgs e)
		{
			this.OnPartitionTypeChanged(this.StringToPartitionType(this.cbPartitionType.SelectedItem.ToString()));
			// A null node resets the item editors to the no-selection state for the new type.
			this.OnTvPartitionTreeAfterSelect(this.tvPartitionTree, new NodeEventArgs((Node)null));
			this.OnDbObjectChanged();
		}

		private void OnSubPartitionTypeComboSelectedIndexChanged(object sender, EventArgs e)
		{
			// The first subpartition item disables its column grid.
			this.dgSubPartitionColumns.Enabled = this.cbSubPartitionType.SelectedIndex != 0;
			this.OnSubPartitionTypeChanged(this.StringToPartitionType(this.cbSubPartitionType.SelectedItem.ToString()));
			if (this.loading)
				return;
			
			// After a subpartition change, the first partition is selected so the editors match
			// the rebuilt tree.
			if (this.tvPartitionTree.Nodes.Count > 0)
				this.tvPartitionTree.SelectedNode = this.tvPartitionTree.Nodes[0];
			this.OnTvPartitionTreeAfterSelect(this.tvPartitionTree, new NodeEventArgs(this.tvPartitionTree.SelectedNode));
			this.OnDbObjectChanged();
		}

		private void OnColumnsGridViewKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode != Keys.Delete)
				return;

			e.Handled = true;
			this.RemoveRow(this.dtPartitionColumns, this.dgPartitionColumnsView, this.partitionClause.PartitionColumns);
			this.OnDbObjectChanged();
		}

		private void OnSubPartitionColumnsGridViewKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode != Keys.Delete)
				return;

			e.Handled = true;
			this.RemoveRow(this.dtSubPartitionColumns, this.dgSubPartitionColumnsView, this.partitionClause.SubPartitionColumns);
			this.OnDbObjectChanged();
		}

		private void OnTvPartitionTreeAfterSelect(object sender, NodeEventArgs e)
		{
			this.OnTreeAfterSelect(e.Node);
		}

		private void colPColumns_RowChanged(object sender, System.Data.DataRowChangeEventArgs e)
		{
			// The clause's own list is passed, so grid edits change the model directly.
			this.OnDataRowChanged(e, this.dtPartitionColumns, this.dgPartitionColumnsView, partitionClause.PartitionColumns);
		}

		private void colSubPartitionColumns_RowChanged(object sender, System.Data.DataRowChangeEventArgs e)
		{
			this.OnDataRowChanged(e, this.dtSubPartitionColumns, this.dgSubPartitionColumnsView, partitionClause.SubPartitionColumns);
		}

		private void OnSubpartitionColumnsViewClick(object sender, EventArgs e)
		{
            // Clicking commits the current row, raising RowChanged so the value reaches the
            // collection.
            this.dgSubPartitionColumnsView.UpdateCurrentRow();
		}
		
		private void OnColumnsViewClick(object sender, EventArgs e)
		{
            this.dgPartitionColumnsView.UpdateCurrentRow();
		}

		private void OnBtAddClick(object sender, EventArgs e)
		{
			if (this.PartitionClause.SubPartitionType != PartitionType.Undefined)
				this.ShowPopupMenu(this.lcMain.PointToScreen(new Point(this.btAdd.Left, this.btAdd.Bottom)), false);
			else
				this.OnMiAddPartitionClick(sender, null);
		}

		private void dgPartitionColumnsView_ShowingEditor(object sender, CancelEventArgs e)
		{
			this.UpdateComboBox(this.dgPartitionColumnsView, this.riPartitionColumns.Items, this.partitionClause.PartitionType);
		}

		private void dgSubPartitionColumnsView_ShowingEditor(object sender, CancelEventArgs e)
		{
			this.UpdateComboBox(this.dgSubPartitionColumnsView, this.riSubPartitionColumns.Items, this.partitionClause.SubPartitionType);
		}

		private void OnBtRemoveClick(object sender, EventArgs e)
		{
			if (this.tvPartitionTree.SelectedNode != null)
				this.OnNodeRemove(this.tvPartitionTree.SelectedNode);
		}

		private void OnEditValueTextChanged(object sender, EventArgs e)
		{
			// Only user typing marks an edit pending; loading and programmatic writes are ignored.
			if (this.loading || this.autoChange)
				return;

			changeName = true;
			this.OnDbObjectChanged();		
		}

		private void OnTvPartitionTreeKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete && btRemove.Enabled)
				OnBtRemoveClick(sender, e);
		}
		
		private void OnTvPartitionTreeKeyUp(object sender, KeyEventArgs e)
		{
			// The context-menu key opens the menu centred under the selected node, or at the
			// tree's origin when none is selected.
			if (e.KeyCode == Keys.Apps && !partitionClause.IsLocalIndex)
			{
				Node node = tvPartitionTree.SelectedNode;
				int x = 0; int y = 0;
				if (node != null)
				{
					x = node.Bounds.Left + node.Bounds.Width / 2;
					y = node.Bounds.Bottom;
				}
				ShowPopupMenu(tvPartitionTree.PointToScreen(new Point(x, y)), true);
				e.Handled = true;
			}
		}

		private void OnTvPartitionTreeMouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == System.Windows.Forms.MouseButtons.Right)
			{
				// A right click first selects the node under the pointer, so the menu acts on it.
				Node node = tvPartitionTree.GetNodeAt(new Point(e.X, e.Y));
				if (node != null)
					tvPartitionTree.SelectedNode = node;

				ShowPopupMenu(Cursor.Position, true);
			}
		}

		private void OnKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				// Enter commits pending edits. In the value box with its button enabled, it then
				// opens the criteria dialog.
				this.InnerCheckName();

				if (sender == this.edValue && this.edValue.Properties.Buttons[0].Enabled)
					this.EditValue();
			}
		}

		private void OnBtErrorClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			// Pending name and value edits are committed before the dialog reads the partition.
			this.InnerCheckName();
			this.EditValue();
		}

		private void OnUpDownValueChanged(object sender, EventArgs e)
		{
			// Programmatic quantity changes from OnTreeAfterSelect are ignored.
			if (autoChange)
				return;

			this.PartitionClause.SubPartitionHashQuantity = (int)this.udQuantity.Value;
			this.OnDbObjectChanged();
		}

		private void riPartitionColumns_SelectedValueChanged(object sender, EventArgs e)
		{
			// The focused cell's value is cleared from the column list before the editor closes.
			// Committing the row then raises RowChanged, which stores the newly chosen value at
			// that row's index.
			object focusedValue = this.dgPartitionColumnsView.GetFocusedValue();

			int idx = this.PartitionClause.PartitionColumns.IndexOf(focusedValue);
			if (idx >= 0)
			{
                this.PartitionClause.PartitionColumns[idx] = null;
			}

            dgPartitionColumnsView.CloseEditor();
			dgPartitionColumnsView.UpdateCurrentRow();
		}

		private void riSubPartitionColumns_SelectedValueChanged(object sender, EventArgs e)
		{
			object focusedValue = this.dgSubPartitionColumnsView.GetFocusedValue();

			int idx = this.PartitionClause.SubPartitionColumns.IndexOf(focusedValue);
			if (idx >= 0)
			{
                this.PartitionClause.SubPartitionColumns[idx] = null;
			}

            dgSubPartitionColumnsView.CloseEditor();
			dgSubPartitionColumnsView.UpdateCurrentRow();
		}
		
		private void OnTxName_Validating(object sender, CancelEventArgs e)
		{
			if (!InnerCheckName())
				e.Cancel = true;
		}
		
		private void cbType_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.OnType_SelectedIndexChanged();
		}
		
		private void OnType_QueryPopUp(object sender, CancelEventArgs e)
		{
			this.OnType_QueryPopUp(e);
		}

		#endregion
		
		/// <summary>
		/// Hook for the type combo's selection change; empty in this class.
		/// </summary>
		protected virtual void OnType_SelectedIndexChanged()
		{ }
		
		protected virtual void OnType_QueryPopUp(CancelEventArgs e)
		{}

		/// <summary>
		/// Raised by OnDbObjectChanged only when neither loading nor selectTree is set.
		/// </summary>
		public event EventHandler DbObjectChanged;
	}
}
