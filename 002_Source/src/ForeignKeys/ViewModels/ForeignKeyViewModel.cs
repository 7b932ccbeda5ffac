/*
 * Presents a SQL Server foreign key for editing. It exposes the referenced schema, the update
 * rule, replication, enabled and trust flags, and a lazily created comment sub-model. The setters
 * keep dependent state consistent: changing the schema clears the referenced table. Turning a key
 * off or marking it not-for-replication forces CheckExistingData off. The class also supplies the
 * lists behind the editor's choices: non-system schemas of the referenced database, update rules
 * the server version supports, and tables filtered to the chosen schema.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Devart.DbForge;
using Devart.DbForge.DbObjects;
using Devart.DbForge.DbObjects.SqlServer;
using CheckConstraintViews;
using App.Comments;

namespace ForeignKeys.ViewModels
{
	internal class ForeignKeyViewModel : DbForeignKeyViewModel
	{
		public string ReferencedTableSchema
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (base.DbObject != null)
				{
					return GetSqlForeignKey().ReferencedTableSchema;
				}
				// With no object attached, bindings get an empty string instead of a failure.
				return string.Empty;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (ReferencedTableSchema == value)
				{
					return;
				}
				base.ForeignKey.ReferencedTableSchema = value;
				// The previously chosen table belongs to the old schema, so it is cleared rather
				// than kept.
				ReferencedTableName = string.Empty;
				OnPropertyChanged("ReferencedTableSchema");
			}
		}

		public string UpdateRule
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (base.DbObject != null)
				{
					return base.ForeignKey.UpdateRule;
				}
				return string.Empty;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (UpdateRule == value)
				{
					return;
				}
				base.ForeignKey.UpdateRule = value;
				OnPropertyChanged("UpdateRule");
			}
		}

		public bool UpdateRuleEnabled
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// The rule editor is enabled only while a foreign key is attached.
				return base.DbObject != null;
			}
		}

		private SqlObjectCommentViewModel commentModel;

		public bool NotForReplication
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return GetSqlForeignKey().IsNotForReplication;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (NotForReplication == value)
				{
					return;
				}
				GetSqlForeignKey().IsNotForReplication = value;
				// Example: setting NotForReplication to true makes IsCheckExistingDataEnabled
				// false. CheckExistingData is then forced false, which sets IsNotTrusted to true.
				// Both notifications are raised so the checkbox and its enabled state refresh
				// together.
				if (!IsCheckExistingDataEnabled)
				{
					CheckExistingData = false;
				}
				OnPropertyChanged("IsCheckExistingDataEnabled");
				OnPropertyChanged("NotForReplication");
			}
		}

		public override bool Enabled
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return GetSqlForeignKey().Enabled;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (base.Enabled == value)
				{
					return;
				}
				GetSqlForeignKey().Enabled = value;
				// Same rule as NotForReplication: a disabled key cannot keep CheckExistingData on.
				if (!IsCheckExistingDataEnabled)
				{
					CheckExistingData = false;
				}
				OnPropertyChanged("IsCheckExistingDataEnabled");
				OnPropertyChanged("Enabled");
			}
		}

		public bool CheckExistingData
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// This is the inverse of IsNotTrusted, so true means the key is trusted.
				return !GetSqlForeignKey().IsNotTrusted;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (CheckExistingData == value)
				{
					return;
				}
				GetSqlForeignKey().IsNotTrusted = !value;
				OnPropertyChanged("CheckExistingData");
			}
		}

		public bool IsCheckExistingDataEnabled
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return base.Enabled && !NotForReplication;
			}
		}

		protected override string ReferencedTableOwner
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// For SQL Server, the owner used by the base class is the referenced schema.
				return ReferencedTableSchema;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SqlObjectCommentViewModel GetCommentModel()
		{
			if (commentModel == null)
			{
				commentModel = new SqlObjectCommentViewModel();
				AddDisposableComponent(commentModel);
				TranslatePropertyChange("Comment", commentModel, "Comment");
			}
			return commentModel;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private SqlForeignKey GetSqlForeignKey()
		{
			return (SqlForeignKey)base.DbObject;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public List<string> GetAvailableSchemas(bool force)
		{
			if (base.DbObject == null)
			{
				return new List<string>();
			}
			// When the schema type is Active, the connection's current database is used. Otherwise
			// the referenced table's database is used.
			string name = ((base.DbObject.ConnectionSupport.SchemaType != SchemaType.Active) ? ReferencedTableDatabase : base.DbObject.ConnectionSupport.Database);
			SqlDatabase database = (SqlDatabase)base.DbObject.ConnectionSupport.CreateObjectByType(NameConverter.Validate(name, ValidateOptions.CheckKeywords), true, true, true, null, new string[] { "Database" });
			// force is passed through, so callers decide whether the child schemas are loaded
			// again.
			database.Schemas.CreateChildren(null, null, force, base.DbObject.SchemaType, null);
			// System schemas are left out of the returned names.
			return (from schema in database.Schemas.Cast<SqlSchema>()
				where !SqlSchema.SystemSchemas.Contains(schema.Name)
				select schema.Name).ToList();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override List<string> GetRules()
		{
			List<string> rules = new List<string> { "NO ACTION", "CASCADE" };
			// Below this server version number, only the first two rules are offered. At or above
			// it, all four are offered.
			if (base.DbObject.ServerInformation.ServerVersionNumber >= 9000000)
			{
				rules.AddRange(new string[2] { "SET NULL", "SET DEFAULT" });
			}
			return rules;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override List<IDbObject> GetAvailableTables(bool force)
		{
			// Tables with an empty schema name are always kept. Others are kept only when
			// NameConverter.Compare matches them to ReferencedTableSchema.
			return (from t in base.GetAvailableTables(force)
				where string.IsNullOrEmpty(t.SchemaName) || NameConverter.Compare(t.SchemaName, ReferencedTableSchema, ValidateOptions.CheckKeywords) == 0
				select t).ToList();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnDbObjectChanged()
		{
			base.OnDbObjectChanged();
			// The comment sub-model is re-pointed at the new object, and it is created first if
			// needed.
			GetCommentModel().DbObject = base.DbObject;
		}
	}
}
