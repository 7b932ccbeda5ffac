/*
 * Hosts a database object editor in a tabbed user control and loads each tab's editor page only
 * when that tab is selected. The editor object is created on first access through an overridable
 * factory. The control passes initialization, applying changes, DDL text, reloading and change
 * events on to that editor. Tab pages are tagged with a key that looks up their page in the
 * editor's page table. Visual style colors are applied to the tab pages when the style service
 * becomes available and again on each style change, and that subscription is released on dispose.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using Devart.Shell;
using Devart.Shell.Controls;
using Devart.DbForge;
using DevExpress.XtraTab;

namespace Devart.DbForge.DbObjects
{
public class DbObjectEditorControl : UserControl, IHelpContextProvider, INavigable
{
  protected Devart.Shell.Controls.TabControl tabControl;
  protected XtraTabPage tpGeneral;
  protected DbObjectEditor dbObjectEditor;
  
  public DbObjectEditorControl()
  {
    Visible = false;
    InitializeComponent();
    InitializeLocalization();
    Font = VisualStyleConstants.FontUI;
    tabControl.Images = ServiceManager.Images.ImageList;
    // The first delegate subscribes to style changes and applies the current colors once the
    // service exists. The second unsubscribes, and Dispose triggers it by disposing the returned
    // subscription.
    visualStyleServiceSubscription = ServiceManager.DoWhenServiceCreated<IVisualStyleService>(delegate(IVisualStyleService visualStyle)
    {
      visualStyle.StyleChanged += OnVisualStyleChanged;
      this.SetupVisualStyles(visualStyle);
    },
    delegate(IVisualStyleService visualStyle)
    {
      visualStyle.StyleChanged -= OnVisualStyleChanged;}
    );
    // Gives the General tab the key "General" so OnTabPageChanged can look it up in EditorPages. A
    // tab whose Tag is null or empty is ignored there.
    RegisterTabPage("General", -1, tpGeneral);
  }

  protected override void Dispose(bool disposing)
  {
    if (disposing)
    {
      visualStyleServiceSubscription.TryDispose();
      if (components != null)
        components.Dispose();
    }
    base.Dispose(disposing);
  }
  
  public IHelpContext HelpContext
  {
    get
    {
      if (DbObjectEditor.ActiveEditorPage == null)
        return null;
      else
        return DbObjectEditor.ActiveEditorPage.HelpContext;
    }
  }

  public DbObjectEditor DbObjectEditor
  {
    get
    {
      // The base factory returns null, so unless a subclass overrides CreateObjectEditor, every
      // member that uses this property dereferences null.
      if (dbObjectEditor == null)
        dbObjectEditor = CreateObjectEditor();
      return dbObjectEditor;
    }
  }

  public void ActivateGeneralPage()
  {
    tabControl.SelectedTabPage = tpGeneral;
  }
  
  protected void RegisterTabPage(string key, int imageId, XtraTabPage tabPage)
  {
    tabPage.Tag = key;
    tabPage.ImageIndex = ServiceManager.Images.GetImageIndex(imageId);
  }
  
  protected virtual DbObjectEditor CreateObjectEditor()
  {
    return null;
  }

  protected virtual void SetupVisualStyles(IVisualStyleService visualStyle)
  {
    foreach (Control c in tabControl.TabPages)
    {
      c.ForeColor = visualStyle.GetColor(SkinColors.WindowText);
      c.BackColor = visualStyle.GetColor(SkinColors.Window);
    }
  }

  private void OnVisualStyleChanged(object sender, EventArgs e)
  {
    SetupVisualStyles((IVisualStyleService)sender);
  }

  protected void RemoveTab(XtraTabPage page)
  {
    if (!tabControl.TabPages.Contains(page))
      return;
    Control curActive = ActiveControl;
    // If the page being removed is the selected one, selection moves to the first other page
    // before removal, and the saved focus is discarded because the page holding it goes away.
    if (tabControl.SelectedTabPage == page)
    {
      foreach (XtraTabPage tp in tabControl.TabPages)
        if (tp != page)
        {
          tabControl.SelectedTabPage = tp;
          curActive = null;
          break;
        }
    }
    tabControl.TabPages.Remove(page);
    if (curActive != null)
      ActiveControl = curActive;
  }
  
  public virtual void SaveControlsState()
  {
    Control c = ActiveControl;
    // Walks down nested containers' ActiveControl until it reaches the focused control or a
    // control that is not a container.
    while (c != null && !c.Focused)
    {
      ContainerControl cont = c as ContainerControl;
      if (cont == null)
        break;
      c = cont.ActiveControl;
    }
    // Clearing and then reassigning ActiveControl makes the control re-enter focus.
    ActiveControl = null;
    ActiveControl = c;
    if (ActiveControl != null)
      ActiveControl.Focus();  // restore focus
  }
  
  protected override bool ProcessMnemonic(char charCode)
  {
    IDocumentWindow doc = ServiceManager.Windows.ActiveWindow as IDocumentWindow;
    // Mnemonics are handled only while this control is the view of the active document window, so
    // hidden editors do not react to Alt-key shortcuts.
    return doc != null && doc.ActiveView.Control == this && base.ProcessMnemonic(charCode);
  }

  protected void OnTabPageChanged(XtraTabPage newPage)
  {
    string key = (string)newPage.Tag;
    if (string.IsNullOrEmpty(key))
      return;
    EditorPageInfo info = DbObjectEditor.EditorPages[key];
    // On the first visit the loaded page control is added to the tab and docked to fill it. Later
    // visits only reload the page.
    if (info.EditorPage == null)
    {
      DbObjectEditor.LoadEditorPage(null, info.Name);
      Control c = (Control)info.EditorPage;
      newPage.Controls.Add(c);
      c.Dock = DockStyle.Fill;
    }
    else
      DbObjectEditor.LoadEditorPage(null, info.Name);
    DbObjectEditor.ActiveEditorPage = info.EditorPage;
  }

#region Navigation
  
  public bool IsPathSupported(NavigationPath path)
  {
    // "General" is the only navigation path accepted; a null PathValue is rejected.
    return path.PathValue != null && path.PathValue.ToString() == "General";
  }
  
  public NavigationResult Navigate(NavigationPath path, EventHandler<NavigationResultEventArgs> navigationCompletedAsyncCallback)
  {
    NavigationStatus status = NavigationStatus.Error;
    if (path.PathValue.ToString() == "General")
    {
      tabControl.SelectedTabPage = tpGeneral;
      status = NavigationStatus.Succeeded;
    }
    return new NavigationResult(status);
  }

  public string ContextName
  {
    get
    {
      throw new NotSupportedException();
    }
  }

#endregion
  
  /// <summary>
  /// Adding a handler goes through the DbObjectEditor property, so it creates the editor if none
  /// exists yet.
  /// </summary>
  public event EventHandler DbObjectChanged
  {
    add
    {
      DbObjectEditor.DbObjectChanged += value;
    }
    remove
    {
      DbObjectEditor.DbObjectChanged -= value;
    }
  }
  
  public event EventHandler ActiveEditorPageChanged
  {
    add
    {
      DbObjectEditor.ActiveEditorPageChanged += value;
    }
    remove
    {
      DbObjectEditor.ActiveEditorPageChanged -= value;
    }
  }

  public virtual void Initialize(IDbObject dbObject, IDbObjectDocument document)
  {
    DbObjectEditor.Initialize(dbObject, document);
    // Loads the General page explicitly, because the SelectedPageChanging handler only loads pages
    // once an editor exists and is not loading.
    OnTabPageChanged(tpGeneral);
  }
  
  public bool ConfirmApplyChanges()
  {
    return DbObjectEditor.ConfirmApplyChanges();
  }
  
  public ApplyChangesResult ApplyChanges()
  {
    return DbObjectEditor.ApplyChanges();
  }

  public string GetCurrentDdlText(bool toUpdateDatabase)
  {
    return DbObjectEditor.GetCurrentDdlText(toUpdateDatabase);
  }
  
  public string GetCurrentAlterText(bool toUpdateDatabase)
  {
    return DbObjectEditor.GetCurrentAlterText(toUpdateDatabase);
  }

  public void Reload(IDbObject dbObject, bool reDescribe)
  {
    DbObjectEditor.Reload(dbObject, reDescribe);
  }

#region Component Designer support

  /// <summary> 
  /// Required designer variable.
  /// </summary>
  private IContainer components;
  private IDisposable visualStyleServiceSubscription;

  /// <summary>
  /// Required method for Designer support - do not modify
  /// the contents of this method with the code editor.
  /// </summary>
  private void InitializeComponent()
  {
      components = new Container();
      tabControl = new Devart.Shell.Controls.TabControl();
      tpGeneral = new XtraTabPage();
      tabControl.SuspendLayout();
      tpGeneral.SuspendLayout();
      SuspendLayout();
      // 
      // tabControl
      // 
      tabControl.Dock = DockStyle.Fill;
      tabControl.ShowTabHeader = DevExpress.Utils.DefaultBoolean.False;
      tabControl.Name = "tabControl";
      tabControl.SelectedTabPageIndex = 0;
      tabControl.Size = new Size(400, 300);
      tabControl.SelectedPageChanging += delegate(object sender, TabPageChangingEventArgs a)
        {
          if (!a.Page.Enabled)
          {
            a.Cancel = true;
            return;
          }
          if (dbObjectEditor != null && !DbObjectEditor.Loading)
          {
            try
            {
              OnTabPageChanged(a.Page);
            }
            catch (Exception e)
            {
              ServiceManager.HandleException(this, e);
              a.Cancel = true;
            }
          }
        };
      tabControl.TabPages.AddRange(new XtraTabPage[] { tpGeneral });
      // 
      // tpGeneral
      // 
      tpGeneral.AutoScroll = true;
      tpGeneral.ImageIndex = 0;
      tpGeneral.Name = "tpGeneral";
      tpGeneral.Size = new Size(400, 300);
      tpGeneral.Text = "General";
      // 
      // DbObjectEditorControl
      // 
      Controls.AddRange(new Control[] {
                                        tabControl
                                        });
      Name = "DbObjectEditorControl";
      Size = new Size(300, 300);
      tabControl.ResumeLayout(false);
      tpGeneral.ResumeLayout(false);
      ResumeLayout(false);

  }

  private void InitializeLocalization()
  {
    // Replaces the designer's fixed "General" caption with the localized resource text.
    tpGeneral.Text = DbEditorsRes.DbObjectEditorControl_tpGeneral_Text;
  }

#endregion

}

}
