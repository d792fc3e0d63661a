/*
 * Holds an EodEntity reference paired with an integer index as two public fields.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Client.Define;
using PelveBex.EvilOfDarkness.GameDatascript;
using UnityEngine.SceneManagement;

public sealed class CNetActMoveInfo
{
    public EodEntity    m_pEntity;
    public int          m_nIndex;
}
