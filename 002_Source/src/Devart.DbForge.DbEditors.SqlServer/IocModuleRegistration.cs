/*
 * Registers the server object editing services with the container builder. These are an edit
 * helper, an index and constraint synchronizer as a view model helper, the editor factory, the
 * new-object dialog and the duplicate-object form, each under the interface callers resolve.
 */
namespace Devart.DbForge.DbEditors.SqlServer
{
  using Devart.DbForge.DbObjects;
  using Devart.DbForge.SqlServer;
  using Devart.Shell;
  using DuplicateObjects;
  using IndexConstraintSync;
  using ObjectEditorFactories;
  using SqlServerEditHelpers;
  using System.Runtime.CompilerServices;

  [IocRegistration(Feature = "DbObjectEditors")]
  public class IocModuleRegistration : IIocModuleRegistration
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Register(IIocContainerBuilder parent)
    {
      IocContainerExtentions.Register<SqlObjectEditHelper, IDbObjectEditHelper>(parent);
      IocContainerExtentions.Register<IndexConstraintSynchronizer, IDbObjectViewModelHelper>(parent);
      // Only the factory goes through RegisterSingletone; the other four use Register.
      IocContainerExtentions.RegisterSingletone<ObjectEditorFactory, IDbObjectEditorFactory>(parent);
      IocContainerExtentions.Register<NewSqlServerObjectForm, IDialog>(parent, "NewSqlServerObjectForm");
      IocContainerExtentions.Register<SqlDuplicateObjectForm, IDbObjectDuplicateForm>(parent);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public IocModuleRegistration()
    {
    }
  }
}
