/*
 * Declares an empty subclass of CompositePresentationEvent whose payload is a SqlTable, with no
 * sender type parameter.
 */
using Devart.DbForge.DbObjects.SqlServer;
using Devart.Shell;

namespace App.TableEvents
{
    internal class SqlTableEvent : CompositePresentationEvent<SqlTable>
    {
    }
}
