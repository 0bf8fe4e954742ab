/*
 * Tag names as static strings. They must match tags defined in the Unity project for tag
 * comparisons to succeed.
 */
using UnityEngine;

public class Tags : MonoBehaviour
{
    public static string enemy = "Enemy";
    public static string collectible = "Collectible";
    public static string floor = "Floor";
    public static string pit = "Pit";
    public static string animationTrigger = "AnimationTrigger";
    public static string powerUp = "PowerUp";
    public static string speedBooster = "SpeedBooster";
}
