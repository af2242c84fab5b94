/*
 * Stand-in for the Vectrosity line-drawing library. Not the real library: src/ only imports the
 * namespace and uses none of its types, so only the namespace exists here.
 */
namespace Vectrosity
{
	internal static class NamespaceMarker
	{
	}
}
