/*
 * Turns an array of SerializableEnum wrappers into a plain array of their values, in the same
 * order. ToValueArray is an extension-method form that only forwards to GetValueArray.
 */
using System;

public static class SerializableEnumExtensions
{
    public static T[] GetValueArray<T>(SerializableEnum<T>[] serializableEnums) where T : struct, IConvertible
    {
        // Null and empty input both give a new zero-length array, not null.
        if (serializableEnums == null || serializableEnums.Length == 0)
        {
            return new T[0];
        }

        T[] enumArray = new T[serializableEnums.Length];

        for (int i = 0; i < serializableEnums.Length; i++)
        {
            SerializableEnum<T> serializableEnum = serializableEnums[i];
            enumArray[i] = serializableEnum.value;
        }

        return enumArray;
    }

    public static T[] ToValueArray<T>(this SerializableEnum<T>[] serializableEnums) where T : struct, IConvertible
    {
        return GetValueArray<T>(serializableEnums);
    }

}
