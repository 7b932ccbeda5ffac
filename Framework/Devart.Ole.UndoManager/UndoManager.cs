using System.Collections.Generic;

namespace Devart.Ole.UndoManager
{
	/// <summary>
	/// Results of the undo manager's calls (COM HRESULTs).
	/// </summary>
	public static class WinResult
	{
		public const int S_OK = 0;
		public const int S_FALSE = 1;
	}

	/// <summary>
	/// A unit that can be undone and redone.
	/// </summary>
	public interface IOleUndoUnit
	{
		string Description { get; }

		void Undo();

		void Redo();
	}

	/// <summary>
	/// The undo and redo stacks of an editor.
	/// </summary>
	public interface IOleUndoManager
	{
		int GetLastUndoDescription(out string description);

		int GetLastRedoDescription(out string description);

		/// <summary>
		/// Drops <paramref name="unit"/> and the units done before it (all when null).
		/// </summary>
		void DiscardFrom(IOleUndoUnit unit);

		/// <summary>
		/// Redoes up to <paramref name="unit"/> (the last undone unit when null).
		/// </summary>
		void RedoTo(IOleUndoUnit unit);

		void UndoTo(IOleUndoUnit unit);

		void Add(IOleUndoUnit unit);
	}

	public class UndoManager : IOleUndoManager
	{
		private readonly List<IOleUndoUnit> undo = new List<IOleUndoUnit>();
		private readonly List<IOleUndoUnit> redo = new List<IOleUndoUnit>();

		public void Add(IOleUndoUnit unit)
		{
			undo.Add(unit);
			redo.Clear();
		}

		public int GetLastUndoDescription(out string description)
		{
			description = undo.Count > 0 ? undo[undo.Count - 1].Description : null;
			return undo.Count > 0 ? WinResult.S_OK : WinResult.S_FALSE;
		}

		public int GetLastRedoDescription(out string description)
		{
			description = redo.Count > 0 ? redo[redo.Count - 1].Description : null;
			return redo.Count > 0 ? WinResult.S_OK : WinResult.S_FALSE;
		}

		public void DiscardFrom(IOleUndoUnit unit)
		{
			int index = unit == null ? undo.Count - 1 : undo.IndexOf(unit);
			if (index >= 0)
				undo.RemoveRange(0, index + 1);
		}

		public void UndoTo(IOleUndoUnit unit)
		{
			while (undo.Count > 0)
			{
				IOleUndoUnit last = undo[undo.Count - 1];
				undo.RemoveAt(undo.Count - 1);
				last.Undo();
				redo.Add(last);
				if (unit == null || last == unit)
					break;
			}
		}

		public void RedoTo(IOleUndoUnit unit)
		{
			while (redo.Count > 0)
			{
				IOleUndoUnit last = redo[redo.Count - 1];
				redo.RemoveAt(redo.Count - 1);
				last.Redo();
				undo.Add(last);
				if (unit == null || last == unit)
					break;
			}
		}
	}
}
