/*
 * Puts custom icons on SQL Server Object Explorer nodes for registered extensions, each identified
 * by a Urn path and a connection string. A node is matched when its login matches the extension's
 * connection string and the path leads to one of its descendants. Tree updates run when extensions
 * change, when a hierarchy ends an asynchronous update, and when the navigation context reports
 * refreshed items. Work from events is sent to the tree's UI thread with BeginInvoke. Removed
 * extensions are first marked hidden so that the next tree pass can restore each node's original
 * icon, and they are dropped from the list only after that pass.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Devart.DbForge;
using Devart.DbForge.Integration;
using Devart.DbForge.Integration.Interfaces;
using Devart.Shell;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using NodeInformationHelpers;
using IServiceProvider = System.IServiceProvider;

namespace ObjectExplorerExtensions
{
  /// <summary>
  /// Manager of node extensions, for SQL Server Object Explorer.
  /// </summary>
  internal class ObjectExplorerExtensionManager : IObjectExplorerNodeExtensionManager
  {
    /// <summary>
    /// The tree's private fields are read by reflection and its ImageList receives the extension
    /// images.
    /// </summary>
    private TreeView objectExplorerTree;

    /// <summary>
    /// A copy of the tree's hierarchies, in dictionary order, each with an EndAsynchronousUpdate
    /// handler attached; HasChanged compares against it.
    /// </summary>
    private List<IExplorerHierarchy> hierarchies = new List<IExplorerHierarchy>();
    private List<ExtensionInfo> extensions = new List<ExtensionInfo>(20);
    /// <summary>
    /// Maps each distinct extension image to its slot in the tree's ImageList. Slots are only
    /// added, so one image shared by several extensions is stored once.
    /// </summary>
    private Dictionary<Image, int> imageIndexDictionary = new Dictionary<Image, int>();
    /// <summary>
    /// Set by RemoveExtension and Clear; the next root-level expand then runs UpdateImageList.
    /// </summary>
    private bool imageListChanged;
    /// <summary>
    /// Nesting depth of BeginUpdate calls. While it is above zero, UpdateTree does nothing.
    /// </summary>
    private int updatingCount;

    /// <summary>
    /// Initializes a new instance of the <see cref="ObjectExplorerExtensionManager"/> class.
    /// </summary>
    public ObjectExplorerExtensionManager()
    {
      // Subscribes to root expansion, where the hierarchy list is resynced, and to the navigation
      // context's ItemsRefreshed event, where refreshed nodes are restyled.
      IObjectExplorerHelper explorerHelper = (IObjectExplorerHelper)Devart.Shell.ServiceManager.Container.Resolve<IExplorerService>();
      objectExplorerTree = explorerHelper.GetObjectExplorerTree();
      objectExplorerTree.AfterExpand += OnObjectExplorerNodesRefeshed;
      IObjectExplorerService service = Devart.Shell.ServiceManager.GetService<IIntegratedServiceProvider>().GetService<IObjectExplorerService>();
      Type type = AddinUtils.GetAssembly("Microsoft.SqlServer.Management.SDK.SqlStudio", false).GetType("Microsoft.SqlServer.Management.IContextService",true,false);
      INavigationContextProvider navigationBundle = ReflectionUtils.Get<INavigationContextProvider>(((IServiceProvider)service).GetService(type), "ObjectExplorerContext");
      navigationBundle.ItemsRefreshed.Event += RiseUpdateNode;
    }

    /// <summary>
    /// Add node extension.
    /// </summary>
    /// <param name="nodeExtension">Node extension.</param>
    public void AddExtension(INodeExtension nodeExtension)
    {
      // The image list is updated before the tree because SetNodeExtensionImage looks up the
      // image's index, and a missing key would throw.
      extensions.Add(new ExtensionInfo(nodeExtension));
      UpdateImageList();
      UpdateTree();
    }

    /// <summary>
    /// Remove node extension.
    /// </summary>
    /// <param name="nodeExtension">Extension.</param>
    public void RemoveExtension(INodeExtension nodeExtension)
    {
      // Entries are hidden, not removed, so UpdateTree can put back the saved original icon;
      // UpdateTree then removes them, unless a batch is open.
      extensions.FindAll(extensionInfo => extensionInfo.GetExtension() == nodeExtension).ForEach(extensionInfo => extensionInfo.SetHidden(true));
      UpdateTree();
      imageListChanged = true;
    }

    /// <summary>
    /// Find extension with ID = <paramref name="id"/>.
    /// </summary>
    /// <param name="id">Urn of the node extension.</param>
    /// <returns>Node extension if found; <b>null</b> otherwise.</returns>
    public INodeExtension FindExtension(string id)
    {
      // Returns the first entry whose Urn matches, including entries that are hidden but not yet
      // removed.
      ExtensionInfo found = extensions.Find(extensionInfo => extensionInfo.GetExtension().Urn == id);
      return found != null ? found.GetExtension() : null;
    }

    /// <summary>
    /// Clear the list of node extensions.
    /// </summary>
    public void Clear()
    {
      foreach (ExtensionInfo extensionInfo in extensions)
        extensionInfo.SetHidden(true);

      UpdateTree();
      imageListChanged = true;
    }

    /// <summary>
    /// Begin update of node extension.
    /// </summary>
    public void BeginUpdate()
    {
      updatingCount++;
    }

    /// <summary>
    /// End update of node extension.
    /// </summary>
    public void EndUpdate()
    {
      // Tree work runs only when the outermost batch closes; after two BeginUpdate calls the first
      // EndUpdate leaves the count at 1 and does nothing, and the second refreshes.
      updatingCount--;
      if (updatingCount == 0)
      {
        UpdateImageList();
        UpdateTree();
      }
    }

    private void RiseUpdateNode(object sender, NodesChangedEventArgs e)
    {
      // For each refreshed node, every visible extension with the same Urn gets its icon applied
      // to the underlying tree node on the UI thread.
      foreach (INavigationContext changedNode in e.ChangedNodes)
        foreach (ExtensionInfo extensionInfo in extensions) 
          if (!extensionInfo.IsHidden() && extensionInfo.GetExtension().Urn == changedNode.Context)
          {
            object nodeSource = ReflectionUtils.Get<object>(changedNode, "source");
            var navigationNode = ReflectionUtils.Get<INavigableItem>(nodeSource, "NavigableItem");
            objectExplorerTree.BeginInvoke(new Action(() => SetNodeExtensionImage(navigationNode, extensionInfo)));
          }
    }

    private void OnObjectExplorerNodesRefeshed(object sender, TreeViewEventArgs e)
    {
      // Only top-level nodes (Level 0) trigger the resync.
      if (e.Node.Level != 0)
        return;

      if (imageListChanged)
        UpdateImageList();

      var currentHierarchies = ReflectionUtils.Get<Dictionary<string, IExplorerHierarchy>>(sender, "hierarchies");

      if (HasChanged(currentHierarchies, hierarchies))
      {
        // Handlers are detached from the old hierarchies before the list is rebuilt, so no
        // hierarchy keeps a second subscription.
        foreach (IExplorerHierarchy hierarchy in hierarchies)
          hierarchy.EndAsynchronousUpdate -= OnUpdateCompleted;

        hierarchies.Clear();
        foreach (IExplorerHierarchy hierarchy in currentHierarchies.Values)
        {
          hierarchies.Add(hierarchy);
          hierarchy.EndAsynchronousUpdate += OnUpdateCompleted;
        }
      }
    }

    private bool HasChanged(Dictionary<string, IExplorerHierarchy> currentHierarchies, List<IExplorerHierarchy> hierarchies)
    {
      // Reports a change when the counts differ or when any position holds a different instance;
      // the same two hierarchies in the same order give false.
      if (currentHierarchies.Count != hierarchies.Count)
        return true;

      int index = 0;
      foreach (IExplorerHierarchy hierarchy in currentHierarchies.Values)
      {
        if (hierarchy != hierarchies[index++])
          return true;
      }

      return false;
    }

    private void UpdateImageList()
    {
      foreach (ExtensionInfo extensionInfo in extensions)
      {
        if (!imageIndexDictionary.ContainsKey(extensionInfo.GetExtension().Image))
        {
          objectExplorerTree.ImageList.Images.Add(extensionInfo.GetExtension().Image);
          // Add appends, so the new image sits at Count - 1.
          imageIndexDictionary[extensionInfo.GetExtension().Image] = objectExplorerTree.ImageList.Images.Count - 1;
        }
      }

      imageListChanged = false;
    }

    void OnUpdateCompleted(object sender, EventArgs args)
    {
      // The sender is the hierarchy that finished updating, and only that hierarchy is refreshed.
      this.objectExplorerTree.BeginInvoke(new Action(() => UpdateTree((IExplorerHierarchy)sender)));
    }    

    /// <summary>
    /// Returns null when the node does not implement IServiceProvider or has no INodeInformation
    /// service.
    /// </summary>
    private INodeInformation GetNodeInformationFromCustomNode(TreeNode customNode)
    {
      IServiceProvider provider = customNode as IServiceProvider;
      return (provider != null)
               ? (provider.GetService(typeof (INodeInformation)) as INodeInformation)
               : null;
    }

    #region Private methods

    private void UpdateTree()
    {
      if (updatingCount > 0)
        return;

      // Hidden entries are applied in this pass, which restores their original icons, and are
      // removed only after every hierarchy has been processed.
      foreach (IExplorerHierarchy hierarchie in hierarchies)
        UpdateTree(hierarchie);

      extensions.RemoveAll(extensionInfo => extensionInfo.IsHidden());
    }

    private void UpdateTree(IExplorerHierarchy explorerHierarchy)
    {
      // With no extensions, the handler lookup and the tree walk are skipped.
      if (extensions.Count == 0)
        return;

      object handler = ReflectionUtils.Get<object>(objectExplorerTree.GetType().Assembly.GetType("Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.NotifyHandler"), "ItemChangedHandler");
      
      foreach (ExtensionInfo extensionInfo in extensions)
      {
        UpdateTree(handler, explorerHierarchy.Root, extensionInfo);
      }
    }

    private INavigableItem FindNavigableItem(INavigableItem item, Queue<string> path)
    {
      // Uses up one Urn per level and descends into the child whose context equals it; for the
      // path [A, B] it finds child A, then B under A, and returns B. A level with no matching
      // child gives null, and an empty path makes Dequeue throw.
      string currentUrn = path.Dequeue();
      var items = ReflectionUtils.Get<IList<INavigableItem>>(item, "Children");
      if (items != null)
        foreach (INavigableItem child in items)
          if (((INodeContext)child.Context).Context == currentUrn)
            return path.Count == 0 ? child : FindNavigableItem(child, path);
      return null;
    }

    private INavigableItem FindNavigableItem(TreeNode node, INodeExtension nodeExtension)
    {
      string nodeConnectionString = NodeInfoHelper.BuildConnectionNode(NodeInfoHelper.GetContainedItem(node).Context).ConnectionString;

      try
      {
        // Login mismatches and invalid connection strings both give null, so an extension is only
        // placed under a matching connection.
        if (!Devart.Shell.ServiceManager.GetContainer(Constants.SqlProviderId).Resolve<IConnectionStringComparer>().CompareLogins(nodeConnectionString, nodeExtension.ConnectionString, null))
          return null;
      }
      catch (InvalidConnectionStringException)
      {
        return null;
      }
        
      // The queue is built fresh from the extension's path for each search, because
      // FindNavigableItem consumes it.
      return FindNavigableItem(NodeInfoHelper.GetContainedItem(node), new Queue<string>(nodeExtension.Path));
    }

    private void UpdateTree(object handler, TreeNode currentNode, ExtensionInfo extensionInfo)
    {
      INavigableItem item = FindNavigableItem(currentNode, extensionInfo.GetExtension());
      if (item == null)
        return;

      SetNodeExtensionImage(item, extensionInfo);
    }

    private void SetNodeExtensionImage(INavigableItem navigationNode, ExtensionInfo extensionInfo)
    {
      // The item's Tag holds a WeakReference to its TreeNode; nothing is done when no tree node is
      // attached or it has been collected.
      var reference = (WeakReference)navigationNode.Tag;
      if(reference == null || !reference.IsAlive)
        return;
      
      TreeNode node = (TreeNode) reference.Target;
      // On first use, the node's current icon is saved as the original so that hiding the
      // extension can restore it.
      if(extensionInfo.GetImageIndex() < 0)
        extensionInfo.SetImageIndex(node.ImageIndex);

      node.SelectedImageIndex = node.ImageIndex = extensionInfo.IsHidden() ? extensionInfo.GetImageIndex() : imageIndexDictionary[extensionInfo.GetExtension().Image];
    }

    #endregion

    /// <summary>
    /// Per-extension state: the hidden flag and the node's original image index, which is -1 until
    /// first applied.
    /// </summary>
    private class ExtensionInfo
    {
      private bool isHidden;
      private INodeExtension extension;
      private int imageIndex;

      public ExtensionInfo(INodeExtension extension)
      {
        this.extension = extension;
        SetImageIndex(-1);
      }

      public bool IsHidden()
      {
        return isHidden;
      }

      public void SetHidden(bool value)
      {
        isHidden = value;
      }

      public INodeExtension GetExtension()
      {
        return extension;
      }

      public int GetImageIndex()
      {
        return imageIndex;
      }

      public void SetImageIndex(int value)
      {
        imageIndex = value;
      }
    }
  }
}
