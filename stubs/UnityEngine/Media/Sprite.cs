// Stand-in for UnityEngine.Sprite: a 2D image asset (a placeholder with no pixels).
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
    }
}
