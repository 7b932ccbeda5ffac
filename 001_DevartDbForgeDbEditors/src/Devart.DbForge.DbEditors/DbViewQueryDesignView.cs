/*
 * Embeds a query-builder control in a database view editor and keeps it in step with the view
 * model's SQL text. Outside the designer, the constructor calls Init, which gets a builder from
 * IQueryBuilderService, docks it to fill the view and subscribes to its Changed event. The view
 * model created here is given InitViewModel as its design action. That action passes the
 * connection and database to the builder and then parses the current SQL. After that, every edit
 * in the builder writes regenerated statement text back to SqlValue. Dispose unsubscribes from the
 * builder and disposes it.
 */
using System;

namespace Devart.DbForge.DbEditors
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Runtime.CompilerServices;
	using System.Windows.Forms;
	using Devart.DbForge;
	using Devart.DbForge.DbObjects;
	using Devart.Shell;

	internal class DbViewQueryDesignView : DbObjectView
	{
		/// <summary>
		/// Set only by Init, so it stays null while the control is hosted in the Windows Forms
		/// designer.
		/// </summary>
		private IQueryBuilder queryBuilder = null;
		private System.ComponentModel.IContainer components;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DbViewQueryDesignView()
		{
			this.InitializeComponent();
			// Skipping Init at design time means no builder is created, so QueryDesigner and the
			// members that forward to it have nothing to work on there.
			if (System.ComponentModel.LicenseManager.UsageMode != System.ComponentModel.LicenseUsageMode.Designtime)
				Init();
		}

		public Devart.Shell.IErrorProvider ErrorProvider
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return QueryDesigner.ErrorProvider;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				QueryDesigner.ErrorProvider = value;
			}
		}

		public IQueryBuilder QueryDesigner
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return queryBuilder;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			private set
			{
				queryBuilder = value;
			}
		}

		private DbViewViewModel DesignViewModel
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// The cast relies on ViewModel being the DbViewViewModel produced by
				// CreateViewModelInstance.
				return (DbViewViewModel)ViewModel;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override Devart.DbForge.DbObjects.DbObjectViewModel CreateViewModelInstance()
		{
			DbViewViewModel viewModel = new DbViewViewModel();
			// Running this action configures the builder's connection and database before it
			// parses SqlValue, so parsing sees the right schema.
			viewModel.SetDesignAction(InitViewModel);
			return viewModel;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void StartDesign()
		{
			QueryDesigner.StartDesign(true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void FinishDesign()
		{
			QueryDesigner.FinishDesign(true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Init()
		{
			// The returned builder is also used as an IDocumentViewControl and as a Control, so it
			// must implement both.
			QueryDesigner = ServiceManager.GetService<IQueryBuilderService>().CreateQueryBuilder();
			((IDocumentViewControl)QueryDesigner).Changed += new EventHandler(OnQueryDesignerChanged);
			Control control = (Control)QueryDesigner;
			control.Dock = DockStyle.Fill;
			QueryDesigner.AllowChangeStatementType(false);
			this.Controls.Add(control);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitViewModel()
		{
			QueryDesigner.ConnectionSupport = DesignViewModel.GetConnectionSupport();
			QueryDesigner.Database = DesignViewModel.GetDatabase();
			// A failed parse aborts the design action with OperationCanceledException rather than
			// showing a partly parsed query.
			if (!QueryDesigner.ParseText(DesignViewModel.SqlValue))
				throw new OperationCanceledException();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnQueryDesignerChanged(object sender, EventArgs e)
		{
			// Each change regenerates the whole statement for the view model's database and
			// overwrites SqlValue.
			DesignViewModel.SqlValue = QueryDesigner.GetStatementText(DesignViewModel.GetDatabase());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
				// The handler is detached before the builder is disposed so that it no longer
				// points back to this view.
				if (QueryDesigner != null)
					((IDocumentViewControl)QueryDesigner).Changed -= new EventHandler(OnQueryDesignerChanged);
				ObjectExtensions.TryDispose(QueryDesigner);
			}
			base.Dispose(disposing);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Name = "DbViewQueryDesignView";
			this.Size = new Size(318, 182);
			this.ResumeLayout(false);
		}
	}
}
