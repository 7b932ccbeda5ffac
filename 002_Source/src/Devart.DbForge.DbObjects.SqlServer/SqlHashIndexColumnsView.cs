/*
 * Shows a hash index's columns in the inherited index-columns grid. It differs from its base only
 * in hiding the sort-order column on each grid update. The components container created at
 * construction is released by Dispose.
 */
#region Using directives

using Devart.DbForge.DbObjects;

using System.ComponentModel;
using System.Runtime.CompilerServices;

#endregion Using directives

namespace Devart.DbForge.DbObjects.SqlServer
{
	public class SqlHashIndexColumnsView : DbIndexColumnsView
	{
		#region Fields

		private IContainer components;

		#endregion Fields

		#region Initialization

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SqlHashIndexColumnsView()
		{
			InitializeComponent();
		}

		#endregion Initialization

		#region Methods

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void UpdateGrid()
		{
			base.UpdateGrid();

			// A VisibleIndex of -1 hides the sort-order column. This runs after base.UpdateGrid,
			// so whatever the base does on update cannot re-show it.
			gridView.Columns[SortOrderColumnName].VisibleIndex = -1;
		}

		#endregion Methods

		#region System

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			components = new Container();
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}

		#endregion System
	}
}
