/*
 * Presentation event type carrying a DbObjectViewModel payload, with no members of its own.
 */
using System.Runtime.CompilerServices;
using Devart.Shell;

namespace Devart.DbForge.DbObjects
{
    public class DbObjectEditorColumnNewItemSelected : CompositePresentationEvent<DbObjectViewModel>
    {
    }
}
