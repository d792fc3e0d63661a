/*
 * Shows either a win or a loss effect object for a finished guild battle. Showing the panel hides
 * both effects, so SetGuildBattleResult must be called after SetVisible(true) or its choice is
 * undone.
 */
using UnityEngine;

using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;

public sealed class EodUIGuildBattleClearFX : EodUIBase
{
    public GameObject m_GuildBattleWinFX;
    public GameObject m_GuildBattleLostFX;

    public EodUIGuildBattleClearFX()
    {
    }

    void Awake()
    {
    }

    void Start()
    {
    }

    public void Initialize()
    {
        NGUITools.SetActive(m_GuildBattleWinFX, false);
        NGUITools.SetActive(m_GuildBattleLostFX, false);
        InitializeText();
    }

    private void InitializeText()
    {


    }

    public override void SetVisible(bool visible)
    {
        base.SetVisible(visible);

        if (visible == true)
        {
            Initialize();
        }
    }

    public void SetGuildBattleResult(bool bWinCheck)
    {
        // Both are turned off first so exactly one effect is active after the call.
        NGUITools.SetActive(m_GuildBattleWinFX, false);
        NGUITools.SetActive(m_GuildBattleLostFX, false);

        if (bWinCheck == true)
        {
            NGUITools.SetActive(m_GuildBattleWinFX, true);
        }
        else
        {
            NGUITools.SetActive(m_GuildBattleLostFX, true);
        }
    }

    public void OnClose()
    {
        SetVisible(false);
    }
}
