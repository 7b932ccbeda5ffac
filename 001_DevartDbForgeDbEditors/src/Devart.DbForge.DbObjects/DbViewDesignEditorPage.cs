/*
 * Editor page that hosts one query design view and passes clipboard and command work to the SQL
 * editor inside it. Once the page receives an editor, it listens for active-page changes. It
 * activates the design view when this page becomes active and deactivates it when the user leaves
 * the page. The outline, clipboard and command members cast the design view's SQL editor to the
 * needed interface on every call. The design view is created in InitializeComponent and registered
 * in the constructor, so it exists before SetEditor runs.
 */
using System;
using System.Windows.Forms;

using Devart.DbForge;
using Devart.DbForge.DbObjects.Controls;
using Devart.Shell;
using Devart.DbForge.Controls;

namespace Devart.DbForge.DbObjects
{
    public class DbViewDesignEditorPage : MvvmEditorPage, ICommandTarget, IClipboardUser
    {
        /// <summary>
        /// Id of the page that was active at the previous change. For example, leaving this page
        /// calls Deactivated once, while switching between two other pages calls neither Activate
        /// nor Deactivated.
        /// </summary>
        private string lastCheckedPageId;
        private System.ComponentModel.IContainer components = null;
        private Devart.DbForge.DbObjects.Controls.QueryDesignView queryDesignView;

        public DbViewDesignEditorPage()
        {
            this.InitializeComponent();
            // Registration must follow InitializeComponent, because queryDesignView is null until
            // that call.
            RegisterDbObjectViews(new DbObjectView[] { queryDesignView });
        }

        public override string Id
        {
            get
            {
                return "PageDesign";
            }
        }

        public override IOutline Outline
        {
            get
            {
                // Uses as, so Outline is null when the SQL editor does not implement IOutline.
                return this.queryDesignView.GetSqlEditor() as IOutline;
            }
        }

        protected override void SetEditor(DbObjectEditor editor)
        {
            base.SetEditor(editor);
            editor.ActiveEditorPageChanged += new EventHandler(_ActiveEditorPageChanged);
            // The editor's Document is cast directly, so it must implement IErrorProvider or this
            // call throws.
            queryDesignView.SetIErrorProvider((IErrorProvider)editor.Document);
        }

        void _ActiveEditorPageChanged(object sender, EventArgs e)
        {
            if (Editor.ActiveEditorPage.Id == this.Id)
            {
                queryDesignView.Activate();
            }
            else if (lastCheckedPageId == this.Id)
            {
                queryDesignView.Deactivated();
            }
            // Recorded after both checks, so the next change is compared against the page that is
            // active now.
            lastCheckedPageId = Editor.ActiveEditorPage.Id;
        }

        #region IClipboardUser Members

        public bool CanCopy
        {
            get
            {
                return ((IClipboardUser)queryDesignView.GetSqlEditor()).CanCopy;
            }
        }

        public void Copy()
        {
            ((IClipboardUser)queryDesignView.GetSqlEditor()).Copy();
        }

        public bool CanPaste
        {
            get
            {
                return ((IClipboardUser)queryDesignView.GetSqlEditor()).CanPaste;
            }
        }

        public void Paste()
        {
            ((IClipboardUser)queryDesignView.GetSqlEditor()).Paste();
        }

        public bool CanCut
        {
            get
            {
                return ((IClipboardUser)queryDesignView.GetSqlEditor()).CanCut;
            }
        }

        public void Cut()
        {
            ((IClipboardUser)queryDesignView.GetSqlEditor()).Cut();
        }

        #endregion

        #region ICommandTarget Members

        public string ShortcutContext
        {
            get
            {
                return ((ICommandTarget)queryDesignView.GetSqlEditor()).ShortcutContext;
            }
        }

        /// <summary>
        /// Registration requests are ignored here; commands reach the SQL editor through
        /// UpdateCommand and InvokeCommand.
        /// </summary>
        public void RegisterCommandHandlers(string commandName, string commandGroup, CommandHandler invoke, CommandHandler update)
        {
        }

        public CommandStatus UpdateCommand(ICommand command, object instance)
        {
            return ((ICommandTarget)queryDesignView.GetSqlEditor()).UpdateCommand(command, instance);
        }

        public CommandStatus InvokeCommand(ICommand command, object instance)
        {
            return ((ICommandTarget)this.queryDesignView.GetSqlEditor()).InvokeCommand(command, instance);
        }

        #endregion

        /// <summary>
        /// Disposes the designer-created components before the base page releases its own
        /// resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.queryDesignView = new Devart.DbForge.DbObjects.Controls.QueryDesignView();
            this.scrMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scMain)).BeginInit();
            this.scMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // scMain.Panel1
            // 
            this.scMain.Panel1.Controls.Add(this.queryDesignView);
            this.queryDesignView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.queryDesignView.Location = new System.Drawing.Point(0, 0);
            this.queryDesignView.Margin = new System.Windows.Forms.Padding(0);
            this.queryDesignView.Name = "queryDesignView";
            this.queryDesignView.Size = new System.Drawing.Size(200, 255);
            this.queryDesignView.TabIndex = 0;
            // 
            // DbViewDesignEditorPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "DbViewDesignEditorPage";
            this.scrMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.scMain)).EndInit();
            this.scMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
