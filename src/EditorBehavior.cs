/*
 * Abstract edit-mode base whose OnEnable runs SetInitialProperties; EditorUpdate and WillDisable
 * are empty overridable hooks.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[ExecuteInEditMode]
public abstract class EditorBehavior : MonoBehaviour
{

	public virtual void EditorUpdate()
	{
	}


	public abstract void SetInitialProperties();

	public virtual void OnEnable()
	{
		SetInitialProperties();
	}

	public virtual void WillDisable()
	{
	}
}

public class EditorVariables
{
	public static bool clearCache = false;
}
