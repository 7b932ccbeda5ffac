/*
 * A warning strip docked at the bottom of its panel that shows the parse-error message beside a
 * warning icon, with a link that activates the shared error list window. The constructor builds
 * the child controls, then sets resource text and the icon. Changes to visibility or parent both
 * raise the panel above its sibling controls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

using Devart.Shell;
using Devart.Shell.Controls;
using Devart.Shell.Common;
using Devart.Shell.Images;

namespace Devart.DbForge.DbEditors.Dialogs.Modeling
{
  internal class ParserOutputPanel : XtraPanel
  {
    private PanelControl pnMessage;
    private PictureBox pbIcon;
    private LabelControl lbErrorMessage;
    private TableLayoutPanel tableLayoutPanel1;
    private HyperLinkEdit linkLabel;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public ParserOutputPanel()
    {
      // Must run first, because it creates the child controls that the next lines give text and an
      // image to.
      InitializeComponent();

      RegisterLocalizableControls();

      lbErrorMessage.Text = DbErrorsRes.ParseObjectErrorMessage;

      pbIcon.Image = XamlImage.Load(ShellImages.Warning, 32, 32, true);

    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected override void OnVisibleChanged(EventArgs e)
    {
      base.OnVisibleChanged(e);
      // Moves the panel to the top of the z-order so it is drawn over sibling controls that share
      // its parent.
      BringToFront();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected override void OnParentChanged(EventArgs e)
    {
      // Reuses the visibility handler so the panel is also raised when it is placed into a new
      // parent.
      OnVisibleChanged(e);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void InitializeComponent()
    {
      this.pnMessage = new PanelControl();
      this.tableLayoutPanel1 = new TableLayoutPanel();
      this.pbIcon = new PictureBox();
      this.lbErrorMessage = new LabelControl();
      this.linkLabel = new HyperLinkEdit();
      ((ISupportInitialize)(this.pnMessage)).BeginInit();
      this.pnMessage.SuspendLayout();
      this.tableLayoutPanel1.SuspendLayout();
      ((ISupportInitialize)(this.pbIcon)).BeginInit();
      ((ISupportInitialize)(this.linkLabel)).BeginInit();
      ((ISupportInitialize)(this.linkLabel.Properties)).BeginInit();
      this.SuspendLayout();
      //
      // pnMessage
      //
      this.pnMessage.AutoSize = true;
      this.pnMessage.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.pnMessage.Controls.Add(this.tableLayoutPanel1);
      this.pnMessage.Dock = DockStyle.Bottom;
      this.pnMessage.Location = new Point(0, 218);
      this.pnMessage.Name = "pnMessage";
      this.pnMessage.Size = new Size(284, 43);
      this.pnMessage.TabIndex = 0;
      //
      // tableLayoutPanel1
      //
      this.tableLayoutPanel1.AutoSize = true;
      this.tableLayoutPanel1.ColumnCount = 3;
      this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
      this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
      this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
      this.tableLayoutPanel1.Controls.Add(this.pbIcon, 0, 0);
      this.tableLayoutPanel1.Controls.Add(this.lbErrorMessage, 1, 0);
      this.tableLayoutPanel1.Controls.Add(this.linkLabel, 1, 1);
      this.tableLayoutPanel1.Dock = DockStyle.Fill;
      this.tableLayoutPanel1.Location = new Point(0, 0);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      this.tableLayoutPanel1.RowCount = 2;
      this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
      this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
      this.tableLayoutPanel1.Size = new Size(284, 43);
      this.tableLayoutPanel1.TabIndex = 1;
      //
      // pbIcon
      //
      this.pbIcon.Dock = DockStyle.Fill;
      this.pbIcon.Location = new Point(3, 3);
      this.pbIcon.Name = "pbIcon";
      this.tableLayoutPanel1.SetRowSpan(this.pbIcon, 2);
      this.pbIcon.Size = new Size(32, 32);
      this.pbIcon.TabIndex = 0;
      this.pbIcon.TabStop = false;
      //
      // lbErrorMessage
      //
      this.lbErrorMessage.AutoSizeMode = LabelAutoSizeMode.Horizontal;
      this.tableLayoutPanel1.SetColumnSpan(this.lbErrorMessage, 2);
      this.lbErrorMessage.Dock = DockStyle.Fill;
      this.lbErrorMessage.Location = new Point(145, 3);
      this.lbErrorMessage.Name = "lbErrorMessage";
      this.lbErrorMessage.Size = new Size(0, 13);
      this.lbErrorMessage.TabIndex = 1;
      //
      // linkLabel
      //
      this.linkLabel.Dock = DockStyle.Fill;
      this.linkLabel.EditValue = null;
      this.linkLabel.Text = "Show Error List";
      this.linkLabel.Location = new Point(145, 22);
      this.linkLabel.Name = "linkLabel";
      this.linkLabel.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler(this.linkLabel_OpenLink);
      this.linkLabel.Properties.Appearance.BackColor = Color.Transparent;
      this.linkLabel.Properties.Appearance.Options.UseBackColor = true;
      this.linkLabel.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.linkLabel.Size = new Size(136, 18);
      this.linkLabel.TabIndex = 2;
      //
      // ErrorPanel
      //
      this.ClientSize = new Size(284, 261);
      this.Controls.Add(this.pnMessage);
      this.Name = "ErrorPanel";
      ((ISupportInitialize)(this.pnMessage)).EndInit();
      this.pnMessage.ResumeLayout(false);
      this.pnMessage.PerformLayout();
      this.tableLayoutPanel1.ResumeLayout(false);
      this.tableLayoutPanel1.PerformLayout();
      ((ISupportInitialize)(this.pbIcon)).EndInit();
      ((ISupportInitialize)(this.linkLabel.Properties)).EndInit();
      ((ISupportInitialize)(this.linkLabel)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void RegisterLocalizableControls()
    {
      // Replaces the fixed link text set in InitializeComponent with the resource string.
      linkLabel.Text = DbEditorsRes.ErrorPanel_linkLabel_Text;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void linkLabel_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
    {
      ServiceManager.ErrorList.Window.Activate();
      // Handled skips the editor's own link-opening step, so the link only activates the error
      // list.
      e.Handled = true;
    }
  }
}
