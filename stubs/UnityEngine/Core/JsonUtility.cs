// Stand-in for UnityEngine.JsonUtility and ISerializationCallbackReceiver: JSON over the fields Unity serializes, through Newtonsoft.Json.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    // Called on objects the engine serializes: before it reads them and after it fills them.
    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize();
        void OnAfterDeserialize();
    }

    public static class JsonUtility
    {
        private static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new UnityFieldResolver(),
            // Enums are written as numbers; names or numbers are read.
            MissingMemberHandling = MissingMemberHandling.Ignore,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
        };

        /// <summary>
        /// Unity also offers ToJson(obj, prettyPrint), but this stub always writes compact JSON and
        /// has no such overload.
        /// </summary>
        public static string ToJson(object obj)
        {
            if (obj == null)
            {
                return "";
            }
            return JsonConvert.SerializeObject(obj, Formatting.None, settings);
        }

        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrEmpty(json))
            {
                return default(T);
            }
            return JsonConvert.DeserializeObject<T>(json, settings);
        }

        // Fills the fields named in the JSON and leaves the others as they are (a script's too).
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (string.IsNullOrEmpty(json) || objectToOverwrite == null)
            {
                return;
            }
            JsonConvert.PopulateObject(json, objectToOverwrite, settings);
        }

        // Public and [SerializeField] fields only (no properties, no [NonSerialized], no engine-object references),
        // nested objects reused, lists and arrays replaced, and the serialization callbacks called.
        private sealed class UnityFieldResolver : DefaultContractResolver
        {
            public UnityFieldResolver()
            {
                IgnoreSerializableAttribute = true;
                IgnoreSerializableInterface = true;
            }

            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                List<MemberInfo> members = new List<MemberInfo>();
                foreach (FieldInfo field in Cloner.SerializedFields(objectType))
                {
                    // Fields that hold engine objects, or lists and arrays of them, are left out
                    // of the JSON entirely, whereas Unity's JsonUtility writes such references as
                    // instance IDs.
                    if (!typeof(Object).IsAssignableFrom(field.FieldType) && !(Cloner.IsListOrArray(field.FieldType) && typeof(Object).IsAssignableFrom(Cloner.ElementType(field.FieldType))))
                    {
                        members.Add(field);
                    }
                }
                return members;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                property.Readable = true;
                property.Writable = true;
                if (Cloner.IsListOrArray(property.PropertyType))
                {
                    property.ObjectCreationHandling = ObjectCreationHandling.Replace;
                }
                return property;
            }

            protected override JsonObjectContract CreateObjectContract(Type objectType)
            {
                JsonObjectContract contract = base.CreateObjectContract(objectType);
                if (!objectType.IsValueType)
                {
                    contract.DefaultCreator = () => Cloner.CreateInstance(objectType);
                    contract.DefaultCreatorNonPublic = false;
                }
                if (typeof(ISerializationCallbackReceiver).IsAssignableFrom(objectType))
                {
                    contract.OnSerializingCallbacks.Add(BeforeSerialize);
                    contract.OnDeserializedCallbacks.Add(AfterDeserialize);
                }
                return contract;
            }

            protected override JsonContract CreateContract(Type objectType)
            {
                // Scripts and transforms are written field by field, never as lists.
                if (typeof(Object).IsAssignableFrom(objectType))
                {
                    return CreateObjectContract(objectType);
                }
                return base.CreateContract(objectType);
            }

            private static void BeforeSerialize(object o, StreamingContext context)
            {
                ((ISerializationCallbackReceiver)o).OnBeforeSerialize();
            }

            private static void AfterDeserialize(object o, StreamingContext context)
            {
                ((ISerializationCallbackReceiver)o).OnAfterDeserialize();
            }
        }
    }
}
