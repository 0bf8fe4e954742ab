/*
 * Reflection helpers that set or read a public property or field by name on any object.
 */
using System.Reflection;
using System;
using UnityEngine;

public static class PropertyExtension
{
    public static void SetPropertyValue(this object p_object,
          string p_propertyName, object value)
    {
        // GetProperty by name finds only public members; an unknown name leaves propertyInfo null,
        // so the next line throws.
        PropertyInfo propertyInfo = p_object.GetType().GetProperty(p_propertyName);

        // For a Nullable<T> property the value is converted to T, so an int? property accepts a
        // boxed long; null passes through unconverted.
        Type propertyType = Nullable.GetUnderlyingType(propertyInfo.PropertyType)
                            ?? propertyInfo.PropertyType;

        var safeValue = (value == null) ? null : Convert.ChangeType(value, propertyType);

        propertyInfo.SetValue(p_object, safeValue, null);
    }

    public static void SetFieldValue(this object p_object, string p_fieldName, object value)
    {
        FieldInfo fieldInfo = p_object.GetType().GetField(p_fieldName);
        // Unlike SetPropertyValue, no conversion is done, so the value must already match the
        // field's type.
        fieldInfo.SetValue(p_object, value);
    }

    public static object GetFieldValue(this object p_object, string p_fieldName)
    {
        FieldInfo fieldInfo = p_object.GetType().GetField(p_fieldName);
        return fieldInfo.GetValue(p_object);
    }
}
