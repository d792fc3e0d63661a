/*
 * A guild raid window whose close action returns the guild screen to either the membership view or
 * the join view, based on the local player's rank.
 */
using UnityEngine;

public sealed class EodUIGuildRaidWindow : EodUIBase
{
    public override void SetVisible(bool visible)
    {
        base.SetVisible(visible);
        if (visible == true)
        {
            Initialize();
        }
    }

    void Initialize()
    {
    }

    public void OnClose()
    {
        EodUIGuild Guild = EodUIManager.Get.GetUIUnit("Guild") as EodUIGuild;
        if (Guild != null)
        {
            // The check relies on enum ordering: any rank value at or above Common counts as a
            // guild member.
            if (EodDataManager.Get.m_GuildMembership >= eGuildMembership.Common) //길드멤버
            {
                Guild.SetChangeUIType(EodUIGuild.eGuildUIType.GuildMembership);
            }
            else //그 외...
            {
                Guild.SetChangeUIType(EodUIGuild.eGuildUIType.GuildJoin);
            }
        }

        // The window is removed after the guild screen changes views.
        EodUIManager.Get.RemoveUI("GuildRaidWindow");
    }
}
