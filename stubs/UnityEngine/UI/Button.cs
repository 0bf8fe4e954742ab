// Stand-in for UnityEngine.UI.Button: a button whose onClick the host invokes for a tap; nothing is drawn.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [SerializeField]
        private ButtonClickedEvent onClickValue = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get => onClickValue;
        }
    }
}
