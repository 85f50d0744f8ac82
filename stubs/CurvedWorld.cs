// Stand-in for the Curved World shader package's controller: it holds the bend the world's shaders would
// draw with and the point the world bends around.
using UnityEngine;

namespace VacuumShaders.CurvedWorld
{
    public class CurvedWorld_Controller : MonoBehaviour
    {
        public Transform pivotPoint;
        public float bendHorizontal, bendVertical;
    }
}
