/*
 * Declares an empty shortcut context component; its attribute supplies the TableEditor id, the
 * name resource and the feature.
 */
using Devart.DbForge;
using Devart.Shell;

namespace Devart.DbForge.DbEditors
{
	[ShortcutContext(Id="TableEditor", Name="ContextTableEditor",
		 Resource=typeof(CommonServicesSR), Feature = "DbObjectEditors")]
	internal class TableEditorShortcutContext : IShortcutContextComponent
	{
		public TableEditorShortcutContext()
		{
		}
	}
}
