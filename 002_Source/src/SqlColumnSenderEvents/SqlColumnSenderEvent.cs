/*
 * Declares an empty subclass of CompositePresentationEventWithSender typed to SqlColumn, so that
 * all of its behavior comes from the base class.
 */
using Devart.DbForge.DbObjects.SqlServer;
using Devart.Shell;

namespace SqlColumnSenderEvents
{
    internal class SqlColumnSenderEvent : CompositePresentationEventWithSender<SqlColumn>
    {
    }
}
