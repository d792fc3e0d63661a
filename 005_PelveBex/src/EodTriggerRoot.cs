/*
 * Empty marker component, allowed once per GameObject, with no behaviour of its own.
 */
using UnityEngine;



[DisallowMultipleComponent]
public class EodTriggerRoot : MonoBehaviour
{

}
