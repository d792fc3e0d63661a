/*
 * Builds a ranked player's character sheet. SetRankUserCharacterInfo stores the ranking record;
 * GetAbilityStatus then loads the level, guardian level, equipped items, passive and guardian
 * skills, avatars and guardian stones into the supplied entity's CharacterInfo. It adds a combat
 * component to that entity and returns the entity's combat ability. The nickname, level and
 * experience bars, guardian bars, battle power and option slots are filled only when ranking data
 * and entity are both present and a status comes back. Initialize is a separate call that sets the
 * localized static titles.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Data;



public sealed class EodUIRankUserCharacterInfo : MonoBehaviour
{
    /// <summary>
    /// Every slot is handed the same ability status and renders its own part of it.
    /// </summary>
    public List<EodUIFriendCharacterOptionInfoSlot> optionSlots = new List<EodUIFriendCharacterOptionInfoSlot>();

    /// <summary>
    /// Read inside GetAbilityStatus for the guardian level, so it is assigned before that method
    /// runs.
    /// </summary>
    private CRankingUserData pRankingUserData;

    public UILabel labelNickName;                  //! 닉네임 레이블 
    public UILabel labelWarPowerText;              //! 전투력 
    public UILabel labelWarPowerValue;              //! 전투력수치 
    public UILabel labelCharacterLevel;             //! 용사 레벨
    public UILabel labelGuardianLevel;               //! 수호신 레벨
    public UILabel labelCharacterExperience;        //! 용사 경험치
    public UILabel labelGuardianExperience;                   //! 수호신 경험치
    public UILabel labelBtnDetailInfo;              //! 상세정보 레이블

    public UILabel labelAttackTypeTitle;            //! 공격타입
    public UILabel labelDefenseTypeTitle;           //! 방어타입
    public UILabel labelAssistTypeTitle;            //! 보조타입
 

    public UISlider sliderCharacterLevel;           //! 용사 레벨 슬라이더
    public UISlider sliderGuardianLevel;               //! 수호신 레벨 슬라이더


    void Awake()
    {
        
    }

    void Start()
    {
        
    } 

    void Update()
    {
        
    }

    /// <summary>
    /// Sets only the localized titles; per-player values come from SetRankUserCharacterInfo.
    /// </summary>
    public void Initialize()
    {
        InitializeText();

    }

    /// <summary>
    /// Each number is a key into the text table, resolved for the current language.
    /// </summary>
    private void InitializeText()
    {
        labelWarPowerText.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5016);
        labelBtnDetailInfo.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5011);

        labelAttackTypeTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5068);
        labelDefenseTypeTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5069);
        labelAssistTypeTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5070);
    }

    public void SetRankUserCharacterInfo(CRankingUserData pRankingUserData, RankUserInvenItemData userEquipItemData, EodEntity entity)
    {
        // Stored before the null check, so a call with null ranking data also replaces the stored
        // record, while the labels keep whatever they showed before.
        this.pRankingUserData = pRankingUserData;
        if (pRankingUserData != null && entity != null)
        {
            // The stats must be computed first, because battle power and the option slots are read
            // from the returned status.
            EodAbilityStatus abilityStatus = GetAbilityStatus(userEquipItemData, entity, pRankingUserData.lv);
            if (abilityStatus != null)
            {
                SetNickName(pRankingUserData);                           //! 유저 닉네임
                SetCharacterLevel(pRankingUserData);                     //! 유저 용사 레벨
                SetGuardianAbility(pRankingUserData);
                SetWarPower(abilityStatus);                             //! 전투력 수치
                SetCharacterAbilities(abilityStatus);                    //! 캐릭터 능력치
            }
            else
            { 
            
            }
            

        }
        else
        {
            
        }
    }


    /// <summary>
    /// Returns the combat ability of the entity after the ranked player's level, gear and skills
    /// have been loaded into it. Each rack is optional, and a null rack is skipped.
    /// </summary>
    private EodAbilityStatus GetAbilityStatus(RankUserInvenItemData userEquipItemData, EodEntity entity, int nLevel)
    {
        // This is the entity's own CharacterInfo, so every write below changes the entity passed
        // in.
        CharacterInfo characterInfo = entity.characterInfo;

        // The ranked player's level and guardian level overwrite whatever the entity held before
        // any gear or skills are applied.
        characterInfo.Level = nLevel;

        if (pRankingUserData != null)
            characterInfo.GuardianLevel = pRankingUserData.gd_lv;

     

        if (userEquipItemData.ItemRack != null)
        {
            foreach (ItemInfo itemInfo in userEquipItemData.ItemRack)
            {
                ItemInfo newItemInfo = new ItemInfo(itemInfo, characterInfo);

            }
        }

        // Runs after the item loop and before any skills are built.
        characterInfo.SetGroupItemEffect();

        // Default passive and guardian skill lists are created from the character's type code
        // first. The rack loops below only update skills already found in these lists, so a rack
        // skill with no default counterpart is ignored.
        PlayerDataGenerator.MakeDefaultPassiveSkills(characterInfo, characterInfo.GeneralTypeCode, false);
        PlayerDataGenerator.MakeDefaultGuardianSkills(characterInfo, characterInfo.GeneralTypeCode, false);

        #region Set Passive Skill

        if (userEquipItemData.PassiveSkillRack != null)
        {

            foreach (SkillInfo ownerSkill in userEquipItemData.PassiveSkillRack)
            {
                SkillInfo characterSkillInfo = characterInfo.FindPassiveSkillByCode(ownerSkill.GeneralTypeCode);

                if (characterSkillInfo != null)
                {
                    // Lane, lane order, upgrade level, type and equip flag are copied onto the
                    // existing skill object rather than replacing it.
                    characterSkillInfo.SkillEquipeLane = ownerSkill.SkillEquipeLane;
                    characterSkillInfo.SkillLaneIndex = ownerSkill.SkillLaneIndex;
                    characterSkillInfo.SkillUpgradeLv = ownerSkill.SkillUpgradeLv;
                    characterSkillInfo.SkillType = ownerSkill.SkillType;
                    characterSkillInfo.IsEquip = ownerSkill.IsEquip;
                    
                }
            }
        }
        #endregion

        if (userEquipItemData.AvatarRack != null)
        {
            foreach (AvatarInfo avatarInfo in userEquipItemData.AvatarRack)
            {
                // Avatars whose code has no avatar table row are dropped.
                PelveBex.EvilOfDarkness.GameDatascript.Avatar avatarData = EodGameDatascriptManager.Get.AvatarTable.GetData(avatarInfo.GeneralTypeCode);

                if (avatarData != null)
                {
                    // The new avatar combines the ranked values (code, enchant, options) with
                    // table values (class, equip type, part model), with count fixed at 1 and the
                    // avatar marked equipped.
                    AvatarInfo newAvatarInfo = new AvatarInfo();
                    newAvatarInfo.GeneralTypeCode = avatarInfo.GeneralTypeCode;
                    newAvatarInfo.EnchantLevel = avatarInfo.EnchantLevel;
                    newAvatarInfo.OptionAbility = avatarInfo.OptionAbility;
                    newAvatarInfo.OptionDivision = avatarInfo.OptionDivision;
                    newAvatarInfo.ClassType = avatarData.classType;
                    newAvatarInfo.EquipType = avatarData.equipType;
                    newAvatarInfo.Count = 1;
                    newAvatarInfo.PartModelCode = avatarData.avatarPartsGeneralCode;
                    newAvatarInfo.IsEquipCheck = true;

                    characterInfo.AvatarRack.Add(newAvatarInfo);
                }
            }
        }

        #region Set Guardian Skill
        if (userEquipItemData.GuardianSkillRack != null)
        {
            StringBuilder sb = new StringBuilder();
            foreach(SkillInfo guardianSkillinfo in userEquipItemData.GuardianSkillRack)
            {
                SkillInfo characterSkillInfo = characterInfo.FindGuardianSkillByCode(guardianSkillinfo.GeneralTypeCode);

                if (characterSkillInfo != null)
                {
                    characterSkillInfo.SkillEquipeLane = guardianSkillinfo.SkillEquipeLane;                        //! 장착 레인 
                    characterSkillInfo.SkillLaneIndex = guardianSkillinfo.SkillLaneIndex;                            //! 장착 레인 순서 
                    characterSkillInfo.SkillUpgradeLv = guardianSkillinfo.SkillUpgradeLv;
                    characterSkillInfo.SkillType = guardianSkillinfo.SkillType;
                    // Unlike passive skills, guardian skills are marked equipped whatever flag the
                    // source skill carries.
                    characterSkillInfo.IsEquip = true;
                }
            }

        }
        #endregion

        #region Set GuardianStones
        if (userEquipItemData.GuardianStones != null)
        {
            foreach (ItemInfo itemInfo in userEquipItemData.GuardianStones)
            {
                // Stones whose code has no item table row are skipped.
                Item itemData = EodGameDatascriptManager.Get.ItemTable.GetData((int)itemInfo.GeneralTypeCode);

                if (itemData != null)
                {

                    ItemInfo newItemInfo = new ItemInfo();
                    newItemInfo.GeneralTypeCode = itemData.generalTypeCode;
                    // The equip type is forced to guardian whatever the source item holds.
                    newItemInfo.EquipType = eEquipType.guardian;
                    newItemInfo.EnhanceLevel = itemInfo.EnhanceLevel;
                    newItemInfo.Count = 1;
                    newItemInfo.SlotIndex = (int)itemInfo.SlotIndex;
                    // A slot index of 0 or more counts as equipped; for example, 0 marks the stone
                    // equipped and -1 marks it not equipped.
                    newItemInfo.IsEquipCheck = ((int)itemInfo.SlotIndex > -1) ? true : false;
                    newItemInfo.Grade = itemData.itemGrade;
                    newItemInfo.ItemGrade = itemData.grade;

                    characterInfo.GuardianStones.Add(newItemInfo);
                }
                else
                {

                }
            }
        }
        #endregion

        // A new combat component is added on every call and initialized only after all character
        // data is loaded; the returned ability is then read from the entity.
        EodEntityCombatComponent entityCombatComponent = entity.gameObject.AddComponent<EodEntityCombatComponent>();
        if (entityCombatComponent != null)
        {
            entityCombatComponent.InitGameStatus();
        }

        return entity.GetCombateAblility();
    }



    private void SetNickName(CRankingUserData pRankingUserData)
    {
        labelNickName.text = pRankingUserData.nick;
    } 

    private void SetGuardianAbility(CRankingUserData pRankingUserData)
    {
        // 현재 수호신 경험치
        CharacterGuardianLevel NowCharacterGuardianLevelData = EodGameDatascriptManager.Get.CharacterGuardianLevelTable.GetData(pRankingUserData.gd_lv);
        if (NowCharacterGuardianLevelData != null)
        {
            // The label shows the localized title followed by the guardian level number.
            labelGuardianLevel.text = string.Format("{0} {1}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5072), pRankingUserData.gd_lv);      //! 수호신 레벨
            labelGuardianExperience.text = string.Format("{0} / {1}", NowCharacterGuardianLevelData.gNeedNextExp, NowCharacterGuardianLevelData.gNeedNextExp);                //! 수호신 경험치
            sliderGuardianLevel.value = NowCharacterGuardianLevelData.gNeedNextExp / NowCharacterGuardianLevelData.gNeedNextExp;
        }
        else
        {
            // With no guardian table row, the label shows level 0 and the experience label and
            // slider keep their previous values.
            labelGuardianLevel.text = string.Format("{0} {1}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5072), 0);                                  //! 수호신 레벨
        }
    }

  

    private void SetCharacterLevel(CRankingUserData pRankingUserData)
    {
        // 현재 용사 경험치 
        PlayerLevelExperience NowCharacterLevelData = EodGameDatascriptManager.Get.PlayerLevelExperienceTable.GetData(pRankingUserData.lv);
        // With no experience table row, every character level control keeps its previous content.
        if (NowCharacterLevelData != null)
        {
            labelCharacterLevel.text = string.Format("{0} {1}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5071), pRankingUserData.lv);       //! 용사 레벨
            labelCharacterExperience.text = string.Format("{0} / {1}", NowCharacterLevelData.needExperienceToNextLevel, NowCharacterLevelData.needExperienceToNextLevel);                   //!용사 경험치
            sliderCharacterLevel.value = NowCharacterLevelData.needExperienceToNextLevel / NowCharacterLevelData.needExperienceToNextLevel;
        }

    }

    private void SetWarPower(EodAbilityStatus abilityStatus)
    {
        // The battle power from the computed status is shown as a plain number.
        labelWarPowerValue.text = abilityStatus.GetBattlePower().ToString();
    }

    private void SetCharacterAbilities(EodAbilityStatus abilityStatus)
    {
        // An empty list leaves nothing to fill.
        foreach (EodUIFriendCharacterOptionInfoSlot slot in optionSlots)
        {
            slot.SetEodUIFriendCharacterOptionInfoSlot(abilityStatus);
        }

    }

    
}
