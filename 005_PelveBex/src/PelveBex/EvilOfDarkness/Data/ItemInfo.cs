namespace PelveBex.EvilOfDarkness.Data
{
    using CodeStage.AntiCheat.ObscuredTypes;
    using PelveBex.EvilOfDarkness.Define;
    using PelveBex.EvilOfDarkness.GameDatascript;
    using PelveBex.EvilOfDarkness.Protocol.Common.Data;
    using System.Collections.Generic;
    using static TableEnum;
    using UnityEngine;

    /// <summary>
    /// [ 장비 아이템 정보 ]
    /// </summary>
    [System.Serializable]
    public sealed class ItemInfo
    {
        #region Variable

        /// <summary>
        /// 서버 고유 ID
        /// </summary>
        public ulong ID;

        /// <summary>
        /// 아이템 코드
        /// </summary>
        public ObscuredInt GeneralTypeCode;

        /// <summary>
        /// 장비 타입 eEquipType
        /// </summary>
        public eEquipType EquipType;

        /// <summary>
        /// 아이템 등급
        /// </summary>
        public Define.Item.eGrade ItemGrade;

        /// <summary>
        /// 아이템 등급 단계
        /// </summary>
        public ObscuredInt Grade;

        /// <summary>
        /// 아이템 수량
        /// </summary>
        [SerializeField]
        private ObscuredInt count;

        /// <summary>
        /// 아이템 강화 레벨
        /// </summary>
        public ObscuredInt EnhanceLevel;

        /// <summary>
        /// 아이템 녹스 강화 레벨
        /// </summary>
        public ObscuredInt LorvitorTierLevel;

        /// <summary>
        /// 아이템 슬롯 위치 번호
        /// </summary>
        public ObscuredInt SlotIndex;

        /// <summary>
        /// 기본 능력치
        /// </summary>
        public ObscuredFloat BaseAbility;

        /// <summary>
        /// 공격 능력치
        /// </summary>
        public ObscuredFloat Attack;

        /// <summary>
        /// 방어 옵션 능력치
        /// </summary>
        public ObscuredFloat Defense;

        /// <summary>
        /// 전투력
        /// </summary>
        public ObscuredInt WarPower;

        /// <summary>
        /// 장착 체크 (PreSetting에서 사용)
        /// </summary>
        public bool IsEquipCheck;

        /// <summary>
        /// 잠금 체크
        /// </summary>
        public bool IsLock;

        /// <summary>
        /// 파츠에 추가할 모델링 코드
        /// </summary>
        public int PartModelCode;

        /// <summary>
        /// 고정 옵션 리스트
        /// </summary>
        public List<OptionData> FixedOptionList = new List<OptionData>();

        /// <summary>
        /// 랜덤 옵션 리스트
        /// </summary>
        public List<OptionData> RandomOptionList = new List<OptionData>();

        /// <summary>
        /// 소켓 옵션 리스트
        /// </summary>
        public List<OptionData> SocketOptionList = new List<OptionData>();

        /// <summary>
        /// 이능 아이템 타입
        /// </summary>
        public Define.Item.eOptionChangeType OptionChangeType;

        /// <summary>
        /// 이능 아이템 교환 대상 카테고리
        /// </summary>
        public ObscuredInt OptionChangeTargetDivision;

        /// <summary>
        /// 이능 아이템 남은 횟수 
        /// </summary>
        public ObscuredInt OptionChangeCount;

        /// <summary>
        /// 이능 아이템 적용 후보 옵션
        /// </summary>
        public List<OptionData> OptionChangeNominates = new List<OptionData>();

        /// <summary>
        /// 기본 옵션 코드 리스트
        /// </summary>
        public List<OptionData> BaseOptonCodeList = new List<OptionData>();

        /// <summary>
        /// 랜덤 옵션 코드 리스트
        /// </summary>
        public List<OptionData> RandomOptonCodeList = new List<OptionData>();

        /// <summary>
        /// 소켓 옵션 코드 리스트
        /// </summary>
        public List<OptionData> SocketOptonCodeList = new List<OptionData>();

        /// <summary>
        /// 신규 아이템 
        /// </summary>
        public bool IsNewItem;

        /// <summary>
        /// 보너스 획득 아이템
        /// </summary>
        private bool IsBonusCheck;

        /// <summary>
        /// 아이템 테이블 데이터
        /// </summary>
        private GameDatascript.Item itemData;
        

        #endregion Variable

        #region Constructor

        public ItemInfo()
        {
        }

        /// <summary>
        /// 서버 장비 아이템 정보로 생성
        /// </summary>
        public ItemInfo(EquipmentItem responseEquipItem, CharacterInfo responseCharacterInfo = null, bool isEquip = true)
        {
            // Table row is fetched first so that the Count setter and ApplyTableData can read it;
            // a missing code leaves itemData null, and the ItemData getter retries the lookup.
            itemData = EodGameDatascriptManager.Get.ItemTable.GetData(responseEquipItem.itemCode);
            ID = responseEquipItem.itemId;
            GeneralTypeCode = responseEquipItem.itemCode;
            EnhanceLevel = responseEquipItem.enhanceLevel;
            LorvitorTierLevel = responseEquipItem.optionFactor;
            IsLock = responseEquipItem.locked;
            // Any nonzero server equipType counts as equipped; zero means in the bag.
            IsEquipCheck = responseEquipItem.equipType != 0;
            OptionChangeType = (Define.Item.eOptionChangeType)responseEquipItem.optionChangeType;
            OptionChangeTargetDivision = responseEquipItem.optionChangeTarget;
            OptionChangeCount = responseEquipItem.optionChangeCount;

            // Nominates are added before ApplyTableData and the other option lists; the order does
            // not change their contents because ApplyTableData never touches the option lists.
            AddServerOptions(responseEquipItem.optionChangeNominates, OptionChangeNominates);

            // Sets EquipType before the socket options are built, because AddSocketOption picks
            // the rune option by EquipType; moving this below the socket calls would look up with
            // the default EquipType.
            ApplyTableData();

            AddServerOptions(responseEquipItem.fixedOptions, FixedOptionList);
            AddServerOptions(responseEquipItem.randomOptions, RandomOptionList);

            // Passing true keeps two socket entries even when a slot has no runestone, so slot
            // index 0 and 1 stay aligned with GetSocketOptionData.
            AddSocketOption(responseEquipItem.runestoneSocket1, true);
            AddSocketOption(responseEquipItem.runestoneSocket2, true);

            // With isEquip false the item is built but not added to any character's ItemRack.
            if (isEquip)
            {
                AddToItemRack(responseCharacterInfo);
            }
        }

        /// <summary>
        /// 아이템 정보 복사 생성
        /// </summary>
        public ItemInfo(ItemInfo itemInfo, CharacterInfo responseCharacterInfo = null)
        {
            // The copy rebuilds itemData and BaseAbility from the table rather than copying them,
            // so table values win over whatever the source held.
            itemData = EodGameDatascriptManager.Get.ItemTable.GetData(itemInfo.GeneralTypeCode);
            ID = itemInfo.ID;
            GeneralTypeCode = itemInfo.GeneralTypeCode;
            EnhanceLevel = itemInfo.EnhanceLevel;
            LorvitorTierLevel = itemInfo.LorvitorTierLevel;
            IsLock = itemInfo.IsLock;
            IsEquipCheck = itemInfo.IsEquipCheck;
            OptionChangeType = itemInfo.OptionChangeType;
            OptionChangeTargetDivision = itemInfo.OptionChangeTargetDivision;
            OptionChangeCount = itemInfo.OptionChangeCount;

            // Option entries are copied into new OptionData objects, so later edits to the copy's
            // entries do not change the source's entries.
            CopyOptions(itemInfo.OptionChangeNominates, OptionChangeNominates);

            ApplyTableData();

            CopyOptions(itemInfo.FixedOptionList, FixedOptionList);
            CopyOptions(itemInfo.RandomOptionList, RandomOptionList);

            // Empty slots are kept here (isAddEmptySlot true), so socket indexes stay aligned
            // with the source.
            if (itemInfo.SocketOptionList != null)
            {
                foreach (OptionData socketOption in itemInfo.SocketOptionList)
                {
                    AddSocketOption(socketOption.generalCode, true);
                }
            }

            // A copy is always added to a rack, unlike the server constructor which honours
            // isSave.
            AddToItemRack(responseCharacterInfo);
        }

        /// <summary>
        /// 서버 재화 정보로 생성
        /// </summary>
        public ItemInfo(Worth responseWorthItem, bool isSave = true)
        {
            itemData = EodGameDatascriptManager.Get.ItemTable.GetData(responseWorthItem.worthCode);
            // When the code is not in the table, every field but itemData stays at its default,
            // yet the item is still added to Worthes when isSave is true.
            if (ItemData != null)
            {
                GeneralTypeCode = responseWorthItem.worthCode;
                // Count is assigned through the property, so an amount above itemStack is clamped
                // to itemStack.
                Count = responseWorthItem.amount;
                EquipType = ItemData.equipType;
                Grade = ItemData.itemGrade;
                ItemGrade = ItemData.grade;
            }

            if (isSave)
            {
                AddToWorthes();
            }
        }

        /// <summary>
        /// 코드와 수량으로 재화 생성
        /// </summary>
        public ItemInfo(int generalTypeCode, int count)
        {
            itemData = EodGameDatascriptManager.Get.ItemTable.GetData(generalTypeCode);
            if (ItemData != null)
            {
                GeneralTypeCode = generalTypeCode;
                // Same clamp as above; e.g. count 150 with itemStack 99 stores 99.
                Count = count;
                EquipType = ItemData.equipType;
                Grade = ItemData.itemGrade;
                ItemGrade = ItemData.grade;
            }

            // This constructor always adds to the selected character's Worthes; there is no isSave
            // switch.
            AddToWorthes();
        }

        #endregion Constructor

        #region Property

        /// <summary>
        /// 보너스 획득 아이템
        /// </summary>
        public bool BonusCheck
        {
            get { return IsBonusCheck; }
            set { IsBonusCheck = value; }
        }

        /// <summary>
        /// 아이템 수량 (최대 중첩 수를 넘지 않음)
        /// </summary>
        public int Count
        {
            get { return count; }
            set
            {
                // Only an upper bound is applied; zero and negative values pass through unchanged,
                // and with no table row nothing is clamped.
                if (ItemData != null && value > ItemData.itemStack)
                {
                    count = ItemData.itemStack;
                }
                else
                {
                    count = value;
                }
            }
        }

        /// <summary>
        /// 아이템 테이블 데이터
        /// </summary>
        public GameDatascript.Item ItemData
        {
            get
            {
                // Lazy lookup; a null result is not cached, so each access retries the table until
                // the code resolves.
                if (itemData == null)
                {
                    itemData = EodGameDatascriptManager.Get.ItemTable.GetData(GeneralTypeCode);
                }
                return itemData;
            }
        }

        /// <summary>
        /// 아이템 분류
        /// </summary>
        public eItemDivision Division
        {
            get
            {
                if (ItemData == null)
                {
                    return eItemDivision.None;
                }
                return ItemData.itemDivision;
            }
        }

        /// <summary>
        /// 대상 인벤토리 타입
        /// </summary>
        public eTargetInventoryType eTargetInvenType
        {
            get
            {
                if (ItemData == null)
                {
                    return eTargetInventoryType.None;
                }
                return ItemData.targetInventoryType;
            }
        }

        /// <summary>
        /// 녹스, 강화 적용 능력치
        /// </summary>
        public float ImprovedAbility
        {
            get
            {
                float lorvitorAddAbility = 0f;
                GameDatascript.Item tableData = EodGameDatascriptManager.Get.ItemTable.GetData(GeneralTypeCode);
                // Lorvitor bonus only applies to items flagged lorvitorItem with tier above zero; otherwise
                // the result is the enhanced base ability alone.
                if (tableData != null && tableData.lorvitorItem && (int)LorvitorTierLevel > 0)
                {
                    lorvitorAddAbility = GetLorvitorAddAbility(LorvitorTierLevel);
                }

                return GetEnhancedAbility(lorvitorAddAbility);
            }
        }

        /// <summary>
        /// 다음 녹스 단계 적용 능력치
        /// </summary>
        public float NextImprovedAbility
        {
            get
            {
                float lorvitorAddAbility = 0f;
                GameDatascript.Item tableData = EodGameDatascriptManager.Get.ItemTable.GetData(GeneralTypeCode);
                if (tableData != null && tableData.lorvitorItem
                    && (int)LorvitorTierLevel < EodGameDatascriptManager.Get.ItemLorvitorEnchantTable.Search(EquipType, ItemGrade).Count)
                {
                    lorvitorAddAbility = GetLorvitorAddAbility((int)LorvitorTierLevel + 1);
                }

                return GetEnhancedAbility(lorvitorAddAbility);
            }
        }

        #endregion Property

        #region Method

        /// <summary>
        /// 슬롯 위치의 소켓 옵션
        /// </summary>
        public OptionData GetSocketOptionData(int nSlot)
        {
            // An out-of-range slot returns a fresh empty OptionData, not null.
            OptionData result = new OptionData();
            int index = 0;
            foreach (OptionData optionData in SocketOptionList)
            {
                if (nSlot == index)
                {
                    result = optionData;
                }
                index++;
            }
            return result;
        }

        /// <summary>
        /// 슬롯 위치의 소켓 옵션 코드 설정
        /// </summary>
        public void SetSocketOptionData(int nSlot, int nCode, int nValue)
        {
            // Writes into SocketOptonCodeList, not SocketOptionList; a slot beyond that list's
            // length is ignored.
            int index = 0;
            foreach (OptionData optionData in SocketOptonCodeList)
            {
                if (nSlot == index)
                {
                    optionData.generalCode = nCode;
                    optionData.value = nValue;
                }
                index++;
            }
        }

        /// <summary>
        /// 테이블 데이터로 등급, 장비 타입, 기본 능력치 설정
        /// </summary>
        private void ApplyTableData()
        {
            if (ItemData == null)
            {
                return;
            }

            ItemGrade = ItemData.grade;
            Grade = ItemData.itemGrade;
            EquipType = ItemData.equipType;
            PartModelCode = ItemData.partModelCode;

            // Base stat comes from a different table column per equip slot: defence for armour
            // pieces, attack for weapons, HP for necklaces, ibStReg for rings, zero for anything
            // else.
            switch (EquipType)
            {
                case eEquipType.Helmet:
                case eEquipType.Armor:
                case eEquipType.Gloves:
                case eEquipType.Pants:
                case eEquipType.Boots:
                    BaseAbility = ItemData.ibDfsPowConstant;
                    break;
                case eEquipType.Weapon:
                    BaseAbility = ItemData.ibAttkPowConstant;
                    break;
                case eEquipType.Necklace:
                    BaseAbility = ItemData.ibHpConstant;
                    break;
                case eEquipType.Ring:
                    BaseAbility = ItemData.ibStReg;
                    break;
                default:
                    BaseAbility = 0f;
                    break;
            }
        }

        /// <summary>
        /// 서버 옵션 목록을 옵션 리스트에 추가
        /// </summary>
        private static void AddServerOptions(IEnumerable<ItemOption> serverOptions, List<OptionData> targetList)
        {
            // A null server list adds nothing and leaves the target list as it was.
            if (serverOptions == null)
            {
                return;
            }

            foreach (ItemOption serverOption in serverOptions)
            {
                OptionData optionData = new OptionData();
                optionData.optionDivision = serverOption.divisionCode;
                optionData.dataType = serverOption.dataType;
                optionData.value = serverOption.value;
                targetList.Add(optionData);
            }
        }

        /// <summary>
        /// 옵션 리스트 복사
        /// </summary>
        private static void CopyOptions(List<OptionData> sourceList, List<OptionData> targetList)
        {
            if (sourceList == null)
            {
                return;
            }

            foreach (OptionData source in sourceList)
            {
                OptionData optionData = new OptionData();
                optionData.optionDivision = source.optionDivision;
                optionData.dataType = source.dataType;
                optionData.value = source.value;
                targetList.Add(optionData);
            }
        }

        /// <summary>
        /// 룬스톤 코드로 소켓 옵션 추가 (룬스톤이 없으면 빈 슬롯 추가 여부 선택)
        /// </summary>
        private void AddSocketOption(int runeCode, bool isAddEmptySlot)
        {
            // A rune code with no table row is treated as an empty socket.
            GameDatascript.Item runeItem = EodGameDatascriptManager.Get.ItemTable.GetData(runeCode);
            if (runeItem == null)
            {
                if (isAddEmptySlot)
                {
                    SocketOptionList.Add(new OptionData());
                }
                return;
            }

            RuneOptionGroup.Group runeOption = EodGameDatascriptManager.Get.RuneOptionGroupTable.GetRuneOptionByEquipType(runeItem.runeOptionGroupId, EquipType);
            // When the rune has no option for this EquipType, nothing is added even if an empty
            // slot was requested, which can leave fewer than two socket entries.
            if (runeOption == null)
            {
                return;
            }

            OptionData optionData = new OptionData();
            optionData.generalCode = runeItem.generalTypeCode;
            optionData.optionDivision = runeOption.optionDivision;
            optionData.dataType = (int)runeOption.optionDataType;
            // The socket value is always the table's maximum, not a rolled value.
            optionData.value = runeOption.optionValueMax;
            SocketOptionList.Add(optionData);
        }

        /// <summary>
        /// 캐릭터 장비 목록에 추가 (지정 캐릭터가 없으면 선택 캐릭터)
        /// </summary>
        private void AddToItemRack(CharacterInfo responseCharacterInfo)
        {
            // The item is added to the given character; only without one does it fall back to the
            // selected character, and with neither nothing is added.
            if (responseCharacterInfo != null)
            {
                responseCharacterInfo.ItemRack.Add(this);
                return;
            }

            CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if (characterInfo != null)
            {
                characterInfo.ItemRack.Add(this);
            }
        }

        /// <summary>
        /// 선택 캐릭터 재화 목록에 추가
        /// </summary>
        private void AddToWorthes()
        {
            CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if (characterInfo != null)
            {
                characterInfo.Worthes.Add(this);
            }
        }

        /// <summary>
        /// 녹스 단계로 추가되는 능력치
        /// </summary>
        private float GetLorvitorAddAbility(int lorvitorTierLevel)
        {
            // Returns the extra amount over the base, not the final stat. Example: base 100,
            // valueRecalculate 2, valuePencentage 300 gives 100/2*3 = 150, so 50 is returned.
            ItemLorvitorEnchant lorvitorData = EodGameDatascriptManager.Get.ItemLorvitorEnchantTable.GetItemTypeByGrade(EquipType, ItemGrade, lorvitorTierLevel);
            if (lorvitorData == null)
            {
                return 0f;
            }

            float baseAbility = BaseAbility;
            // A valueRecalculate of zero gives an infinite or NaN result; it is not guarded here.
            float recalculated = baseAbility / lorvitorData.valueRecalculate;
            float applied = recalculated * (lorvitorData.valuePencentage / 100f);
            return applied - baseAbility;
        }

        /// <summary>
        /// 강화 레벨 비율 적용 능력치
        /// </summary>
        private float GetEnhancedAbility(float lorvitorAddAbility)
        {
            float ability = (float)BaseAbility + lorvitorAddAbility;

            ItemUpgrade upgradeData = EodGameDatascriptManager.Get.ItemUpgradeTable.GetData(EnhanceLevel);
            // Level zero or a missing upgrade row returns base plus lorvitor bonus with no percentage.
            if (upgradeData == null || (int)EnhanceLevel == 0)
            {
                return ability;
            }

            float improvePercent = 0f;
            // Divisions other than weapon, armour and accessory, and accessories that are neither
            // necklace nor ring, get zero percent.
            switch (Division)
            {
                case eItemDivision.Weapon:
                    improvePercent = upgradeData.weaponImprove;
                    break;
                case eItemDivision.Armor:
                    improvePercent = upgradeData.amorImprove;
                    break;
                case eItemDivision.Accessory:
                    if (EquipType == eEquipType.Necklace)
                    {
                        improvePercent = upgradeData.necklaceImprove;
                    }
                    else if (EquipType == eEquipType.Ring)
                    {
                        improvePercent = upgradeData.ringImprove;
                    }
                    break;
            }

            // improvePercent is a whole percent; e.g. ability 150 with 20 gives 150 + 30 = 180.
            return ability + ability * improvePercent * 0.01f;
        }

        #endregion Method
    }
}
