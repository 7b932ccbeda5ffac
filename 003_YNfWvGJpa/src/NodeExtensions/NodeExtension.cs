/*
 * Holds the display and identity data for one explorer node: URN, connection string, image,
 * tooltip, label and a path. Every property reads or writes its own field with no checks, so all
 * of them start as null and accept null.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using Devart.DbForge.Integration.Interfaces;
namespace NodeExtensions
{
	internal class NodeExtension : INodeExtension
	{
		private string urn;

		private string connectionString;

		private Image image;

		private string tooltip;

		private string label;

		/// <summary>
		/// The getter returns the stored queue itself rather than a copy, so a caller that dequeues
		/// from it also empties it for every other reader of this extension.
		/// </summary>
		private Queue<string> path;

		public string Urn
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return urn;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				urn = value;
			}
		}

		public string ConnectionString
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return connectionString;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				connectionString = value;
			}
		}

		public Image Image
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return image;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				image = value;
			}
		}

		public string Tooltip
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return tooltip;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				tooltip = value;
			}
		}

		public string Label
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return label;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				label = value;
			}
		}

		public Queue<string> Path
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return path;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				path = value;
			}
		}
	}
}
