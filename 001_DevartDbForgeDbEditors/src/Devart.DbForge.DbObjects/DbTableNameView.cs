using System.Windows.Forms;
using DevExpress.XtraLayout;
using Devart.DbForge.DbObjectModels;

namespace Devart.DbForge.DbObjects
{
    /// <summary>
    /// Represents the View - an interface for the <see cref="DbTable"/> object.
    /// </summary>
    public class DbTableNameView : DbObjectNameView
    {
        private System.ComponentModel.IContainer components;

        public DbTableNameView()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Pairs this view with a DbTableNameViewModel instead of the base view model type.
        /// </summary>
        protected override DbObjectViewModel CreateViewModelInstance()
        {
            return new DbTableNameViewModel();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only dispose managed components on an explicit Dispose call; the finalizer path
            // passes false. The null check covers a failure before InitializeComponent assigned
            // the container.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support. Do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
    }
}
