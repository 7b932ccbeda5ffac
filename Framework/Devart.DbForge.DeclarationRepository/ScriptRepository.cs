using System;
using System.Collections.Generic;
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
}
