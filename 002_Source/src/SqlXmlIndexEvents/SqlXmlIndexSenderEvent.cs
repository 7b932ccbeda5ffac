/*
 * Declares an empty subclass of CompositePresentationEventWithSender typed to SqlXmlIndex, so that
 * all of its behavior comes from the base class.
 */
using Devart.DbForge.DbObjects.SqlServer;
using Devart.Shell;

namespace SqlXmlIndexEvents
{
    internal class SqlXmlIndexSenderEvent : CompositePresentationEventWithSender<SqlXmlIndex>
    {
    }
}
