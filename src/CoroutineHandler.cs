using UnityEngine;
using System.Collections;

/// <summary>
/// Coroutine handler.
/// A singleton for handling a single global instance of a 
/// gameObject with which to run coroutines.
/// </summary>
public class CoroutineHandler : MonoBehaviour {

	/// <summary>
	/// The internal instance of the CoroutineHandler that is
	/// made visible by the instance property.
	/// </summary>
	protected static CoroutineHandler m_Instance;

	/// <summary>
	/// Gets the instance of the current class.
	/// </summary>
	/// <value>The instance.</value>
	public static CoroutineHandler instance
	{
		get
		{
			// Created lazily on first access and kept across scene loads, so coroutines started
			// here survive scene changes.
			if (m_Instance == null) {
				GameObject gameObject = new GameObject("CoroutineHandler");
				DontDestroyOnLoad(gameObject);
				m_Instance = gameObject.AddComponent<CoroutineHandler>();
			}

			return m_Instance;
		}
	}

	/// <summary>
	/// Handle the Monobehaviour OnDisable event.
	/// </summary>
	public void OnDisable()
	{
		// Disabling the shared instance destroys its object; the next access to instance creates a
		// new one, and coroutines already running on the old one stop.
		if (m_Instance) {
			Destroy(m_Instance.gameObject);
		}
	}

	/// <summary>
	/// Starts the static coroutine on the shared instance.
	/// </summary>
	/// <returns>The static coroutine.</returns>
	/// <param name="coroutine">Coroutine.</param>
	public static Coroutine StartStaticCoroutine(IEnumerator coroutine) {
		return instance.StartCoroutine (coroutine);
	}
}
