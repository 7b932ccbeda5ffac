/*
 * Provides the editing panel for a check constraint: a name box, a description popup, three check
 * boxes and a SQL code editor for the condition, all placed in one layout control. The constructor
 * builds the controls, swaps their captions for resource strings and, when a text editor service
 * exists, hosts a SQL editor in the condition panel. InitializeBinding ties the name, description
 * and check boxes to the view model with bindings that push on every property change. The
 * condition is not data-bound: it is copied by hand from the view model on binding and on its
 * Condition notifications, and back on each editor text change.
 */
namespace SqlCheckConstraintViews
{
    internal class SqlCheckConstraintView : Devart.DbForge.DbObjects.DbConstraintView
    {

        /// <summary>
        /// The hosted SQL editor; it stays null when no text editor service is registered at
        /// construction time.
        /// </summary>
        private Devart.Shell.ICodeEditor codeEditor;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel pnCondition;
        private DevExpress.XtraEditors.CheckEdit chkExistingData;
        private DevExpress.XtraEditors.CheckEdit chkNotForReplication;
        private DevExpress.XtraEditors.CheckEdit chkEnabled;
        private DevExpress.XtraLayout.LayoutControl lcMain;
        private DevExpress.XtraLayout.LayoutControlGroup lcgRoot;
        private DevExpress.XtraEditors.TextEdit edName;
        private DevExpress.XtraLayout.LayoutControlItem lciName;
        private DevExpress.XtraLayout.LayoutControlItem lciCondition;
        private Devart.Shell.Controls.MemoPopupEdit edDescription;
        private DevExpress.XtraLayout.LayoutControlItem lciDescription;
        private DevExpress.XtraLayout.LayoutControlItem lciCheckExistingData;
        private DevExpress.XtraLayout.LayoutControlItem lciNotForReplication;
        private DevExpress.XtraLayout.LayoutControlItem lciEnabled;

        /// <summary>
        /// Order matters: LocalizeComponent overwrites captions set by InitializeComponent, and
        /// InitializeConditionEditor needs pnCondition to exist already.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SqlCheckConstraintView()
        {
            InitializeComponent();
            LocalizeComponent();
            InitializeConditionEditor();
            // Gives the layout control its own binding context, so the bindings added to its child
            // editors are kept apart from the parent's context.
            lcMain.UseLocalBindingContext = true;
            // An empty name shows the shared unnamed prompt, because
            // NullValuePromptShowForEmptyValue is set in InitializeComponent.
            edName.Properties.NullValuePrompt = Devart.DbForge.DbEditorsSR.Unnamed;
        }

        /// <summary>
        /// Supplies the view model to the base view; GetCheckConstraintViewModel casts
        /// base.ViewModel back to this type, so the two must agree.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override Devart.DbForge.DbObjects.DbObjectViewModel CreateViewModelInstance()
        {
            return new SqlCheckConstraints.SqlCheckConstraintViewModel();
        }

        /// <summary>
        /// A direct cast, so a view model of any other type throws InvalidCastException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private SqlCheckConstraints.SqlCheckConstraintViewModel GetCheckConstraintViewModel()
        {
            return (SqlCheckConstraints.SqlCheckConstraintViewModel)(object)base.ViewModel;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void InitializeBinding()
        {
            // Base bindings are set up first; every binding below uses OnPropertyChanged, so the
            // view model is updated on each edit rather than when focus leaves.
            base.InitializeBinding();

            Devart.Shell.Common.BindingHelper.Bind<DevExpress.XtraEditors.TextEdit>(edName, "Text", GetCheckConstraintViewModel().NameViewModel, "ObjectName", System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            Devart.Shell.Common.BindingHelper.Bind<DevExpress.XtraEditors.TextEdit>(edName, "Enabled", GetCheckConstraintViewModel().NameViewModel, "Enabled", System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);

            // Description text and enablement come from the comment view model rather than from
            // the constraint view model itself.
            Devart.Shell.Common.BindingHelper.Bind<Devart.Shell.Controls.MemoPopupEdit>(edDescription, "Text", GetCheckConstraintViewModel().GetOrCreateComment(), "Comment", System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            Devart.Shell.Common.BindingHelper.Bind<Devart.Shell.Controls.MemoPopupEdit>(edDescription, "Enabled", GetCheckConstraintViewModel().GetOrCreateComment(), "Enabled", System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);

            Devart.Shell.Common.BindingHelper.Bind<DevExpress.XtraEditors.CheckEdit>(chkNotForReplication, "Checked", GetCheckConstraintViewModel(), "NotForReplication", System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            Devart.Shell.Common.BindingHelper.Bind<DevExpress.XtraEditors.CheckEdit>(chkEnabled, "Checked", GetCheckConstraintViewModel(), "Enabled", System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            Devart.Shell.Common.BindingHelper.Bind<DevExpress.XtraEditors.CheckEdit>(chkExistingData, "Checked", GetCheckConstraintViewModel(), "CheckExistingData", System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            // The existing-data box is enabled by IsCheckExistingDataEnabled, while its checked
            // state binds separately to CheckExistingData.
            Devart.Shell.Common.BindingHelper.Bind<DevExpress.XtraEditors.CheckEdit>(chkExistingData, "Enabled", GetCheckConstraintViewModel(), "IsCheckExistingDataEnabled", System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);

            // Condition has no binding; its text is copied once here and later kept in step by
            // OnViewModelPropertyChanged and OnCodeEditorTextChanged.
            codeEditor.Text = GetCheckConstraintViewModel().Condition;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnViewModelPropertyChanged(System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnViewModelPropertyChanged(e);
            // Only Condition needs handling here; the other properties reach the controls through
            // their bindings.
            if (e.PropertyName == "Condition")
            {
                // Setting the editor text may raise its TextChanged event, which writes the same
                // value back to the view model.
                codeEditor.Text = GetCheckConstraintViewModel().Condition;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeConditionEditor()
        {
            // Without a text editor service the method returns early, leaving the condition panel
            // empty and codeEditor null.
            if (Devart.Shell.ServiceManager.TextEditors == null)
            {
                return;
            }
            codeEditor = (Devart.Shell.ICodeEditor)(object)Devart.Shell.ServiceManager.TextEditors.CreateEditor(Devart.Shell.TextEditorType.Sql);
            // The language service resolved for the SQL provider id creates the source object the
            // editor works against.
            Devart.DbForge.IDbLanguageService languageService = Devart.DbForge.IocContainerExtensions.ResolveDbLanguage(Devart.Shell.ServiceManager.GetContainer(Devart.DbForge.Constants.SqlProviderId));
            codeEditor.Source = languageService.CreateSource();
            ((Devart.Shell.IPropertyProvider)codeEditor).SetProperty("AllowSplit", false);
            codeEditor.TextChanged += new System.EventHandler<Devart.Shell.TextChangedEventArgs>(OnCodeEditorTextChanged);
            // The editor object is also a WinForms control; it is docked to fill the panel that
            // lciCondition lays out.
            System.Windows.Forms.Control editorControl = (System.Windows.Forms.Control)(object)codeEditor;
            editorControl.Dock = System.Windows.Forms.DockStyle.Fill;
            pnCondition.Controls.Add(editorControl);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnCodeEditorTextChanged(object sender, Devart.Shell.TextChangedEventArgs e)
        {
            // Pushes each edit of the condition text to the view model.
            GetCheckConstraintViewModel().Condition = codeEditor.Text;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on explicit disposal, not during finalization; the
            // base class is called in both cases.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates each control and layout item between BeginInit/EndInit and suspended layout, so
        /// layout runs once at the end. Widths add up to 392: the top row is name 196 plus
        /// description 196; the bottom row at y 209 is Enabled 60, Not for Replication 119 and
        /// Check Existing Data 213. Vertically, the condition item spans 189 from y 20, and the
        /// 27-high check box row brings the total to 236.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            pnCondition = new System.Windows.Forms.Panel();
            chkNotForReplication = new DevExpress.XtraEditors.CheckEdit();
            lcMain = new DevExpress.XtraLayout.LayoutControl();
            chkEnabled = new DevExpress.XtraEditors.CheckEdit();
            chkExistingData = new DevExpress.XtraEditors.CheckEdit();
            edDescription = new Devart.Shell.Controls.MemoPopupEdit();
            edName = new DevExpress.XtraEditors.TextEdit();
            lcgRoot = new DevExpress.XtraLayout.LayoutControlGroup();
            lciName = new DevExpress.XtraLayout.LayoutControlItem();
            lciCondition = new DevExpress.XtraLayout.LayoutControlItem();
            lciDescription = new DevExpress.XtraLayout.LayoutControlItem();
            lciCheckExistingData = new DevExpress.XtraLayout.LayoutControlItem();
            lciNotForReplication = new DevExpress.XtraLayout.LayoutControlItem();
            lciEnabled = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)chkNotForReplication).BeginInit();
            ((System.ComponentModel.ISupportInitialize)chkNotForReplication.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lcMain).BeginInit();
            lcMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)chkEnabled).BeginInit();
            ((System.ComponentModel.ISupportInitialize)chkEnabled.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)chkExistingData).BeginInit();
            ((System.ComponentModel.ISupportInitialize)chkExistingData.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)edDescription).BeginInit();
            ((System.ComponentModel.ISupportInitialize)((DevExpress.XtraEditors.PopupContainerEdit)edDescription).Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)edName).BeginInit();
            ((System.ComponentModel.ISupportInitialize)edName.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lcgRoot).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lciName).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lciCondition).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lciDescription).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lciCheckExistingData).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lciNotForReplication).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lciEnabled).BeginInit();
            base.SuspendLayout();
            // 
            // pnCondition
            // 
            pnCondition.Location = new System.Drawing.Point(0, 45);
            pnCondition.Margin = new System.Windows.Forms.Padding(0, 4, 0, 0);
            pnCondition.Name = "pnCondition";
            pnCondition.Size = new System.Drawing.Size(392, 164);
            pnCondition.TabIndex = 3;
            // 
            // chkNotForReplication
            // 
            chkNotForReplication.AutoSizeInLayoutControl = true;
            chkNotForReplication.Location = new System.Drawing.Point(68, 217);
            chkNotForReplication.Margin = new System.Windows.Forms.Padding(0);
            chkNotForReplication.Name = "chkNotForReplication";
            chkNotForReplication.Properties.AutoWidth = true;
            chkNotForReplication.Properties.Caption = "Not for Replicati&on";
            chkNotForReplication.Size = new System.Drawing.Size(111, 19);
            chkNotForReplication.StyleController = lcMain;
            chkNotForReplication.TabIndex = 0;
            // 
            // lcMain
            // 
            lcMain.AllowCustomizationMenu = false;
            lcMain.Controls.Add(chkEnabled);
            lcMain.Controls.Add(chkNotForReplication);
            lcMain.Controls.Add(chkExistingData);
            lcMain.Controls.Add(edDescription);
            lcMain.Controls.Add(pnCondition);
            lcMain.Controls.Add(edName);
            lcMain.Dock = System.Windows.Forms.DockStyle.Fill;
            lcMain.Location = new System.Drawing.Point(0, 0);
            lcMain.Name = "lcMain";
            lcMain.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(541, 214, 951, 744);
            lcMain.Root = lcgRoot;
            lcMain.Size = new System.Drawing.Size(392, 236);
            lcMain.TabIndex = 1;
            // 
            // chkEnabled
            // 
            chkEnabled.AutoSizeInLayoutControl = true;
            chkEnabled.Location = new System.Drawing.Point(0, 217);
            chkEnabled.Margin = new System.Windows.Forms.Padding(4, 0, 0, 0);
            chkEnabled.Name = "chkEnabled";
            chkEnabled.Properties.AutoWidth = true;
            chkEnabled.Properties.Caption = "Enab&led";
            chkEnabled.Size = new System.Drawing.Size(60, 19);
            chkEnabled.StyleController = lcMain;
            chkEnabled.TabIndex = 1;
            // 
            // chkExistingData
            // 
            chkExistingData.AutoSizeInLayoutControl = true;
            chkExistingData.Location = new System.Drawing.Point(187, 217);
            chkExistingData.Margin = new System.Windows.Forms.Padding(0, 8, 0, 0);
            chkExistingData.Name = "chkExistingData";
            chkExistingData.Properties.AutoWidth = true;
            chkExistingData.Properties.Caption = "Check E&xisting Data";
            chkExistingData.Size = new System.Drawing.Size(117, 19);
            chkExistingData.StyleController = lcMain;
            chkExistingData.TabIndex = 5;
            // 
            // edDescription
            // 
            edDescription.Location = new System.Drawing.Point(261, 0);
            edDescription.Name = "edDescription";
            edDescription.Size = new System.Drawing.Size(131, 20);
            edDescription.StyleController = lcMain;
            edDescription.TabIndex = 1;
            // 
            // edName
            // 
            edName.Location = new System.Drawing.Point(35, 0);
            edName.Name = "edName";
            edName.Properties.NullValuePromptShowForEmptyValue = true;
            edName.Size = new System.Drawing.Size(157, 20);
            edName.StyleController = lcMain;
            edName.TabIndex = 2;
            // 
            // Root
            // 
            lcgRoot.CustomizationFormText = "Root";
            lcgRoot.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            lcgRoot.GroupBordersVisible = false;
            lcgRoot.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { lciName, lciCondition, lciDescription, lciCheckExistingData, lciNotForReplication, lciEnabled });
            lcgRoot.Location = new System.Drawing.Point(0, 0);
            lcgRoot.Name = "Root";
            lcgRoot.OptionsItemText.TextAlignMode = DevExpress.XtraLayout.TextAlignModeGroup.AlignWithChildren;
            lcgRoot.OptionsItemText.TextToControlDistance = 4;
            lcgRoot.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            lcgRoot.Size = new System.Drawing.Size(392, 236);
            lcgRoot.Text = "Root";
            // 
            // lciName
            // 
            lciName.Control = edName;
            lciName.CustomizationFormText = "N&ame:";
            lciName.Location = new System.Drawing.Point(0, 0);
            lciName.Name = "lciName";
            lciName.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 4, 0, 0);
            lciName.Size = new System.Drawing.Size(196, 20);
            lciName.Text = "N&ame:";
            lciName.TextSize = new System.Drawing.Size(31, 13);
            // 
            // lciCondition
            // 
            lciCondition.Control = pnCondition;
            lciCondition.CustomizationFormText = "&Condition:";
            lciCondition.Location = new System.Drawing.Point(0, 20);
            lciCondition.Name = "lciCondition";
            lciCondition.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 8, 0);
            lciCondition.Size = new System.Drawing.Size(392, 189);
            lciCondition.Text = "&Condition:";
            lciCondition.TextLocation = DevExpress.Utils.Locations.Top;
            lciCondition.TextSize = new System.Drawing.Size(49, 13);
            // 
            // lciDescription
            // 
            lciDescription.Control = edDescription;
            lciDescription.CustomizationFormText = "Descri&ption:";
            lciDescription.Location = new System.Drawing.Point(196, 0);
            lciDescription.Name = "lciDescription";
            lciDescription.Padding = new DevExpress.XtraLayout.Utils.Padding(4, 0, 0, 0);
            lciDescription.Size = new System.Drawing.Size(196, 20);
            lciDescription.Text = "Descri&ption:";
            lciDescription.TextSize = new System.Drawing.Size(57, 13);
            // 
            // lciCheckExistingData
            // 
            lciCheckExistingData.Control = chkExistingData;
            lciCheckExistingData.CustomizationFormText = "lciCheckExistingData";
            lciCheckExistingData.Location = new System.Drawing.Point(179, 209);
            lciCheckExistingData.Name = "lciCheckExistingData";
            lciCheckExistingData.Padding = new DevExpress.XtraLayout.Utils.Padding(8, 0, 8, 0);
            lciCheckExistingData.Size = new System.Drawing.Size(213, 27);
            lciCheckExistingData.Text = "lciCheckExistingData";
            lciCheckExistingData.TextSize = new System.Drawing.Size(0, 0);
            lciCheckExistingData.TextToControlDistance = 0;
            lciCheckExistingData.TextVisible = false;
            // 
            // lciNotForReplication
            // 
            lciNotForReplication.Control = chkNotForReplication;
            lciNotForReplication.CustomizationFormText = "lciNotForReplication";
            lciNotForReplication.Location = new System.Drawing.Point(60, 209);
            lciNotForReplication.Name = "lciNotForReplication";
            lciNotForReplication.Padding = new DevExpress.XtraLayout.Utils.Padding(8, 0, 8, 0);
            lciNotForReplication.Size = new System.Drawing.Size(119, 27);
            lciNotForReplication.Text = "lciNotForReplication";
            lciNotForReplication.TextSize = new System.Drawing.Size(0, 0);
            lciNotForReplication.TextToControlDistance = 0;
            lciNotForReplication.TextVisible = false;
            // 
            // lciEnabled
            // 
            lciEnabled.Control = chkEnabled;
            lciEnabled.CustomizationFormText = "lciEnabled";
            lciEnabled.Location = new System.Drawing.Point(0, 209);
            lciEnabled.Name = "lciEnabled";
            lciEnabled.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 8, 0);
            lciEnabled.Size = new System.Drawing.Size(60, 27);
            lciEnabled.Text = "lciEnabled";
            lciEnabled.TextSize = new System.Drawing.Size(0, 0);
            lciEnabled.TextToControlDistance = 0;
            lciEnabled.TextVisible = false;
            // 
            // SqlCheckConstraintView
            // 
            base.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            base.Controls.Add(lcMain);
            base.Name = "SqlCheckConstraintView";
            base.Size = new System.Drawing.Size(392, 236);
            ((System.ComponentModel.ISupportInitialize)chkNotForReplication.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)chkNotForReplication).EndInit();
            ((System.ComponentModel.ISupportInitialize)lcMain).EndInit();
            lcMain.ResumeLayout(false);
            lcMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)chkEnabled.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)chkEnabled).EndInit();
            ((System.ComponentModel.ISupportInitialize)chkExistingData.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)chkExistingData).EndInit();
            ((System.ComponentModel.ISupportInitialize)((DevExpress.XtraEditors.PopupContainerEdit)edDescription).Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)edDescription).EndInit();
            ((System.ComponentModel.ISupportInitialize)edName.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)edName).EndInit();
            ((System.ComponentModel.ISupportInitialize)lcgRoot).EndInit();
            ((System.ComponentModel.ISupportInitialize)lciName).EndInit();
            ((System.ComponentModel.ISupportInitialize)lciCondition).EndInit();
            ((System.ComponentModel.ISupportInitialize)lciDescription).EndInit();
            ((System.ComponentModel.ISupportInitialize)lciCheckExistingData).EndInit();
            ((System.ComponentModel.ISupportInitialize)lciNotForReplication).EndInit();
            ((System.ComponentModel.ISupportInitialize)lciEnabled).EndInit();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Replaces the hard-coded captions and layout labels with resource strings; it must run
        /// after InitializeComponent, which creates these objects.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void LocalizeComponent()
        {
            chkExistingData.Properties.Caption = Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlCheckConstraintView_chkExistingData_Properties_Caption;
            chkNotForReplication.Properties.Caption = Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlCheckConstraintView_chkNotForReplication_Properties_Caption;
            chkEnabled.Properties.Caption = Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlCheckConstraintView_chkEnabled_Properties_Caption;
            lcgRoot.Text = Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlCheckConstraintView_Root_Text;
            lciName.Text = Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlCheckConstraintView_lciName_Text;
            lciCondition.Text = Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlCheckConstraintView_lciCondition_Text;
            lciDescription.Text = Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlCheckConstraintView_lciDescription_Text;
            lciCheckExistingData.Text = Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlCheckConstraintView_lciCheckExistingData_Text;
            lciNotForReplication.Text = Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlCheckConstraintView_lciNotForReplication_Text;
            lciEnabled.Text = Devart.DbForge.SqlServer.SqlObjectEditorsRes.SqlCheckConstraintView_lciEnabled_Text;
        }
    }
}
