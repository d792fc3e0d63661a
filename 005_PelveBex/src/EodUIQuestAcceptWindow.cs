/*
 * Fills and shows the quest acceptance window from the quest manager's current main quest. The
 * title and description come from the text table in the current language, and up to two reward
 * slots each get a count label and an image. SetEodUIQuestAcceptWindow is the entry point: it
 * activates the object, then runs the four setters. Accept marks the AcceptQuest kind as Completed
 * in the manager and hides the window. Cancel asks the manager to cancel the quest and hides it as
 * well.
 */
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using System;
using UnityEngine;

public sealed class EodUIQuestAcceptWindow : MonoBehaviour
{
    /// <summary>
    /// Both properties read through the manager singleton on every access, so each setter sees
    /// whatever quest the manager holds at that moment, not a copy taken when the window opened.
    /// </summary>
    private QuestTitleInfo MainQuestData { get { return EodQuestManager.Get.MainQuestData; } }
    private QuestData.Unit questUnitData { get { return EodQuestManager.Get.QuestUnitData; } }

    [SerializeField]
    public UILabel labelQuestName;
    [SerializeField]
    public UILabel labelQuestDescription;

    /// <summary>
    /// Groups the widgets of one reward slot so both slots can be wired in the inspector and filled
    /// by the same steps.
    /// </summary>
    [Serializable]
    public class QuestRewardIcon
    {
        public GameObject root;
        public UISprite spriteRewardIcon;
        public UITexture textureRewardIcon;
        public UITexture textureRewardIconBack;
        public UILabel labelRewardCount;
    }

    [SerializeField]
    public QuestRewardIcon firstRewardIcon;
    [SerializeField]
    public QuestRewardIcon secondRewardIcon;

    private void Awake()
    {
    }

    private void Start()
    {
    }

    public void SetEodUIQuestAcceptWindow()
    {
        // Protection exception
        if (MainQuestData == null)
        {
            // With no main quest the window keeps its current active state and no label is
            // changed.
            return;
        }

        this.gameObject.SetActive(true);

        this.SetQuestName();
        this.SetQuestDescription();
        this.SetFirstRewardIcon();
        this.SetSecondRewardIcon();
    }

    private void SetQuestName()
    {
        labelQuestName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(MainQuestData.textQuestTitleCode);
    }

    private void SetQuestDescription()
    {
        labelQuestDescription.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(MainQuestData.textQuestDescriptionCode);
    }

    private void SetFirstRewardIcon()
    {
        // An id of zero or below means there is no first reward, and the slot is left exactly as
        // it was.
        if (MainQuestData.rewardItemInfo > 0)
        {
            Item itemData = EodGameDatascriptManager.Get.ItemTable.GetData(MainQuestData.rewardItemInfo);

            if (itemData != null)
            {
                // Swords and servants show only the grouped count, so 1234 becomes "1,234" in a
                // culture that groups with commas. Other items show "x", the count and the
                // localized name, e.g. "x3 " followed by the name.
                if (itemData.equipType == eEquipType.Sword || itemData.equipType == eEquipType.Servant )
                {
                    firstRewardIcon.labelRewardCount.text = this.MainQuestData.rewardItemCount.ToString("#,##0");
                }
                else
                {
                    firstRewardIcon.labelRewardCount.text = string.Format("x{0} {1}", this.MainQuestData.rewardItemCount, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(itemData.nameTextKey));
                }
            }

            // The image is keyed by the reward id alone, so it is set even when the item lookup
            // returned null and no count label was written.
            EodUIBase.SetImage(MainQuestData.rewardItemInfo, firstRewardIcon.textureRewardIcon, firstRewardIcon.textureRewardIconBack, firstRewardIcon.spriteRewardIcon);
        }
    }

    private void SetSecondRewardIcon()
    {
        // The second slot's root is hidden when its id is not positive, so an empty second reward
        // does not show at all.
        secondRewardIcon.root.SetActive(MainQuestData.rewardItem2Info > 0);
        if (MainQuestData.rewardItem2Info > 0)
        {
            Item itemData = EodGameDatascriptManager.Get.ItemTable.GetData(MainQuestData.rewardItem2Info);

            if (itemData != null)
            {
                if (itemData.equipType == eEquipType.Sword || itemData.equipType == eEquipType.Servant)
                {
                    secondRewardIcon.labelRewardCount.text = this.MainQuestData.rewardItem2Count.ToString("#,##0");
                }
                else
                {
                    secondRewardIcon.labelRewardCount.text = string.Format("x{0} {1}", this.MainQuestData.rewardItem2Count, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(itemData.nameTextKey));
                }
            }

            EodUIBase.SetImage(MainQuestData.rewardItem2Info, secondRewardIcon.textureRewardIcon, secondRewardIcon.textureRewardIconBack, secondRewardIcon.spriteRewardIcon);
        }
    }

    public void OnClickAccept()
    {
        // A press made with two or more fingers on the screen is ignored, so a multi-touch gesture
        // does not accept the quest.
        if (Input.touchCount > 1)
        {
            return;
        }

        EodQuestManager.Get.SetState(eQuestKindType.AcceptQuest, EodQuestEvent.eQuestState.Completed, -1);
        this.gameObject.SetActive(false);
    }

    public void OnClickCancel()
    {
        // Same multi-touch guard as accept, so cancelling also needs a single touch.
        if (Input.touchCount > 1)
        {
            return;
        }

        EodQuestManager.Get.CancelQuest();
        this.gameObject.SetActive(false);
    }
}
