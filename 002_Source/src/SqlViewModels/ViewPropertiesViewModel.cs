/*
 * Exposes a SQL Server view's encryption, check option, schema binding and metadata flags as
 * two-way bindable booleans. Each getter returns false while no object is loaded. Each setter
 * writes to the view and raises a change notification only when the value differs.
 */
using Devart.DbForge;
using Devart.DbForge.DbObjects;
using Devart.DbForge.DbObjects.SqlServer;
namespace SqlViewModels
{
	internal class ViewPropertiesViewModel : DbObjectViewModel
	{
		public bool IsEncryptionValue
		{
			get
			{
				if (DbObject == null)
					return false;
				return View.IsEncrypted;
			}
			set
			{
				if (IsEncryptionValue == value)
					return;

				View.IsEncrypted = value;
				OnPropertyChanged("IsEncryptionValue");
			}
		}
		
		public bool IsCheckOptionValue
		{
			get
			{
				if (DbObject == null)
					return false;
				return View.CheckOption;
			}
			set
			{
				if (IsCheckOptionValue == value)
					return;

				View.CheckOption = value;
				OnPropertyChanged("IsCheckOptionValue");
			}
		}
		
		public bool IsSchemaBindingValue
		{
			get
			{
				if (DbObject == null)
					return false;
				return View.IsSchemaBound;
			}
			set
			{
				if (IsSchemaBindingValue == value)
					return;

				View.IsSchemaBound = value;
				OnPropertyChanged("IsSchemaBindingValue");
			}
		}
		
		public bool IsViewMetadataValue
		{
			get
			{
				if (DbObject == null)
					return false;
				return View.HasMetadata;
			}
			set
			{
				if (IsViewMetadataValue == value)
					return;

				View.HasMetadata = value;
				OnPropertyChanged("IsViewMetadataValue");
			}
		}

		private SqlView view;

		public bool HasIndexes()
		{
			// Returns true only when schema binding is off and the view has at least one index.
			return !IsSchemaBindingValue && View.Indexes.Count > 0;
		}

		private SqlView View
		{
			get { return view; }
			set { view = value; }
		}

		protected override void OnDbObjectChanged()
		{
			base.OnDbObjectChanged();
			// The view is cached here and is null if DbObject is not an SqlView.
			View = DbObject as SqlView;
		}
	}
}
