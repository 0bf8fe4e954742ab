/*
 * Puts its parent's GameObject onto the player layer when this component awakes.
 */
using UnityEngine;

public class PlayerBlobShadow : MonoBehaviour 
{
    private void Awake() 
    {
        transform.parent.gameObject.SetLayer(Layers.player, true);
    }
}
