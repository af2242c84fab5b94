/*
 * Gives a private helper that finds a scene object by its name.
 */
using UnityEngine;

public static class GameEntryClazz {
	
	static GameObject safeFind(string name) {
		return GameObject.Find(name);
	}
}
