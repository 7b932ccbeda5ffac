/*
 * Declares presentation event types for edits to database objects, columns and views, each
 * carrying a sender. Most payloads are the changed object itself. Column removal instead pairs the
 * removed column with its table as a KeyValuePair, keyed by the column.
 */
using System.Collections.Generic;

using Devart.DbForge;
using Devart.Shell;

namespace Devart.DbForge.DbObjects
{
    public class DbObjectNameChangedEvent : CompositePresentationEventWithSender<IDbObject>
    {
    }

    public class DbObjectOwnerChangedEvent : CompositePresentationEventWithSender<IDbObject>
    {
    }

    public class DbObjectCommentChangedEvent : CompositePresentationEventWithSender<IDbObject>
    {
    }

    public class DbColumnAddedEvent : CompositePresentationEventWithSender<IDbColumn>
    {
    }

    public class DbColumnNotNullChangedEvent : CompositePresentationEventWithSender<IDbColumn>
    {
    }

    public class DbColumnUniqueChangedEvent : CompositePresentationEventWithSender<IDbColumn>
    {
    }

    public class DbColumnRemovedEvent : CompositePresentationEventWithSender<KeyValuePair<IDbColumn, IDbTable>>
    {
    }

    public class DbViewSqlChangedEvent : CompositePresentationEventWithSender<DbView>
    {
    }
}
