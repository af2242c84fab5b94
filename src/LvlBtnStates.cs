/// <summary>
/// Lists level button states: zero to three stars, locked, or CSoon.
/// </summary>
public enum LvlBtnStates
{
	NoStars,
	OneStar,
	TwoStars,
	ThreeStars,
	Locked,
	CSoon
}
