using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Devart.DbForge.DbObjects;
using Devart.Shell;

namespace Devart.DbForge.Snapshot
{
	/// <summary>
	/// What a snapshot is written for: the connection of its objects.
	/// </summary>
	public interface ISnapshotContext
	{
		IDataConnectionSupport ConnectionSupport { get; set; }
	}

	/// <summary>
	/// Writes objects of one kind into a snapshot.
	/// </summary>
	public interface ISnapshotSerializer
	{
		void Serialize(XmlWriter writer, ISnapshotContext context, IDbObject dbObject);
	}

	/// <summary>
	/// Gives the snapshot serializer of an object kind.
	/// </summary>
	public interface ISnapshotFormatter
	{
		ISnapshotSerializer GetSerializer(string objectType);
	}

	/// <summary>
	/// The connection a snapshot is written for.
	/// </summary>
	public class SnapshotContext : ISnapshotContext
	{
		public IDataConnectionSupport ConnectionSupport { get; set; }
	}

	/// <summary>
	/// Writes an object and the parts it owns (columns, keys, indexes…) as nested elements of their properties.
	/// </summary>
	public class DbObjectSnapshotSerializer : ISnapshotSerializer
	{
		/// <summary>
		/// Writes <paramref name="dbObject"/> as an element named after its kind with its properties (<see cref="DbObject.WriteXml"/>) as attributes,
		/// and its parts inside it.
		/// </summary>
		public void Serialize(XmlWriter writer, ISnapshotContext context, IDbObject dbObject)
		{
			DbObject item = (DbObject)dbObject;
			StringBuilder properties = new StringBuilder();
			using (XmlWriter propertiesWriter = XmlWriter.Create(properties, new XmlWriterSettings { OmitXmlDeclaration = true }))
				item.WriteXml(propertiesWriter);
			using (XmlReader reader = XmlReader.Create(new StringReader(properties.ToString())))
			{
				reader.MoveToContent();
				writer.WriteStartElement(reader.Name);
				writer.WriteAttributes(reader, false);
			}
			foreach (DbObject part in item.OwnedObjects().Where(owned => owned.OwnerObject == item))
				Serialize(writer, context, part);
			writer.WriteEndElement();
		}
	}

	/// <summary>
	/// The snapshot serializers of the SQL Server objects: one for every kind.
	/// </summary>
	public class SnapshotFormatter : ISnapshotFormatter
	{
		private readonly ISnapshotSerializer serializer = new DbObjectSnapshotSerializer();

		public ISnapshotSerializer GetSerializer(string objectType) => serializer;

		/// <summary>
		/// Registers the formatter and the context in the provider's container.
		/// </summary>
		public static void Register(IIocContainerBuilder builder)
		{
			builder.RegisterSingletone<SnapshotFormatter, ISnapshotFormatter>();
			builder.Register<SnapshotContext, ISnapshotContext>();
		}
	}
}
