using System;

/// <summary>
/// Keeps an enum by its name, so renumbering the values does not change what stored data points to.
/// </summary>
[Serializable]
public class SerializableEnum<T> where T : struct, IConvertible
{
    // Read by name through reflection (NestedTag), so it must stay a public field.
    public string m_EnumValueAsString;

    // A property, not a field: NestedTag reads its type through GetProperty("value").
    public T value
    {
        get
        {
            // A null, empty or unknown name gives the enum's default value.
            return EnumHelper.GetEnum<T>(m_EnumValueAsString);
        }
        set
        {
            m_EnumValueAsString = EnumHelper.GetNameFromEnum<T>(value);
        }
    }

    public SerializableEnum()
    {
    }
}
