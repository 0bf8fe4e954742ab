/*
 * Loads GameObject prefabs from Resources, either at once or through a coroutine that hands the
 * result to a callback.
 */
using UnityEngine;
using System.Collections;

public static class ResourceLoader {
	public static T LoadComponent<T>(string resourcePath) where T : Component {
		return LoadPrefab(resourcePath).GetComponent<T>();
	}

	public static GameObject LoadPrefab(this string resourcePath) {
		// Resources paths carry no extension, so every ".prefab" is removed; a missing asset
		// yields null, which makes LoadComponent throw.
		var rp = resourcePath.Replace(".prefab", string.Empty); 
		return Resources.Load(rp) as GameObject;
	}

	private static IEnumerator LoadPrefabAsyncIEnum(string resourcePath, AsyncLoadCompletion completion) {

		var request = Resources.LoadAsync(resourcePath);
		yield return request;
		// Receives null when nothing loads or the asset is not a GameObject.
		completion(request.asset as GameObject);

	}

	public static void LoadPrefabAsync(this string resourcePath, AsyncLoadCompletion completion) {
		CoroutineHandler.StartStaticCoroutine(LoadPrefabAsyncIEnum(resourcePath, completion));
	}

	public delegate void AsyncLoadCompletion(GameObject content);
}
