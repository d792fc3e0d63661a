/*
 * Panel for the guild battle start effect; showing it runs Initialize, whose text setup is empty,
 * and OnClose hides it again.
 */
using UnityEngine;

using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;

public sealed class EodUIGuildBattleStartFX : EodUIBase
{
    public EodUIGuildBattleStartFX()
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

    public void OnClose()
    {
        SetVisible(false);
    }
}
