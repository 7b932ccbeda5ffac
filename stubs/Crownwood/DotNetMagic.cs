// Stand-in for Crownwood DotNetMagic controls (not available here): a tree control and its nodes over WinForms TreeView.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Crownwood.DotNetMagic.Controls
{
    public enum TreeBorderStyle { None, FixedSingle }

    public class Node : TreeNode
    {
        public Node() { Nodes = new NodeCollection(base.Nodes); }
        public Node(string text) : this() { Text = text; }
        public new NodeCollection Nodes { get; }
        public new Node Parent => base.Parent as Node;
        public new Node FirstNode => base.FirstNode as Node;
        public object Control { get; set; }
    }

    public class NodeCollection : IEnumerable<Node>
    {
        readonly TreeNodeCollection nodes;
        internal NodeCollection(TreeNodeCollection nodes) { this.nodes = nodes; }
        public int Count => nodes.Count;
        public Node this[int index] => (Node)nodes[index];
        public Node Add(Node node) { nodes.Add(node); return node; }
        public void AddRange(Node[] items) => nodes.AddRange(items);
        public void Insert(int index, Node node) => nodes.Insert(index, node);
        public void Remove(Node node) => nodes.Remove(node);
        public void RemoveAt(int index) => nodes.RemoveAt(index);
        public bool Contains(Node node) => nodes.Contains(node);
        public int IndexOf(Node node) => nodes.IndexOf(node);
        public void Clear() => nodes.Clear();
        public IEnumerator<Node> GetEnumerator() => nodes.Cast<Node>().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(Node node) { Node = node; }
        public Node Node { get; }
    }
    public delegate void NodeEventHandler(TreeControl tc, NodeEventArgs e);

    public class TreeControl : TreeView
    {
        public TreeControl() { HideSelection = false; Nodes = new NodeCollection(base.Nodes); base.AfterSelect += (s, e) => AfterSelect?.Invoke(this, new NodeEventArgs(e.Node as Node)); }
        public new NodeCollection Nodes { get; }
        public new Node SelectedNode { get => base.SelectedNode as Node; set => base.SelectedNode = value; }
        public new TreeBorderStyle BorderStyle { get => base.BorderStyle == System.Windows.Forms.BorderStyle.None ? TreeBorderStyle.None : TreeBorderStyle.FixedSingle; set => base.BorderStyle = value == TreeBorderStyle.None ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
        /// <summary>
        /// The hot-tracking and unfocused-selection colours are only stored in this stub, which
        /// paints with the TreeView's own colours, unlike DotNetMagic, which draws the node under
        /// the mouse and a selection without focus in them.
        /// </summary>
        public Color HotForeColor { get; set; }
        public Color HotBackColor { get; set; }
        public Color SelectedNoFocusBackColor { get; set; }
        public bool IgnoreEnsureDisplayedH { get; set; }
        public bool AutoEdit { get; set; }
        public new Node GetNodeAt(Point point) => base.GetNodeAt(point) as Node;
        public new Node GetNodeAt(int x, int y) => base.GetNodeAt(x, y) as Node;
        public Node FocusNode { get => SelectedNode; set { SelectedNode = value; value?.EnsureVisible(); } }
        public new event NodeEventHandler AfterSelect;
    }
}
