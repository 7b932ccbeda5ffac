/*
 * Declares an empty subclass of CompositePresentationEventWithSender whose payload pairs a column
 * with a SqlStatistics object, and the alias pins that statistics type to its SqlServer namespace.
 */
using System.Collections.Generic;
using Devart.DbForge;
using Devart.DbForge.DbObjects.SqlServer;
using Devart.Shell;

namespace ColumnEvents
{
	using SqlStatistics = Devart.DbForge.DbObjects.SqlServer.SqlStatistics;
    internal class ColumnStatisticsSenderEvent : CompositePresentationEventWithSender<KeyValuePair<IDbColumn, SqlStatistics>>
    {
    }
}
