/*
 * Declares an empty internal view model that takes all its behaviour from
 * DbConstraintColumnViewModel.
 */
using Devart.DbForge.DbObjects;
using Devart.DbForge.DbObjects.SqlServer;
using System.Runtime.CompilerServices;

namespace App.Columns
{
    internal class ConstraintColumnViewModel : DbConstraintColumnViewModel
    {
    }
}
