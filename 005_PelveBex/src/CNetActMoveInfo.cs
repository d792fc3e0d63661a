using UnityEngine;
using PelveBex.EvilOfDarkness.Client.Unity;
using PelveBex.EvilOfDarkness.Client.Unity.UI;
using PelveBex.EvilOfDarkness.Client.Network;
using PelveBex.EvilOfDarkness.Client.Network.Data;
using PelveBex.EvilOfDarkness.Client.Define;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.GameSystem;
using UnityEngine.SceneManagement;
using Lightning;

/// <summary>
/// Pairs an entity with an index for a network movement action.
/// </summary>
public sealed class CNetActMoveInfo
{
    public EodEntity    m_pEntity;
    public int          m_nIndex;
}
