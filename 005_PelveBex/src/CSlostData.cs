using UnityEngine;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;

[System.Serializable]
public class CSlostData
{
    public int                  m_Slot;
    public CharacterInfo        m_CharacterInfo;
}
