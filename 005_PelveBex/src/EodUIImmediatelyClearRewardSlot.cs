/*
 * Builds one row of a clear-reward popup: a title label showing an inning count, and a grid of
 * reward item slots cloned from a sub-UI template for each equipment and worth entry in a server
 * Reward message. SetEodUIImmediatelyClearRewardSlot must run first, because it stores the parent
 * popup that SetScale's coroutine later flags for repositioning, and DeleteItemSlot tears down the
 * slots it created. The file also holds table-driven routines that roll rewards locally for the
 * current stage mode and credit them to a CharacterInfo. In those routines, LotteryRewardItems (or
 * the rift drop loop) fills m_RewardItemDataList, and the Set*ItemData methods turn those rows
 * into ItemInfo objects. They add each one to the character and append it to m_RewardItemList. The
 * stage lookups all key on m_GeneralTypeCode and branch on m_eGameType.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using PelveBex;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using static PelveBex.EvilOfDarkness.TableEnum;

using CodeStage.AntiCheat;

using Protocol = PelveBex.EvilOfDarkness.Protocol;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;


/// <summary>
/// Unity component for one reward row; it owns the item slot objects it adds under m_UIGrid.
/// </summary>
public sealed class EodUIImmediatelyClearRewardSlot : MonoBehaviour
{

    /// <summary>
    /// Popup that owns this row; stored by SetEodUIImmediatelyClearRewardSlot and read by ScaleSlot
    /// (m_UpdateReposition) and SetIncreaseItemData (m_eStageType), so those calls need the setter
    /// to have run first.
    /// </summary>
    private EodUIImmediatelyClearRewardPopup m_Parent;
    /// <summary>
    /// Every item slot is added as a child of this grid, and setting repositionNow asks it to lay
    /// the children out again.
    /// </summary>
    public UIGrid m_UIGrid;

    /// <summary>
    /// Holds the formatted inning title, or an empty string when the inning count is zero or less.
    /// </summary>
    public UILabel m_LabelInningDesc;

    /// <summary>
    /// Set before SetTitle runs, because SetTitle formats this value into the label.
    /// </summary>
    private int m_InningCount;
    /// <summary>
    /// Row key that the stage lookups pass to the Stage, EliteStage, RiftStage, WeeklyStage and
    /// TranscendentStage tables.
    /// </summary>
    private int m_GeneralTypeCode;

    /// <summary>
    /// Rewards that the Set*ItemData methods produce and credit; SetIncreaseItemData appends a
    /// bonus copy of each existing entry.
    /// </summary>
    private List<ItemInfo> m_RewardItemList = new List<ItemInfo>();
    /// <summary>
    /// Reward table rows picked for the current grant; LotteryRewardItems clears it before picking,
    /// while the rift branch in SetBonusRewardItemData only appends to it.
    /// </summary>
    private List<CRewardItemData> m_RewardItemDataList = new List<CRewardItemData>();
    /// <summary>
    /// Slot components created by SetEodUIImmediatelyClearRewardSlot, kept so DeleteItemSlot can
    /// destroy their game objects.
    /// </summary>
    private List<EodUIClearRewardItemSlot> m_EodUIClearRewardItemSlotList = new List<EodUIClearRewardItemSlot>();

    /// <summary>
    /// Delay in seconds that ScaleSlot waits before flagging the parent to reposition.
    /// </summary>
    private float deleteTime = 0.5f;

    /// <summary>
    /// Becomes true only at the end of ScaleSlot; Initialize resets it to false.
    /// </summary>
    private bool m_CheckStart = false;
    /// <summary>
    /// Reset to false by Initialize.
    /// </summary>
    private bool m_CheckCreateSlot = false; 
    private bool m_CheckCreateStart = false;

    /// <summary>
    /// Stage mode that picks which stage and reward tables the lookup methods read; modes without a
    /// case fall back to each method's default value.
    /// </summary>
    private eInGameMode m_eGameType;


    private void Awake()
    {
    }

    private void Start()
    {

    }

    private void Update()
    {

    }

    /// <summary>
    /// Destroys every slot this row created, so the next SetEodUIImmediatelyClearRewardSlot call
    /// starts from an empty grid.
    /// </summary>
    public void DeleteItemSlot()
    {
        foreach (EodUIClearRewardItemSlot items in m_EodUIClearRewardItemSlotList) 
        {
            GameObject.Destroy(items.gameObject);
        }
        // Cleared after the loop rather than inside it, because changing a List during foreach
        // throws; Unity defers the actual destruction to the end of the frame.
        m_EodUIClearRewardItemSlotList.Clear();
    }

    /// <summary>
    /// Resets the label and flags but leaves the created slots in place; call DeleteItemSlot to
    /// remove them.
    /// </summary>
    public void Initialize()
    {
        InitializeText();

        m_CheckStart = false;
        m_CheckCreateSlot = false;
    }

    void InitializeText()
    {
        m_LabelInningDesc.text = string.Empty;
    }

    /// <summary>
    /// 슬롯 생성
    /// protocol.reward 로 생성
    /// </summary> 
    public void SetEodUIImmediatelyClearRewardSlot( EodUIImmediatelyClearRewardPopup parent, Protocol.Common.Data.Reward reward, bool isBonus, int inningCount)
    {
        // Equipment slots come first and worth slots after them, in array order; with isBonus, one
        // entry gets BonusCheck so its slot can be marked as the bonus.
        m_Parent = parent;

        m_InningCount = inningCount;

        // Must come after m_InningCount is stored, since SetTitle formats that value.
        SetTitle();

        if (reward != null) 
        {
            // One template object is fetched and cloned for every entry; if it comes back null, no
            // slots are created but the title has already been set.
            GameObject slotItem = EodUIManager.Get.CreateSubUI("ClearRewardItem");
            if (slotItem == null)
            {
                return;
            }

            // Index of the last equipment entry, used to pick the bonus slot; for example, 3
            // equipments give 2, and a null array gives -1.
            int rewardCount = (reward.rewardEquipments == null ? 0 : reward.rewardEquipments.Length) - 1;
            int count = 0;

            if (reward.rewardEquipments != null)
            {
                foreach (Protocol.Common.Data.EquipmentItem item in reward.rewardEquipments)
                {
                    ItemInfo equipmentItemInfo = new ItemInfo(item, null, false);

                    // Only the last equipment is flagged: with 3 entries, count reaches 2 on the
                    // third pass and matches rewardCount.
                    if (isBonus && rewardCount == count)
                    {
                        equipmentItemInfo.BonusCheck = true;
                    }

                    // NGUITools.AddChild instantiates a copy of the template under the grid, so
                    // the template itself stays unparented.
                    GameObject slot = NGUITools.AddChild(m_UIGrid.gameObject, slotItem); 
                      
                    EodUIClearRewardItemSlot itemSlot = slot.GetComponent<EodUIClearRewardItemSlot>();
                    // The running count is passed as the slot's position index.
                    itemSlot.SetClearRewardItem(count, equipmentItemInfo); 
                    m_EodUIClearRewardItemSlotList.Add(itemSlot); 

                    count++;
                }
            }

            // With no equipment, numbering restarts at 0 and rewardCount becomes the last index of
            // the worth array; otherwise count carries on after the equipment slots and
            // rewardCount keeps the equipment value.
            if (reward.rewardEquipments == null || reward.rewardEquipments.Length == 0)
            {
                count = 0;
                rewardCount = (reward.rewardWorthes == null ? 0 : reward.rewardWorthes.Length) - 1;
            }

            if (reward.rewardWorthes != null)
            {
                foreach (Protocol.Common.Data.Worth wrthes in reward.rewardWorthes)
                {
                    ItemInfo worthesInfo = new ItemInfo(wrthes, false);

                    // Special worths get no slot and do not advance count, so later slots keep
                    // consecutive indices.
                    if (worthesInfo.EquipType == eEquipType.Special)
                    {
                        continue;
                    }

                    // Compares against rewardCount minus one; for example, with no equipment and 4
                    // non-special worths, rewardCount is 3 and the worth shown at count 2 is
                    // flagged.
                    if (isBonus && rewardCount - 1 == count)
                    {
                        worthesInfo.BonusCheck = true;
                    }

                    GameObject slot = NGUITools.AddChild(m_UIGrid.gameObject, slotItem);

                    EodUIClearRewardItemSlot itemSlot = slot.GetComponent<EodUIClearRewardItemSlot>();
                    itemSlot.SetClearRewardItem(count, worthesInfo);
                    m_EodUIClearRewardItemSlotList.Add(itemSlot);
                    count++; 
                }
            }

            // Asks NGUI's UIGrid to lay out the new children again on its next update.
            m_UIGrid.repositionNow = true; 
             
        }
     
    }

    /// <summary>
    /// Runs ScaleSlot as a coroutine on this component; Unity stops it if the game object is
    /// deactivated first.
    /// </summary>
    public void SetScale()
    {
        StartCoroutine(ScaleSlot());
    }


    /// <summary>
    /// Waits deleteTime, raises the parent's reposition flag, then raises it again one frame later;
    /// m_CheckStart turns true only after both.
    /// </summary>
    IEnumerator ScaleSlot()
    {
        // WaitForSeconds uses scaled time, so with Time.timeScale at 0 this wait never finishes.
        yield return new WaitForSeconds(deleteTime);
        
        m_Parent.m_UpdateReposition = true;
        
        yield return null;

        m_Parent.m_UpdateReposition = true;

        m_CheckStart = true; 
    }

    /// <summary>
    /// Uses text id 21150 in the current language as a format string with the inning count as {0};
    /// for example, inning 3 fills the placeholder with 3.
    /// </summary>
    void SetTitle()
    {
        m_LabelInningDesc.text = string.Empty;

        if (m_InningCount > 0)
        {
            m_LabelInningDesc.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21150), m_InningCount);
        }

    }


    /// <summary>
    /// Gets this stage's reward rows for the character's class, rolls how many to grant, picks them
    /// by lottery, then builds an ItemInfo per picked row and credits it to the character by equip
    /// type.
    /// </summary>
    void SetRewardItemData(CharacterInfo characterInfo)
    {

        Character characterGeneralTableData = EodGameDatascriptManager.Get.CharacterTable.GetData(characterInfo.GeneralTypeCode);
        List<CRewardItemData> stageRewardItemDatas = GetRewardItemTableList(characterInfo);

        if (stageRewardItemDatas.Count > 0)
        {
            // Clamped to the number of rows: a roll of 5 against 3 rows becomes 3.
            int rewardItemCount = GetRewardItemCount();

            if (rewardItemCount >= stageRewardItemDatas.Count)
            {
                rewardItemCount = stageRewardItemDatas.Count;
            }
            
            // Only the listed modes run the lottery; any other mode leaves m_RewardItemDataList as
            // it was before this call.
            switch (m_eGameType)
            {
                case eInGameMode.NormalStage:
                case eInGameMode.EliteStage:
                case eInGameMode.TranscendentStage:
                case eInGameMode.WeeklyStage:
                case eInGameMode.SpecialWeeklyStage:
                case eInGameMode.RiftStage:
                    LotteryRewardItems(stageRewardItemDatas, rewardItemCount);
                    break;
            }
            
            if (m_RewardItemDataList.Count > 0)
            {
                for (int i = 0; i < m_RewardItemDataList.Count; i++)
                {
                    ItemInfo rewardItemInfo = new ItemInfo();

                    // Each new ItemInfo takes the lowest ID not in ItemRack, and only equipment is
                    // added to ItemRack below; so two non-equipment rewards in a row get the same
                    // ID.
                    rewardItemInfo.ID = GetTestItemID(characterInfo);
                    rewardItemInfo.GeneralTypeCode = m_RewardItemDataList[i].GeneralTypeCode;
                    rewardItemInfo.EquipType = m_RewardItemDataList[i].EquipType;
                    rewardItemInfo.ItemGrade = m_RewardItemDataList[i].Grade;
                    // The quantity is rolled separately for each picked row.
                    rewardItemInfo.Count = GetItemRewardCount(m_RewardItemDataList[i]);
                    rewardItemInfo.EnhanceLevel = 0;
                    rewardItemInfo.IsEquipCheck = false;
                    rewardItemInfo.PartModelCode = EodGameDatascriptManager.Get.ItemTable.GetData(rewardItemInfo.GeneralTypeCode).partModelCode;

                    // Equipment goes into ItemRack, RuneUseItem into material counts, and the
                    // consumable groups into worth counts; every listed type is appended to
                    // m_RewardItemList, while equip types without a case are left out of both.
                    switch (m_RewardItemDataList[i].EquipType)
                    {

                        case eEquipType.Weapon:
                        case eEquipType.Head:
                        case eEquipType.Top:
                        case eEquipType.Bottom:
                        case eEquipType.Shoes:
                        case eEquipType.Belt:
                        case eEquipType.Shoulder:
                        case eEquipType.Arm:
                        case eEquipType.Wing:
                        case eEquipType.Pet:
                        case eEquipType.Cape:
                            // Only logs a warning when the code has no ItemTable row; it changes
                            // nothing on the item.
                            SetItemSocketOption(rewardItemInfo);
                            characterInfo.ItemRack.Add(rewardItemInfo);
                            m_RewardItemList.Add(rewardItemInfo);
                            break;

                        case eEquipType.RuneUseItem:
                            characterInfo.AddMaterialCount(rewardItemInfo.GeneralTypeCode, rewardItemInfo.Count);
                            m_RewardItemList.Add(rewardItemInfo);
                            break;

                        case eEquipType.Expendables:
                        case eEquipType.EnhanceExpendables:
                        case eEquipType.SocketJewel:
                        case eEquipType.ScrollOption:
                            Item itemTableData = EodGameDatascriptManager.Get.ItemTable.GetData(rewardItemInfo.GeneralTypeCode);
                            // The worth count is credited only when the item exists in ItemTable,
                            // but the item is still appended to the list below.
                            if (itemTableData != null)
                            {
                                characterInfo.AddWorthesItemCount(rewardItemInfo.GeneralTypeCode, rewardItemInfo.Count);
                            }
                            else
                            {
                                Debug.LogWarning(string.Format("ItemTable 데이터가 없습니다. GeneralCode = {0}", rewardItemInfo.GeneralTypeCode));
                            }

                            m_RewardItemList.Add(rewardItemInfo);
                            break;

                        case eEquipType.PropertyExpendables:
                        case eEquipType.RechargeExpendables:
                        case eEquipType.MaterialBag:
                        case eEquipType.Crystal:
                            Item propertyTableData = EodGameDatascriptManager.Get.ItemTable.GetData(rewardItemInfo.GeneralTypeCode);
                            if (propertyTableData != null)
                            {
                                characterInfo.AddWorthesItemCount(rewardItemInfo.GeneralTypeCode, rewardItemInfo.Count);
                            }
                            else
                            {
                                Debug.LogWarning(string.Format("ItemTable 데이터가 없습니다. GeneralCode = {0}", rewardItemInfo.GeneralTypeCode));
                            }

                            m_RewardItemList.Add(rewardItemInfo);
                            break;
                    }
                }
            }
               
        }
    }

    /// <summary>
    /// Grants extra, bonus-marked rewards when the stage's bonus type is BonusRewardItemCount; the
    /// float bonus value is truncated, so 2.7 becomes 2 items.
    /// </summary>
    void SetBonusRewardItemData(CharacterInfo characterInfo)
    {
        // GetBonusValue gives a nonzero count only for Normal and Elite stages whose bonusType
        // matches; every other mode yields 0, which skips the whole method.
        int rewardItemBonusCount = (int)GetBonusValue(eBonusType.BonusRewardItemCount);

        if (rewardItemBonusCount > 0)
        {
            Character characterGeneralTableData = EodGameDatascriptManager.Get.CharacterTable.GetData(characterInfo.GeneralTypeCode);
            List<CRewardItemData> stageRewardItemDatas = GetRewardItemTableList(characterInfo);

            if (stageRewardItemDatas.Count > 0)
            {
                // Clamped so no more bonus items are asked for than there are reward rows.
                if (rewardItemBonusCount >= stageRewardItemDatas.Count)
                {
                    rewardItemBonusCount = stageRewardItemDatas.Count;
                }

                int rewardItemCount = rewardItemBonusCount;

                switch (m_eGameType)
                {
                    case eInGameMode.NormalStage:
                    case eInGameMode.EliteStage:
                    case eInGameMode.TranscendentStage:
                    case eInGameMode.WeeklyStage:
                    case eInGameMode.SpecialWeeklyStage:
                        // The lottery clears m_RewardItemDataList and fills it with
                        // rewardItemCount picks.
                        LotteryRewardItems(stageRewardItemDatas, rewardItemCount);
                        break;

                    // Each row is rolled on its own: Random.Range with floats returns a value from
                    // 1 to 101, and a row is kept when the roll is below its DropRate; for
                    // example, DropRate 30 keeps rolls from 1 up to 30, about 29 percent.
                    case eInGameMode.RiftStage:
                        foreach (CRewardItemData data in stageRewardItemDatas)
                        {
                            float dropRate = UnityEngine.Random.Range(1f, 101f);
                            if (dropRate < data.DropRate)
                            {
                                m_RewardItemDataList.Add(data);
                            }
                        }
                        break;
                }

                if (rewardItemBonusCount > 0)
                {
                    // Reads the first rewardItemBonusCount entries of m_RewardItemDataList in
                    // order, marking each as a bonus.
                    for (int i = 0; i < rewardItemBonusCount; i++)
                    {
                        ItemInfo rewardItemInfo = new ItemInfo();

                        rewardItemInfo.ID = GetTestItemID(characterInfo);
                        rewardItemInfo.GeneralTypeCode = m_RewardItemDataList[i].GeneralTypeCode;
                        rewardItemInfo.EquipType = m_RewardItemDataList[i].EquipType;
                        rewardItemInfo.ItemGrade = m_RewardItemDataList[i].Grade;
                        rewardItemInfo.Count = GetItemRewardCount(m_RewardItemDataList[i]);
                        rewardItemInfo.EnhanceLevel = 0;
                        rewardItemInfo.IsEquipCheck = false;
                        rewardItemInfo.BonusCheck = true;
                        rewardItemInfo.PartModelCode = EodGameDatascriptManager.Get.ItemTable.GetData(rewardItemInfo.GeneralTypeCode).partModelCode;


                        switch (m_RewardItemDataList[i].EquipType)
                        {

                            case eEquipType.Weapon:
                            case eEquipType.Head:
                            case eEquipType.Top:
                            case eEquipType.Bottom:
                            case eEquipType.Shoes:
                            case eEquipType.Belt:
                            case eEquipType.Shoulder:
                            case eEquipType.Arm:
                            case eEquipType.Wing:
                            case eEquipType.Pet:
                            case eEquipType.Cape:
                                SetItemSocketOption(rewardItemInfo);
                                characterInfo.ItemRack.Add(rewardItemInfo);
                                m_RewardItemList.Add(rewardItemInfo);
                                break;

                            case eEquipType.RuneUseItem:
                                characterInfo.AddMaterialCount(rewardItemInfo.GeneralTypeCode, rewardItemInfo.Count);
                                m_RewardItemList.Add(rewardItemInfo);
                                break;

                            case eEquipType.Expendables:
                            case eEquipType.EnhanceExpendables:
                            case eEquipType.SocketJewel:
                            case eEquipType.ScrollOption:
                                Item itemTableData = EodGameDatascriptManager.Get.ItemTable.GetData(rewardItemInfo.GeneralTypeCode);
                                if (itemTableData != null)
                                {
                                    characterInfo.AddWorthesItemCount(rewardItemInfo.GeneralTypeCode, rewardItemInfo.Count);
                                }
                                else
                                {
                                    Debug.LogWarning(string.Format("ItemTable 데이터가 없습니다. GeneralCode = {0}", rewardItemInfo.GeneralTypeCode));
                                }

                                m_RewardItemList.Add(rewardItemInfo);
                                break;

                            case eEquipType.PropertyExpendables:
                            case eEquipType.RechargeExpendables:
                            case eEquipType.MaterialBag:
                            case eEquipType.Crystal:
                                // In this method, property consumables are credited without the
                                // ItemTable check that the Expendables group uses.
                                characterInfo.AddWorthesItemCount(rewardItemInfo.GeneralTypeCode, rewardItemInfo.Count);
                                m_RewardItemList.Add(rewardItemInfo);
                                break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs only when the character holds PropertyExpendables and EodDataManager confirms an
    /// increase ticket for the parent's stage type; it then adds a bonus copy of every reward
    /// already in m_RewardItemList.
    /// </summary>
    void SetIncreaseItemData(CharacterInfo characterInfo)
    {
        if (characterInfo.GetWorthesItemCount(eEquipType.PropertyExpendables) > 0 && EodDataManager.Get.CheckIncreaseTicket(m_Parent.m_eStageType, eBonusType.BonusRewardItemCount) == true)
        {
            List<ItemInfo> tempItemInfos = new List<ItemInfo>();
            tempItemInfos = m_RewardItemList;
            // The count is captured before the loop, so copies appended during it are not copied
            // again; for example, 3 entries become 6.
            int rewardItemListCount = m_RewardItemList.Count;

            for (int i = 0; i < rewardItemListCount; i++)
            {
                ItemInfo rewardItemInfo = new ItemInfo();

                // Each copy gets a fresh ID from GetTestItemID rather than the source item's ID.
                rewardItemInfo.ID = GetTestItemID(characterInfo);
                rewardItemInfo.GeneralTypeCode = m_RewardItemList[i].GeneralTypeCode;
                rewardItemInfo.EquipType = m_RewardItemList[i].EquipType;
                rewardItemInfo.ItemGrade = m_RewardItemList[i].ItemGrade;
                // The quantity is copied, not rolled again, so each copy grants exactly the same
                // amount as its source.
                rewardItemInfo.Count = m_RewardItemList[i].Count;
                rewardItemInfo.EnhanceLevel = 0;
                rewardItemInfo.IsEquipCheck = false;
                rewardItemInfo.BonusCheck = true;
                rewardItemInfo.PartModelCode = EodGameDatascriptManager.Get.ItemTable.GetData(rewardItemInfo.GeneralTypeCode).partModelCode;

                switch (rewardItemInfo.EquipType)
                {
                    case eEquipType.Weapon:
                    case eEquipType.Head:
                    case eEquipType.Top:
                    case eEquipType.Bottom:
                    case eEquipType.Shoes:
                    case eEquipType.Belt:
                    case eEquipType.Shoulder:
                    case eEquipType.Arm:
                    case eEquipType.Wing:
                    case eEquipType.Pet:
                    case eEquipType.Cape:
                        SetItemSocketOption(rewardItemInfo);
                        characterInfo.ItemRack.Add(rewardItemInfo);
                        m_RewardItemList.Add(rewardItemInfo);
                        break;

                    case eEquipType.RuneUseItem:
                        characterInfo.AddMaterialCount(rewardItemInfo.GeneralTypeCode, rewardItemInfo.Count);
                        m_RewardItemList.Add(rewardItemInfo);
                        break;

                    case eEquipType.Expendables:
                    case eEquipType.EnhanceExpendables:
                    case eEquipType.SocketJewel:
                    case eEquipType.ScrollOption:
                        Item itemTableData = EodGameDatascriptManager.Get.ItemTable.GetData(rewardItemInfo.GeneralTypeCode);
                        if (itemTableData != null)
                        {
                            characterInfo.AddWorthesItemCount(rewardItemInfo.GeneralTypeCode, rewardItemInfo.Count);
                        }
                        else
                        {
                            Debug.LogWarning(string.Format("ItemTable 데이터가 없습니다. GeneralCode = {0}", rewardItemInfo.GeneralTypeCode));
                        }

                        m_RewardItemList.Add(rewardItemInfo);
                        break;

                    case eEquipType.PropertyExpendables:
                    case eEquipType.RechargeExpendables:
                    case eEquipType.MaterialBag:
                    case eEquipType.Crystal:
                        characterInfo.AddWorthesItemCount(rewardItemInfo.GeneralTypeCode, rewardItemInfo.Count);
                        m_RewardItemList.Add(rewardItemInfo);
                        break;
                }
            }

            
        }
    }


    /// <summary>
    /// Checks that the item's code has an ItemTable row and logs a warning if it does not; the
    /// ItemInfo is left unchanged.
    /// </summary>
    public void SetItemSocketOption(ItemInfo pItemInfo)
    {
        Item itemData = EodGameDatascriptManager.Get.ItemTable.GetData(pItemInfo.GeneralTypeCode);
        if (itemData == null)
        {
            Debug.LogWarning("아이템 테이블 없는 장비 코드 : " + pItemInfo.GeneralTypeCode);
        }
    }

    /// <summary>
    /// Looks up the character's classType, then searches the mode's reward table by the stage's
    /// reward code and class; SpecialWeeklyStage and unlisted modes return an empty list, which
    /// callers treat as nothing to grant.
    /// </summary>
    public List<CRewardItemData> GetRewardItemTableList(CharacterInfo characterInfo)
    {

        // Character row for this class; its classType filters every reward table search below.
        Character characterGeneralTableData = EodGameDatascriptManager.Get.CharacterTable.GetData(characterInfo.GeneralTypeCode);
        List<CRewardItemData> stageRewardItemDatas = new List<CRewardItemData>();

        switch (m_eGameType)
        {
            case eInGameMode.NormalStage:
                List<StageReward> rewardStageItems = EodGameDatascriptManager.Get.StageRewardTable.Search(GetStageGeneralCode(), characterGeneralTableData.classType);
                stageRewardItemDatas = EodGameDatascriptManager.Get.StageRewardTable.ConvertToRewardItems(rewardStageItems);
                break;

            case eInGameMode.EliteStage:
                List<EliteStageReward> eliteRewardStageItems = EodGameDatascriptManager.Get.EliteStageRewardTable.Search(GetStageGeneralCode(), characterGeneralTableData.classType);
                stageRewardItemDatas = EodGameDatascriptManager.Get.EliteStageRewardTable.ConvertToRewardItems(eliteRewardStageItems);
                break;

            case eInGameMode.RiftStage:
                List<RiftStageReward> riftRewardStageItems = EodGameDatascriptManager.Get.RiftStageRewardTable.Search(GetStageGeneralCode(), characterGeneralTableData.classType);
                stageRewardItemDatas = EodGameDatascriptManager.Get.RiftStageRewardTable.ConvertToRewardItems(riftRewardStageItems);
                break;

            case eInGameMode.WeeklyStage:
                List<WeeklyStageReward> eliteWeeklyRewardStageItems = EodGameDatascriptManager.Get.WeeklyStageRewardTable.Search(GetStageGeneralCode(), characterGeneralTableData.classType);
                stageRewardItemDatas = EodGameDatascriptManager.Get.WeeklyStageRewardTable.ConvertToRewardItems(eliteWeeklyRewardStageItems);
                break;

            case eInGameMode.TranscendentStage:
                List<TranscendentStageReward> evilSquareRewardStageItems = EodGameDatascriptManager.Get.TranscendentStageRewardTable.Search(GetStageGeneralCode(), characterGeneralTableData.classType);
                stageRewardItemDatas = EodGameDatascriptManager.Get.TranscendentStageRewardTable.ConvertToRewardItems(evilSquareRewardStageItems);
                break;

            case eInGameMode.SpecialWeeklyStage:
                break;
        }

        return stageRewardItemDatas;
    }

    /// <summary>
    /// Reads rewardGeneralCode from the current mode's stage table row; SpecialWeeklyStage and
    /// unlisted modes return 0.
    /// </summary>
    private int GetStageGeneralCode()
    {
        int rewardGeneralCode = 0;

        switch(m_eGameType)
        {
            case eInGameMode.NormalStage:
                Stage normalStageData = EodGameDatascriptManager.Get.StageTable.GetData(m_GeneralTypeCode);
                rewardGeneralCode = normalStageData.rewardGeneralCode;
                break;

            case eInGameMode.EliteStage:
                EliteStage eliteStageData = EodGameDatascriptManager.Get.EliteStageTable.GetData(m_GeneralTypeCode);
                rewardGeneralCode = eliteStageData.rewardGeneralCode;
                break;

            case eInGameMode.RiftStage:
                RiftStage riftStageData = EodGameDatascriptManager.Get.RiftStageTable.GetData(m_GeneralTypeCode);
                rewardGeneralCode = riftStageData.rewardGeneralCode;
                break;

            case eInGameMode.WeeklyStage:
                WeeklyStage weeklyStageData = EodGameDatascriptManager.Get.WeeklyStageTable.GetData(m_GeneralTypeCode);
                rewardGeneralCode = weeklyStageData.rewardGeneralCode;
                break;

            case eInGameMode.TranscendentStage:
                TranscendentStage transcendentStageData = EodGameDatascriptManager.Get.TranscendentStageTable.GetData(m_GeneralTypeCode);
                rewardGeneralCode = transcendentStageData.rewardGeneralCode;
                break;

            case eInGameMode.SpecialWeeklyStage:
                break;
        }
        
        return rewardGeneralCode;
    }

    /// <summary>
    /// Reads rewardGeneralCode1 for Elite, Rift and Transcendent stages; Normal, Weekly,
    /// SpecialWeekly and unlisted modes return 0.
    /// </summary>
    private int GetOtherRewardCode()
    {
        int rewardOtherCode = 0;

        switch (m_eGameType)
        {
            case eInGameMode.EliteStage:
                EliteStage eliteStageData = EodGameDatascriptManager.Get.EliteStageTable.GetData(m_GeneralTypeCode);
                rewardOtherCode = eliteStageData.rewardGeneralCode1;
                break;

            case eInGameMode.RiftStage:
                RiftStage riftStageData = EodGameDatascriptManager.Get.RiftStageTable.GetData(m_GeneralTypeCode);
                rewardOtherCode = riftStageData.rewardGeneralCode1;
                break;           

            case eInGameMode.TranscendentStage:
                TranscendentStage transcendentStageData = EodGameDatascriptManager.Get.TranscendentStageTable.GetData(m_GeneralTypeCode);
                rewardOtherCode = transcendentStageData.rewardGeneralCode1;
                break;

            case eInGameMode.SpecialWeeklyStage:
                break;
        }

        return rewardOtherCode;
    }

    /// <summary>
    /// Rolls the number of reward picks from the stage row; the integer Random.Range excludes its
    /// max, hence the +1, so min 2 and max 4 can give 2, 3 or 4.
    /// </summary>
    private int GetRewardItemCount()
    {
        // SpecialWeeklyStage and unlisted modes keep this default of 1.
        int rewardCount = 1;

        switch (m_eGameType)
        {
            case eInGameMode.NormalStage:
                Stage normalStageData = EodGameDatascriptManager.Get.StageTable.GetData(m_GeneralTypeCode);
                rewardCount = UnityEngine.Random.Range(normalStageData.rewardCountMin, normalStageData.rewardCountMax + 1);
                break;

            case eInGameMode.EliteStage:
                EliteStage eliteStageData = EodGameDatascriptManager.Get.EliteStageTable.GetData(m_GeneralTypeCode);
                rewardCount = UnityEngine.Random.Range(eliteStageData.rewardCountMin, eliteStageData.rewardCountMax + 1);
                break;

            case eInGameMode.RiftStage:
                RiftStage riftStageData = EodGameDatascriptManager.Get.RiftStageTable.GetData(m_GeneralTypeCode);
                rewardCount = UnityEngine.Random.Range(riftStageData.rewardCountMin, riftStageData.rewardCountMax + 1);
                break;
            case eInGameMode.WeeklyStage:
                WeeklyStage eliteWeeklyData = EodGameDatascriptManager.Get.WeeklyStageTable.GetData(m_GeneralTypeCode);
                rewardCount = UnityEngine.Random.Range(eliteWeeklyData.rewardCountMin, eliteWeeklyData.rewardCountMax + 1);
                break;

            case eInGameMode.TranscendentStage:
                TranscendentStage transcendentStageData = EodGameDatascriptManager.Get.TranscendentStageTable.GetData(m_GeneralTypeCode);
                rewardCount = UnityEngine.Random.Range(transcendentStageData.rewardCountMin, transcendentStageData.rewardCountMax + 1);
                break;
            case eInGameMode.SpecialWeeklyStage:
                break;
        }

        return rewardCount;
    }

    /// <summary>
    /// Takes bonusValue from the stage row only when its bonusType equals the requested type, then
    /// scales it: a count is returned as is, and rates are multiplied by 0.01, so 15 with
    /// GoldIncreaseRate gives 0.15.
    /// </summary>
    private float GetBonusValue(eBonusType eType = eBonusType.Invalid)
    {
        float rewardData = 0.0f;
        float returnRate = 0.0f;

        switch (m_eGameType)
        {
            case eInGameMode.NormalStage:
                Stage normalStageData = EodGameDatascriptManager.Get.StageTable.GetData(m_GeneralTypeCode);
                if (eType == normalStageData.bonusType)
                {
                    rewardData = normalStageData.bonusValue;
                }
                break;

            case eInGameMode.EliteStage:
                EliteStage eliteStageData = EodGameDatascriptManager.Get.EliteStageTable.GetData(m_GeneralTypeCode);
                if (eType == eliteStageData.bonusType)
                {
                    rewardData = eliteStageData.bonusValue;
                }
                break;

            case eInGameMode.RiftStage:
                RiftStage riftStageData = EodGameDatascriptManager.Get.RiftStageTable.GetData(m_GeneralTypeCode);
                // Rift and Weekly force the type to Invalid, so the second switch matches no case
                // and 0 is returned.
                eType = eBonusType.Invalid;
                break;
            case eInGameMode.WeeklyStage:
                WeeklyStage weeklyStageData = EodGameDatascriptManager.Get.WeeklyStageTable.GetData(m_GeneralTypeCode);
                eType = eBonusType.Invalid;
                break;
            case eInGameMode.TranscendentStage:
                rewardData = 0.0f;                 
                break;
            case eInGameMode.SpecialWeeklyStage:

                rewardData = 0.0f; 
                break;
        }

        // The default Invalid, and any other type, leaves returnRate at 0.
        switch(eType)
        {
            case eBonusType.BonusRewardItemCount:
                returnRate = rewardData;
                break;
            case eBonusType.GoldIncreaseRate:
                returnRate = rewardData * 0.01f;
                break;
            case eBonusType.ExpIncreaseRate:
                returnRate = rewardData * 0.01f;
                break;
        }

        return returnRate;
    }

    /// <summary>
    /// A fixed quantity when min equals max; otherwise a roll from min to max inclusive, so 1 and 3
    /// can give 1, 2 or 3.
    /// </summary>
    public int GetItemRewardCount(CRewardItemData pRewardItemData)
    {
        int rewardCount = 0;

        if (pRewardItemData.ItemMinCount == pRewardItemData.ItemMaxCount)
        {
            rewardCount = pRewardItemData.ItemMinCount;
        }
        else
        {
            rewardCount = UnityEngine.Random.Range(pRewardItemData.ItemMinCount, pRewardItemData.ItemMaxCount + 1);
        }

        return rewardCount;
    }

    /// <summary>
    /// Finds the smallest ID, starting at 0, that no ItemRack entry uses, rescanning the rack after
    /// each step; for example, IDs 0, 1 and 3 give 2.
    /// </summary>
    private ulong GetTestItemID(CharacterInfo characterInfo)
    {
        ulong newItemID = 0;
        int downCount = 0;

        bool isNew = true;
        while (isNew)
        {
            bool nextFind = true;
            foreach (ItemInfo item in characterInfo.ItemRack)
            {
                if (item.ID == newItemID)
                    nextFind = false;
            }
            if (!nextFind)
            {
                newItemID++;
            }
            else
            {
                isNew = false;
            }
            // After 10000 rounds the search stops and returns the value it reached, logging it.
            if (downCount >= 10000)
            {
                isNew = false;
                Debug.Log("ItemID : " + newItemID);
            }
            downCount++;
        }
        return newItemID;
    }

    /// <summary>
    /// Maps an item grade to a random option count: Normal and Fine give 1, Rare and Epic give 2,
    /// Legendary and Heroic give 3, and any other grade gives the default 1.
    /// </summary>
    public int GetGradeRandomOptionCount(PelveBex.EvilOfDarkness.Define.Item.eGrade eGrade)
    {
        int eGradeOptionCount = 1;
        switch (eGrade)
        {
            case PelveBex.EvilOfDarkness.Define.Item.eGrade.Normal:
            case PelveBex.EvilOfDarkness.Define.Item.eGrade.Fine:
                eGradeOptionCount = 1;
                break;

            case PelveBex.EvilOfDarkness.Define.Item.eGrade.Rare:
            case PelveBex.EvilOfDarkness.Define.Item.eGrade.Epic:
                eGradeOptionCount = 2;
                break;

            case PelveBex.EvilOfDarkness.Define.Item.eGrade.Legendary:
            case PelveBex.EvilOfDarkness.Define.Item.eGrade.Heroic:
                eGradeOptionCount = 3;
                break;
        }
        return eGradeOptionCount;
    }


    /// <summary>
    /// Clears the previous picks, then draws rewardItemCount rows by weight, asking for at least
    /// one draw even when the count is 0 or negative.
    /// </summary>
    void LotteryRewardItems(List<CRewardItemData> rewardItemDatas, int rewardItemCount)
    {
        m_RewardItemDataList.Clear();

        if (rewardItemCount < 1)
        {
            rewardItemCount = 1;
        }
        // The weight bag is keyed by row index, so each index that Next returns reads the matching
        // row in rewardItemDatas.
        Dictionary<int, int> bag = new Dictionary<int, int>(rewardItemDatas.Count);

        for (int i = 0; i < rewardItemDatas.Count; i++)
        {
            CRewardItemData rewardItemData = rewardItemDatas[i];
            // Weights are DropRate times 100, truncated to an int; for example, 12.345 becomes
            // 1234.
            int rate = (int)(rewardItemData.DropRate * 100f);

            bag.Add(i, rate);
        }

        RandomSemiDeterministic deterministicRandom = RandomSemiDeterministic.Create(bag, null);

        // Each draw asks RandomSemiDeterministic for the next index and appends the row at that
        // index to m_RewardItemDataList.
        for (int i = 0; i < rewardItemCount; i++)
        {
            int index = deterministicRandom.Next();

            CRewardItemData pickedItemData = rewardItemDatas[index];
            m_RewardItemDataList.Add(pickedItemData);
        }
    }

    public void OnClose()
    {

    }
}
