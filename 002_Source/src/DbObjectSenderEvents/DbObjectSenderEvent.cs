/*
 * Declares an empty subclass of CompositePresentationEventWithSender typed to IDbObject, so that
 * all of its behavior comes from the base class.
 */
using Devart.DbForge;
using Devart.Shell;

namespace DbObjectSenderEvents
{
    internal class DbObjectSenderEvent : CompositePresentationEventWithSender<IDbObject>
    {
    }
}
