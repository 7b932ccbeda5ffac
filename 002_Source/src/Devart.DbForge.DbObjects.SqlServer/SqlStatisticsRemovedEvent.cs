/*
 * Declares a public, empty subclass of CompositePresentationEvent whose payload is a SqlStatistics
 * object.
 */
using Devart.Shell;

namespace Devart.DbForge.DbObjects.SqlServer
{
    public class SqlStatisticsRemovedEvent : CompositePresentationEvent<SqlStatistics>
    {
    }
}
