/*
 * Presentation event type carrying an IDbObject payload, with no members of its own.
 */
using Devart.Shell;

namespace Devart.DbForge.DbObjects
{
    public class SecurityManagerSelectedDbObjectChanged : CompositePresentationEvent<IDbObject>
    {
    }
}
