/*
 * Holds descriptions of editor pages and keeps them in an ordered list under string keys. Each
 * EditorPageInfo carries a page's name, title, contexts, image index, page type and help keyword.
 * It can be bound to one EditorPage instance, after which neither its page type nor its page can
 * be changed, and its State is read and written through that page. EditorPageInfoCollection keeps
 * entries in insertion order, finds keys by linear search, and hands out fresh copies of its names
 * and infos.
 */
#region Using directives

using System;
using System.Collections.Generic;

using Devart.Shell.Common;

using Devart.DbForge;

using Microsoft.Win32;
#endregion

namespace Devart.DbForge.DbObjects
{
	public class EditorPageInfo : IEditorPageInfo
	{
		private string _name;
		private string _title;
		private string _uiContext;
		private string _shortcutContext;
		private int _imageIndex;
		private Type _editorPageType;
		private EditorPage _editorPage;
		private bool _visibleByDefault;
		private PageState _pageState;
		private string _helpKeyword;

		/// <summary>
		/// New pages start visible and in PageState.All.
		/// </summary>
		public EditorPageInfo(string name, string title, string uiContext,
			string shortcutContext, int imageIndex, Type editorPageType, string helpKeyword)
		{
			this._helpKeyword = helpKeyword;
			this._shortcutContext = shortcutContext;
			this._name = name;
			this._title = title;
			this._uiContext = uiContext;
			this._imageIndex = imageIndex;
			this._editorPageType = editorPageType;
			this._visibleByDefault = true;
			this._pageState = PageState.All;
		}

		/// <summary>
		/// Leaves the shortcut context and help keyword null, so HelpKeyword falls back to
		/// CommonHelpKeywords.TopicNotFound.
		/// </summary>
		public EditorPageInfo(string name, string title, string uiContext, int imageIndex, Type editorPageType)
		{
			this._name = name;
			this._title = title;
			this._uiContext = uiContext;
			this._imageIndex = imageIndex;
			this._editorPageType = editorPageType;
			this._visibleByDefault = true;
			this._pageState = PageState.All;
		}

		#region IEditorPageInfo Members

		public string Name
		{
			get { return _name; }
		}

		public string Title
		{
			get { return _title; }
			set { _title = value; }
		}

		public string UIContext
		{
			get { return _uiContext; }
			set { _uiContext = value; }
		}

		public string ShortcutContext
		{
			get { return _shortcutContext; }
			set { _shortcutContext = value; }
		}

		public int ImageId
		{
			get { return _imageIndex; }
			set { _imageIndex = value; }
		}

		public Type EditorPageType
		{
			get { return _editorPageType; }
			set
			{
				// The page type is fixed once a page is bound.
				if (_editorPage != null)
					throw new InvalidOperationException();

				_editorPageType = value;
			}
		}

		public IEditorPage EditorPage
		{
			get { return _editorPage; }
			// Can be set only once. A second assignment after a non-null page throws
			// InvalidOperationException, and the cast throws InvalidCastException for an
			// IEditorPage that is not an EditorPage. Assigning null while unbound leaves the info
			// unbound.
			set
			{
				if (_editorPage != null)
					throw new InvalidOperationException();

				_editorPage = (EditorPage)value;
			}
		}

		public string HelpKeyword
		{
			get
			{
				if (!string.IsNullOrEmpty(_helpKeyword))
					return _helpKeyword;

				return CommonHelpKeywords.TopicNotFound;
			}
			set { _helpKeyword = value; }
		}

		public bool VisibleByDefault
		{
			get { return _visibleByDefault; }
			set { _visibleByDefault = value; }
		}

		/// <summary>
		/// Until a page is bound, the value lives in _pageState. Afterwards both get and set go to
		/// the page, and the value stored earlier is not read again.
		/// </summary>
		public PageState State
		{
			get
			{
				if (_editorPage == null)
					return _pageState;
				return _editorPage.State;
			}
			set
			{
				if (_editorPage != null)
					_editorPage.State = value;
				else
					_pageState = value;
			}
		}

		#endregion IEditorPageInfo Members

	}

	public class EditorPageInfoCollection
	{
		List<KeyValuePair<string, EditorPageInfo>> _items;

		public EditorPageInfoCollection()
		{
			_items = new List<KeyValuePair<string, EditorPageInfo>>();
		}

		/// <summary>
		/// Uses a case-sensitive ordinal comparison and returns the first match or -1. Keys may
		/// repeat because no Add method checks for them.
		/// </summary>
		int IndexOf(string key)
		{
			for (int i = 0; i < _items.Count; i++)
				if (_items[i].Key == key)
					return i;

			return -1;
		}

		public void Add(EditorPageInfo value)
		{
			Add(value.Name, value);
		}

		public void Add(string name, string title, string uiContext, string shortcutContext, int imageIndex, Type editorPageType,
			string helpKeyword)
		{
			Add(name, new EditorPageInfo(name, title, uiContext, shortcutContext, imageIndex, editorPageType, helpKeyword));
		}

		public void Add(string key, EditorPageInfo value)
		{
			_items.Add(new KeyValuePair<string, EditorPageInfo>(key, value));
		}

		/// <summary>
		/// Keys the entry by value.Name, as Add(EditorPageInfo) does.
		/// </summary>
		public void Insert(int index, EditorPageInfo value)
		{
			_items.Insert(index, new KeyValuePair<string, EditorPageInfo>(value.Name, value));
		}

		public bool ContainsKey(string key)
		{
			return IndexOf(key) >= 0;
		}

		/// <summary>
		/// Removes only the first entry with the key; an absent key is ignored.
		/// </summary>
		public void Remove(string key)
		{
			if (IndexOf(key) >= 0)
				_items.RemoveAt(IndexOf(key));
		}

		/// <summary>
		/// Builds a new list in insertion order, so changes to it do not reach the collection.
		/// </summary>
		public ICollection<string> PageNames
		{
			get
			{
				List<string> names = new List<string>(_items.Count);
				for (int i = 0; i < _items.Count; i++)
					names.Add(_items[i].Key);

				return names;
			}
		}

		public ICollection<EditorPageInfo> PageInfos
		{
			get
			{
				List<EditorPageInfo> infos = new List<EditorPageInfo>(_items.Count);
				for (int i = 0; i < _items.Count; i++)
					infos.Add(_items[i].Value);

				return infos;
			}
		}

		/// <summary>
		/// A missing key yields index -1, so both get and set throw ArgumentOutOfRangeException.
		/// Set replaces the first matching entry in place and never adds a new one.
		/// </summary>
		public EditorPageInfo this[string key]
		{
			get { return _items[IndexOf(key)].Value; }
			set { _items[IndexOf(key)] = new KeyValuePair<string, EditorPageInfo>(key, value); }
		}

		public int Count
		{
			get { return _items.Count; }
		}
	}

}
