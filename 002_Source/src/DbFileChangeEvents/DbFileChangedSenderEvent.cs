/*
 * Declares an empty subclass of CompositePresentationEventWithSender typed to SqlDbFile, so that
 * all of its behavior comes from the base class.
 */
using Devart.DbForge.DbObjects.SqlServer;
using Devart.Shell;

namespace DbFileChangeEvents
{
    internal class DbFileChangedSenderEvent : CompositePresentationEventWithSender<SqlDbFile>
    {
    }
}
