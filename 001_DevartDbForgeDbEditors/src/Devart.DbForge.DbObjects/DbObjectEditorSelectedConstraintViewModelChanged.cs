/*
 * Presentation event type carrying a DbConstraintViewModel payload, with no members of its own.
 */
using Devart.Shell;

namespace Devart.DbForge.DbObjects
{
    public class DbObjectEditorSelectedConstraintViewModelChanged : CompositePresentationEvent<DbConstraintViewModel>
    {
    }
}
