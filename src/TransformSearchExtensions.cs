using System.Collections.Generic;
using UnityEngine;

namespace GameUtils
{
    /// <summary>
    /// Hierarchy searches used while building and baking world segments.
    /// </summary>
    public static class TransformSearchExtensions
    {
        /// <summary>
        /// Every descendant, active or not, with exactly this name.
        /// </summary>
        public static List<Transform> FindChildrenByName(this Transform parent, string name)
        {
            List<Transform> found = new List<Transform>();
            for (int i = 0; i < parent.childCount; i++)
            {
                Transform child = parent.GetChild(i);
                if (child.name == name)
                {
                    found.Add(child);
                }
                found.AddRange(child.FindChildrenByName(name));
            }

            return found;
        }

        /// <summary>
        /// The game elements under this transform, active or not, whose tag has this type.
        /// </summary>
        public static List<GameElementInstance> GetChildrenWithType(this Transform parent, GameElementTypeValue type)
        {
            List<GameElementInstance> found = new List<GameElementInstance>();
            foreach (GameElementInstance element in parent.GetComponentsInChildren<GameElementInstance>(true))
            {
                if (element.gameElementProperties.nestedTag.type.value == type)
                {
                    found.Add(element);
                }
            }

            return found;
        }
    }
}
