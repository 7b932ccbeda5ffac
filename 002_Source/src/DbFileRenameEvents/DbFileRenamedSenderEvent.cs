/*
 * Declares an empty subclass of CompositePresentationEventWithSender typed to SqlDbFile, so that
 * all of its behavior comes from the base class.
 */
using Devart.DbForge.DbObjects.SqlServer;
using Devart.Shell;

namespace DbFileRenameEvents
{
    internal class DbFileRenamedSenderEvent : CompositePresentationEventWithSender<SqlDbFile>
    {
    }
}
