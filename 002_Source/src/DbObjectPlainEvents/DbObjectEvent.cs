/*
 * Declares an empty subclass of CompositePresentationEvent whose payload is an IDbObject, with no
 * sender type parameter.
 */
using Devart.DbForge;
using Devart.Shell;

namespace DbObjectPlainEvents
{
    internal class DbObjectEvent : CompositePresentationEvent<IDbObject>
    {
    }
}
