/*
 * Two WinForms views built on DbObjectView, each holding one labelled DevExpress editor in a
 * borderless layout control. The comment view binds a memo popup editor, and the name view a text
 * box, to a view model of their own type. CreateViewModelInstance supplies that type, the typed
 * getters cast ViewModel back to it, and InitializeBinding connects each editor's value and
 * Enabled to the model. The constructors build the controls first and only then replace the
 * designer captions with resource strings.
 */
namespace Devart.DbForge.DbObjects
{
    /// <summary>
    /// A view for an object's comment. EditValue and Enabled of edComment follow the model's
    /// Comment and Enabled.
    /// </summary>
    public class DbObjectCommentView : DbObjectView
    {
        private System.ComponentModel.IContainer components = null;
        private Devart.Shell.Controls.MemoPopupEdit edComment;
        private DevExpress.XtraLayout.LayoutControl lcComment;
        private DevExpress.XtraLayout.LayoutControlGroup layoutRoot;
        private DevExpress.XtraLayout.LayoutControlItem lciComment;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DbObjectCommentView()
        {
            this.InitializeComponent();
            // ApplyLocalization writes to layoutRoot and lciComment, which are only created in
            // InitializeComponent, so these two calls must stay in this order.
            this.ApplyLocalization();
            this.lcComment.AutoSize = true;
            this.lcComment.UseLocalBindingContext = true;
        }
        /// <summary>
        /// This is a hard cast: a ViewModel of another type throws InvalidCastException, and a null
        /// ViewModel yields null.
        /// </summary>
        protected DbObjectCommentViewModel CommentViewModel
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return (DbObjectCommentViewModel)this.ViewModel;
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override DbObjectViewModel CreateViewModelInstance()
        {
            // Each call returns a new, separate model, so nothing is shared between views.
            return new DbObjectCommentViewModel();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void InitializeBinding()
        {
            base.InitializeBinding();
            // OnPropertyChanged pushes every change of EditValue into Comment at once, not only
            // when the editor loses focus or validates.
            Devart.Shell.Common.BindingHelper.Bind<Devart.Shell.Controls.MemoPopupEdit>(this.edComment, "EditValue", this.CommentViewModel, "Comment", System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            Devart.Shell.Common.BindingHelper.Bind<Devart.Shell.Controls.MemoPopupEdit>(this.edComment, "Enabled", this.CommentViewModel, "Enabled", System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on explicit disposal, not from a finalizer. The base
            // class is disposed in both cases, and always last.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.edComment = new Devart.Shell.Controls.MemoPopupEdit();
            this.lcComment = new DevExpress.XtraLayout.LayoutControl();
            this.layoutRoot = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciComment = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.edComment)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edComment.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcComment)).BeginInit();
            this.lcComment.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutRoot)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciComment)).BeginInit();
            this.SuspendLayout();
            // 
            // edComment
            // 
            this.edComment.Location = new System.Drawing.Point(53, 0);
            this.edComment.Margin = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.edComment.Name = "edComment";
            this.edComment.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph)});
            this.edComment.Size = new System.Drawing.Size(144, 20);
            this.edComment.StyleController = this.lcComment;
            this.edComment.TabIndex = 1;
            // 
            // lcComment
            // 
            this.lcComment.AllowCustomizationMenu = false;
            this.lcComment.Controls.Add(this.edComment);
            this.lcComment.Dock = System.Windows.Forms.DockStyle.Top;
            this.lcComment.Location = new System.Drawing.Point(0, 0);
            this.lcComment.Name = "lcComment";
            this.lcComment.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(376, 164, 1118, 903);
            this.lcComment.Root = this.layoutRoot;
            this.lcComment.Size = new System.Drawing.Size(197, 37);
            this.lcComment.TabIndex = 1;
            // 
            // layoutRoot
            // 
            this.layoutRoot.CustomizationFormText = "Root";
            this.layoutRoot.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutRoot.GroupBordersVisible = false;
            this.layoutRoot.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciComment});
            this.layoutRoot.Location = new System.Drawing.Point(0, 0);
            this.layoutRoot.Name = "Root";
            this.layoutRoot.OptionsItemText.TextToControlDistance = 4;
            this.layoutRoot.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutRoot.Size = new System.Drawing.Size(197, 37);
            this.layoutRoot.Text = "Root";
            // 
            // lciComment
            // 
            this.lciComment.Control = this.edComment;
            this.lciComment.CustomizationFormText = "&Comment:";
            this.lciComment.Location = new System.Drawing.Point(0, 0);
            this.lciComment.Name = "lciComment";
            this.lciComment.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lciComment.Size = new System.Drawing.Size(197, 37);
            this.lciComment.Text = "&Comment:";
            this.lciComment.TextSize = new System.Drawing.Size(49, 13);
            // 
            // DbObjectCommentView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lcComment);
            this.Name = "DbObjectCommentView";
            this.Size = new System.Drawing.Size(197, 64);
            ((System.ComponentModel.ISupportInitialize)(this.edComment.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edComment)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcComment)).EndInit();
            this.lcComment.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutRoot)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciComment)).EndInit();
            this.ResumeLayout(false);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ApplyLocalization()
        {
            // These replace the designer's literal captions. The designer text keeps the ampersand
            // that marks the label's access key.
            this.layoutRoot.Text = Devart.DbForge.DbEditorsRes.DbObjectCommentView_Root_Text;
            this.lciComment.Text = Devart.DbForge.DbEditorsRes.DbObjectCommentView_lciComment_Text;
        }
    }
}
namespace Devart.DbForge.DbObjects
{
    /// <summary>
    /// A view for an object's name. A single text editor is bound to ObjectName and Enabled, and
    /// ValidateName is run against it during input validation.
    /// </summary>
    public class DbObjectNameView : DbObjectView
    {
        /// <summary>
        /// Backs MaxLenth. At zero, its default, the editor gets no explicit length limit.
        /// </summary>
        private int maxLength = 0;
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.TextEdit edName;
        private DevExpress.XtraLayout.LayoutControl lcName;
        private DevExpress.XtraLayout.LayoutControlGroup layoutRoot;
        private DevExpress.XtraLayout.LayoutControlItem lciName;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DbObjectNameView()
        {
            this.InitializeComponent();
            this.ApplyLocalization();
            this.lcName.AutoSize = true;
            this.lcName.UseLocalBindingContext = true;
        }
        /// <summary>
        /// This is read only once, in InitializeBinding. Setting it after binding has run leaves
        /// the limit on edName unchanged.
        /// </summary>
        [System.ComponentModel.DefaultValue(0)]
        public int MaxLenth
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.maxLength;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.maxLength = value;
            }
        }
        public DbObjectNameViewModel NameViewModel
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return (DbObjectNameViewModel)this.ViewModel;
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void ValidateInput()
        {
            base.ValidateInput();
            // The base checks run first, then ValidateName is handed as an Action, together with
            // edName, to the static DbObjectView helper.
            DbObjectView.ValidateInput(new System.Action(this.NameViewModel.ValidateName), this.edName);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override DbObjectViewModel CreateViewModelInstance()
        {
            return new DbObjectNameViewModel();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void InitializeBinding()
        {
            base.InitializeBinding();
            // The limit is copied before the Text binding is made, so it is already in place when
            // the bound value is first shown.
            this.edName.Properties.MaxLength = this.MaxLenth;
            // Each keystroke updates ObjectName immediately because of OnPropertyChanged. Enabled
            // on the model likewise turns the editor on or off.
            Devart.Shell.Common.BindingHelper.Bind<DevExpress.XtraEditors.TextEdit>(this.edName, "Text", this.NameViewModel, "ObjectName", System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            Devart.Shell.Common.BindingHelper.Bind<DevExpress.XtraEditors.TextEdit>(this.edName, "Enabled", this.NameViewModel, "Enabled", System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.edName = new DevExpress.XtraEditors.TextEdit();
            this.lcName = new DevExpress.XtraLayout.LayoutControl();
            this.layoutRoot = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciName = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.edName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcName)).BeginInit();
            this.lcName.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutRoot)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciName)).BeginInit();
            this.SuspendLayout();
            // 
            // edName
            // 
            this.edName.Location = new System.Drawing.Point(35, 0);
            this.edName.Margin = new System.Windows.Forms.Padding(0);
            this.edName.Name = "edName";
            this.edName.Size = new System.Drawing.Size(173, 20);
            this.edName.StyleController = this.lcName;
            this.edName.TabIndex = 1;
            // 
            // lcName
            // 
            this.lcName.AllowCustomizationMenu = false;
            this.lcName.Controls.Add(this.edName);
            this.lcName.Dock = System.Windows.Forms.DockStyle.Top;
            this.lcName.Location = new System.Drawing.Point(0, 0);
            this.lcName.Margin = new System.Windows.Forms.Padding(0);
            this.lcName.Name = "lcName";
            this.lcName.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(297, 246, 885, 683);
            this.lcName.Root = this.layoutRoot;
            this.lcName.Size = new System.Drawing.Size(208, 20);
            this.lcName.TabIndex = 1;
            // 
            // layoutRoot
            // 
            this.layoutRoot.CustomizationFormText = "Root";
            this.layoutRoot.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutRoot.GroupBordersVisible = false;
            this.layoutRoot.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciName});
            this.layoutRoot.Location = new System.Drawing.Point(0, 0);
            this.layoutRoot.Name = "Root";
            this.layoutRoot.OptionsItemText.TextToControlDistance = 4;
            this.layoutRoot.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutRoot.Size = new System.Drawing.Size(208, 48);
            this.layoutRoot.Text = "Root";
            // 
            // lciName
            // 
            this.lciName.Control = this.edName;
            this.lciName.CustomizationFormText = "&Name:";
            this.lciName.Location = new System.Drawing.Point(0, 0);
            this.lciName.Name = "lciName";
            this.lciName.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lciName.Size = new System.Drawing.Size(208, 20);
            this.lciName.Text = "&Name:";
            this.lciName.TextSize = new System.Drawing.Size(31, 13);
            // 
            // DbObjectNameView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.lcName);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "DbObjectNameView";
            this.Size = new System.Drawing.Size(208, 74);
            ((System.ComponentModel.ISupportInitialize)(this.edName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcName)).EndInit();
            this.lcName.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutRoot)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciName)).EndInit();
            this.ResumeLayout(false);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ApplyLocalization()
        {
            // These overwrite the "Root" and "&Name:" designer captions with localized resource
            // text.
            this.layoutRoot.Text = Devart.DbForge.DbEditorsRes.DbObjectNameView_Root_Text;
            this.lciName.Text = Devart.DbForge.DbEditorsRes.DbObjectNameView_lciName_Text;
        }
    }
}
