/*
 * Provides the spatial index editor: a layout control with General, Options and Storage tabs whose
 * editors and child views are tied to a SpatialIndexViewModel. The constructor builds the
 * controls, swaps their captions for resource strings and sets tab icons. CreateViewModelInstance
 * fixes the model type that GetViewModel later casts ViewModel to. InitializeBinding connects the
 * editors to parts of that model and hands the model, or its storage-options part, to the child
 * views. RemoveBinding detaches the columns and storage views.
 */
using System.Windows.Forms;
using Devart.DbForge.DbObjects;
using Devart.Shell.Common;
using Devart.Shell.Controls.OptionsEditGrid;
using Devart.DbForge.SqlServer;

namespace SqlSpatialIndexEditors {
	internal partial class SqlSpatialIndexView : DbIndexView {
		/// <summary>
		/// ApplyResources and InitializeEditors write to controls created by InitializeComponent,
		/// so they must run after it. The options view's padding is cleared here, as the designer
		/// sets only its margin.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public SqlSpatialIndexView() {
			InitializeComponent();
			ApplyResources();
			InitializeEditors();
			lcMain.UseLocalBindingContext = true;
			optionsView.Padding = new System.Windows.Forms.Padding(0);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private SpatialIndexView.SpatialIndexViewModel GetViewModel() {
			// Direct cast: it throws if ViewModel holds any other type, so it depends on
			// CreateViewModelInstance returning SpatialIndexViewModel.
			return (SpatialIndexView.SpatialIndexViewModel)this.ViewModel;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override Devart.DbForge.DbObjects.DbObjectViewModel CreateViewModelInstance() {
			return new SpatialIndexView.SpatialIndexViewModel();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void InitializeBinding() {
			// Base bindings run first. OnPropertyChanged pushes each edit into the model at once
			// rather than on validation. The Enabled bindings let the model lock the name and
			// description.
			base.InitializeBinding();
			BindingHelper.Bind(this.edName, "EditValue", GetViewModel().NameViewModel, "ObjectName", System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
			BindingHelper.Bind(this.edName, "Enabled", GetViewModel().NameViewModel, "Enabled", System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
			BindingHelper.Bind(this.edDescription, "EditValue", GetViewModel().CommentModel(), "Comment", System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
			BindingHelper.Bind(this.edDescription, "Enabled", GetViewModel().CommentModel(), "Enabled", System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
			// edIndexType is disabled in the designer, so in practice this binding only shows
			// IndexType.
			BindingHelper.Bind(this.edIndexType, "EditValue", GetViewModel(), "IndexType", System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
			// The columns and options views receive the whole model, but the storage view receives
			// only its storage-options sub-model.
			this.columnsView.ViewModel = this.ViewModel;
			this.storageView.ViewModel = GetViewModel().StorageOptionsModel();
			this.optionsView.ViewModel = this.ViewModel;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void RemoveBinding() {
			base.RemoveBinding();
			// Runs after base unbinding and clears the child views' references to the model.
			this.columnsView.ViewModel = null;
			this.storageView.ViewModel = null;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void InitializeEditors() {
			// The image list must be assigned before the caption image indices below can resolve
			// to icons.
			this.lcMain.Images = Devart.Shell.ServiceManager.Images.ImageList;
			this.lcgGeneralPage.CaptionImageIndex = Devart.Shell.ServiceManager.Images.GetImageIndex(2433);
			this.lcgOptionsPage.CaptionImageIndex = Devart.Shell.ServiceManager.Images.GetImageIndex(18);
			this.lcgStoragePage.CaptionImageIndex = Devart.Shell.ServiceManager.Images.GetImageIndex(1006);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void OnSelectedItemChanged(object sender, SelectedItemChangedEventArgs e) {
			// Re-raises a change notification under the changed item's name, so bindings to that
			// property refresh.
			GetViewModel().RaisePropertyChanged(e.Name);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing) {
			// components is null when the designer added none, and it is disposed only on the
			// explicit Dispose path, not from a finalizer.
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ApplyResources() {
			// Resource captions replace the designer's literal texts, for example lciName's
			// "&Name:".
			this.lcMain.Text = SqlObjectEditorsRes.SqlSpatialIndexView_lcMain_Text;
			this.lcgMain.Text = SqlObjectEditorsRes.SqlSpatialIndexView_lcgMain_Text;
			this.tcgTabs.Text = SqlObjectEditorsRes.SqlSpatialIndexView_tcgTabs_Text;
			this.lcgStoragePage.Text = SqlObjectEditorsRes.SqlSpatialIndexView_lcgStoragePage_Text;
			this.lciStorage.Text = SqlObjectEditorsRes.SqlSpatialIndexView_lciStorage_Text;
			this.lcgGeneralPage.Text = SqlObjectEditorsRes.SqlSpatialIndexView_lcgGeneralPage_Text;
			this.lciName.Text = SqlObjectEditorsRes.SqlSpatialIndexView_lciName_Text;
			this.lciIndexType.Text = SqlObjectEditorsRes.SqlSpatialIndexView_lciIndexType_Text;
			this.lcgDescription.Text = SqlObjectEditorsRes.SqlSpatialIndexView_lcgDescription_Text;
			this.lciDescription.Text = SqlObjectEditorsRes.SqlSpatialIndexView_lciDescription_Text;
			this.lcgColumns.Text = SqlObjectEditorsRes.SqlSpatialIndexView_lcgColumns_Text;
			this.lciColumns.Text = SqlObjectEditorsRes.SqlSpatialIndexView_lciColumns_Text;
			this.lcgOptionsPage.Text = SqlObjectEditorsRes.SqlSpatialIndexView_lcgOptionsPage_Text;
			this.lciOptions.Text = SqlObjectEditorsRes.SqlSpatialIndexView_lciOptions_Text;
		}
	}
}
