/*
 * Declares an empty subclass of CompositePresentationEventWithSender typed to IDbIndex, so that
 * all of its behavior comes from the base class.
 */
using Devart.DbForge;
using Devart.Shell;

namespace App.IndexEvents
{
    internal class DbIndexChangedSenderEvent : CompositePresentationEventWithSender<IDbIndex>
    {
    }
}
