using UnityEngine;

public class SimpleSingleton<T> : MonoBehaviour where T : SimpleSingleton<T>
{
	//Simple Singleton -- assumes a component of type has been placed in the scene
	private static T _instance;
	public static T Instance
	{
		get
		{
			// If no component of T is found, the scene is searched again on every access.
			if (_instance == null)
			{
				_instance = GameObject.FindObjectOfType(typeof(T)) as T;
			}

			return _instance;
		}
	}
}
