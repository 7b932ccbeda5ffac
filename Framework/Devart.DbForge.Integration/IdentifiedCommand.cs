/*
 * A host command compared by value: two instances are equal when group and id are equal, so they
 * work as dictionary or set keys.
 */
using System;
using Devart.DbForge.Integration.Interfaces;

namespace Devart.DbForge.Integration
{
	/// <summary>
	/// A host command: its group and id.
	/// </summary>
	public sealed class IdentifiedCommand : IVsCommand, IEquatable<IdentifiedCommand>
	{
		public IdentifiedCommand(Guid group, uint id)
		{
			Group = group;
			Id = id;
		}

		public Guid Group { get; }

		public uint Id { get; }

		public bool Equals(IdentifiedCommand other)
		{
			return other != null && other.Group == Group && other.Id == Id;
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as IdentifiedCommand);
		}

		public override int GetHashCode()
		{
			// XOR of the group hash and the id keeps equal commands on equal hashes.
			return Group.GetHashCode() ^ (int)Id;
		}
	}
}
