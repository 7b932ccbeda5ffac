/*
 * Declares an empty subclass of CompositePresentationEventWithSender typed to SqlStorageOptions,
 * so that all of its behavior comes from the base class.
 */
using Devart.DbForge.DbObjects.SqlServer;
using Devart.Shell;

namespace SqlStorageOptionsEvents
{
    internal class SqlStorageOptionsSenderEvent : CompositePresentationEventWithSender<SqlStorageOptions>
    {
    }
}
