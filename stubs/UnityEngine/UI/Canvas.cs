// Stand-in for UnityEngine.Canvas: the root of a UI screen; holds its sort order, draws nothing.
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        [SerializeField]
        private int sortingOrderValue;

        public int sortingOrder
        {
            get => sortingOrderValue;
            set => sortingOrderValue = value;
        }
    }
}
