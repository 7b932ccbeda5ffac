/*
 * Presentation event type carrying a DbColumnViewModel payload, with no members of its own.
 */
using Devart.Shell;

namespace Devart.DbForge.DbObjects
{
    public class DbObjectEditorSelectedColumnViewModelChanged : CompositePresentationEvent<DbColumnViewModel>
    {
    }
}
