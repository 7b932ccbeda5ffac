using System;
using System.Collections.Generic;
using Devart.DbForge.Integration.Interfaces;
using Devart.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace Devart.DbForge.Integration
{
	/// <summary>
	/// The add-in's documents shown in the host's document well, found by moniker.
	/// </summary>
	public class Dev10DocumentService : IDocumentService
	{
		private readonly Dictionary<string, IDocument> documents = new Dictionary<string, IDocument>(StringComparer.OrdinalIgnoreCase);

		public void AddDocument(IDocument document)
		{
			documents[document.Moniker] = document;
		}

		public void RemoveDocument(IDocument document)
		{
			documents.Remove(document.Moniker);
		}

		public IDocument FindDocument(string moniker)
		{
			IDocument document;
			return moniker != null && documents.TryGetValue(moniker, out document) ? document : null;
		}
	}

	/// <summary>
	/// Views over the host's own window frames.
	/// </summary>
	public class WindowFrameFactory : IWindowFrameFactory
	{
		/// <summary>
		/// The view that sets the connection of a host SQL editor frame.
		/// </summary>
		public static readonly Guid SqlEditorFrameViewId = new Guid("1D282C42-65AE-4F23-AED5-1F8EF8C7F1C2");

		public IWindowFrameView CreateWindowFrameView(Guid viewId)
		{
			if (viewId != SqlEditorFrameViewId)
				throw new ArgumentException("Unknown window frame view: " + viewId, "viewId");
			return new SqlEditorFrameView();
		}

		private class SqlEditorFrameView : IWindowFrameView
		{
			private IVsWindowFrame frame;

			public void Initialize(IVsWindowFrame windowFrame)
			{
				frame = windowFrame;
			}

			public void SetConnection(string connectionString, string database)
			{
				object view;
				frame.GetProperty((int)__VSFPROPID.VSFPROPID_DocView, out view);
				(view as ISupportConnection)?.SetConnection(connectionString, database);
			}
		}
	}
}
