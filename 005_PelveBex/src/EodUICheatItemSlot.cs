/*
 * Shows one clickable row in a cheat list that holds an item, a mission or an achievement,
 * together with the panel that built it. Each SetEodUICheatItemSlot overload stores its data and
 * parent and fills the label with the localized name. The matching OnClick handler later hands the
 * stored data back to that parent. Only the item overload activates the game object and sets the
 * label colour.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness;
using static PelveBex.EvilOfDarkness.Define.Character;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Result;
using static PelveBex.EvilOfDarkness.TableEnum;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Define;
using Item = PelveBex.EvilOfDarkness.GameDatascript.Item;
using Mission = PelveBex.EvilOfDarkness.GameDatascript.Mission;
using Achievement = PelveBex.EvilOfDarkness.GameDatascript.Achievement;

public sealed class EodUICheatItemSlot : MonoBehaviour
{
    public UILabel labelItemName;

    /// <summary>
    /// Each overload sets one of these fields. The other two stay null unless another overload is
    /// called on the same slot, so their click handlers return early.
    /// </summary>
    Item itemData = null;
    Mission missionData = null;
    Achievement achievementData = null;

    EodUICheatItemCreate parent = null;
    EodUICheatMission missionParent = null;
    EodUICheatAchievement achievementParent = null;

    #region MONO BEHAVIOUR METHODS

    void Awake()
    {
    }

    void Start()
    {
    }
    void Initialize()
    {
    }

    #endregion

    #region USER METHODS

    public void SetEodUICheatItemSlot(Item itemData, EodUICheatItemCreate parent)
    {
        gameObject.SetActive(true);
        this.itemData = itemData;
        this.parent = parent;
        // A null item leaves the label text and colour as they were.
        if (this.itemData != null)
            SetItemName();
    }

    public void SetEodUICheatItemSlot(Mission missionData, EodUICheatMission parent)
    {
        this.missionParent = parent;
        this.missionData = missionData;
        if (missionData != null)
        {
            labelItemName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(missionData.nameTextKey);
        }
    }

    public void SetEodUICheatItemSlot(Achievement achievementData, EodUICheatAchievement parent)
    {
        this.achievementParent = parent;
        this.achievementData = achievementData;
        if (achievementData != null)
        {
            labelItemName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(achievementData.nameTextKey);
        }
    }

    public void OnClickItem()
    {
        if (itemData == null)
            return;
        parent.SetItemData(itemData);
    }

    public void OnClickMissionSlot()
    {
        if (missionData == null)
            return;
        missionParent.MissionData = missionData;
    }

    public void OnClickAchievementSlot()
    {
        if (achievementData == null)
            return;
        achievementParent.AchievementData = achievementData;
    }

    void SetItemName()
    {
        if (itemData == null)
            return;
        // Newlines are removed so a multi-line name fits on one row.
        labelItemName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(itemData.nameTextKey).Replace("\n", string.Empty);

        // These three divisions show in white instead of a grade colour.
        if (itemData.itemDivision == eItemDivision.CostumeChest || itemData.itemDivision == eItemDivision.Den || itemData.itemDivision == 
                    eItemDivision.SkullChest)
            labelItemName.color = Color.white;
        else
        {
            // Grades below 1 are treated as 1, so the index below is never negative. Grade 0 uses
            // ItemGradeColor[0] and grade 3 uses ItemGradeColor[2].
            int grade = itemData.itemGrade < 1 ? 1 : itemData.itemGrade;
            labelItemName.color = EodDataManager.Get.ItemGradeColor[grade-1];
        }
        // This runs after the colour is chosen, so the placeholder keeps that colour.
        if (string.IsNullOrEmpty(labelItemName.text))
        {
            labelItemName.text = "nameTextKey empty";
        }
    }

    #endregion
}
