/*
 * Stand-in for the LitJson library. Not the real library: src/ only imports the namespace
 * (FBManager, WebSoundManager) and uses none of its types, so only the namespace exists here.
 */
namespace LitJson
{
	internal static class NamespaceMarker
	{
	}
}
