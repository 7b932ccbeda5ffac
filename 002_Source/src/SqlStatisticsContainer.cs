using System.Collections.Generic;
using Devart.DbForge;
using Devart.DbForge.DbObjects.SqlServer;
using Devart.Shell;

namespace ColumnEvents
{
    internal class ColumnStatisticsSenderEvent : CompositePresentationEventWithSender<KeyValuePair<IDbColumn, SqlStatistics>>
    {
    }
}
