using UnityEngine;

public static class Windows8Handler {

	public static bool SNAP = false;

	public static void PauseGame(bool p) {
		SNAP = p;
		Debug.Log("SNAP: " + p);
	}
}
