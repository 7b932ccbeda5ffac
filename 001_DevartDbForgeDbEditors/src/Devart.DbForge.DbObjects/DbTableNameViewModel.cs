/*
 * Renames a table through ViewModelHelper.SetObjectName; the override is sealed, so subclasses
 * cannot change it.
 */
namespace Devart.DbForge.DbObjects
{
	public class DbTableNameViewModel : DbObjectNameViewModel
	{
		#region Properties
		
		protected DbTable Table
		{
			get
			{
				return (DbTable)DbObject;
			}
		}

		#endregion

		#region Methods

		protected sealed override void SetName(string name)
		{
			ViewModelHelper.SetObjectName(DbObject, name);
		}

		#endregion
	}
}
