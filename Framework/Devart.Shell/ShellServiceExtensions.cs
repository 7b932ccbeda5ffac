using System;
using System.Collections.Generic;
using System.IO;
using Devart.Shell;

/// <summary>
/// Members of the shell's services that the editors call and that the host's implementations of the service
/// interfaces do not have (they do their work through the documents and windows themselves). Declared in the global
/// namespace so that callers that name <c>Devart.Shell.ServiceManager</c> with its namespace find them too.
/// </summary>
public static class ShellServiceExtensions
{
	private static DocumentSavedHandler documentSaved;
	private static readonly Dictionary<Guid, IDocumentFactory> documentFactories = new Dictionary<Guid, IDocumentFactory>();

	extension(IDocumentService service)
	{
		/// <summary>
		/// Raised after a document was saved (subscribe with +=).
		/// </summary>
		public DocumentSavedHandler DocumentSaved
		{
			get => documentSaved;
			set => documentSaved = value;
		}

		/// <summary>
		/// Whether <paramref name="moniker"/> names a file (a database object's moniker does not).
		/// </summary>
		public bool IsFileDocument(string moniker)
		{
			return !string.IsNullOrEmpty(moniker) && moniker.IndexOfAny(Path.GetInvalidPathChars()) < 0 && (Path.IsPathRooted(moniker) || File.Exists(moniker));
		}

		public void RegisterDocumentFactory(Guid factoryId, IDocumentFactory factory)
		{
			lock (documentFactories)
				documentFactories[factoryId] = factory;
		}

		/// <summary>
		/// Creates a document with the factory <paramref name="factoryId"/> (any registered factory that takes the moniker when empty).
		/// </summary>
		public IDocument CreateDocument(string moniker, string view, Guid factoryId, bool createNew, IHierarchy hierarchy, INode item, IPropertyProvider docData)
		{
			List<IDocumentFactory> factories = new List<IDocumentFactory>();
			lock (documentFactories)
			{
				IDocumentFactory factory;
				if (factoryId != Guid.Empty && documentFactories.TryGetValue(factoryId, out factory))
					factories.Add(factory);
				else if (factoryId == Guid.Empty)
					factories.AddRange(documentFactories.Values);
			}
			foreach (IDocumentFactory factory in factories)
			{
				IDocument document = factory.CreateDocument(moniker, ref view, createNew, null, hierarchy, item, docData ?? factory.CreateDocData());
				if (document != null)
					return document;
			}
			return null;
		}

		/// <summary>
		/// Saves <paramref name="document"/> and tells those who listen; returns whether it was saved.
		/// </summary>
		public bool SaveDocument(IDocument document, SaveOptions options)
		{
			ISavable savable = document as ISavable;
			if (savable == null)
				return false;
			savable.Save();
			documentSaved?.Invoke(document, document.Moniker);
			return true;
		}

		/// <summary>
		/// Closes the window of <paramref name="document"/>; with <see cref="SaveOptions.CloseIfSaved"/> only when it is not modified.
		/// </summary>
		public bool CloseDocument(IDocument document, SaveOptions options)
		{
			if (options == SaveOptions.CloseIfSaved && (document as ISavable)?.Modified == true)
				return false;
			return document.Window == null || document.Window.Close();
		}
	}
}

namespace Devart.Shell
{
	public delegate void DocumentSavedHandler(IDocument document, string fileName);

	/// <summary>
	/// A document that can be saved.
	/// </summary>
	public interface ISavable
	{
		bool Modified { get; }

		void Save();
	}

	/// <summary>
	/// Creates the windows that show documents; the host registers it.
	/// </summary>
	public interface IDocumentWindowFactory
	{
		IDocumentWindow CreateDocumentWindow(IDocument document);
	}
}
