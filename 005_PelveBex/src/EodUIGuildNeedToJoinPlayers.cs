/*
 * Builds the list of pending join requests for a guild. It shows a placeholder label when there
 * are none, or one slot per applicant, created from a prefab under a UITable.
 */
using UnityEngine;
using System.Collections.Generic;

public sealed class EodUIGuildNeedToJoinPlayers : MonoBehaviour
{
    public UILabel labelNotExistRequestPlayers;
    /// <summary>
    /// Tracks the slots created by the last rebuild so they can be destroyed before the next one.
    /// </summary>
    public UITable tableRequestSlots;

    PelveBex.EvilOfDarkness.Protocol.Common.Data.Guild guildData;

    List<EodUIGuildNeedToJoinPlayerSlot> requestPlayerSlots = new List<EodUIGuildNeedToJoinPlayerSlot>();

    public void SetEodUIGuildNeedToJoinPlayers(PelveBex.EvilOfDarkness.Protocol.Common.Data.Guild guildData)
    {
        this.guildData = guildData;
        if (guildData == null)
        {
            return;
        }
        CreateRequestPlayerSlots();
    }

    void CreateRequestPlayerSlots()
    {
        // A null request array returns early and leaves the current visibility and slots
        // untouched.
        if (guildData.requestPlayers == null)
        {
            return;
        }
        // An empty array shows the placeholder and hides the table; any existing slots remain,
        // hidden under the table.
        if (guildData.requestPlayers.Length == 0)
        {
            labelNotExistRequestPlayers.gameObject.SetActive(true);
            tableRequestSlots.gameObject.SetActive(false);
            return;
        }
        else
        {
            labelNotExistRequestPlayers.gameObject.SetActive(false);
            tableRequestSlots.gameObject.SetActive(true);
        }
        // If the prefab fails to load, the old slots are kept.
        GameObject go = EodUIManager.Get.CreateSubUI("GuildNeedToJoinPlayerSlot");
        if (go == null)
        {
            return;
        }
        foreach (EodUIGuildNeedToJoinPlayerSlot tempSlot in requestPlayerSlots)
        {
            // DestroyImmediate removes the old slots at once, so the table repositions without
            // them.
            DestroyImmediate(tempSlot.gameObject);
        }
        requestPlayerSlots.Clear();
        foreach (PelveBex.EvilOfDarkness.Protocol.Common.Data.PlayerCache member in guildData.requestPlayers)
        {
            GameObject goNew = NGUITools.AddChild(tableRequestSlots.gameObject, go);
            EodUIGuildNeedToJoinPlayerSlot slotNew = goNew.GetComponent<EodUIGuildNeedToJoinPlayerSlot>();
            slotNew.SetEodUIGuildNeedToJoinPlayerSlot(member);
            requestPlayerSlots.Add(slotNew);
        }
        // The UITable lays out the new children on its next update.
        tableRequestSlots.repositionNow = true;
    }
}
