/*
 * Fills one row of a guild ranking reward list with a title label, a ranking icon sprite and a
 * fixed set of item icon slots. SetPvPRankingRewardSlot stores the ranking table row and the mode.
 * It then rebuilds rewardList from the row's five reward columns and fills the label, the ranking
 * sprite and each item slot in turn. Slots past the reward count are cleared. rewardList is shared
 * between CreateRewardList and the per-slot setters, which index it by slot position, so it must
 * be rebuilt before any slot is set.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using PelveBex.EvilOfDarkness.Define;
using static PelveBex.EvilOfDarkness.Define.Character;
using static PelveBex.EvilOfDarkness.Define.Skill;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Protocol;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Game;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Result;
using Item = PelveBex.EvilOfDarkness.GameDatascript.Item;


public sealed class EodUIGuildRankingRewardSlot : MonoBehaviour
{
	/// <summary>
	/// One reward entry: an item GTC and the count the slot displays for it.
	/// </summary>
	private struct GuildRewardInfo
	{
		public int itemGTC;
		public int count;

		public GuildRewardInfo(int gtc, int _count)
		{
			itemGTC = gtc;
			count = _count;
		}
	}

	/// <summary>
	/// Serialized so each slot's labels and textures can be wired in the Inspector; slot i of
	/// itemIcons shows rewardList[i].
	/// </summary>
	[System.Serializable]
	public struct ItemIcons
	{
		public UILabel lorvitorMark;
		public UILabel labelItemCount;
		public UITexture itemIcon;
		public UITexture itemIconBack;
	}

	// Member Variables
	public GuildWarRanking m_guildRankingTable;
    public UISprite itemIcon;
	// Ranking Value text object.
	public UILabel m_labelScore;

	private bool m_isGuildRank;
	public ItemIcons[] itemIcons;

	/// <summary>
	/// Cleared and refilled on every SetPvPRankingRewardSlot call instead of being reallocated.
	/// </summary>
	private List<GuildRewardInfo> rewardList = new List<GuildRewardInfo>();

	/// <summary>
	/// Initializes the slot.
	/// </summary>
	public void Initialize()
	{
		InitializeText();
	}


	/// <summary>
	/// Initializes the text.
	/// </summary>
	private void InitializeText()
	{
		m_labelScore.text = string.Empty;
	}

    public void SetPvPRankingRewardSlot(GuildWarRanking guildRankingTable,bool _isGuildRank)
	{
		m_guildRankingTable = guildRankingTable;
		m_isGuildRank = _isGuildRank;
		// With a null row only the fields are updated, and the labels and icons keep whatever they
		// showed before.
		if (guildRankingTable != null)
		{
			CreateRewardList();
			SetRankingScore();
			SetRankingImage();

			// Every configured icon slot is visited, so a row with fewer rewards than slots blanks
			// the extra ones instead of leaving an earlier row's items visible.
			for (int i = 0; i < itemIcons.Length; i++)
			{
				if (i < rewardList.Count)
				{
					SetItemIcon(i);
				}
				else
				{
					SetItemIconEmpty(i);
				}
			}
		}	
	}

	void CreateRewardList()
	{
		rewardList.Clear();
		if (m_guildRankingTable != null)
		{
			// A GTC of zero or less marks an unused reward column and is skipped, so gaps in the
			// columns do not produce empty entries.
			if (0 < m_guildRankingTable.seasonItemRewardGtc)
			{
				rewardList.Add(new GuildRewardInfo(m_guildRankingTable.seasonItemRewardGtc, m_guildRankingTable.seasonItemRewardCount));
			}
			if (0 < m_guildRankingTable.seasonItemReward2gtc)
			{
				rewardList.Add(new GuildRewardInfo(m_guildRankingTable.seasonItemReward2gtc, m_guildRankingTable.seasonItemReward2Count));
			}
			if (0 < m_guildRankingTable.seasonItemReward3gtc)
			{
				rewardList.Add(new GuildRewardInfo(m_guildRankingTable.seasonItemReward3gtc, m_guildRankingTable.seasonItemReward3Count));
			}
			if (0 < m_guildRankingTable.seasonItemReward4gtc)
			{
				rewardList.Add(new GuildRewardInfo(m_guildRankingTable.seasonItemReward4gtc, m_guildRankingTable.seasonItemReward4Count));
			}
			if (0 < m_guildRankingTable.seasonItemReward5gtc)
			{
				rewardList.Add(new GuildRewardInfo(m_guildRankingTable.seasonItemReward5gtc, m_guildRankingTable.seasonItemReward5Count));
			}
		}
		// Reversing puts the last filled column first: with only rewards 1 and 3 set, the list
		// becomes [reward 3, reward 1], so icon slot 0 shows reward 3.
		rewardList.Reverse();
	}

	private void SetItemIcon(int index)
	{
		// Both arrays are checked here because SetItemCount, SetItemImage and SetLorvitorMark
		// index them without checks.
		if (itemIcons.Length <= index || rewardList.Count <= index) return;
		SetItemCount(index);
		SetItemImage(index);
        SetLorvitorMark(index);
	}
	void SetItemIconEmpty(int index)
	{
		if (itemIcons.Length <= index) return;
		// ItemIcons is a struct, so this copies it, but its fields are component references, so
		// the changes below still reach the shown slot.
		ItemIcons item = itemIcons[index];
		item.lorvitorMark.cachedGameObject.SetActive(false);
		item.labelItemCount.text = string.Empty;
		item.itemIcon.mainTexture = null;
		item.itemIconBack.mainTexture = null;
	}

	private void SetRankingScore()
	{
		m_labelScore.text = string.Empty;
		
		// Guild-rank mode shows the row's localized name; otherwise text key 72118 is used as a
		// format string with {0} filled by requirePointMin.
		if(m_isGuildRank)
		{
			m_labelScore.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(m_guildRankingTable.nameTextKey);
		}
		else
		{
			m_labelScore.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72118),m_guildRankingTable.requirePointMin);
			
		}
	}

	private void SetItemCount(int index)
	{
		itemIcons[index].labelItemCount.text = string.Empty;
		// For example, a count of 3 shows as "X3".
		itemIcons[index].labelItemCount.text = string.Format("X{0}",rewardList[index].count);
	}

	private void SetItemImage(int index)
	{
		EodUIBase.SetImage(rewardList[index].itemGTC, itemIcons[index].itemIcon, itemIcons[index].itemIconBack, null);
	}

    /// <summary>
    /// The mark shows only when the localized item name contains "LORVITOR", so it depends on the
    /// current language's text.
    /// </summary>
    void SetLorvitorMark(int index)
    {
		// The mark is hidden first so that an item missing from ItemTable leaves no mark from an
		// earlier reward.
		itemIcons[index].lorvitorMark.cachedGameObject.SetActive(false);
        Item item = EodGameDatascriptManager.Get.ItemTable.GetData(rewardList[index].itemGTC);

        if (item != null)
        {
            string name = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(item.nameTextKey);
            bool isLorvitor = name.Contains("LORVITOR");
			itemIcons[index].lorvitorMark.cachedGameObject.SetActive(isLorvitor);
        }
    }

	private void SetRankingImage()
	{
		// If the image code has no table entry, the sprite keeps its previous atlas and name.
		Image image = EodGameDatascriptManager.Get.ImageTable.GetData(m_guildRankingTable.iconImageCode);
		if (image != null)
		{
			SetRankingIcoonImage(image.atlasName,image.fileName);		
		}
	}

	private void SetRankingIcoonImage(string filePath,string fileName)
	{
		itemIcon.atlas=EodDataManager.Get.GetAtlas(filePath);
		itemIcon.spriteName=fileName;
	}


    public void OnClickClose()
    {
        if (Input.touchCount > 1)
        {
            return;
        }
    }
}
