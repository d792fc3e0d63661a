// Stands in for the lightning-bolt effect component (namespace Lightning): it keeps the end point the game sets.
using UnityEngine;

namespace Lightning
{
    public class LightningObject : MonoBehaviour
    {
        public Transform Target;
    }
}
