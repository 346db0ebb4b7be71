/*
 * Passes each message straight to Unity's Debug.Log.
 */
using UnityEngine;

public static class DebugLogger {

	public static void Log(string sMsg){
		Debug.Log(sMsg);
	}
}
