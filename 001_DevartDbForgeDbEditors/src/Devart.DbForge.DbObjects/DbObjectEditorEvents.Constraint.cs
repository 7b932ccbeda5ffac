/*
 * Declares the presentation event types published when constraints or their columns change. Most
 * of them carry a sender along with the payload: an added or removed constraint, a column paired
 * with its constraint, or the swap and change argument types. The foreign key referenced-table
 * event uses the plain event base, with the DbForeignKey as its payload.
 */
using System.Collections.Generic;

using Devart.DbForge;
using Devart.Shell;

namespace Devart.DbForge.DbObjects
{
    public class DbConstraintAddedEvent : CompositePresentationEventWithSender<IDbConstraint>
    {
    }

    public class DbConstraintRemovedEvent : CompositePresentationEventWithSender<IDbConstraint>
    {
    }

    /// <summary>
    /// The pair's key is the column and its value is the constraint that gained it.
    /// </summary>
    public class DbConstraintColumnAddedEvent : CompositePresentationEventWithSender<KeyValuePair<IDbColumn, IDbConstraint>>
    {
    }

    public class DbConstraintColumnRemovedEvent : CompositePresentationEventWithSender<KeyValuePair<IDbColumn, IDbConstraint>>
    {
    }

    public class DbConstraintColumnMovedEvent : CompositePresentationEventWithSender<SwapColumnsEventArgs<IDbConstraint>>
    {
    }

    public class DbConstraintColumnChangedEvent : CompositePresentationEventWithSender<ColumnChangedEventArgs<IDbConstraint>>
    {
    }

    public class DbForeignKeyReferencedTableChangedEvent : CompositePresentationEvent<DbForeignKey>
    {
    }
}
