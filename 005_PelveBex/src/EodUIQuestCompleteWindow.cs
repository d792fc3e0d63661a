/*
 * Shows the main quest's rewards when a quest completes. SetEodUIQuestCompleteWindow activates the
 * window and fills up to two reward slots with the amount or the item name and the item image. The
 * quest data is read fresh from the quest manager on each access. OnClickComplete reports the
 * completed state to the quest manager and then hides the window.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Data;

public sealed class EodUIQuestCompleteWindow :  MonoBehaviour
{
    // Fields
    public QuestRewardIcon firstRewardIcon;

    public QuestRewardIcon secondRewardIcon;

    // Properties
    QuestTitleInfo MainQuestData
    {
        get
        {
            // Assumed non-null by both reward setters, which read it without a check.
            return EodQuestManager.Get.MainQuestData;
        }
    }

    QuestData.Unit questUnitData
    {
        get
        {
            return EodQuestManager.Get.QuestUnitData;
        }
    }

    #region Methods
    private void Awake()
    {
	}
		
	private void Start()
	{
    }
    
    public void SetEodUIQuestCompleteWindow()
    {
        this.gameObject.SetActive(true);
        SetFirstRewardIcon();
        SetSecondRewardIcon();
    }

    // Private Methods
    void SetFirstRewardIcon()
    {
        // The first slot is filled only for a positive reward id and is never hidden.
        if (MainQuestData.rewardItemInfo > 0)
        {
            var item = EodGameDatascriptManager.Get.ItemTable.GetData(MainQuestData.rewardItemInfo);
            if (item != null)
            {
                // EXP and ADENA show a separated amount such as "1,200". Other items show a count
                // and localized name, such as "x2 " followed by the name.
                if (item.equipType == eEquipType.EXP || item.equipType == eEquipType.ADENA)
                {
                    this.firstRewardIcon.labelRewardCount.text = MainQuestData.rewardItemCount.ToString("#,##0");
                }
                else
                {
                    this.firstRewardIcon.labelRewardCount.text = string.Format("x{0} {1}",
                       MainQuestData.rewardItemCount,
                       EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(item.nameTextKey));
                }
            }

            // The image is set even when the item lookup returns null.
            EodUIBase.SetImage(MainQuestData.rewardItemInfo,
                firstRewardIcon.textureRewardIcon,
                firstRewardIcon.textureRewardIconBack,
                firstRewardIcon.spriteRewardIcon);
        }
    }

    void SetSecondRewardIcon()
    {
        // The second slot is shown only when a second reward exists.
        this.secondRewardIcon.root.SetActive(MainQuestData.rewardItem2Info > 0);
        if (MainQuestData.rewardItem2Info > 0)
        {
            var item = EodGameDatascriptManager.Get.ItemTable.GetData(MainQuestData.rewardItem2Info);
            if (item != null)
            {
                if (item.equipType == eEquipType.EXP || item.equipType == eEquipType.ADENA)
                {
                    this.secondRewardIcon.labelRewardCount.text = MainQuestData.rewardItem2Count.ToString("#,##0");
                }
                else
                {
                    this.secondRewardIcon.labelRewardCount.text = string.Format("x{0} {1}",
                        MainQuestData.rewardItem2Count,
                        EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(item.nameTextKey));
                }
            }
           
            EodUIBase.SetImage(MainQuestData.rewardItem2Info,
                this.secondRewardIcon.textureRewardIcon,
                this.secondRewardIcon.textureRewardIconBack,
                this.secondRewardIcon.spriteRewardIcon);
        }
    }
    #endregion

    #region Defines
    [System.Serializable]
    public class QuestRewardIcon
    {
        public GameObject root;

        public UISprite spriteRewardIcon;

        public UITexture textureRewardIcon;

        public UILabel labelRewardCount;

        public UITexture textureRewardIconBack;
    }
    #endregion

    #region NGUI handlers
    public void OnClickComplete()
    {
        // A tap made while more than one touch is down is ignored.
        if (Input.touchCount > 1)
            return;

        // Completion is reported to the quest manager before the window hides itself.
        EodQuestManager.Get.SetState(eQuestKindType.CompleteQuest, PelveBex.EvilOfDarkness.Data.EodQuestEvent.eQuestState.Completed, -1);
        this.gameObject.SetActive(false);
    }
    #endregion
}
