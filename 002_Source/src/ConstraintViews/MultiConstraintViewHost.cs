/*
 * Hosts the SQL Server constraint editors. GetViewModelKey turns each constraint view model into a
 * string key, and CreateView builds the view for that key. Keys it does not handle go to the base
 * class.
 */
using System;
using System.Windows.Forms;

using Devart.DbForge.DbObjects;
using Devart.DbForge.DbObjects.SqlServer;
using Devart.DbForge.SqlServer;

using App.ConstraintIndexes;
using ForeignKeyEditors2;
using SqlCheckConstraintViews;
using UniqueKeyViews;

namespace ConstraintViews
{
	internal class MultiConstraintViewHost : DbMultiConstraintView
	{
		private System.ComponentModel.IContainer components;

		public MultiConstraintViewHost()
		{
			InitializeComponent();
		}

		protected override DbConstraintView CreateView(string constraintKey)
		{
			switch (constraintKey)
			{
				case "CheckConstraint":
					return new SqlCheckConstraintView();
				case "DefaultConstraint":
					return new SqlDefaultConstraintView();
				case "UniqueKey":
					return new SqlUniqueKeyView();
				case "HashPrimaryKey":
					return new SqlHashPrimaryKeyView();
				case "ForeignKey":
					return new ForeignKeyView();
				default:
					return base.CreateView(constraintKey);
			}
		}

		protected override string GetViewModelKey(DbConstraintViewModel constraint)
		{
			// A unique key whose index type is NonclusteredHash gets the HashPrimaryKey key, so it
			// opens in the hash key view, not the unique key view; this check runs before the
			// object-type switch.
			if (constraint.DbObject.ObjectType == "UniqueKey"
				&& string.Equals(((ConstraintViewModel)constraint).IndexType, DbObjectSqlSR.NonclusteredHash, StringComparison.InvariantCulture))
				return "HashPrimaryKey";
			switch (constraint.DbObject.ObjectType)
			{
				case "DefaultConstraint":
					return "DefaultConstraint";
				default:
					return base.GetViewModelKey(constraint);
			}
		}

		protected override void Dispose(bool disposing)
		{
			// Only the designer container is disposed here, before the base class disposes itself.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
	}
}
