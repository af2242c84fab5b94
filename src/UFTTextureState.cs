/// <summary>
/// Texture states: passive, being dragged, border shown, or invalid position.
/// </summary>
public enum UFTTextureState
{
	passive,
	onDrag,
	showBorder,
	invalidPosition
}
