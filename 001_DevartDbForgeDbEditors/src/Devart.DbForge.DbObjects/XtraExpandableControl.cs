/*
 * Provides a bordered panel with a caption row and a toggle button that shows or hides a content
 * area, resizing itself to fit. After construction, a custom control collection sends controls
 * added to this panel into the content panel, so child controls end up inside the collapsible
 * area. A toggle can come from the button, the caption mnemonic or the IsExpanded setter. Each one
 * raises a before event, flips the state, recomputes layout in AdjustControl and then raises an
 * after event. AdjustControl works out the border, caption visibility, button placement and all
 * heights from the current state, and it also runs on handle creation and on each later layout
 * pass.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Devart.Shell.Controls;

namespace Devart.DbForge.DbObjects
{
    /// <summary>
    /// XtraExpandableControl contains another XtraControl and can contain any additional UI content.
    /// </summary>
    public class XtraExpandableControl : PanelControl
    {
        /// <summary>
        /// AdjustControl moves this button between the caption row, the left strip and the content
        /// panel, so it stays reachable in every state.
        /// </summary>
        private TransparentButton btToggleExpand;
        private LabelControl lbCaption;
        private Panel pnCaption;
        private Panel pnContent;
        /// <summary>
        /// Left-docked strip beside the content, hidden unless AdjustControls is set; AdjustControl
        /// keeps its width equal to the caption label's left offset so the content lines up under
        /// the caption text.
        /// </summary>
        private Panel pnContentAdjust;
        /// <summary>
        /// Fixed total height for the expanded state; zero or less makes GetExpandedHeight measure
        /// the content panel's children instead.
        /// </summary>
        private int expandedHeight;
        private bool drawLine;
        /// <summary>
        /// Starts expanded, matching the layout built in InitializeComponents.
        /// </summary>
        private bool isExpanded = true;
        /// <summary>
        /// True only while the constructor builds the internal panels; the control collection reads
        /// it to decide whether an added control belongs to this panel or to the content panel.
        /// </summary>
        private bool setContentControls;
        private EventHandler expandedEvent;
        private EventHandler beforeExpandedEvent;
        private EventHandler collapseEvent;
        private EventHandler beforeCollapseEvent;

        /// <summary>
        /// The flag is raised around InitializeComponents so the three internal panels are added to
        /// this control itself. Without it they would be routed into pnContent, including pnContent
        /// itself. Clearing it afterwards makes every later add go to the content panel.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public XtraExpandableControl()
        {
            LoadFromDesigner(true);
            InitializeComponents();
            LoadFromDesigner(false);
        }
        /// <summary>
        /// The caption label holds the text; an empty caption lets AdjustControl hide the caption
        /// row while expanded.
        /// </summary>
        public override string Text
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return lbCaption.Text; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set { lbCaption.Text = value; }
        }

        /// <summary>
        /// When shown and the caption row is hidden, the toggle button is placed in this strip
        /// rather than over the content.
        /// </summary>
        public bool AdjustControls
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return pnContentAdjust.Visible; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set { pnContentAdjust.Visible = value; }
        }

        /// <summary>
        /// Setting this does not relayout by itself; the value takes effect on the next
        /// AdjustControl, such as the next layout pass or toggle.
        /// </summary>
        public int ExpandedHeight
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return expandedHeight; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set { expandedHeight = value; }
        }

        public bool IsExpanded
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isExpanded; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Only an actual change toggles, so assigning the current value raises no events.
                if (isExpanded != value)
                    Toggle();
            }
        }

        /// <summary>
        /// Panel that receives child controls added after construction.
        /// </summary>
        public Panel ContentPanel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return pnContent; }
        }

        /// <summary>
        /// Read by AdjustControl, which shows the caption label's line only while collapsed.
        /// </summary>
        public bool DrawLine
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return drawLine; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set { drawLine = value; }
        }

        /// <summary>
        /// Returns the flag set by LoadFromDesigner; the control collection uses it to route adds
        /// and removes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool IsDesignMode()
        {
            return setContentControls;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadFromDesigner(bool value)
        {
            setContentControls = value;
        }
        /// <summary>
        /// Installs the routing collection so that Controls.Add, AddRange and Remove on this
        /// control follow IsDesignMode.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override ControlCollection CreateControlsInstance()
        {
            return new XtraExpandableControlControlCollection(this);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // Real sizes are needed for the height arithmetic, so the first adjustment waits until
            // the window handle exists.
            AdjustControl();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool ProcessMnemonic(char charCode)
        {
            // A mnemonic character in the caption, as IsMnemonic checks it, toggles the control
            // and reports the key as handled.
            if (IsMnemonic(charCode, Text))
            {
                Toggle();
                return true;
            }

            return base.ProcessMnemonic(charCode);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnLayout(LayoutEventArgs levent)
        {
            // Before the handle exists the first adjustment is left to OnHandleCreated; after that
            // each layout pass recomputes sizes from the current children.
            if (IsHandleCreated)
                AdjustControl();

            base.OnLayout(levent);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Toggle()
        {
            // Before events run while IsExpanded still holds the old state, so an expanded control
            // raises BeforeCollapse. After the flip and relayout, RaiseEvents sees the new state
            // and raises Collapse.
            RaiseBeforeEvents();
            isExpanded = !IsExpanded;

            AdjustControl();
            RaiseEvents();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AdjustControl()
        {
            // The border is drawn only while expanded.
            BorderStyle = IsExpanded ? BorderStyles.Default : BorderStyles.NoBorder;

            // The label stretches from its left offset to the control's right edge.
            lbCaption.Width = Width - lbCaption.Left;
            lbCaption.LineVisible = DrawLine && !IsExpanded;

            // Collapsed, the caption row always shows because it holds the button; expanded, it is
            // hidden only when the caption text is empty.
            pnCaption.Visible = !IsExpanded || !String.IsNullOrEmpty(Text);
            pnContent.Visible = IsExpanded;

            // If the caption row is hidden, the button goes into the left strip when
            // AdjustControls is on, otherwise into the content panel itself.
            btToggleExpand.Parent = pnCaption.Visible ? pnCaption : AdjustControls ? pnContentAdjust : pnContent;
            // Close glyph while expanded, Up glyph while collapsed; the button is transparent only
            // when expanded.
            btToggleExpand.Kind = IsExpanded ? ButtonPredefines.Close : ButtonPredefines.Up;
            btToggleExpand.Transparent = IsExpanded;
            btToggleExpand.BringToFront();

            // The smaller top offset is used again as the bottom margin. With the initial label at
            // 7..20 and button at 3..23, the row height is 3 + 23 = 26.
            pnCaption.Height = pnCaption.Visible ? Math.Min(lbCaption.Top, btToggleExpand.Top) + Math.Max(lbCaption.Bottom, btToggleExpand.Bottom) : 0;
            pnContent.Height = GetExpandedHeight();
            pnContentAdjust.Width = lbCaption.Left;

            // The first visible panel's top offset is added twice, once as the top inset and once
            // as a matching bottom inset. For example, caption 26, content 80 and top offset 2
            // give 26 + 80 + 4 = 110.
            Height = pnCaption.Height + pnContent.Height + 2 * (pnCaption.Visible ? pnCaption.Top : pnContent.Top);
        }
        /// <summary>
        /// Collapsed gives 0, which hides the content. A positive ExpandedHeight has the caption
        /// height subtracted so caption plus content equals it. Otherwise the children are
        /// measured.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int GetExpandedHeight()
        {
            if (!IsExpanded)
                return 0;

            if (ExpandedHeight > 0)
                return ExpandedHeight - pnCaption.Height;

            var min = 0;
            var max = 0;

            for (var i = 0; i < pnContent.Controls.Count; i++)
            {
                var control = pnContent.Controls[i];

                max = Math.Max(control.Bottom, max);
                // The first child seeds the minimum, since min starts at 0 and would otherwise
                // never rise.
                min = i == 0 ? control.Top : Math.Min(control.Top, min);
            }

            // Lowest bottom plus the top gap, giving equal margins above and below. Children at
            // 5..40 and 10..60 give 60 + 5 = 65; no children give 0.
            return max + min;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaiseBeforeEvents()
        {
            // Chooses by the state before the flip, so exactly one before event is raised when a
            // handler is attached.
            if (IsExpanded && beforeCollapseEvent != null)
                beforeCollapseEvent(this, System.EventArgs.Empty);
            else if (!IsExpanded && beforeExpandedEvent != null)
                beforeExpandedEvent(this, System.EventArgs.Empty);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaiseEvents()
        {
            // Chooses by the state after the flip: Expand when now expanded, Collapse otherwise.
            if (IsExpanded && expandedEvent != null)
                expandedEvent(this, System.EventArgs.Empty);
            else if (!IsExpanded && collapseEvent != null)
                collapseEvent(this, System.EventArgs.Empty);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Image Border(Image img)
        {
            var b = (Bitmap)img;

            var right = b.Width;
            var left = b.Height;
            var up = 0;
            var down = 0;

            for (var i = 0; i < b.Width; i++)
            {
                for (var j = 0; j < b.Height; j++)
                {
                    if (b.GetPixel(i, j).Name == "0")
                        continue;
                       
                    if (i > up) up = i;
                    if (i < right) right = i;
                    if (j > down) down = j;
                    if (j < left) left = j;
                }
            }
            return b.Clone(new System.Drawing.Rectangle(right, left, up - right + 1, down - left + 1), b.PixelFormat);
        }
        /// <summary>
        /// Builds the caption row, content panel and left strip. pnContent (Fill) is added before
        /// the Top and Left docked panels so that docking leaves it only the remaining area. This
        /// must run while the construction flag is set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponents()
        {
            this.btToggleExpand    = new Devart.Shell.Controls.TransparentButton();
            this.lbCaption         = new DevExpress.XtraEditors.LabelControl();
            this.pnCaption         = new System.Windows.Forms.Panel();
            this.pnContent         = new System.Windows.Forms.Panel();
            this.pnContentAdjust   = new System.Windows.Forms.Panel();

            this.pnCaption.SuspendLayout();

            // Layout stays suspended until every child is configured, so no layout pass sees a
            // half-built control.
            this.SuspendLayout();
            // 
            // pnCaption
            // 
            this.pnCaption.Controls.Add(this.lbCaption);
            // Label and toggle button share the caption row; AdjustControl later re-parents the
            // button when the row is hidden.
            this.pnCaption.Controls.Add(this.btToggleExpand);
            this.pnCaption.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnCaption.Location = new System.Drawing.Point(0, 0);
            this.pnCaption.Margin = new System.Windows.Forms.Padding(0);
            this.pnCaption.Name = "pnCaption";
            this.pnCaption.Padding = new System.Windows.Forms.Padding(0);
            this.pnCaption.Size = new System.Drawing.Size(200, 20);
            this.pnCaption.TabIndex = 0;
            // 
            // btToggleExpand
            // 
            this.btToggleExpand.ImageLocation = DevExpress.XtraEditors.ImageLocation.TopLeft;
            this.btToggleExpand.Location = new System.Drawing.Point(3, 3);
            this.btToggleExpand.Margin = new System.Windows.Forms.Padding(0);
            this.btToggleExpand.Name = "btToggleExpand";
            this.btToggleExpand.Size = new System.Drawing.Size(20, 20);
            this.btToggleExpand.TabIndex = 0;
            this.btToggleExpand.Click += btToggleExpand_Click;
            // 
            // lbCaption
            // 
            this.lbCaption.AutoSizeMode = LabelAutoSizeMode.Horizontal;
            this.lbCaption.Location = new System.Drawing.Point(26, 7);
            this.lbCaption.Name = "lbCaption";
            this.lbCaption.Size = new System.Drawing.Size(35, 13);
            this.lbCaption.TabIndex = 1;
            // 
            // pnContent
            // 
            this.pnContent.Dock = System.Windows.Forms.DockStyle.Fill;

            this.pnContent.Location = new System.Drawing.Point(0, 26);
            this.pnContent.Margin = new System.Windows.Forms.Padding(0);
            this.pnContent.Name = "pnContent";
            this.pnContent.Padding = new System.Windows.Forms.Padding(0);
            this.pnContent.Size = new System.Drawing.Size(200, 80);
            this.pnContent.TabIndex = 1;
            // 
            // pnContentAdjust
            // 
            this.pnContentAdjust.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnContentAdjust.Location = new System.Drawing.Point(0, 20);
            this.pnContentAdjust.Name = "pnContentAdjust";
            this.pnContentAdjust.Size = new System.Drawing.Size(20, 80);
            this.pnContentAdjust.TabIndex = 2;
            // The strip starts hidden, so AdjustControls is initially false.
            this.pnContentAdjust.Visible = false;
            // 
            // XtraExpandableControl
            // 
            DrawLine = false;
            ExpandedHeight = 0;

            this.Controls.Add(this.pnContent);
            this.Controls.Add(this.pnContentAdjust);
            this.Controls.Add(this.pnCaption);

            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "XtraExpandableControl";
            this.Padding = new System.Windows.Forms.Padding(0);
            this.Size = new System.Drawing.Size(200, 100);

            this.pnCaption.ResumeLayout(false);
            this.pnCaption.PerformLayout();

            this.ResumeLayout(false);

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btToggleExpand_Click(object sender, System.EventArgs e)
        {
            // The button toggles exactly like the mnemonic or the IsExpanded setter.
            Toggle();
        }

        /// <summary>
        /// Raised after the control has expanded and relaid out.
        /// </summary>
        public event EventHandler Expand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                EventHandler handler = expandedEvent;
                while (true)
                {
                    EventHandler snapshot = handler;
                    EventHandler updated = (EventHandler)Delegate.Combine(snapshot, value);
                    // Combines with a snapshot and writes only if the field still equals that
                    // snapshot; otherwise it retries with the newer value, so concurrent
                    // subscriptions are not lost.
                    handler = Interlocked.CompareExchange<EventHandler>(ref expandedEvent, updated, snapshot);
                    if (handler == snapshot)
                        break;
                }
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                EventHandler handler = expandedEvent;
                while (true)
                {
                    EventHandler snapshot = handler;
                    EventHandler updated = (EventHandler)Delegate.Remove(snapshot, value);
                    // Same retry loop for removal, so a concurrent change is not overwritten.
                    handler = Interlocked.CompareExchange<EventHandler>(ref expandedEvent, updated, snapshot);
                    if (handler == snapshot)
                        break;
                }
            }
        }

        /// <summary>
        /// Raised before expanding, while IsExpanded is still false.
        /// </summary>
        public event EventHandler BeforeExpand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                EventHandler handler = beforeExpandedEvent;
                while (true)
                {
                    EventHandler snapshot = handler;
                    EventHandler updated = (EventHandler)Delegate.Combine(snapshot, value);
                    handler = Interlocked.CompareExchange<EventHandler>(ref beforeExpandedEvent, updated, snapshot);
                    if (handler == snapshot)
                        break;
                }
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                EventHandler handler = beforeExpandedEvent;
                while (true)
                {
                    EventHandler snapshot = handler;
                    EventHandler updated = (EventHandler)Delegate.Remove(snapshot, value);
                    handler = Interlocked.CompareExchange<EventHandler>(ref beforeExpandedEvent, updated, snapshot);
                    if (handler == snapshot)
                        break;
                }
            }
        }

        /// <summary>
        /// Raised after the control has collapsed and relaid out.
        /// </summary>
        public event EventHandler Collapse
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                EventHandler handler = collapseEvent;
                while (true)
                {
                    EventHandler snapshot = handler;
                    EventHandler updated = (EventHandler)Delegate.Combine(snapshot, value);
                    handler = Interlocked.CompareExchange<EventHandler>(ref collapseEvent, updated, snapshot);
                    if (handler == snapshot)
                        break;
                }
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                EventHandler handler = collapseEvent;
                while (true)
                {
                    EventHandler snapshot = handler;
                    EventHandler updated = (EventHandler)Delegate.Remove(snapshot, value);
                    handler = Interlocked.CompareExchange<EventHandler>(ref collapseEvent, updated, snapshot);
                    if (handler == snapshot)
                        break;
                }
            }
        }

        /// <summary>
        /// Raised before collapsing, while IsExpanded is still true.
        /// </summary>
        public event EventHandler BeforeCollapse
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                EventHandler handler = beforeCollapseEvent;
                while (true)
                {
                    EventHandler snapshot = handler;
                    EventHandler updated = (EventHandler)Delegate.Combine(snapshot, value);
                    handler = Interlocked.CompareExchange<EventHandler>(ref beforeCollapseEvent, updated, snapshot);
                    if (handler == snapshot)
                        break;
                }
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                EventHandler handler = beforeCollapseEvent;
                while (true)
                {
                    EventHandler snapshot = handler;
                    EventHandler updated = (EventHandler)Delegate.Remove(snapshot, value);
                    handler = Interlocked.CompareExchange<EventHandler>(ref beforeCollapseEvent, updated, snapshot);
                    if (handler == snapshot)
                        break;
                }
            }
        }

        /// <summary>
        /// Control collection that redirects changes to the owner's content panel once construction
        /// is over.
        /// </summary>
        private class XtraExpandableControlControlCollection : ControlCollection
        {
            private readonly XtraExpandableControl owner;
            [MethodImpl(MethodImplOptions.NoInlining)]
            public XtraExpandableControlControlCollection(XtraExpandableControl owner)
                : base(owner)
            {
                this.owner = owner;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            public override void Add(Control value)
            {
                // During construction controls go to the owner itself; afterwards they go to the
                // content panel.
                if (owner.IsDesignMode())
                    base.Add(value);
                else
                    owner.ContentPanel.Controls.Add(value);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            public override void AddRange(Control[] value)
            {
                if (owner.IsDesignMode())
                    base.AddRange(value);
                else
                    owner.ContentPanel.Controls.AddRange(value);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            public override void Remove(Control value)
            {
                // Removal is routed the same way, so a child added through this collection can be
                // removed through it too.
                if (owner.IsDesignMode())
                    base.Remove(value);
                else
                    owner.ContentPanel.Controls.Remove(value);
            }
        }
    }
}
