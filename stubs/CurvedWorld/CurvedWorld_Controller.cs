// Plain stand-in for the Curved World shader package's controller: holds the pivot, bend and bias it is given; bends nothing, so TransformPoint gives the point back unchanged.
using UnityEngine;

namespace VacuumShaders.CurvedWorld
{
    public class CurvedWorld_Controller : MonoBehaviour
    {
        public Transform pivotPoint;

        [SerializeField]
        private Vector3 bend;

        [SerializeField]
        private Vector3 bias;

        public void SetBend(Vector3 bend)
        {
            this.bend = bend;
        }

        public void SetBias(Vector3 bias)
        {
            this.bias = bias;
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            return point;
        }
    }
}
