/*
 * An empty MonoBehaviour with only a parameterless constructor and no behaviour.
 */
using UnityEngine;

public sealed class EodUIReuseScroll : MonoBehaviour
{
    public EodUIReuseScroll()
    {
    }
}
