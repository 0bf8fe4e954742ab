/*
 * Keeps the project's layer names as static strings, plus a helper that puts a GameObject on a
 * layer by name.
 */
using UnityEngine;

public class Layers
{
    public static string pit = "Pit";
    public static string ignoreAll = "IgnoreAll";
    public static string playerTrigger = "PlayerTrigger";
    public static string player = "Player";
    public static string homeScreen = "HomeScreen";
    
    // Layer for reflections, etc
    public static string transparentFX = "TransparentFX";
    public static string water = "Water";
    
    public static string defaultLayer = "Default";
    
    public static string floor = "Floor";
    
    public static string SideEnvDetail = "SideEnvDetail";
    
    // Shadow layers
    public static string NearDistance = "NearDistance";
    public static string MediumDistance = "MediumDistance";
    public static string FarDistance = "FarDistance";

    public static void SetLayer(GameObject gameObject, string layer)
    {
        if(gameObject != null)
        {
            // The name must match a layer defined in the project settings, because NameToLayer
            // returns -1 for an unknown name. A null gameObject is skipped without any message.
            gameObject.layer = LayerMask.NameToLayer(layer);
        }
    }
}
