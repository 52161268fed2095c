/*
 * Holds the global SNAP suspend flag; clearing it also lifts PhotoScript's pause.
 */
using UnityEngine;

public static class Windows8Handler {

	public static bool SNAP = false;

	public static void PauseGame(bool p) {
		SNAP = p;
		if (!p) PhotoScript.pause = false;
		Debug.Log("SNAP: " + p);
	}
}
