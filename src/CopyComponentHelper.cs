/*
 * Copies the public fields of a component onto another object's component of the same type,
 * reusing an existing one or adding it; properties and private fields are not copied.
 */
using UnityEngine;
using System.Reflection;
public class CopyComponentHelper {

	public static T CopyComponent<T>(T original, GameObject destination) where T : Component
	{
		System.Type type = original.GetType();
		Component copy = destination.GetComponent<T>();
		if (copy == null) {
			copy = destination.AddComponent(type);
		}

		FieldInfo[] fields = type.GetFields();
		foreach (FieldInfo field in fields)
		{
			field.SetValue(copy, field.GetValue(original));
		}
		return copy as T;
	}
}
