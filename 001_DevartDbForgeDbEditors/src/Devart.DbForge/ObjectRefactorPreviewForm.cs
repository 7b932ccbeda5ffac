/*
 * Shows a preview dialog for renaming database objects. The caller assigns Entries, which are
 * sorted, built into a tree of renamed objects, dependent objects and matching text lines, and
 * summed up in the label. Checking nodes sets PerformRenaming on the underlying items and queues
 * them in toUpdateResultsList. Selecting a node loads that dependent's text into the preview
 * editor and redraws markers for the related items. Apply shows the wait panel and raises
 * ApplyRefactor; the caller-set Phase decides whether closing is silent, marks the refactor
 * canceled, or asks and then raises CancelRefactor.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Globalization;
using System.Text;
using Devart.Shell;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Nodes;
using Devart.Shell.Interfaces.TextEditor;
using Devart.DbForge.Utils;
using Wintellect.PowerCollections;
using System.Runtime.CompilerServices;

namespace Devart.DbForge
{
    public class ObjectRefactorPreviewForm : RenamePreviewForm
    {
        private IList<IDbObjectRefactorEntry> _entries;
        private CheckEdit chkDoNotExecuteScript;
        private RefactorPhase _phase;
        private Devart.Shell.Controls.WaitControl waitControl;
        private DevExpress.XtraEditors.PanelControl pnWait;
        private List<IDbObjectRefactorItem> currentList;

        private IDbObjectRefactorItem _lastDependent;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ObjectRefactorPreviewForm(IDbLanguageService languageService, bool allowChangeScriptAction, bool visualizeForUpdate)
            : base(languageService, true) {
            InitializeComponent();
            FillResources();
            // The wait panel is docked to fill the form, so bringing it to the front hides the
            // tree and preview until UpdateVisualState(false) runs in the Entries setter.
            pnWait.BringToFront();
            chkDoNotExecuteScript.Visible = allowChangeScriptAction;
            // When the checkbox is hidden it is left checked, so ExecuteScript returns false and
            // only a script is produced.
            chkDoNotExecuteScript.Checked = !allowChangeScriptAction;
            if (!visualizeForUpdate)
                btApply.Text = DbEditorsSR.GenerateRefactorScript;
            // Phase starts as Completed, so closing before any refactor work begins needs no
            // confirmation.
            Phase = RefactorPhase.Completed;
            UpdateVisualState(true);
        }

        protected override string HelpKeyword {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return DbHelpKeywords.DbRefactoringPreviewDialog; }
        }
        
        /// <summary>
        /// Only stored here; the caller moves it through the refactor steps, and OnClosing reads it
        /// and sets Canceled when the user closes or aborts.
        /// </summary>
        public RefactorPhase Phase {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {return _phase;}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {	_phase = value;}
        }

        public bool ExecuteScript {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return !chkDoNotExecuteScript.Checked; }
        }

        /// <summary>
        /// Reports whether the checkbox is visible, which the constructor sets from
        /// allowChangeScriptAction.
        /// </summary>
        public bool ShowScript {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return chkDoNotExecuteScript.Visible; }
        }

        public IList<IDbObjectRefactorEntry> Entries {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _entries; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Assigning the same list again does nothing, so the tree is not rebuilt and the
                // selection is kept.
                if (_entries == value)
                    return;
                _entries = value;
				// Sorts the caller's own list in place by the renamed object's full name, so the
				// caller sees the new order too.
				Algorithms.SortInPlace(_entries, delegate(IDbObjectRefactorEntry a, IDbObjectRefactorEntry b) { return String.Compare(a.MainItem.RenamingOriginalObject.FullName, b.MainItem.RenamingOriginalObject.FullName, StringComparison.CurrentCultureIgnoreCase); });
                foreach (IDbObjectRefactorEntry entry in _entries)
                {
                    // Each dependency list is also sorted in place, so lines under each object
                    // node appear in text order.
                    Algorithms.SortInPlace(entry.Dependencies, new DependentItemsComparer());
                }
                PopulateTreeView();
                SelectFirstItem();
                // Hides the wait panel and enables Apply now that there is something to preview.
                UpdateVisualState(false);

                StringBuilder sb = new StringBuilder();
                sb.Append(DbEditorsRes.ObjectRefactorPreviewForm_lbPreview_Text);
                sb.Append(" ");
                // Adds one RenameTo phrase per entry, joined by ", " and ended with "."; with two
                // entries the label reads prefix, first phrase, comma, second phrase, period.
                for (int i = 0; i < _entries.Count; ++i)
                {
                    IDbObjectRefactorEntry entry = _entries[i];
                    sb.AppendFormat(CultureInfo.CurrentCulture, DbEditorsSR.RenameTo, entry.MainItem.OriginalText, entry.MainItem.RenameWithNotValidatedText);
                    sb.Append(i < _entries.Count - 1 ? ", " : ".");
                }
                lbRename.Text = sb.ToString();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnClosing(CancelEventArgs e)
        {
            // Completed or Failed phases close with no prompt and no event.
            if (Phase == RefactorPhase.Completed || Phase == RefactorPhase.Failed)
                return;
            // If dependencies are ready but nothing has run yet, closing only marks the phase
            // Canceled, without asking and without raising CancelRefactor.
            if (Phase == RefactorPhase.DependenciesReady)
            {
                Phase = RefactorPhase.Canceled;
                return;
            }

            string message = DbEditorsSR.AskObjectRefactorAbort;
            // While the script is running, the question also warns about the database's state.
            if (Phase == RefactorPhase.ScriptExecution)
                message += Environment.NewLine + DbEditorsSR.DbIndeterminateState;
            // Buttons are abort at index 0 and cancel at index 1; a result of 1 is treated as
            // cancel and keeps the form open.
            bool shouldCancelClosing = Devart.Shell.ServiceManager.Messages.ShowMessage(this, message, Application.SafeTopLevelCaptionFormat, new string[] { GlossaryRes.AbortButton, GlossaryRes.CancelButton }, 1, 1, MessageIcon.Question) == 1;
            if (shouldCancelClosing)
            {
                e.Cancel = true;
            }
            else
            {
                // Phase is set to Canceled before CancelRefactor is raised, so handlers see the
                // new phase.
                Phase = RefactorPhase.Canceled;

                if (CancelRefactor != null)
                    CancelRefactor(this, EventArgs.Empty);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void NodeCheckStateChanged(TreeListNode node)
        {
            // Entry nodes toggle only their main item; item nodes toggle the item and queue it.
            // Indeterminate counts as checked. Object nodes, tagged with an IDbObject, match
            // neither cast and are ignored.
            IDbObjectRefactorEntry obj = node.Tag as IDbObjectRefactorEntry;
            if (obj != null)
            {
                obj.MainItem.PerformRenaming = node.CheckState != CheckState.Unchecked;
            }
            else
            {
                IDbObjectRefactorItem item = node.Tag as IDbObjectRefactorItem;
                if (item != null)
                {
                    item.PerformRenaming = node.CheckState != CheckState.Unchecked;
                    toUpdateResultsList.Add(item);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PopulateTreeView()
        {
            // Builds three levels: a node per entry, a child per dependent object, and under it
            // one node per matching text line using image index 48.
            tlChanges.UncheckAll();
            foreach (IDbObjectRefactorEntry refactoring in _entries)
            {
                IDbObject objRenamed = refactoring.MainItem.RenamingOriginalObject;
                TreeListNode mainNode = CreateTreeListNode(objRenamed.Name, refactoring, GetImageIndex(objRenamed), null);
                // For an object that has an owner object, the owner name comes from that owner
                // object, so nested objects compare by their parent's owner.
                string owner = objRenamed.OwnerObject == null? objRenamed.Owner : objRenamed.OwnerObject.Owner;
                foreach (IDbObjectRefactorItem dependentItem in refactoring.Dependencies)
                {
                    IDbObject dependentObject = dependentItem.DependentObject;
                    // Reuses an existing object node, so all matches inside one dependent object
                    // share a single parent.
                    TreeListNode objNode = FindRefactorObjectNodeNode(mainNode.Nodes, dependentObject);
                    if (objNode == null)
                    {
                        // Dependents under a different owner are labeled by full name, the others
                        // by short name.
                        bool hasDifferentOwner = languageService.NameConverter.Compare(owner, dependentObject.OwnerObject == null? dependentObject.Owner : dependentObject.OwnerObject.Owner, ValidateOptions.ContextAware) != 0;
                        objNode = CreateTreeListNode(hasDifferentOwner? dependentObject.FullName : dependentObject.Name, dependentObject, GetImageIndex(dependentObject), mainNode);
                    }
                    CreateTreeListNode(dependentItem.MatchTextLine, dependentItem, 48, objNode);
                }
                // CheckAll checks the whole tree, not just this entry, whenever any entry has
                // dependencies.
                if (refactoring.Dependencies.Count > 0)
                    tlChanges.CheckAll();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void UpdateChildrenCheckState(TreeListNode node)
        {
            // For an entry node, the main item and every sibling follow the node's check state and
            // are queued for result updates.
            IDbObjectRefactorEntry refactor = node.Tag as IDbObjectRefactorEntry;
            if (refactor != null)
            {
                refactor.MainItem.PerformRenaming = node.CheckState != CheckState.Unchecked;
                toUpdateResultsList.Add(refactor.MainItem);
                foreach (IDbObjectRefactorItem sibling in refactor.Siblings)
                {
                    toUpdateResultsList.Add(sibling);
                    sibling.PerformRenaming = refactor.MainItem.PerformRenaming;
                }
                // An indeterminate state is not pushed down, so the children's mixed states stay
                // as they are.
                if (node.CheckState != CheckState.Indeterminate)
                    UpdateNodes(node);
            }
            else
            {
                base.UpdateChildrenCheckState(node);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Apply()
        {
            base.Apply();
            // The wait text switches to "executing" only when the script will run against the
            // database; otherwise the earlier description stays.
            if (ExecuteScript)
                waitControl.Description = DbEditorsSR.RefactoringExecuting;
            UpdateVisualState(true);
            if (ApplyRefactor != null)
                ApplyRefactor(this, EventArgs.Empty);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void AfterSelect(TreeListNode node)
        {
            base.AfterSelect(node);
            TreeListNode child = node;
            // Descends through first children, past untagged and object nodes, until it reaches an
            // entry or line item. Object nodes built by PopulateTreeView always have at least one
            // line child.
            while (child.Tag == null || child.Tag is IDbObject)
            {
                child = child.Nodes[0];
            }
            IDbObjectRefactorItem currentDependent;
            IDbObjectRefactorEntry entry = child.Tag as IDbObjectRefactorEntry;
            if (entry != null)
                currentDependent = entry.MainItem;
            else
                currentDependent = (IDbObjectRefactorItem)child.Tag;
            ShowCurrentDependents(currentDependent);
            // Navigation happens only when the selected node is itself an entry or item; selecting
            // an object node just loads its text and markers.
            if (node == child)
                NavigateToResult(currentDependent);
        }

        
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string GetTextForMarker(IRefactorItem item)
        {
            // When an entry node has focus, the marker at the main item's own address, compared
            // with ==, shows the new name instead of the base text.
            IDbObjectRefactorEntry entry = tlChanges.FocusedNode.Tag as IDbObjectRefactorEntry;
            if (entry != null && item.Address == entry.MainItem.Address)
                return entry.MainItem.RenameWithText;
            return base.GetTextForMarker(item);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void AdjustControls() {
            // Recentering here, on resize and on handle creation keeps the wait control in the
            // middle as the form's size changes.
            UpdateWaitControlLocation();
            base.AdjustControls();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnResize(EventArgs e) {
            base.OnResize(e);
            UpdateWaitControlLocation();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnHandleCreated(EventArgs e) {
            base.OnHandleCreated(e);
            UpdateWaitControlLocation();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateNodes(TreeListNode node) {
            foreach (TreeListNode childNode in node.Nodes) {
                childNode.CheckState = node.CheckState;
                IDbObjectRefactorItem item = childNode.Tag as IDbObjectRefactorItem;
                if (item != null)
                    item.PerformRenaming = node.CheckState == CheckState.Checked;
                UpdateNodes(childNode);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateWaitControlLocation() {
            // waitControl is still null while the base constructor runs, before
            // InitializeComponent creates it.
            if (waitControl != null) {
                // Centered horizontally, with its bottom edge at mid-height: a form height of 600
                // and a control height of 80 give y = 220.
                int y = Height / 2 - waitControl.Height;
                int x = Width / 2 - waitControl.Width / 2;
                waitControl.Location = new Point(x, y);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private int GetImageIndex(IDbObject obj)
        {
            return obj.ConnectionSupport.DbObjectNodeFactory.GetNodeImageIndex(obj.ObjectType);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private TreeListNode FindRefactorObjectNodeNode(TreeListNodes nodes, IDbObject obj)
        {
            // Searches only the given level, not its descendants. It matches an object node by
            // reference, or an entry node whose renamed object is obj, and returns null if there
            // is no match.
            foreach (TreeListNode node in nodes)
            {
                IDbObject nodeObj = node.Tag as IDbObject;
                if (nodeObj != null && nodeObj == obj)
                    return node;

                IDbObjectRefactorEntry refactoring = node.Tag as IDbObjectRefactorEntry;
                if (refactoring != null && refactoring.MainItem.RenamingOriginalObject == obj)
                    return node;
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateVisualState(bool showWaitControl)
        {
            // One switch for both: while the wait panel is shown, Apply is disabled.
            pnWait.Visible = showWaitControl;
            btApply.Enabled = !showWaitControl;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ClearPreviewItem(IDbObjectRefactorEntry dependentObject)
        {
            ((ITextEditor)previewEditor).Text = string.Empty;
            // Clearing currentList means the next ShowCurrentDependents call has no earlier
            // markers to delete from it.
            currentList = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowCurrentDependents(IDbObjectRefactorItem dependent)
        {
            // Reselecting the same item keeps the current preview and markers.
            if (_lastDependent == dependent)
                return;

            currentResult = null;

            // If the previous selection was an entry's main item, currentList is rebuilt from its
            // dependencies, main item and siblings, so all of their markers are removed below.
            foreach (IDbObjectRefactorEntry entry in Entries)
            {
                if (_lastDependent == entry.MainItem)
                {
                    currentList = new List<IDbObjectRefactorItem>(entry.Dependencies);
                    currentList.Add(_lastDependent);
                    currentList.AddRange(entry.Siblings);
                }
            }

            if (currentList != null)
            {
                // Deletes the previous selection's markers so that only the new selection's
                // markers remain.
                foreach (IRefactorItem stuff in currentList)
                {
                    if (stuff.TextMarker != null)
                    {
                        stuff.TextMarker.Delete();
                        stuff.TextMarker = null;
                    }
                }
            }

            _lastDependent = dependent;
            currentList = new List<IDbObjectRefactorItem>();

            // Finds the entry node at the top level, then the dependent object's node beneath it.
            // If no object node matches, the list is the entry's main item plus its siblings;
            // otherwise it is every line item under that object node.
            TreeListNode refactoringNode = FindRefactorObjectNodeNode(tlChanges.Nodes, dependent.RenamingOriginalObject);
            TreeListNode objectNode = FindRefactorObjectNodeNode(refactoringNode.Nodes, dependent.DependentObject);

            if (objectNode == null)
            {
                IDbObjectRefactorEntry refactoring = (IDbObjectRefactorEntry)refactoringNode.Tag;
                currentList.Add(refactoring.MainItem);
                currentList.AddRange(refactoring.Siblings);
            }
            else
            {
                foreach (TreeListNode childNode in objectNode.Nodes)
                    currentList.Add((IDbObjectRefactorItem)childNode.Tag);
            }

            currentList.Reverse();
            ((ITextEditor)previewEditor).Text = dependent.DependentObjectText;
            // ConvertAll only retypes the list to IRefactorItem for UpdateCurrentListMarkers.
            UpdateCurrentListMarkers(currentList.ConvertAll<IRefactorItem>(delegate(IDbObjectRefactorItem it) { return it; }));
        }

        /// <summary>
        /// ApplyRefactor is raised by Apply after the wait panel appears; CancelRefactor is raised
        /// by OnClosing only when the user confirms the abort.
        /// </summary>
        public event EventHandler ApplyRefactor;
        public event EventHandler CancelRefactor;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.chkDoNotExecuteScript = new DevExpress.XtraEditors.CheckEdit();
            this.waitControl = new Devart.Shell.Controls.WaitControl();
            this.pnWait = new DevExpress.XtraEditors.PanelControl();
            this.SuspendLayout();

            this.tlChanges.OptionsSelection.MultiSelect = false;


            this.lbRename.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisWord;
            this.lbRename.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lbRename.Size = new System.Drawing.Size(499, 13);

            this.chkDoNotExecuteScript.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.chkDoNotExecuteScript.Location = new System.Drawing.Point(3, 542);
            this.chkDoNotExecuteScript.Name = "chkDoNotExecuteScript";
            this.chkDoNotExecuteScript.Properties.AutoWidth = true;
            this.chkDoNotExecuteScript.Size = new System.Drawing.Size(150, 23);
            this.chkDoNotExecuteScript.TabIndex = 5;
            this.chkDoNotExecuteScript.Text = "&Generate script without updating database";

            this.waitControl.AutoSize = true;
            this.waitControl.Caption = CommonServicesSR.PleaseWait;
            this.waitControl.Description = DbEditorsSR.RefactoringPrepare;
            this.waitControl.BorderStyle = BorderStyle.None;
            this.waitControl.Name = "waitControl";

            this.pnWait.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnWait.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnWait.Location = new System.Drawing.Point(0, 0);
            this.pnWait.Name = "pnWait";
            this.pnWait.Visible = true;
            this.pnWait.Controls.Add(this.waitControl);

            this.btCancel.Location = new System.Drawing.Point(415, 544);
            this.btCancel.Size = new System.Drawing.Size(85, 23);

            this.btApply.Location = new System.Drawing.Point(315, 544);
            this.btApply.Size = new System.Drawing.Size(85, 23);

            this.tlpLayout.Controls.Add(this.chkDoNotExecuteScript, 0, 1);

            this.Controls.Add(this.pnWait);
            MinimumSize = new Size(500, 280);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Replaces the checkbox's literal designer text with the localized resource string; the
        /// constructor calls it right after InitializeComponent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FillResources()
        {
            this.chkDoNotExecuteScript.Text = DbEditorsRes.ObjectRefactorPreviewForm_chkDoNotExecuteScript_Text;
        }

        #endregion
    }
}
