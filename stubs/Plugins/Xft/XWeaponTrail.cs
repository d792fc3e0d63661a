// Stands in for X-WeaponTrail (Xft.XWeaponTrail): the trail component keeps its anchor and whether it is shown; nothing is drawn.
using UnityEngine;

namespace Xft
{
    public class XWeaponTrail : MonoBehaviour
    {
        public Transform Anchor { get; private set; }
        public bool Active { get; private set; }

        public void Init(Transform anchor) { Anchor = anchor; }
        public void Activate(Transform anchor) { Anchor = anchor; Active = true; }
        public void Deactivate() { Active = false; }
    }
}
