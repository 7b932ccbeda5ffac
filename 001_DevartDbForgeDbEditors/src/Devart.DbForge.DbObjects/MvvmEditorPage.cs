/*
 * Hosts a header panel and a split container inside a scrollable area, and ties registered
 * DbObjectView view models to the page's LocalObject. Subclasses call RegisterDbObjectViews, which
 * hooks each view model's PropertyChanged so that edits made outside loading call
 * OnDbObjectChanged. Each load hands LocalObject to every registered view model, and
 * BeforeApplyChanges has every view validate its input. The filter overloads let subclasses decide
 * whether an object event concerns this page.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Devart.DbForge;
using Devart.DbForge.DbObjectModels;
using Devart.Shell.Common.Utils;
using DevExpress.XtraEditors;

namespace Devart.DbForge.DbObjects
{
  public class MvvmEditorPage : EditorPage
  {
    protected DevExpress.XtraEditors.XtraScrollableControl scrMain;
    protected Panel pnHeader;
    protected SplitContainerControl scMain;
    
    /// <summary>
    /// Both loading and subscription walk this list, so only views added here receive the object
    /// and are tracked.
    /// </summary>
    private readonly List<DbObjectView> eventFilteredViews = new List<DbObjectView>();

    protected MvvmEditorPage()
    {
      InitializeComponent();
      this.Font = Devart.Shell.VisualStyleConstants.FontUI;
    }

    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);
      // Runs after base disposal and removes this page's handler from every registered view model.
      SubscribeEvents(false);
    }

    protected override void OnHandleCreated(EventArgs e)
    {
      base.OnHandleCreated(e);

      UpdateAutoScrollMinSize();
    }

    protected override void LoadToControlsInternal(DbObject localObject)
    {
      base.LoadToControlsInternal(localObject);

      pnHeader.AutoSize = true;
      // The second panel is shown only when a subclass placed controls in Panel2; otherwise only
      // Panel1 is visible.
      scMain.PanelVisibility = scMain.Panel2.Controls.Count == 0 ? SplitPanelVisibility.Panel1 : SplitPanelVisibility.Both;

      foreach (DbObjectView view in eventFilteredViews)
      {
        view.ViewModel.DbObject = LocalObject;
      }

      UpdateAutoScrollMinSize();
    }

    protected bool SameReferenceEventFilter(IDbObject dbObject)
    {
      if (LocalObject == null || dbObject == null)
      {
        return false;
      }
      
      // Matches only the same instance, and returns false if either object is null.
      return object.ReferenceEquals(dbObject, LocalObject);
    }

    protected bool DefaultEventFilter(IDbObject dbObject)
    {
      if (LocalObject == null || dbObject == null)
      {
        return false;
      }

      // Also matches a direct child, whose OwnerObject is this page's LocalObject.
      return object.ReferenceEquals(dbObject, LocalObject) || object.ReferenceEquals(dbObject.OwnerObject, LocalObject);
    }

    protected bool DefaultEventFilter(object sender, IDbObject dbObject)
    {
      // Events raised by this page itself are ignored.
      if (sender == this)
      {
        return false;
      }

      return DefaultEventFilter(dbObject);
    }

    protected bool DefaultEventFilter(DbObjectViewModel viewModel)
    {
      return DefaultEventFilter(viewModel.DbObject);
    } 

    protected virtual void SubscribeEvents(bool subscribe)
    {
      foreach (DbObjectView view in eventFilteredViews)
      {
        if (subscribe)
        {
          view.ViewModel.PropertyChanged += OnPropertyChanged;
        }
        else
        {
          view.ViewModel.PropertyChanged -= OnPropertyChanged;
        }
      }
    }

    public override void BeforeApplyChanges()
    {
      eventFilteredViews.ForEach(view => view.ValidateInput());
    }
     
    /// <summary>
    /// Called after the handle is created and after each load; it does nothing here.
    /// </summary>
    protected virtual void UpdateAutoScrollMinSize()
    {
    }

    protected void RegisterDbObjectViews(params DbObjectView[] views)
    {
      // A null or empty call returns without subscribing anything.
      if (views == null || views.Length == 0)
      {
        return;
      }

      eventFilteredViews.AddRange(views);

      SubscribeEvents(true);
    }
   
    private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // Property changes made while the page loads are not reported as edits.
      if (Loading)
      {
        return;
      }

      OnDbObjectChanged();
    }

    private void OnSplitterMoving(object sender, SplitMovingEventArgs e)
    {
    }

    private void OnPanelExpandChanged(object sender, SplitGroupPanelCollapsedEventArgs e)
    {
      // Forwards the collapse event to the virtual overload so subclasses can react.
      OnPanelExpandChanged(e);
    }

    protected virtual void OnPanelExpandChanged(SplitGroupPanelCollapsedEventArgs e)
    {

    }

    protected static Size GetScaledSize(Size size)
    {
      double scaleFactor = WinUtils.ScaleFactor;
      // With a scale factor of 1.5, a size of 101x40 becomes 152x60, because Convert.ToInt32
      // rounds 151.5 to the even number 152.
      return new Size(Convert.ToInt32(size.Width * scaleFactor), Convert.ToInt32(size.Height * scaleFactor));
    }

    protected static Size GetScaledSize(int width, int height)
    {
      return GetScaledSize(new Size(width, height));
    }

    private void InitializeComponent()
    {
      this.scMain = new DevExpress.XtraEditors.SplitContainerControl();
      this.scrMain = new DevExpress.XtraEditors.XtraScrollableControl();
      this.pnHeader = new System.Windows.Forms.Panel();
      ((System.ComponentModel.ISupportInitialize)(this.scMain)).BeginInit();
      this.scMain.SuspendLayout();
      this.scrMain.SuspendLayout();
      this.SuspendLayout();
      // 
      // scMain
      // 
      this.scMain.CollapsePanel = DevExpress.XtraEditors.SplitCollapsePanel.Panel2;
      this.scMain.Dock = System.Windows.Forms.DockStyle.Fill;
      this.scMain.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.None;
      this.scMain.Location = new System.Drawing.Point(0, 64);
      this.scMain.Margin = new System.Windows.Forms.Padding(0);
      this.scMain.Name = "scMain";
      this.scMain.Size = new System.Drawing.Size(400, 255);
      this.scMain.SplitterPosition = 200;
      this.scMain.TabIndex = 1;
      this.scMain.SplitterMoving += new DevExpress.XtraEditors.SplitMovingEventHandler(this.OnSplitterMoving);
      this.scMain.SplitGroupPanelCollapsed += new DevExpress.XtraEditors.SplitGroupPanelCollapsedEventHandler(this.OnPanelExpandChanged);
      // 
      // scrMain
      // 
      this.scrMain.AlwaysScrollActiveControlIntoView = false;
      this.scrMain.Controls.Add(this.scMain);
      this.scrMain.Controls.Add(this.pnHeader);
      this.scrMain.Dock = System.Windows.Forms.DockStyle.Fill;
      this.scrMain.Location = new System.Drawing.Point(0, 0);
      this.scrMain.Name = "scrMain";
      this.scrMain.Size = new System.Drawing.Size(400, 319);
      this.scrMain.TabIndex = 0;
      // 
      // pnHeader
      // 
      this.pnHeader.Dock = System.Windows.Forms.DockStyle.Top;
      this.pnHeader.Location = new System.Drawing.Point(0, 0);
      this.pnHeader.Margin = new System.Windows.Forms.Padding(0);
      this.pnHeader.Name = "pnHeader";
      this.pnHeader.Size = new System.Drawing.Size(400, 64);
      this.pnHeader.TabIndex = 0;
      // 
      // MvvmEditorPage
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.scrMain);
      this.Margin = new System.Windows.Forms.Padding(0);
      this.Name = "MvvmEditorPage";
      this.Size = new System.Drawing.Size(400, 319);
      ((System.ComponentModel.ISupportInitialize)(this.scMain)).EndInit();
      this.scMain.ResumeLayout(false);
      this.scrMain.ResumeLayout(false);
      this.ResumeLayout(false);
    }
  }
}
