/*
 * Destroys its own object at once with DestroyImmediate when EditorUpdate finds attachedGameObject
 * missing or inactive in the hierarchy.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[ExecuteInEditMode]
public class EditorHelper : EditorBehavior
{
	public GameObject attachedGameObject;

	public override void SetInitialProperties() { }

	public override void EditorUpdate()
	{
		if (attachedGameObject == null || !attachedGameObject.activeInHierarchy)
		{
			if (gameObject != null)
			{
				DestroyImmediate(gameObject);
			}
		}
	}
}
