/*
 * Builds a tree of Object Explorer context menu entries and turns it into WinForms ToolStrip
 * items. Each entry runs either a shell ICommand or a plain EventHandler. A top-level item's
 * NodeType chooses a regex through GetPattern that matches the Object Explorer node paths it
 * applies to. Children made by AddCommandItem, AddItem and AddSeparator get NodeType.None.
 * UpdateMenuCommandStatus fills the Visible and Enabled values that GetMenuItems copies onto the
 * ToolStrip items, so it must run first; otherwise both stay false. A click on a generated item
 * goes to miCommand_Click, which runs the command or the handler.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using System.ComponentModel.Design;
using Devart.DbForge.Integration.Interfaces;
using Devart.Shell;
using Devart.Shell.Common;

namespace MenuItems
{
  internal class ObjectExplorerMenuItem : ToolsMenuItemBase, IWinformsMenuHandler, IDbExplorerMenuItem
  {
    #region Fields

    private ICommand command = null;
    private string name = null;
    private System.Drawing.Image image = null;
    private NodeType nodeType;
    private EventHandler personalHandler;

    /// <summary>
    /// Child entries, kept in insertion order; GetMenuItems renders them as this item's submenu.
    /// </summary>
    private List<ObjectExplorerMenuItem> _childs = null;

    /// <summary>
    /// Both default to false until UpdateMenuCommandStatus sets them.
    /// </summary>
    private bool _visible;
    private bool _enabled;

    private string _databaseNodePath = @"^Server\[[^\]]*\]/Database\[[^\]]*\]$";
    private string _databaseProgrammabilityFolderPath = @"^Server\[[^\]]*\]\/Database\[[^\]]*\]\/Folder\[\@Name=\'UserProgrammability\'[^\]]*\]$";
    private string _storedProceduresFolderPath = @"^Server\[[^\]]*\]\/Database\[[^\]]*\]\/Folder\[\@Name=\'StoredProcedures\'[^\]]*\]$";
    private string _storedProcedurePath = @"^Server\[[^\]]*\]/Database\[[^\]]*\]/StoredProcedure\[[^\]]*\]$";
    private string _tableIndexPath = @"^Server\[[^\]]*\]/Database\[[^\]]*\]/Table\[[^\]]*\]/Index\[[^\]]*\]$";
    private string _tablePath = @"^Server\[[^\]]*\]/Database\[[^\]]*\]/Table\[[^\]]*\]$";
    private string _viewPath = @"^Server\[[^\]]*\]/Database\[[^\]]*\]/View\[[^\]]*\]$";
    private string _tableValuedFunctionsFolderPath = @"^Server\[[^\]]*\]\/Database\[[^\]]*\]\/Folder\[\@Name=\'TableValuedFunctions\'[^\]]*\]$";
    private string _serverNodePath = @"^Server\[[^\]]*\]$";
    private string _tablesFolderPath = @"^Server\[[^\]]*\]\/Database\[[^\]]*\]\/Folder\[\@Name=\'Tables\'[^\]]*\]$";
    private string _viewsFolderPath = @"^Server\[[^\]]*\]\/Database\[[^\]]*\]\/Folder\[\@Name=\'Views\'[^\]]*\]$";
    /// <summary>
    /// The alternation lets a trigger sit under either a table or a view.
    /// </summary>
    private string _triggerPath = @"^Server\[[^\]]*\]/Database\[[^\]]*\]/(Table|View)\[[^\]]*\]/Trigger\[[^\]]*\]$";
    private string _tableColumnPath = @"^Server\[[^\]]*\]/Database\[[^\]]*\]/Table\[[^\]]*\]/Column\[[^\]]*\]$";
    private string _tableForeignKeyPath = @"^Server\[[^\]]*\]/Database\[[^\]]*\]/Table\[[^\]]*\]/ForeignKey\[[^\]]*\]$";
    private string _tableColumnsFolderPath = @"^Server\[[^\]]*\]/Database\[[^\]]*\]/Table\[[^\]]*\]/Folder\[@Name='Columns'\]$";
    #endregion

    #region Constructors

    /// <summary>
    /// A name of "-" turns the item into a separator when GetMenuItems renders it.
    /// </summary>
    public ObjectExplorerMenuItem(string _name, Image _image, NodeType _nodeType, EventHandler _personalHandler)
    {
      name = _name;
      image = _image;
      nodeType = _nodeType;
      personalHandler = _personalHandler;
      _childs = new List<ObjectExplorerMenuItem>();
    }

    /// <summary>
    /// Text and image are copied from the command once, here; later text changes reach the item
    /// only through UpdateMenuCommandStatus.
    /// </summary>
    public ObjectExplorerMenuItem(ICommand command, NodeType _nodeType)
      : this(command.Text, command.Image, _nodeType, null)
    {
      this.command = command;
    }

    #endregion

    #region IDbExplorerMenuItem

    string IDbExplorerMenuItem.Name
    {
      get { return name; }
    }

    #endregion

    #region Properties

    private bool Visible
    {
      get { return _visible; }
      set { _visible = value; }
    }
    private bool Enabled
    {
      get { return _enabled; }
      set { _enabled = value; }
    }
    #endregion

    #region Methods

    /// <summary>
    /// Resets the item to enabled and visible, then lets the shell refresh the command. It adopts
    /// the command's state, and its text when DoNotTouchText is set, only if the status is
    /// Supported; otherwise the item stays enabled and visible. The cmd argument is not read, and
    /// children are updated recursively with null.
    /// </summary>
    public override void UpdateMenuCommandStatus(MenuCommand cmd)
    {
      Enabled = true;
      Visible = true;

      if (command != null)
      {
        Devart.Shell.CommandStatus status = ServiceManager.Commands.UpdateCommand(command, null);
        if (status == CommandStatus.Supported)
        {
          Enabled = command.Enabled;
          Visible = command.Visible;
          if ((command.Behaviour & CommandBehaviour.DoNotTouchText) == CommandBehaviour.DoNotTouchText)
            this.name = command.Text;
        }
      }

      foreach (ObjectExplorerMenuItem item in _childs)
        item.UpdateMenuCommandStatus(null);
    }

    /// <summary>
    /// NodeType.None, which every child item has, and any type not listed below throw
    /// ArgumentException, so call this only on items created with one of the listed node types.
    /// </summary>
    public string GetPattern()
    {
      switch (nodeType)
      {
        case NodeType.Database:
          return _databaseNodePath;

        case NodeType.Table:
          return _tablePath;

        case NodeType.View:
          return _viewPath;

        case NodeType.ServerNode:
          return _serverNodePath;

        case NodeType.DbProgrammabilityFolder:
          return _databaseProgrammabilityFolderPath;

        case NodeType.DbTableValuedFunctions:
          return _tableValuedFunctionsFolderPath;

        case NodeType.StoredProcedure:
          return _storedProcedurePath;

        case NodeType.DbTablesFolder:
          return _tablesFolderPath;

        case NodeType.DbViewsFolder:
          return _viewsFolderPath;

        case NodeType.Trigger:
          return _triggerPath;

        case NodeType.Column:
          return _tableColumnPath;

        case NodeType.ForeignKey:
          return _tableForeignKeyPath;

        case NodeType.DbColumnsFolder:
          return _tableColumnsFolderPath;

        default:
          throw new ArgumentException("Unsupported node type.");
      }
    }

    public ObjectExplorerMenuItem AddCommandItem(ICommand command)
    {
      ObjectExplorerMenuItem res = new ObjectExplorerMenuItem(command, NodeType.None);
      _childs.Add(res);

      return res;
    }

    public ObjectExplorerMenuItem AddItem(string name, Image image, EventHandler personalHandler)
    {
      ObjectExplorerMenuItem res = new ObjectExplorerMenuItem(name, image, NodeType.None, personalHandler);
      _childs.Add(res);

      return res;
    }

    public void AddSeparator()
    {
      // The "-" name is the marker GetMenuItems checks to emit a ToolStripSeparator.
      ObjectExplorerMenuItem item = new ObjectExplorerMenuItem("-", null, NodeType.None, null);
      _childs.Add(item);
    }

    public void ClearItems()
    {
      _childs.Clear();
    }

    #endregion

    #region ToolsMenuItemBase Members

    protected override void Invoke()
    {
      
    }

    public override object Clone()
    {
      return new ToolStripMenuItem();
    }

    #endregion

    #region IWinformsMenuHandler Members

    /// <summary>
    /// Always returns a one-element array. A named item with children becomes a submenu built
    /// recursively from each child's single element. A separator ignores any children it has. The
    /// click handler is attached to every generated item.
    /// </summary>
    public ToolStripItem[] GetMenuItems()
    {
      ToolStripItem item = null;

      if (_childs.Count > 0)
      {
        ToolStripItem[] childItems = new ToolStripItem[_childs.Count];
        for (int i = 0; i < _childs.Count; i++)
            childItems[i] = _childs[i].GetMenuItems()[0];

        if (name == "-")
        {
          item = new ToolStripSeparator();
        }
        else
        {
          item = new ToolStripMenuItem(this.name, this.image, childItems);
        }
      }
      else if (name == "-")
      {
        item = new ToolStripSeparator();
      }
      else
      {
        item = new ToolStripMenuItem(this.name, this.image);
      }
   
      if (item != null)
      {
        // These values come from the last UpdateMenuCommandStatus call, not from the command at
        // click time.
        item.Visible = Visible;
        item.Enabled = Enabled;
        item.Click += new EventHandler(miCommand_Click); 
      }
      return new ToolStripItem[] { item };
    }

    /// <summary>
    /// Separators are not ToolStripMenuItem, so the cast gives null and their clicks do nothing. A
    /// command takes priority over personalHandler. Exceptions are traced and passed to
    /// ServiceManager.HandleException rather than escaping into the WinForms event loop.
    /// </summary>
    private void miCommand_Click(object sender, EventArgs e)
    {
      ToolStripMenuItem toolsMenuItem = sender as ToolStripMenuItem;

      try
      {
        if (toolsMenuItem != null && command != null)
        {
          ServiceManager.Commands.InvokeCommand(command, null);
        }
        else if (toolsMenuItem != null && personalHandler != null)
          personalHandler(this,EventArgs.Empty);
      }
      catch (Exception ex)
      {
        Tracer.WriteException(ex);
        ServiceManager.HandleException(this, ex);
      }
    }
    #endregion
  }
}
