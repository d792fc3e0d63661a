/*
 * An empty UI component with only a parameterless constructor.
 */
using UnityEngine;

public sealed class EodUIFriendItem : MonoBehaviour
{
    public EodUIFriendItem()
    {

    }
}
