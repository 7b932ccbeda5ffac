/*
 * Renames an index by delegating to ViewModelHelper.SetObjectName on the wrapped index. The
 * override is sealed, so subclasses keep this path.
 */
using System;
using Devart.DbForge.DbEditors;
using Devart.DbForge.DbObjectModels;
using Devart.Shell;

namespace Devart.DbForge.DbObjects
{
    public class DbIndexNameViewModel : DbObjectNameViewModel
    {
        protected IDbIndex Index
        {
            get { return (IDbIndex) DbObject; }
        }

        protected sealed override void SetName(string name)
        {
            ViewModelHelper.SetObjectName(Index, name);
        }
    }
}
