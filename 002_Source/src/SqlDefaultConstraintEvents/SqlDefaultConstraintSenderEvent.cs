/*
 * Declares an empty subclass of CompositePresentationEventWithSender typed to
 * SqlDefaultConstraint, so that all of its behavior comes from the base class.
 */
using Devart.DbForge.DbObjects.SqlServer;
using Devart.Shell;

namespace SqlDefaultConstraintEvents
{
    internal class SqlDefaultConstraintSenderEvent : CompositePresentationEventWithSender<SqlDefaultConstraint>
    {
    }
}
