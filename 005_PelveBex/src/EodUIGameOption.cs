/*
 * Awake calls Initialize once on load; Initialize, Start and Update contain no statements, so
 * behaviour comes only from EodUIBase.
 */
using UnityEngine;

public sealed class EodUIGameOption : EodUIBase
{
    #region UI Widget To Edit
    #endregion

    #region Unity Framework Methods
    void Awake()
    {
        Initialize();
    }

    void Start()
    {

    }

    void Update()
    {
        
    }
    #endregion

    #region [EodUIGameOption Initialize Method]
    private void Initialize()
    {
    }
    #endregion
}
