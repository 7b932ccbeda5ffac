using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Devart.DbForge.Repository;
using Devart.Shell;

namespace Devart.DbForge.DeclarationRepository
{
	/// <summary>
	/// A script as the source of a repository: the text of a code editor's source, or a fixed text.
	/// </summary>
	public class ScriptSourceConnection : IDbObjectSourceConnection
	{
		private readonly Func<string> text;

		public ScriptSourceConnection(string text, ILocation location)
		{
			this.text = () => text;
			Location = location;
		}

		public ScriptSourceConnection(ISource source, ILocation location)
		{
			text = () => source.Text;
			Location = location;
		}

		public string Text => text() ?? string.Empty;

		public ILocation Location { get; }

		public IDictionary<DbObjectType, string> DefaultOwners { get; } = new Dictionary<DbObjectType, string>();
	}

	/// <summary>
	/// The models of a source, as its mapper reads them.
	/// </summary>
	public class ObjectRepository : IObjectRepository
	{
		private readonly RepositoryOptions options;

		private IList<IDbObjectModel> roots = new List<IDbObjectModel>();

		public ObjectRepository(RepositoryOptions options)
		{
			this.options = options;
		}

		public IObjectMapper Mapper { get; set; }

		public void Fill(object filter)
		{
			roots = Mapper.Map(options);
		}

		public IList<IDbObjectModel> GetRootObjects(DbObjectType type) => roots.Where(root => root.ObjectType == type).ToList();
	}

	/// <summary>
	/// Reads the objects of a script through the provider's script repository and transformer.
	/// </summary>
	public static class ScriptObjectReader
	{
		private class ErrorHandler : IErrorHandler
		{
			private readonly DbObjectsInfo info;

			public ErrorHandler(DbObjectsInfo info)
			{
				this.info = info;
			}

			public bool ProcessException(Exception ex, ErrorCategory category)
			{
				info.HasSyntaxErrors = true;
				return true;
			}
		}

		/// <summary>
		/// Fills <paramref name="info"/> with the objects the script declares in its database; an error of the script, or a name it uses and doesn't
		/// declare, marks it as having syntax errors. A provider without a script repository reads nothing.
		/// </summary>
		public static void Read(TextReader reader, DbObjectsInfo info)
		{
			IIocContainer container = ServiceManager.GetContainer(info.ConnectionSupport.Provider);
			if (!container.IsRegistered<IObjectRepository>())
				return;
			IDbObjectSourceConnection source = container.Resolve<IDbObjectSourceConnection>("ScriptSource", reader.ReadToEnd(), null);
			source.DefaultOwners[DbObjectType.Database] = info.Owner;
			IObjectRepository repository = container.Resolve<IObjectRepository>(new RepositoryOptions(source) { ErrorHandler = new ErrorHandler(info) });
			repository.Mapper = container.Resolve<IObjectMapper>("ScriptMapper", source);
			repository.Fill(null);
			foreach (IDbObjectModel model in repository.GetRootObjects(DbObjectType.Database).SelectMany(database => database.Members).SelectMany(schema => schema.Members))
			{
				DbObjects.DbObject dbObject = (DbObjects.DbObject)container.Resolve<IDbObjectFactory>().CreateObject(model.ObjectType, model.Name, null);
				info.HasSyntaxErrors |= model.UnresolvedReferences.Count > 0;
				if (dbObject == null)
					continue;
				dbObject.ConnectionSupport = info.ConnectionSupport;
				dbObject.Owner = info.Owner;
				container.Resolve<IDbObjectTransformer>().ToDbObjectFromModel(container, dbObject, model);
				if (!info.DbObjects.ContainsKey(dbObject.ObjectType))
					info.DbObjects[dbObject.ObjectType] = new List<IDbObject>();
				info.DbObjects[dbObject.ObjectType].Add(dbObject);
			}
		}
	}
}
