/*
 * Declares an empty subclass of CompositePresentationEvent whose payload is a SqlColumn, with no
 * sender type parameter.
 */
using Devart.DbForge.DbObjects.SqlServer;
using Devart.Shell;

namespace SqlColumnEvents
{
    internal class SqlColumnEvent : CompositePresentationEvent<SqlColumn>
    {
    }
}
