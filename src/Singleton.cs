using UnityEngine;

/// <summary>
/// Base of the scene's managers. Instance comes from SimpleSingleton: the one component of T in the
/// scene, looked up on first use, so every singleton must already be placed in the scene.
/// </summary>
public class Singleton<T> : SimpleSingleton<T> where T : Singleton<T>
{
}
