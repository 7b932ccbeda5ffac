/*
 * Shows a database object as indented XML in an embedded browser. The XML is rebuilt each time the
 * page is entered: the comparison service supplies a serializer for the object's type and a
 * context bound to the object's connection. A temporary file name is reserved when the page is
 * constructed and removed when the page is disposed.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using System.Xml;

using Devart.DbForge.Compare;
using Devart.DbForge.Snapshot;
using Devart.Shell;
using Devart.Shell.Controls;

namespace Devart.DbForge.DbObjects {
	public class DbObjectXmlPage : MvvmEditorPage {
		#region Private Fields

		private System.ComponentModel.IContainer components;
		private WebBrowser browser;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DbObjectXmlPage() {
			InitializeComponent();
		}

		/// <summary>
		/// Path.GetTempFileName creates an empty file on disk as soon as the page is constructed,
		/// which is why Dispose deletes it.
		/// </summary>
		private string fileName = Path.GetTempFileName();

		#endregion

		#region Protected Fields

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnEnter(EventArgs e) {
			base.OnEnter(e);

			// The serializer is chosen by LocalObject.ObjectType.
			IComparisonService compareService = IocContainer.Resolve<IComparisonService>();
			ISnapshotSerializer serializer = compareService.Container.Resolve<ISnapshotFormatter>().
																GetSerializer(LocalObject.ObjectType);
			ISnapshotContext context = compareService.Container.Resolve<ISnapshotContext>();
			// The context needs the object's own connection support before serializing.
			context.ConnectionSupport = LocalObject.ConnectionSupport;

			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = true;
			settings.Encoding = new UTF8Encoding();
			try {
				MemoryStream ms = new MemoryStream();
				XmlWriter writer = XmlWriter.Create(ms, settings);
				writer.WriteStartDocument();
				// The DbObject root element wraps the serializer's output, so the result is one
				// well-formed document.
				writer.WriteStartElement("DbObject");
				serializer.Serialize(writer, context, LocalObject);
				writer.WriteEndElement();
				// Close flushes the writer into the memory stream; reading it earlier could give
				// incomplete XML.
				writer.Close();
				browser.DocumentText = Encoding.UTF8.GetString(ms.ToArray());
			} catch(Exception ex) {
				// If serializing fails, the error is shown as a warning and the browser keeps
				// whatever it showed before.
				ServiceManager.Messages.ShowWarning(this, ex.Message);
			}
		}

		#region IDisposable Members

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			if(disposing && (browser != null)) {
				browser.Dispose();
			}
			// The temporary file is deleted whether or not disposing is true.
			if(File.Exists(fileName))
				File.Delete(fileName);
			base.Dispose(disposing);
		}

		#endregion

		#endregion

		#region Implementation

		#region Component Declaration

		//// This method is required for Windows Forms designer support.
		//// Do not change the method contents inside the source code editor.
		//// The Forms designer might not be able to load this method
		//// if it was changed manually.
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeComponent() {
			this.browser = new System.Windows.Forms.WebBrowser();
			this.scrMain.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.scMain)).BeginInit();
			this.scMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// scMain.Panel1
			// 
			this.scMain.Panel1.Controls.Add(this.browser);
			// 
			// browser
			// 
			this.scMain.SplitterPosition = 203;
			this.browser.Dock = System.Windows.Forms.DockStyle.Fill;
			this.browser.Location = new System.Drawing.Point(0, 0);
			this.browser.Name = "browser";
			this.browser.Size = new System.Drawing.Size(203, 255);
			this.browser.TabIndex = 0;
			// 
			// DbObjectXmlPage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "DbObjectXmlPage";
			this.scrMain.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.scMain)).EndInit();
			this.scMain.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		/// <summary>
		/// This fixed identifier is the page's Id.
		/// </summary>
		public override string Id { [MethodImpl(MethodImplOptions.NoInlining)] get { return "DbObjectXml"; } }

		#endregion
	}
}
