/// <summary>
/// Game performance indicator. 
/// Calculates component of game performance score,
/// comparing some values from some GameObjects on the beginning
/// of game and now.
/// On each player action new message is sent to each indicator To inform about meaningful things
/// </summary>
public interface IGamePerformanceIndicator
{
	/// <summary>
	/// Calculates the score contribution.
	/// Should calculate the predefined percentage of 
	/// total game score and return it's value.
	/// </summary>
	/// <returns>Percentage contribution of this indicator in final game score. From 0.0 to 1.0.</returns>
	float CalculateScoreContribution();

	/// <summary>
	/// Takes one IndicatorMessage and returns nothing, so any effect can only show up later through
	/// CalculateScoreContribution.
	/// </summary>
	void ConsumeMessage(IndicatorMessage message);

	/// <summary>
	/// Sets a single baseline value; the contract fixes no range for it.
	/// </summary>
	void SetValueToCompareTo(float value);

	/// <summary>
	/// Registers a keyed comparison value with its own contribution weight; the contract leaves
	/// duplicate keys to implementers.
	/// </summary>
	void AddNewComparisonValue(string key, float value, float contribution);
}
