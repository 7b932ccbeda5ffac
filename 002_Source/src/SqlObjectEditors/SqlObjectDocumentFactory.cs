using System;
using Devart.Shell;
using Devart.DbForge;
using Devart.DbForge.DbObjects;
using Devart.DbForge.SqlServer;

namespace SqlObjectEditors {
	/// <summary>
	/// A factory that creates code documents for MS SQL objects.
	/// </summary>
	[System.Runtime.InteropServices.Guid("997B0664-5344-44D3-88FD-C9B86FB88AB3")]
	[DocumentFactory("997B0664-5344-44D3-88FD-C9B86FB88AB3",
		Feature = "DbObjectEditors")]
	[DocumentFactoryExtensionAttribute(Extension = ".")]
	class SqlObjectDocumentFactory : DbObjectDocumentFactory {

		/// <summary>
		/// Gets the Data Provider's identifier.
		/// </summary>
		/// <value>The Data Provider's identifier.</value>
		public override Guid Provider {
			// This ties the factory to the SQL Server data provider.
			get { return Constants.SqlProviderId; }
		}

		/// <summary>
		/// Gets the type of the document this factory creates.
		/// </summary>
		/// <value>The type of the document this factory creates.</value>
		public override Type EditorType {
			// This must match the document type that InternalCreateDocument actually creates.
			get { return typeof(SqlObjectDocument); }
		}

		/// <summary>
		/// Creates a new instance of the document.
		/// </summary>
		/// <param name="hierarchy">The parent hierarchy.</param>
		/// <param name="item">The opened item.</param>
		/// <param name="initialView">A name of the initial view.</param>
		/// <returns>The document.</returns>
		protected override IDocument InternalCreateDocument(IHierarchy hierarchy, INode item, string initialView) {
			// The container comes from the SQL Server provider, so the document resolves that
			// provider's services.
			return new SqlObjectDocument(ServiceManager.GetContainer(Provider), hierarchy, item, initialView);
		}
	}
}
