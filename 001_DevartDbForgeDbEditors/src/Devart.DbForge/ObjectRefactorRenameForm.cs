/*
 * Adapts the base rename dialog for a database object. It hides the comment, overload, preview and
 * string options, adds a checkbox for searching dependencies in all databases, and fills in the
 * location and name from the object. OK sends the unquoted new name to
 * IDbObjectEditHelper.RenameObject.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using Devart.Shell;
using DevExpress.XtraEditors;
using Devart.DbForge.Utils;
using System.Runtime.CompilerServices;

namespace Devart.DbForge
{
    public class ObjectRefactorRenameForm : RenameForm
    {
        IDbObject _dbObject;
        CheckEdit chkAllDatabases;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ObjectRefactorRenameForm(IIocContainer container, IDbObject dbObject)
            : base(container)
        {
            InitializeComponent();
            FillResources();
            _dbObject = dbObject;
            edLocation.Text = _dbObject.Owner;
            // The validated name is both shown and stored as Options.OldName, so leaving it
            // unchanged compares equal in OnRenameTextChanged.
            edRename.Text = Options.OldName = nameConverter.Validate(_dbObject.Name, ValidateOptions.ContextAware);
        }

        protected override string HelpKeyword {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return DbHelpKeywords.DbRefactoringRenameDialog; }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnApply()
        {
            base.OnApply();
            // ClearQuotes removes quoting from the entered name before the rename request; the
            // checkbox decides whether dependencies are searched in all databases.
            container.Resolve<IDbObjectEditHelper>().RenameObject(_dbObject, nameConverter.ClearQuotes(edRename.Text), false, chkAllDatabases.Checked);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnRenameTextChanged()
        {
            base.OnRenameTextChanged();
            // &= can only turn OK off: if the base disabled it, it stays disabled, and a name
            // equal to the old one under context-aware comparison disables it too.
            btOk.Enabled &= (nameConverter.Compare(Options.NewName, Options.OldName, ValidateOptions.ContextAware) != 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.chkAllDatabases = new DevExpress.XtraEditors.CheckEdit();
            this.chkComments.Visible = false;
            this.chkOverloads.Visible = false;
            this.chkPreview.Visible = false;
            this.chkStrings.Visible = false;
            // 
            // chkAllDatabases
            // 
            this.chkAllDatabases.Checked = false;
            this.chkAllDatabases.Location = new System.Drawing.Point(9, 90);
            this.chkAllDatabases.Name = "chkAllDatabases";
            this.chkAllDatabases.Properties.AutoWidth = true;
            this.chkAllDatabases.Text = "Search dependencies in &all databases";
            this.Controls.Add(this.chkAllDatabases);
            this.ClientSize = new System.Drawing.Size(395, 210);
            this.MinimumSize = new System.Drawing.Size(395, 220);
            this.Size = new System.Drawing.Size(395, 190);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FillResources() {
            this.chkAllDatabases.Text = DbEditorsRes.ObjectRefactorRenameForm_chkAllDatabases_Text;
        }
    }
}
