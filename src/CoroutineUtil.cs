/*
 * Yields each frame until the given real seconds pass, ignoring Time.timeScale; zero or negative
 * time ends without yielding.
 */
using System.Collections;


public static class CoroutineUtil {
	public static IEnumerator WaitForRealSeconds (float time) {
		float start= UnityEngine.Time.realtimeSinceStartup;
		while (UnityEngine.Time.realtimeSinceStartup < start + time) {
			yield return null;
		}
	}
}
