/*
 * Declares the presentation event types for index edits. Adding and removing an index use the
 * plain event base, with the index as payload. Column-level events carry a sender and either pair
 * the column with its index or use the swap and change argument types.
 */
using System.Collections.Generic;
using Devart.DbForge;
using Devart.Shell;

namespace Devart.DbForge.DbObjects
{
    public class DbIndexAddedEvent : CompositePresentationEvent<IDbIndex>
    {
    }

    public class DbIndexRemovedEvent : CompositePresentationEvent<IDbIndex>
    {
    }

    public class DbIndexColumnAddedEvent : CompositePresentationEventWithSender<KeyValuePair<IDbColumn, IDbIndex>>
    {
    }

    public class DbIndexColumnRemovedEvent : CompositePresentationEventWithSender<KeyValuePair<IDbColumn, IDbIndex>>
    {
    }

    public class DbIndexColumnMovedEvent : CompositePresentationEventWithSender<SwapColumnsEventArgs<IDbIndex>>
    {
    }

    public class DbIndexColumnChangedEvent : CompositePresentationEventWithSender<ColumnChangedEventArgs<IDbIndex>>
    {
    }
}
