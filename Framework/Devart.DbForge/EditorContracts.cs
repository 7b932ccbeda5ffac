using System;

namespace Devart.DbForge
{
	/// <summary>
	/// How a generated name gets a number: never, always (from 1), or only when the name is taken (from 2).
	/// </summary>
	public enum AppendIndexerOptions
	{
		NoAppend,
		AppendForFirstEqual,
		AppendForNextEqual
	}

	/// <summary>
	/// What an editor form does with its object.
	/// </summary>
	[Flags]
	public enum EditorFormMode
	{
		Edit = 1,
		Create = 2,
		ReadOnly = 4,
		Filling = 8,
		Script = 16,
		Virtual = 32
	}

	/// <summary>
	/// How far an editor page has read its object.
	/// </summary>
	public enum PageState
	{
		NotLoaded,
		PartiallyLoaded,
		Actual,
		Invalid,
		All
	}
}
