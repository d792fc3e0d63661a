/*
 * Finds every EodMonsterGenInfo on this object and its children once, in Awake, and exposes the
 * boss spawn data of the first one found.
 */
using System.Collections.Generic;
using UnityEngine;
using PelveBex.EvilOfDarkness.Data;

public class EodTriggerTranscendent : MonoBehaviour
{
    public List<EodMonsterGenInfo> m_lstBossSpawnningInfos = null;

    void Awake()
    {
        FindBossSpawnningData();
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Replaces the list with a new one. GetComponentsInChildren fills it in hierarchy order, this
    /// object first, and by default skips inactive objects.
    /// </summary>
    void FindBossSpawnningData()
    {
        if(m_lstBossSpawnningInfos != null)
        {
            m_lstBossSpawnningInfos.Clear();
            m_lstBossSpawnningInfos = null;
        }
        m_lstBossSpawnningInfos = new List<EodMonsterGenInfo>();
        GetComponentsInChildren<EodMonsterGenInfo>(m_lstBossSpawnningInfos);
    }

    /// <summary>
    /// Null when no generator info was found.
    /// </summary>
    public MonsterGenData BossGenData
    {
        get
        {
            if (m_lstBossSpawnningInfos != null && m_lstBossSpawnningInfos.Count > 0)
            {
                return m_lstBossSpawnningInfos[0].BossGenData();
            }
            return null;
        }
    }
}
