using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Devart.DbForge.SqlServer;
using Devart.Shell;
using DevExpress.XtraEditors;

namespace SqlViewProperties
{
  partial class SqlViewPropertiesView
  {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private IContainer components = null;

    private CheckEdit chkWithCheckOption;
    private FlowLayoutPanel flpMain;
    private CheckEdit chkEncryption;
    private CheckEdit chkSchemaBinding;
    private CheckEdit chkViewMetadata;
    private GroupControl gbOptions;
    private TableLayoutPanel tlpTransaction;

    private void InitializeComponent()
    {
      chkWithCheckOption = new CheckEdit();
      flpMain = new FlowLayoutPanel();
      chkEncryption = new CheckEdit();
      chkSchemaBinding = new CheckEdit();
      chkViewMetadata = new CheckEdit();
      gbOptions = new GroupControl();
      tlpTransaction = new TableLayoutPanel();
      ((ISupportInitialize) chkWithCheckOption).BeginInit();
      ((ISupportInitialize) chkWithCheckOption.Properties).BeginInit();
      flpMain.SuspendLayout();
      ((ISupportInitialize) chkEncryption).BeginInit();
      ((ISupportInitialize) chkEncryption.Properties).BeginInit();
      ((ISupportInitialize) chkSchemaBinding).BeginInit();
      ((ISupportInitialize) chkSchemaBinding.Properties).BeginInit();
      ((ISupportInitialize) chkViewMetadata).BeginInit();
      ((ISupportInitialize) chkViewMetadata.Properties).BeginInit();
      ((ISupportInitialize) gbOptions).BeginInit();
      gbOptions.SuspendLayout();
      SuspendLayout();
      // 
      // chkWithCheckOption
      // 
      chkWithCheckOption.Location = new Point(8, 8);
      chkWithCheckOption.Margin = new Padding(8, 8, 0, 0);
      chkWithCheckOption.Name = "chkWithCheckOption";
      chkWithCheckOption.Properties.AutoWidth = true;
      chkWithCheckOption.Properties.Caption = "&CHECK OPTION";
      chkWithCheckOption.Size = new Size(97, 19);
      chkWithCheckOption.TabIndex = 0;
      // 
      // flpMain
      // 
      flpMain.AutoSize = true;
      flpMain.Controls.Add(chkWithCheckOption);
      flpMain.Controls.Add(chkEncryption);
      flpMain.Controls.Add(chkSchemaBinding);
      flpMain.Controls.Add(chkViewMetadata);
      flpMain.Dock = DockStyle.Top;
      flpMain.FlowDirection = FlowDirection.TopDown;
      flpMain.Location = new Point(2, 21);
      flpMain.Name = "flpMain";
      flpMain.Size = new Size(473, 104);
      flpMain.TabIndex = 6;
      flpMain.WrapContents = false;
      // 
      // chkEncryption
      // 
      chkEncryption.Location = new Point(8, 31);
      chkEncryption.Margin = new Padding(8, 4, 0, 0);
      chkEncryption.Name = "chkEncryption";
      chkEncryption.Properties.AutoWidth = true;
      chkEncryption.Properties.Caption = "ENCR&YPTION";
      chkEncryption.Size = new Size(86, 19);
      chkEncryption.TabIndex = 1;
      // 
      // chkSchemaBinding
      // 
      chkSchemaBinding.Location = new Point(8, 54);
      chkSchemaBinding.Margin = new Padding(8, 4, 0, 0);
      chkSchemaBinding.Name = "chkSchemaBinding";
      chkSchemaBinding.Properties.AutoWidth = true;
      chkSchemaBinding.Properties.Caption = "SCHEMABINDIN&G";
      chkSchemaBinding.Size = new Size(105, 19);
      chkSchemaBinding.TabIndex = 2;
      // 
      // chkViewMetadata
      // 
      chkViewMetadata.Location = new Point(8, 77);
      chkViewMetadata.Margin = new Padding(8, 4, 0, 8);
      chkViewMetadata.Name = "chkViewMetadata";
      chkViewMetadata.Properties.AutoWidth = true;
      chkViewMetadata.Properties.Caption = "V&IEW_METADATA";
      chkViewMetadata.Size = new Size(108, 19);
      chkViewMetadata.TabIndex = 3;
      // 
      // gbOptions
      // 
      gbOptions.AutoSize = true;
      gbOptions.Controls.Add(tlpTransaction);
      gbOptions.Controls.Add(flpMain);
      gbOptions.Dock = DockStyle.Top;
      gbOptions.Location = new Point(0, 0);
      gbOptions.Margin = new Padding(0);
      gbOptions.Name = "gbOptions";
      gbOptions.Size = new Size(477, 127);
      gbOptions.TabIndex = 7;
      gbOptions.Text = "Options";
      // 
      // tlpTransaction
      // 
      tlpTransaction.AutoSize = true;
      tlpTransaction.ColumnCount = 2;
      tlpTransaction.ColumnStyles.Add(new ColumnStyle());
      tlpTransaction.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
      tlpTransaction.Dock = DockStyle.Top;
      tlpTransaction.Location = new Point(2, 125);
      tlpTransaction.Name = "tlpTransaction";
      tlpTransaction.RowCount = 2;
      tlpTransaction.RowStyles.Add(new RowStyle());
      tlpTransaction.RowStyles.Add(new RowStyle());
      tlpTransaction.Size = new Size(473, 0);
      tlpTransaction.TabIndex = 0;
      // 
      // SqlViewPropertiesView
      // 
      AutoScaleDimensions = new SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.Font;
      Controls.Add(gbOptions);
      Name = "SqlViewPropertiesView";
      Size = new Size(477, 177);
      ((ISupportInitialize) chkWithCheckOption.Properties).EndInit();
      ((ISupportInitialize) chkWithCheckOption).EndInit();
      flpMain.ResumeLayout(false);
      flpMain.PerformLayout();
      ((ISupportInitialize) chkEncryption.Properties).EndInit();
      ((ISupportInitialize) chkEncryption).EndInit();
      ((ISupportInitialize) chkSchemaBinding.Properties).EndInit();
      ((ISupportInitialize) chkSchemaBinding).EndInit();
      ((ISupportInitialize) chkViewMetadata.Properties).EndInit();
      ((ISupportInitialize) chkViewMetadata).EndInit();
      ((ISupportInitialize) gbOptions).EndInit();
      gbOptions.ResumeLayout(false);
      gbOptions.PerformLayout();
      ResumeLayout(false);
      PerformLayout();
    }

    private void LocalizeComponents()
    {
      chkWithCheckOption.Properties.Caption = SqlObjectEditorsRes.SqlViewPropertiesView_chkWithCheckOption_Properties_Caption;
      chkEncryption.Properties.Caption = SqlObjectEditorsRes.SqlViewPropertiesView_chkEncryption_Properties_Caption;
      chkSchemaBinding.Properties.Caption = SqlObjectEditorsRes.SqlViewPropertiesView_chkSchemaBinding_Properties_Caption;
      chkViewMetadata.Properties.Caption = SqlObjectEditorsRes.SqlViewPropertiesView_chkViewMetadata_Properties_Caption;
      gbOptions.Text = SqlObjectEditorsRes.SqlViewPropertiesView_gbOptions_Text;
    }
    private void ValidateSchemaBinding()
    {
      if (GetViewModel().HasIndexes())
      {
        throw new MessageException(SqlObjectEditorsSR.SchemabindingRequiredForIndexedView);
      }
    }
  }
}
