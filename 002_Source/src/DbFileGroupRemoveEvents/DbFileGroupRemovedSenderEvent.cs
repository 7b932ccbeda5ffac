/*
 * Declares an empty subclass of CompositePresentationEventWithSender typed to SqlDbFileGroup, so
 * that all of its behavior comes from the base class.
 */
using Devart.DbForge.DbObjects.SqlServer;
using Devart.Shell;

namespace DbFileGroupRemoveEvents
{
    internal class DbFileGroupRemovedSenderEvent : CompositePresentationEventWithSender<SqlDbFileGroup>
    {
    }
}
