/*
 * Edits a hash index's name, description, index type and bucket count through a
 * HashIndexProperties view model, which it also hands to the embedded columns view. Bindings are
 * made in InitializeBinding and cleared in RemoveBinding. A bucket-count spinner click sets a flag
 * and records its direction in the Spin event. The next EditValueChanging then swaps the proposed
 * value for the model's neighbouring power of two, starting from the old value.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Devart.DbForge.SqlServer;
using Devart.Shell.Controls;
using Devart.Shell.Common;
using DevExpress.XtraEditors;
using Devart.DbForge.DbObjects;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using SqlHashIndexes;

namespace Devart.DbForge.DbObjects.SqlServer {
  public partial class SqlHashIndexView : DbIndexView {
		#region Fields

		/// <summary>
		/// Set by Spin and cleared by the next EditValueChanging, so only one change per click is
		/// rewritten. Validating and RemoveBinding also clear it, so a leftover flag cannot rewrite
		/// a typed value.
		/// </summary>
		private bool spinPending;
		/// <summary>
		/// Direction of the last spin click, passed to GetNeighbourPowerOfTwo.
		/// </summary>
		private bool spinUp = true;

    #endregion

    #region Constructor

    public SqlHashIndexView()
			: base() {
			InitializeComponent();
			InitializeLocalization();
			this.lcMain.UseLocalBindingContext = true;
    }

    #endregion

		#region Properties

		/// <summary>
		/// Casts ViewModel, which CreateViewModelInstance creates as HashIndexProperties.
		/// </summary>
		private HashIndexProperties Model {
			get {
				return (HashIndexProperties)ViewModel;
			}
		}

		#endregion

		#region DbIndexView Members

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override DbObjectViewModel CreateViewModelInstance() {
			return new HashIndexProperties();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void InitializeBinding() {
			base.InitializeBinding();
			BindingHelper.Bind(edName, "Text", Model.NameViewModel, "ObjectName", DataSourceUpdateMode.OnPropertyChanged);
			BindingHelper.Bind(edName, "Enabled", Model.NameViewModel, "Enabled", DataSourceUpdateMode.OnPropertyChanged);
			BindingHelper.Bind(edDescription, "Text", Model.CommentModel(), "Comment", DataSourceUpdateMode.OnPropertyChanged);
			BindingHelper.Bind(edDescription, "Enabled", Model.CommentModel(), "Enabled", DataSourceUpdateMode.OnPropertyChanged);
			BindingHelper.Bind(cbIndexType, "EditValue", Model, "IndexType", DataSourceUpdateMode.OnPropertyChanged);
			BindingHelper.Bind(spBucketCount, "EditValue", Model, "BucketCount", DataSourceUpdateMode.OnPropertyChanged);
			// The columns view shares this view model, so both edit the same index.
			indexColumnsView.ViewModel = this.ViewModel;
    }

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void RemoveBinding() {
			base.RemoveBinding();
			indexColumnsView.ViewModel = null;
			spinPending = false;
		}

		#endregion

		#region Handlers

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void spBucketCount_Spin(object sender, DevExpress.XtraEditors.Controls.SpinEventArgs e) {
			spinPending = true;
			spinUp = e.IsSpinUp;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void spBucketCount_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e) {
			if(spinPending == false) {
				return;
			}
			spinPending = false;
			// Replaces the spinner's own increment with a power-of-two step from the old value.
			e.NewValue = Model.GetNeighbourPowerOfTwo(Convert.ToInt32(e.OldValue), spinUp);
    }

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void spBucketCount_Validating(object sender, CancelEventArgs e) {
			spinPending = false;
    }

		#endregion

		#region Dispose

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing) {
			if(disposing && this.components != null)
				this.components.Dispose();
			base.Dispose(disposing);
		}

		#endregion
	}
}
