/*
 * Hosts one index editor view at a time and picks it by the kind of index in the current view
 * model. SetViewModel hides every cached view, maps the index object to a view key, and creates
 * and docks a view the first time that key is seen. It then shows that view and hands it the
 * model. Views stay cached by key, so returning to an index kind reuses its control.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SqlIndexViewModels;
using SqlServerIndexViews;
using SqlServerIndexEditors;
using SqlSpatialIndexEditors;
using XmlIndexEditors;
using Devart.DbForge.DbObjects;
using Devart.DbForge.DbObjects.SqlServer;

namespace IndexViews
{
	internal class IndexViewHost : XtraUserControl
	{
		private SqlIndexViewModel viewModel;

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// The cache is keyed by the strings from GetViewTypeName; entries are added and never
		/// removed.
		/// </summary>
		private Dictionary<string, DbIndexView> views = new Dictionary<string, DbIndexView>();

		public IndexViewHost()
		{
			InitializeComponent();
		}

		public SqlIndexViewModel GetViewModel()
		{
			return viewModel;
		}

		public void SetViewModel(SqlIndexViewModel value)
		{
			viewModel = value;
			string typeName;
			DbIndexView view;
			foreach (DbIndexView existing in views.Values)
			{
				existing.Visible = false;
			}
			// When the model or its DbObject is null, the value is still stored but every view
			// stays hidden.
			if (GetViewModel() == null || GetViewModel().DbObject == null)
			{
				return;
			}
			typeName = GetViewTypeName(viewModel);
			view = null;
			if (views.ContainsKey(typeName))
			{
				view = views[typeName];
			}
			else
			{
				view = CreateViewForType(typeName);
				view.Dock = DockStyle.Fill;
				views.Add(typeName, view);
				base.Controls.Add(view);
			}
			view.Visible = true;
			view.ViewModel = GetViewModel();
		}

		/// <summary>
		/// The keys here match the strings returned by GetViewTypeName. Any other key throws
		/// ArgumentException.
		/// </summary>
		protected DbIndexView CreateViewForType(string typeName)
		{
			switch (typeName)
			{
			case "Index":
				return new SqlRelationalIndexView();
			case "HashIndex":
				return new SqlHashIndexView();
			case "PrimaryXmlIndex":
				return new SqlPrimaryXmlIndexView();
			case "SecondaryXmlIndex":
				return new SecondaryXmlIndexView();
			case "SpatialIndex":
				return new SqlSpatialIndexView();
			case "ColumnstoreIndex":
				return new SqlColumnstoreIndexView();
			default:
				throw new ArgumentException(typeName);
			}
		}

		/// <summary>
		/// Each index kind maps to its own key except XmlIndex, which splits on IsPrimary. A
		/// primary XML index gives "PrimaryXmlIndex", while a non-primary one breaks out and falls
		/// through to "SecondaryXmlIndex". Unknown object types throw with the object's runtime
		/// type name.
		/// </summary>
		protected string GetViewTypeName(SqlIndexViewModel model)
		{
			switch (model.DbObject.ObjectType)
			{
			case "Index":
				return "Index";
			case "HashIndex":
				return "HashIndex";
			case "XmlIndex":
				if (((SqlXmlIndex)(object)model.DbObject).IsPrimary)
				{
					return "PrimaryXmlIndex";
				}
				break;
			case "SpatialIndex":
				return "SpatialIndex";
			case "ColumnstoreIndex":
				return "ColumnstoreIndex";
			default:
				throw new ArgumentException(model.DbObject.GetType().ToString());
			}
			return "SecondaryXmlIndex";
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			SuspendLayout();
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.Name = "SqlMultiIndexView";
			base.Size = new System.Drawing.Size(216, 179);
			ResumeLayout(false);
		}
	}
}
