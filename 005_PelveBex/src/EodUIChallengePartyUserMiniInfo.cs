/*
 * Holds the rows of the challenge party panel. Each time the panel is shown, every row is hidden
 * and reset through its Initialize. Rows stay hidden until other code activates and fills them.
 */
using System.Collections.Generic;
using UnityEngine;

public sealed class EodUIChallengePartyUserMiniInfo : EodUIBase
{
    public List<EodUIChallengePartyUser> m_listChallengePartyPlayer = new List<EodUIChallengePartyUser>();
	
	public EodUIChallengePartyUserMiniInfo()
    {
    }

    void Awake()
    {
    }

    void Start()
    {
    }

    void Update()
    {
    }

    public void Initialize()
    {
        InitializeText();
        InitChallengePartyPlayerInfo();
    }

    void InitializeText()
    {
    }

    public void InitChallengePartyPlayerInfo()
    {
        foreach(EodUIChallengePartyUser bpuUi in m_listChallengePartyPlayer)
        {
            NGUITools.SetActive(bpuUi.gameObject, false);
            bpuUi.Initialize();
        }
    }

    public override void SetVisible(bool visible)
    {
        base.SetVisible(visible);

        if (visible == true)
        {
            Initialize();
        }
    }

    /// <summary>
    /// Ignores taps made while more than one finger touches the screen.
    /// </summary>
    public void OnClickClose()
    {
        if (UnityEngine.Input.touchCount > 1)
        {
            return;
        }
        SetVisible(false);
    }
}
