using UnityEngine;

public class VirusTracker : MonoBehaviour {
	private VirusBase currentVirus;

	private int virusCount;

	private bool armorOn;

	public bool ArmorOn {
		get { return armorOn; }
		set { armorOn = value; }
	}

	/// <summary>
	/// With no current virus, or with a lower-priority one, the new virus takes its place and returns
	/// true. An equal-priority virus returns false but increments the stack count.
	/// </summary>
	public bool canApplyVirus(VirusBase newVirus) {
		int currentPriority = (currentVirus == null) ? 0 : currentVirus.Priority();
		if (newVirus.Priority() < currentPriority) {
			return false;
		}
		if (currentVirus == null || newVirus.Priority() > currentPriority) {
			if (currentVirus != null) {
				currentVirus.EffectTimeFinished();
			}
			currentVirus = newVirus;
			virusCount = 0;
			return true;
		}
		currentVirus = newVirus;
		virusCount++;
		return false;
	}

	/// <summary>
	/// Clears the current virus, and returns true, only when a virus of the same priority is
	/// removed and the count drops to zero or below.
	/// </summary>
	public bool canRemoveVirus(VirusBase virus) {
		if (currentVirus == null) {
			return false;
		}
		if (virus.Priority() == currentVirus.Priority()) {
			virusCount--;
			if (virusCount <= 0) {
				currentVirus = null;
				return true;
			}
		}
		return false;
	}
}
