using UnityEngine;

/// <summary>
/// Trigger volume in a segment that sends its messageEvent when the player enters it.
/// </summary>
public class MessageEventTrigger : MonoBehaviour
{
    public delegate void MessageTrigger(MessageEvent messageEvent);
    public static event MessageTrigger OnMessageTriggerEvent;

    public MessageEvent messageEvent;

    void OnTriggerEnter(Collider other)
    {
        if (other.GetComponentInParent<PlayerController>() == null)
        {
            return;
        }

        messageEvent.sender = gameObject;
        if (OnMessageTriggerEvent != null)
        {
            OnMessageTriggerEvent(messageEvent);
        }
    }
}
