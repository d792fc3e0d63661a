/*
 * Attaches a fixed character class number, set in the inspector, to a UI object.
 */
using UnityEngine;

public sealed class EodUICharacterClassType : MonoBehaviour
{
    public int characterClass = 0;

    public EodUICharacterClassType()
    {
    }

    public int CharacterClass
    {
        get
        {
            return characterClass;
        }
    }
}
