/*
 * Presentation event type carrying a DbIndexViewModel payload, with no members of its own.
 */
using Devart.Shell;

namespace Devart.DbForge.DbObjects
{
    public class DbObjectEditorSelectedIndexViewModelChanged : CompositePresentationEvent<DbIndexViewModel>
    {
    }
}
