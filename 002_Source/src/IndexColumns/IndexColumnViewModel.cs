/*
 * Declares a concrete index column view model that adds no members to its base.
 */
using Devart.DbForge.DbObjects;

namespace IndexColumns
{
	internal class IndexColumnViewModel : DbIndexColumnViewModel
	{
	}
}
