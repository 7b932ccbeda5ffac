/*
 * Declares an empty subclass of CompositePresentationEventWithSender typed to IDbObject, so that
 * all of its behavior comes from the base class.
 */
using Devart.DbForge;
using Devart.Shell;

namespace DbObjectEvents
{
    internal class DbObjectNotifyEvent : CompositePresentationEventWithSender<IDbObject>
    {
    }
}
