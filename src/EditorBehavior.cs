using UnityEngine;
using UnityEngine.SceneManagement;

[ExecuteInEditMode]
public abstract class EditorBehavior : MonoBehaviour
{

#if UNITY_EDITOR
	public virtual void EditorUpdate()
	{
	}

#endif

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
