using UnityEngine;
using Slot = EodGameCommon.Slot;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.TableEnum;

[System.Serializable]
public class CSlostData
{
    public int                  m_Slot;
    public CharacterInfo        m_CharacterInfo;
}
