/*
 * Hosts one child constraint editor per constraint kind and shows only the one that matches the
 * current view model. Assigning ConstraintViewModel hides all cached editors and maps the model's
 * object type to a key. It then reuses the editor cached under that key, or creates one through
 * CreateView, docks it to fill and adds it to the cache and the controls. The chosen editor is
 * made visible and then given the view model. CreateView in this class always throws, so a
 * subclass must override it for each key it supports.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.Utils;
using Devart.DbForge.DbEditors;
using System.ComponentModel;

namespace Devart.DbForge.DbObjects
{
	public class DbMultiConstraintView : XtraUserControl
	{
        private DbConstraintViewModel _constraintViewModel;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Cache of created editors keyed by GetViewModelKey, so each editor is created once and
        /// kept for the life of the control.
        /// </summary>
        private Dictionary<string, DbConstraintView> constraintViews = new Dictionary<string, DbConstraintView>();

        public DbConstraintViewModel ConstraintViewModel
        {
            get
            {
                return _constraintViewModel;
            }
            set
            {
                _constraintViewModel = value;

                foreach (DbConstraintView view in constraintViews.Values)
                    view.Visible = false;

                // With no view model or no database object, every editor stays hidden and none is
                // created.
                if ((ConstraintViewModel == null) || (ConstraintViewModel.DbObject == null))
                    return;

                string viewModelKey = GetViewModelKey(_constraintViewModel);
                DbConstraintView viewInstance = null;

                if (constraintViews.ContainsKey(viewModelKey))
                    viewInstance = constraintViews[viewModelKey];
                else
                {
                    viewInstance = CreateView(viewModelKey);
                    viewInstance.Dock = DockStyle.Fill;
                    constraintViews.Add(viewModelKey, viewInstance);
                    Controls.Add(viewInstance);
                }

                viewInstance.Visible = true;
                viewInstance.ViewModel = ConstraintViewModel;
            }
        }

        #region Ctors
        public DbMultiConstraintView()
		{
			// Required for Windows.Forms Class Composition Designer support
			InitializeComponent();
		}
		#endregion

        protected virtual DbConstraintView CreateView(string key)
        {
            throw new ArgumentException(key);
        }

        protected virtual string GetViewModelKey(DbConstraintViewModel viewModel)
        {
            switch (viewModel.DbObject.ObjectType)
            {
                case "UniqueKey":
                    return "UniqueKey";
                case "CheckConstraint":
                    return "CheckConstraint";
                case "ForeignKey":
                    return "ForeignKey";
                default:
                    // Any other object type throws, so the setter fails for constraint kinds that
                    // have no key here.
                    throw new ArgumentException(viewModel.DbObject.GetType().ToString());
            }
        }

		#region Disposing
		protected override void Dispose( bool disposing )
		{
			if (disposing && components != null) 
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion Disposing

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// DbMultiConstraintView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "DbMultiConstraintView";
			this.Size = new System.Drawing.Size(216, 179);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
