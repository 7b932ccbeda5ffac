// Stand-in for DevExpress XtraTreeList (not available here): a tree list over a WinForms TreeView with check boxes, its nodes TreeNodes.
// A check by the user raises AfterCheckNode; check states set from code raise nothing (callers set the nodes below a checked one
// themselves). A change of the focused node, by the user or from code, raises FocusedNodeChanged. An indeterminate node shows checked.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public class TreeListOptionsSelection { public bool MultiSelect { get; set; } }

    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(TreeListNode node) { Node = node; }
        public TreeListNode Node { get; }
    }
    public delegate void NodeEventHandler(object sender, NodeEventArgs e);
    public class FocusedNodeChangedEventArgs : NodeEventArgs
    {
        public FocusedNodeChangedEventArgs(TreeListNode oldNode, TreeListNode node) : base(node) { OldNode = oldNode; }
        public TreeListNode OldNode { get; }
    }
    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);

    public class TreeList : TreeView
    {
        TreeListNode oldFocused;
        public TreeList() { CheckBoxes = true; HideSelection = false; Nodes = new TreeListNodes(base.Nodes); }
        public new TreeListNodes Nodes { get; }
        public TreeListOptionsSelection OptionsSelection { get; } = new TreeListOptionsSelection();
        public TreeListNode FocusedNode { get => SelectedNode as TreeListNode; set => SelectedNode = value; }
        // A node whose text is its (first) cell value, added last under the parent node, or at the top without one.
        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode)
        {
            var node = new TreeListNode { Text = Convert.ToString(nodeData is object[] values ? values.FirstOrDefault() : nodeData) };
            (parentNode?.Nodes ?? Nodes).Add(node);
            return node;
        }
        public void CheckAll() => SetCheckState(Nodes, CheckState.Checked);
        public void UncheckAll() => SetCheckState(Nodes, CheckState.Unchecked);
        static void SetCheckState(TreeListNodes nodes, CheckState state) { foreach (TreeListNode node in nodes) { node.CheckState = state; SetCheckState(node.Nodes, state); } }
        public event NodeEventHandler AfterCheckNode;
        public event FocusedNodeChangedEventHandler FocusedNodeChanged;
        protected override void OnBeforeSelect(TreeViewCancelEventArgs e) { oldFocused = FocusedNode; base.OnBeforeSelect(e); }
        protected override void OnAfterSelect(TreeViewEventArgs e) { base.OnAfterSelect(e); FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs(oldFocused, FocusedNode)); }
        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            base.OnAfterCheck(e);
            if (!(e.Node is TreeListNode node) || e.Action == TreeViewAction.Unknown) return;
            node.indeterminate = false;
            AfterCheckNode?.Invoke(this, new NodeEventArgs(node));
        }
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNode : TreeNode
    {
        internal bool indeterminate;
        public TreeListNode() { Nodes = new TreeListNodes(base.Nodes); }
        public new TreeListNodes Nodes { get; }
        public CheckState CheckState
        {
            get => !Checked ? CheckState.Unchecked : indeterminate ? CheckState.Indeterminate : CheckState.Checked;
            set { indeterminate = value == CheckState.Indeterminate; Checked = value != CheckState.Unchecked; }
        }
    }

    public class TreeListNodes : IEnumerable<TreeListNode>
    {
        readonly TreeNodeCollection nodes;
        internal TreeListNodes(TreeNodeCollection nodes) { this.nodes = nodes; }
        public int Count => nodes.Count;
        public TreeListNode this[int index] => (TreeListNode)nodes[index];
        public void Add(TreeListNode node) => nodes.Add(node);
        public void Clear() => nodes.Clear();
        public IEnumerator<TreeListNode> GetEnumerator() => nodes.Cast<TreeListNode>().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
