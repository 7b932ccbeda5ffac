/*
 * Starts a copy drag-and-drop when a node is dragged in the Object Explorer tree. The payload is a
 * DbExplorerNode built from the node's context. The constructor reaches the tree through a
 * reflected "Tree" member of the explorer service and subscribes to ItemDrag at once.
 */
using System.Windows.Forms;

using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;

using Devart.DbForge;
using Devart.DbForge.Integration;
using Devart.DbForge.Integration.Interfaces;
using Devart.Shell;
using NodeInformationHelpers;

namespace ObjectExplorerDragDrop
{
  internal class ObjectExplorerDragDropHandler : IObjectExplorerDragDropHandler
  {
    #region Constructors

    public ObjectExplorerDragDropHandler()
    {
      IObjectExplorerService explorerService = ServiceManager.GetService<IIntegratedServiceProvider>().GetService<IObjectExplorerService>();
      TreeView treeView = ReflectionUtils.Get<System.Windows.Forms.TreeView>(explorerService, "Tree");            
      treeView.ItemDrag += new ItemDragEventHandler(TreeView_ItemDrag);
    }

    #endregion

    /// <summary>
    /// Returns silently when the dragged item is not a TreeNode or has no contained navigable item.
    /// A drag starts only when e.Item implements INodeWithDrag and reports CanDrag.
    /// </summary>
    void TreeView_ItemDrag(object sender, ItemDragEventArgs e)
    {
      try
      {
        TreeNode node = e.Item as TreeNode;
        if (node == null)
          return;
        INavigableItem item = NodeInfoHelper.GetContainedItem(node);
        if (null == item)
          return;

        TreeView treeView = (TreeView)sender;

        DbExplorerNode dbNode = NodeInfoHelper.BuildConnectionNode(item.Context);
       
        
        INodeWithDrag navigableItem = e.Item as INodeWithDrag;
        if (null != navigableItem && navigableItem.CanDrag)
        {
        
          System.Windows.DataObject dataObject = new System.Windows.DataObject();
          // Drop targets must ask for typeof(IDbExplorerNode) as the format key to read this
          // payload.
          dataObject.SetData(typeof(IDbExplorerNode), dbNode);

          treeView.DoDragDrop(dataObject, DragDropEffects.Copy);

        }
        
           
      }
      catch
      {
        throw;
      }
    }
  }
}
