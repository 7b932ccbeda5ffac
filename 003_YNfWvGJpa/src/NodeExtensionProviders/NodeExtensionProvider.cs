/*
 * Factory that returns a new, empty NodeExtension on every call.
 */
using System.Runtime.CompilerServices;
using NodeExtensions;
using Devart.DbForge.Integration.Interfaces;
namespace NodeExtensionProviders
{
	internal class NodeExtensionProvider : INodeExtensionProvider
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public INodeExtension CreateNodeExtension()
		{
			return new NodeExtension();
		}
	}
}
