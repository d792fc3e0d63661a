/*
 * Shows one battle slot's class portrait: Initialize hides both the alive and dead sprites,
 * SetClassInfo shows the alive sprite with the given icon, and DeadClassInfo swaps it for the dead
 * sprite.
 */
using UnityEngine;

using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;

public sealed class EodUIGuildBattleMemberInfo : MonoBehaviour
{
    public UISprite portraitAlive;
    public UISprite portraitDead;

    public int m_ClassSlotIndex;

    public EodUIGuildBattleMemberInfo()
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
        // A slot that SetClassInfo never fills therefore shows no portrait at all.
        NGUITools.SetActive(portraitAlive.gameObject, false);
        NGUITools.SetActive(portraitDead.gameObject, false);
    }

    private void InitializeText()
    {
    }

    public void SetClassInfo(string IconImageName)
    {
        NGUITools.SetActive(portraitAlive.gameObject, true);
        portraitAlive.spriteName = IconImageName;
    }

    public void DeadClassInfo()
    {
        NGUITools.SetActive(portraitAlive.gameObject, false);
        NGUITools.SetActive(portraitDead.gameObject, true);
    }
}
