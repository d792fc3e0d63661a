/*
 * Shows the reward list for the stage window that is open. Initialize stores the reward codes and
 * the selected class, then builds the data list and then the slots. SetRewardItemList picks a
 * reward table by the current scene UI state and appends two optional extra reward sets.
 * CreateRewardItemSlot turns each entry with a listed equip type into a child slot under the grid.
 * Hiding the window destroys the slots and empties the data list, so Initialize has to run again
 * before the next showing has anything to display.
 */
using System.Collections.Generic;
using PelveBex.EvilOfDarkness;
using static PelveBex.EvilOfDarkness.Define.Character;
using PelveBex.EvilOfDarkness.GameDatascript;
using static PelveBex.EvilOfDarkness.GameDatascript.AddReward;
using PelveBex.EvilOfDarkness.Data;
using UnityEngine;
using Lightning;

public sealed class EodUIRewardItem : EodUIBase
{
    /// <summary>
    /// Kept so other code can reach the popup that owns this list; nothing in this class reads it.
    /// </summary>
    public EodUIStageInformationPopup           m_mainParent;
    public UIGrid                               m_UIGrid;
    public UIPanel                              m_RewardItemPanel;
    /// <summary>
    /// Reward entries in display order: main rewards, then "other" rewards, then add-reward group
    /// rewards. Each CreateRewardItemSlot pass rebuilds the slots from this list.
    /// </summary>
    public List<CRewardItemData>                m_RewardItemDataList                = new List<CRewardItemData>();
    /// <summary>
    /// Slots created by the last CreateRewardItemSlot pass, kept so DeleteItemSlot can destroy
    /// them. It must be non-null before any delete or create pass runs.
    /// </summary>
    public List<EodUIRewardItemSlot>            m_RewardItemSlotList;
    public int                                  m_SlotMaxCount                      = 30;
    /// <summary>
    /// Key searched in the scene's reward table, together with the class, for the main rewards.
    /// </summary>
    private int                                 m_RewardGeneralCode;
    /// <summary>
    /// Second key for the same reward table. A value of zero or less adds nothing.
    /// </summary>
    private int                                 m_OtherRewardGeneralCode;
    /// <summary>
    /// Group key for the add-reward table, used in every listed scene. A value of zero or less adds
    /// nothing.
    /// </summary>
    private int                                 m_addRewardGroupCode;
    private bool                                m_CheckCreateRewardItem;
    /// <summary>
    /// Class read once in Initialize, so the main and "other" lookups both filter by the same
    /// class.
    /// </summary>
    private eClass                              m_eClassType;

    // Use this for initialization
    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    override public void SetVisible(bool visible)
    {
        // The base class handles the actual show or hide. Showing adds nothing extra here, because
        // the contents come only from Initialize.
        base.SetVisible(visible);

        if(visible == true)
        {

        }
        else
        {
            // Destroying the slots and clearing the data on hide means a reopened window never
            // shows the previous stage's rewards.
            DeleteItemSlot();
            m_RewardItemDataList.Clear();
        }
    }

    private void DeleteItemSlot()
    {
        // Any spring motion on the scroll panel is stopped before its contents are removed.
        // Otherwise it could keep moving the panel toward a target that belongs to the old
        // contents.
        SpringPanel springPanel = m_RewardItemPanel.GetComponent<SpringPanel>();
        if (springPanel != null)
        {
            springPanel.enabled = false;
        }

        foreach(EodUIRewardItemSlot item in m_RewardItemSlotList)
        {
            // DestroyImmediate removes the slot at once rather than at the end of the frame. The
            // grid will not find the old children when it is laid out again in the same frame.
            DestroyImmediate(item.gameObject);
        }

        // Emptying the list keeps it matched to the destroyed slots, so a second delete pass finds
        // nothing to destroy.
        m_RewardItemSlotList.Clear();
    }

    public void Initialize(int nRewardGeneralCode, int nOtherGeneralCode, int addRewardGroupCode)
    {
        // The clear matters for scene states that no case handles: their entries are never
        // reassigned, so the list stays empty and no slots are made.
        m_RewardItemDataList.Clear();
        m_RewardGeneralCode     = nRewardGeneralCode;
        m_OtherRewardGeneralCode= nOtherGeneralCode;
        m_addRewardGroupCode    = addRewardGroupCode;
        // The class is captured before the lookups below, which depend on it.
        m_eClassType            = EodDataManager.Get.selectClassType;

        // Data must be built before slots, since CreateRewardItemSlot walks this list.
        SetRewardItemList();
        CreateRewardItemSlot();
    }

    private void SetRewardItemList()
    {
        // Each case searches its own table with the main code and class, then converts the rows to
        // CRewardItemData. The "other" and add-reward sets follow, each only when its code is
        // positive. For example, with the main code set, "other" code 0 and group code 7 in
        // StageWindow, the list holds the stage rewards followed by the rows of add-reward group
        // 7.
        switch (EodSceneManager.Get.eNowSceneUIState)
        {
            case TableEnum.eNowSceneUIState.StageWindow:
            {
                List<StageReward> listStageReward   = EodGameDatascriptManager.Get.StageRewardTable.Search(m_RewardGeneralCode, m_eClassType);
                m_RewardItemDataList                = EodGameDatascriptManager.Get.StageRewardTable.ConvertToRewardItems(listStageReward);

                if(m_OtherRewardGeneralCode > 0)
                {
                    // The appended rows come from the same table as the main rewards, looked up
                    // with the second code.
                    m_RewardItemDataList.AddRange(GetOtherRewardItemList());
                }
                else
                {
                }

                if(m_addRewardGroupCode > 0)
                {
                    // Add-reward rows go last, after the main and "other" rewards.
                    m_RewardItemDataList.AddRange(GetAddRewardItemList());
                }
                else
                {
                }
                break;
            }
            case TableEnum.eNowSceneUIState.EliteStageWindow:
            {
                List<EliteStageReward> listEliteStageReward = EodGameDatascriptManager.Get.EliteStageRewardTable.Search(m_RewardGeneralCode, m_eClassType);

                m_RewardItemDataList = EodGameDatascriptManager.Get.EliteStageRewardTable.ConvertToRewardItems(listEliteStageReward);

                if(m_OtherRewardGeneralCode > 0)
                {
                    m_RewardItemDataList.AddRange(GetOtherRewardItemList());
                }
                else
                {
                }

                if (m_addRewardGroupCode > 0)
                {
                    m_RewardItemDataList.AddRange(GetAddRewardItemList());
                }
                else
                {
                }
                break;
            }
            case TableEnum.eNowSceneUIState.RiftStageWindow:
            {
                List<RiftStageReward> listStageReward    = EodGameDatascriptManager.Get.RiftStageRewardTable.Search(m_RewardGeneralCode, m_eClassType);
                m_RewardItemDataList    = EodGameDatascriptManager.Get.RiftStageRewardTable.ConvertToRewardItems(listStageReward);

                if(m_OtherRewardGeneralCode > 0)
                {
                    m_RewardItemDataList.AddRange(GetOtherRewardItemList());
                }
                else
                {
                }

                if(m_addRewardGroupCode > 0)
                {
                    m_RewardItemDataList.AddRange(GetAddRewardItemList());
                }
                else
                {
                }
                break;
            }
            case TableEnum.eNowSceneUIState.WeeklyBossStageWindow:
            {
                List<WeeklyStageReward> listStageReward = EodGameDatascriptManager.Get.WeeklyStageRewardTable.Search(m_RewardGeneralCode, m_eClassType);
                m_RewardItemDataList                    = EodGameDatascriptManager.Get.WeeklyStageRewardTable.ConvertToRewardItems(listStageReward);

                if(m_OtherRewardGeneralCode > 0)
                {
                    m_RewardItemDataList.AddRange(GetOtherRewardItemList());
                }
                else
                {
                }

                if(m_addRewardGroupCode > 0)
                {
                    m_RewardItemDataList.AddRange(GetAddRewardItemList());
                }
                else
                {
                }
                break;
            }
            case TableEnum.eNowSceneUIState.TranscendentStageWindow:
            {
                List<TranscendentStageReward> listStageReward   = EodGameDatascriptManager.Get.TranscendentStageRewardTable.Search(m_RewardGeneralCode, m_eClassType);
                m_RewardItemDataList = EodGameDatascriptManager.Get.TranscendentStageRewardTable.ConvertToRewardItems(listStageReward);

                if (m_OtherRewardGeneralCode > 0)
                {
                    m_RewardItemDataList.AddRange(GetOtherRewardItemList());
                }
                else
                {
                }

                if (m_addRewardGroupCode > 0)
                {
                    m_RewardItemDataList.AddRange(GetAddRewardItemList());
                }
                else
                {
                }
                break;
            }
            case TableEnum.eNowSceneUIState.GuardianRaidStageWindow:
            {
                List<GuardianRaidReward> listStageReward = EodGameDatascriptManager.Get.GuardianRaidRewardTable.Search(m_RewardGeneralCode, m_eClassType);
                m_RewardItemDataList = EodGameDatascriptManager.Get.GuardianRaidRewardTable.ConvertToRewardItems(listStageReward);

                if (m_OtherRewardGeneralCode > 0)
                {
                    m_RewardItemDataList.AddRange(GetOtherRewardItemList());
                }
                else
                {
                }

                if (m_addRewardGroupCode > 0)
                {
                    m_RewardItemDataList.AddRange(GetAddRewardItemList());
                }
                else
                {
                }
                break;
            }
        }
    }

    /// <summary>
    /// The same scene-to-table mapping as SetRewardItemList, but searched with the "other" code. In
    /// any unlisted scene state it returns an empty list, so the AddRange adds nothing.
    /// </summary>
    private List<CRewardItemData> GetOtherRewardItemList()
    {
        List<CRewardItemData> rewards = new List<CRewardItemData>();
        switch (EodSceneManager.Get.eNowSceneUIState)
        {
            case TableEnum.eNowSceneUIState.StageWindow:
            {
                List<StageReward> listStageReward   = EodGameDatascriptManager.Get.StageRewardTable.Search(m_OtherRewardGeneralCode, m_eClassType);
                rewards    = EodGameDatascriptManager.Get.StageRewardTable.ConvertToRewardItems(listStageReward);
                break;
            }
            case TableEnum.eNowSceneUIState.EliteStageWindow:
            {
                List<EliteStageReward> listEliteStageReward = EodGameDatascriptManager.Get.EliteStageRewardTable.Search(m_OtherRewardGeneralCode, m_eClassType);

                rewards = EodGameDatascriptManager.Get.EliteStageRewardTable.ConvertToRewardItems(listEliteStageReward);
                break;
            }
            case TableEnum.eNowSceneUIState.RiftStageWindow:
            {
                List<RiftStageReward> listStageReward    = EodGameDatascriptManager.Get.RiftStageRewardTable.Search(m_OtherRewardGeneralCode, m_eClassType);
                rewards    = EodGameDatascriptManager.Get.RiftStageRewardTable.ConvertToRewardItems(listStageReward);
                break;
            }
            case TableEnum.eNowSceneUIState.WeeklyBossStageWindow:
            {
                List<WeeklyStageReward> listStageReward = EodGameDatascriptManager.Get.WeeklyStageRewardTable.Search(m_OtherRewardGeneralCode, m_eClassType);
                rewards = EodGameDatascriptManager.Get.WeeklyStageRewardTable.ConvertToRewardItems(listStageReward);
                break;
            }
            case TableEnum.eNowSceneUIState.TranscendentStageWindow:
            {
                List<TranscendentStageReward> listStageReward   = EodGameDatascriptManager.Get.TranscendentStageRewardTable.Search(m_OtherRewardGeneralCode, m_eClassType);
                rewards     = EodGameDatascriptManager.Get.TranscendentStageRewardTable.ConvertToRewardItems(listStageReward);
                break;
            }
            case TableEnum.eNowSceneUIState.GuardianRaidStageWindow:
            {
                List<GuardianRaidReward> listStageReward = EodGameDatascriptManager.Get.GuardianRaidRewardTable.Search(m_OtherRewardGeneralCode, m_eClassType);
                rewards = EodGameDatascriptManager.Get.GuardianRaidRewardTable.ConvertToRewardItems(listStageReward);
                break;
            }
        }

        return rewards;
    }

    /// <summary>
    /// Each case makes the same call: the add-reward table is not tied to the scene. The switch
    /// only decides whether a listed scene state is active. In any other state the result is empty.
    /// </summary>
    private List<CRewardItemData> GetAddRewardItemList()
    {
        List<CRewardItemData> rewards = new List<CRewardItemData>();
        switch (EodSceneManager.Get.eNowSceneUIState)
        {
            case TableEnum.eNowSceneUIState.StageWindow:
            {
                List<GroupType> groups = EodGameDatascriptManager.Get.AddRewardTable.GetListGroupType(m_addRewardGroupCode);
                rewards = EodGameDatascriptManager.Get.AddRewardTable.ConvertToRewardItems(groups);
                break;
            }
            case TableEnum.eNowSceneUIState.EliteStageWindow:
            {
                List<GroupType> groups = EodGameDatascriptManager.Get.AddRewardTable.GetListGroupType(m_addRewardGroupCode);
                rewards = EodGameDatascriptManager.Get.AddRewardTable.ConvertToRewardItems(groups);
                break;
            }
            case TableEnum.eNowSceneUIState.RiftStageWindow:
            {
                List<GroupType> groups = EodGameDatascriptManager.Get.AddRewardTable.GetListGroupType(m_addRewardGroupCode);
                rewards = EodGameDatascriptManager.Get.AddRewardTable.ConvertToRewardItems(groups);
                break;
            }
            case TableEnum.eNowSceneUIState.WeeklyBossStageWindow:
            {
                List<GroupType> groups = EodGameDatascriptManager.Get.AddRewardTable.GetListGroupType(m_addRewardGroupCode);
                rewards = EodGameDatascriptManager.Get.AddRewardTable.ConvertToRewardItems(groups);
                break;
            }
            case TableEnum.eNowSceneUIState.TranscendentStageWindow:
            {
                List<GroupType> groups = EodGameDatascriptManager.Get.AddRewardTable.GetListGroupType(m_addRewardGroupCode);
                rewards = EodGameDatascriptManager.Get.AddRewardTable.ConvertToRewardItems(groups);
                break;
            }
            case TableEnum.eNowSceneUIState.GuardianRaidStageWindow:
            {
                List<GroupType> groups = EodGameDatascriptManager.Get.AddRewardTable.GetListGroupType(m_addRewardGroupCode);
                rewards = EodGameDatascriptManager.Get.AddRewardTable.ConvertToRewardItems(groups);
                break;
            }
        }

        return rewards;
    }

    private void CreateRewardItemSlot()
    {
        // Old slots are removed first, so repeated Initialize calls do not stack slots in the
        // grid.
        DeleteItemSlot();

        // The template for every slot. If it cannot be created, the method returns before any slot
        // is added and before the grid is repositioned, leaving the grid empty.
        GameObject slot = EodUIManager.Get.CreateSubUI("RewardItemSlot");

        if(slot == null)
        {
            return;
        }

        for(int i=0; i<m_RewardItemDataList.Count; i++)
        {
            // Only the listed equip types get a slot. Any other type is skipped without a
            // placeholder.
            switch(m_RewardItemDataList[i].EquipType)
            {
                case eEquipType.Weapon:
                case eEquipType.UpperArmor:
                case eEquipType.LowerArmor:
                case eEquipType.Belt:
                case eEquipType.Boots:
                case eEquipType.Amulet:
                case eEquipType.Ring:
                case eEquipType.Genetic_Earring:
                case eEquipType.Genetic_Brooch:
                case eEquipType.Genetic_Necklace:
                case eEquipType.Genetic_Ring:
                case eEquipType.ChoiceRewardItemBox:
                case eEquipType.AdvancedChoiceRewardItemBox:
                case eEquipType.PremiumChoiceRewardItemBox:
                case eEquipType.redMiracleOrb:
                case eEquipType.fairyMiracleOrb:
                case eEquipType.RedAwakeningCoin:
                case eEquipType.BlueAwakeningCoin:
                case eEquipType.PurpleAwakeningCoin:
                case eEquipType.FairyAwakeningCoin:
                case eEquipType.RedGrowthCoin:
                case eEquipType.BlueGrowthCoin:
                case eEquipType.PurpleGrowthCoin:
                case eEquipType.FairyGrowthCoin:
                case eEquipType.RandomRewardItemBox:
                case eEquipType.AdvancedRandomRewardItemBox:
                case eEquipType.PremiumRandomRewardItemBox:
                case eEquipType.CombinationBoxRandom:
                case eEquipType.CombinationBoxSelected:
                {
                    // Each slot is a copy of the template, parented to the grid.
                    GameObject obj              = NGUITools.AddChild(m_UIGrid.gameObject, slot);
                    EodUIRewardItemSlot item    = obj.GetComponent<EodUIRewardItemSlot>();
                    // The slot index is the entry's position in the data list, so skipped entries
                    // leave gaps. With entries 0, 1 and 2, where entry 1 has an unlisted type, the
                    // slots get indices 0 and 2.
                    item.SetRewardItemSlot(i, m_RewardItemDataList[i]);
                    // Resetting the local transform gives every slot the same starting point
                    // before the grid places it.
                    item.transform.localPosition = Vector3.zero;
                    item.transform.localRotation = Quaternion.identity;
                    item.transform.localScale = Vector3.one;

                    m_RewardItemSlotList.Add(item);
                    break;
                }
            }
        }

        EodUIDragPanel dragPanel = m_RewardItemPanel.GetComponent<EodUIDragPanel>();

        if (dragPanel != null)
        {
            // The drag panel is told it has stopped moving once the new contents are in place.
            dragPanel.OnStoppedMoving();

            // The Guardian Raid check reads the state manager rather than the scene UI state used
            // above. Only in that state is the panel position also reset.
            if (EodStateManager.Get.GetNowState() == eStatePosition.GuardianRaidStageWindow)
            {
                dragPanel.ResetPositon();
            }
        }

        // This asks the NGUI grid to lay out its children again on its next update, which spreads
        // the newly added slots out instead of leaving them stacked at the origin.
        m_UIGrid.repositionNow = true;
    }
}
