/*
 * Fills a friend's character info panel from two server sources that are bound by separate calls.
 * The PlayerCache overload stores the cache, writes the fixed captions, and shows the nickname and
 * guardian level. The PlayerCharacter.Basic overload rebuilds the given entity's characterInfo
 * from the player's equipped items, skills, avatars and guardian stones, and adds a combat
 * component. It then reads the resulting ability status to show the level, the war power and every
 * option slot. That rebuild reads the stored cache to copy the guardian level, so binding the
 * cache first lets the guardian level count in the computed stats.
 */
using System.Collections.Generic;
using UnityEngine;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using Client = PelveBex.EvilOfDarkness.Client;
using Data = PelveBex.EvilOfDarkness.Data;
using TableEnum = PelveBex.EvilOfDarkness.TableEnum;

public sealed class EodUIFriendCharacterInfo : MonoBehaviour
{
    #region [하위 UI 컴포넌트 변수 모음]
    // 명칭 레이블
    public UILabel labelNickName;					// 유저 닉네임
    public UILabel labelWarPowerText;				// ${5016} 전투력
    public UILabel labelWarPowerValue;				// 전투력 값
    public UILabel labelCharacterLevel;				// 캐릭터 레벨 값
    public UILabel labelGuardianLevel;				// 수호신 성장 레벨 값
    public UILabel labelCharacterExperience;		// 캐릭터 경험치 바에 SET되는 현재경험치 / 다음레벨 도달 경험치
    public UILabel labelGuardianExperience;			// 수호신 성장 경험치 바에 SET되는 현재경험치 / 다음레벨 도달 경험치
    public UILabel labelBtnDetailInfo;				// ${5011} 자세히 보기(버튼)

    // 레벨 Title
    public UILabel labelAttackTypeTitle;			// ${5068} 공격력
    public UILabel labelDefenseTypeTitle;			// ${5069} 방어력
    public UILabel labelAssistTypeTitle;			// ${5070} 기타

    // 게이지 바
    public UISlider sliderCharacterLevel;			// 캐릭터 레벨
    public UISlider sliderGuardianLevel;			// 수호신 성장 레벨

    // List
    public List<EodUIFriendCharacterOptionInfoSlot> optionSlots = new List<EodUIFriendCharacterOptionInfoSlot>();
    #endregion

    // 데이터
    private PlayerCache playerCache = null;


    #region [Initialize]
    /// <summary>
    /// Runs on every PlayerCache bind. It only rewrites captions, so repeated calls just write the
    /// same text again.
    /// </summary>
    private void Initialize()
    {
        InitailizeText();
    }

    /// <summary>
    /// Captions come from the text table in the current language and do not depend on the player.
    /// The PlayerCharacter overload never calls this, so these labels are only filled after a
    /// PlayerCache bind.
    /// </summary>
    private void InitailizeText()
    {
        labelWarPowerText.text          = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5016);
        labelBtnDetailInfo.text         = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5011);
        labelAttackTypeTitle.text       = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5068);
        labelDefenseTypeTitle.text      = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5069);
        labelAssistTypeTitle.text       = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5070);
    }
    #endregion

    /// <summary>
    /// The cache is stored before the null check, so a null argument also clears the stored cache.
    /// Captions are still filled, but the nickname and guardian labels keep whatever they showed
    /// before.
    /// </summary>
    public void SetEodUIFriendCharacterInfo(PlayerCache playerCache)
    {
        this.playerCache = playerCache;
        Initialize();

        if (playerCache != null)
        {
            SetNickName(playerCache);
            SetGuardianAbility(playerCache);
        }
    }

    /// <summary>
    /// Returns without touching any widget when either argument is null or when no ability status
    /// comes back. Otherwise the level, war power and option slots are all refreshed from one
    /// computed status.
    /// </summary>
    public void SetEodUIFriendCharacterInfo(PlayerCharacter.Basic playerCharacter, EodEntity entity)
    {
        if (playerCharacter == null || entity == null)
        {
            return;
        }

        // This call changes the passed entity: its characterInfo fields are overwritten and a
        // component is added to its game object.
        var abilityStatus = GetAbilityStatus(playerCharacter, entity);
        if(abilityStatus != null)
        {
            SetCharacterLevel(playerCharacter);
            SetWarPower(abilityStatus);
            SetCharacterAbilities(abilityStatus);
        }
    }

    #region [수호신 능력치 셋팅]
    // 1. 실시간 능력치 계산
    // 2. Part Model 세팅 (현재 장착아이템으로)
    private Client.EodAbilityStatus GetAbilityStatus(PlayerCharacter.Basic playerCharacter, EodEntity entity)
    {
        #region [character Level, Guardian Level]
        // Steps run in this order: levels; items and their set effect; default skill lists; server
        // skill overrides; avatars; guardian stones; then the combat component, whose
        // InitGameStatus runs before the status is read. Guardian level is only copied when a
        // cache was bound; otherwise the entity keeps its current value.
        entity.characterInfo.Level = playerCharacter.level;
        if (playerCache != null)
        {
            entity.characterInfo.GuardianLevel = playerCache.guardianLevel;
        }
        #endregion

        #region [Item]
        // A null equipment list skips the loop, but the set effect is still computed from whatever
        // the character info already holds.
        if (playerCharacter.equippedItems != null)
        {
            foreach (var item in playerCharacter.equippedItems)
            {
                var itemInfo = new Data.ItemInfo(item, entity.characterInfo, true);
            }
        }

        // Item Set
        entity.characterInfo.SetGroupItemEffect();
        #endregion

        #region [Passive Skill]
        // 0. 명목상 캐릭터 성장 정보 만들어 준다.
        Client.PlayerDataGenerator.MakeDefaultPassiveSkills(entity.characterInfo, entity.characterInfo.GeneralTypeCode, false);
        // Both default skill lists are built before the loops below, because those loops only look
        // skills up by code in these lists and patch them. A server skill whose code is missing
        // from the list is dropped.
        Client.PlayerDataGenerator.MakeDefaultGuardianSkills(entity.characterInfo, entity.characterInfo.GeneralTypeCode, false);

        // 1. 수동스킬 리스트 순회
        if (playerCharacter.passiveSkills != null)
        {
            // Each matched skill takes its lane, slot index and level from the server, is typed as
            // a character passive and is marked equipped.
            foreach (var passiveSkill in playerCharacter.passiveSkills)
            {
                var findPassiveSkill = entity.characterInfo.FindPassiveSkillByCode(passiveSkill.skillCode);
                if (findPassiveSkill != null)
                {
                    findPassiveSkill.SkillEquipeLane = passiveSkill.skillLane;
                    findPassiveSkill.SkillLaneIndex = passiveSkill.slotIndex;
                    findPassiveSkill.SkillUpgradeLv = passiveSkill.level;
                    findPassiveSkill.SkillType = TableEnum.eSkillType.CharacterPassive;
                    findPassiveSkill.IsEquip = true;
                }
            }
        }
        #endregion

        #region [Avatar]
        // Only avatars whose code exists in the avatar table are added. Class, equip type and part
        // model come from the table row, while enchant level and option values come from the
        // server. Each entry counts as one equipped piece.
        if (playerCharacter.equippedAvatarItems != null)
        {
            foreach (var avatar in playerCharacter.equippedAvatarItems)
            {
                var findAvatar = EodGameDatascriptManager.Get.AvatarTable.GetData(avatar.avatarItemCode);
                if (findAvatar != null)
                {
                    Data.AvatarInfo avatarinfo = new Data.AvatarInfo();

                    avatarinfo.GeneralTypeCode = avatar.avatarItemCode;
                    avatarinfo.EnchantLevel = avatar.enhanceLevel;
                    avatarinfo.OptionAbility = avatar.optionAbility;
                    avatarinfo.OptionDivision = avatar.optionDivision;

                    avatarinfo.ClassType = findAvatar.classType;
                    avatarinfo.EquipType = findAvatar.equipType;
                    avatarinfo.Count = 1;
                    avatarinfo.PartModelCode = findAvatar.avatarPartsGeneralCode;

                    avatarinfo.IsEquipCheck = true;

                    entity.characterInfo.AvatarRack.Add(avatarinfo);
                }
            }
        }
        #endregion

        #region [수호신 스킬]
        // Same patching as the passive skills, but against the guardian skill list and typed as
        // guardian passive.
        if(playerCharacter.guardianPassiveSkills != null)
        {
            foreach(var guardianSkill in playerCharacter.guardianPassiveSkills)
            {
                var findGuardianSkill = entity.characterInfo.FindGuardianSkillByCode(guardianSkill.skillCode);
                if (findGuardianSkill != null)
                {
                    findGuardianSkill.SkillEquipeLane = guardianSkill.skillLane;
                    findGuardianSkill.SkillLaneIndex = guardianSkill.slotIndex;
                    findGuardianSkill.SkillUpgradeLv = guardianSkill.level;
                    findGuardianSkill.SkillType = TableEnum.eSkillType.GuardianPassive;
                    findGuardianSkill.IsEquip = true;
                }
            }
        }
        #endregion

        #region [수호신 룬스톤]
        // Stones whose code is missing from the item table are skipped. Found ones are appended as
        // single-count items of the guardian stone equip type.
        if(playerCharacter.equippedGuardianStones != null)
        {
            foreach (var guardianStone in playerCharacter.equippedGuardianStones)
            {
                var findGuardianStone = EodGameDatascriptManager.Get.ItemTable.GetData(guardianStone.typeCode);
                if(findGuardianStone != null)
                {
                    var guardianStoneInfo = new Data.ItemInfo();
                    guardianStoneInfo.GeneralTypeCode   = guardianStone.typeCode;
                    guardianStoneInfo.EquipType         = eEquipType.GuardianStone;
                    guardianStoneInfo.EnhanceLevel      = guardianStone.level;
                    guardianStoneInfo.Count             = 1;
                    guardianStoneInfo.SlotIndex         = guardianStone.equipSlotIndex;
                    // A stone counts as equipped when its slot index is zero or above: index 2
                    // gives true, index -1 gives false.
                    guardianStoneInfo.IsEquipCheck      = guardianStone.equipSlotIndex > -1 ? true : false;
                    guardianStoneInfo.Grade             = findGuardianStone.itemGrade;
                    guardianStoneInfo.ItemGrade         = findGuardianStone.grade;
                    entity.characterInfo.GuardianStones.Add(guardianStoneInfo);
                }
            }
        }
        #endregion

        // 모델 장착(무기 및 아이템 세팅)
        var entityPartsController = entity.gameObject.AddComponent<EodEntityCombatComponent>();
        // InitGameStatus runs on the newly added component before the ability status is taken.
        if (entityPartsController != null)
        {
            entityPartsController.InitGameStatus();
        }

        // A null result makes the caller skip all stat widgets.
        return entity.GetCombateAblility();
    }
    #endregion

    private void SetNickName(PlayerCache playerCache)
    {
        labelNickName.text = playerCache.nickname;
    }

    /// <summary>
    /// Shows the localized guardian caption with the level. When the level has no row in the
    /// guardian level table, the label falls back to level 0 and the experience label and slider
    /// keep their previous values.
    /// </summary>
    private void SetGuardianAbility(PlayerCache playerCache)
    {
        var characterGuardianLevel = EodGameDatascriptManager.Get.CharacterGuardianLevelTable.GetData(playerCache.guardianLevel);
        if (characterGuardianLevel != null)
        {
            // Caption and level are joined by one space, so level 12 reads as the caption followed
            // by " 12".
            labelGuardianLevel.text = string.Format("{0} {1}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5072), playerCache.guardianLevel);
            labelGuardianExperience.text = string.Format("{0} / {1}", characterGuardianLevel.gNeedNextExp, characterGuardianLevel.gNeedNextExp);
            sliderGuardianLevel.value = characterGuardianLevel.gNeedNextExp / characterGuardianLevel.gNeedNextExp;
        }
        else
        {
            labelGuardianLevel.text = string.Format("{0} {1}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5072), 0);
        }
    }

    /// <summary>
    /// Unlike the guardian case, a character level missing from the experience table leaves the
    /// level label, the experience label and the slider all unchanged.
    /// </summary>
    private void SetCharacterLevel(PlayerCharacter.Basic playerCharacter)
    {
        var playerLevelExperience = EodGameDatascriptManager.Get.PlayerLevelExperienceTable.GetData(playerCharacter.level);
        if (playerLevelExperience != null)
        {
            labelCharacterLevel.text = string.Format("{0} {1}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5071), playerCharacter.level);
            labelCharacterExperience.text = string.Format("{0} / {1}", playerLevelExperience.needExperienceToNextLevel, playerLevelExperience.needExperienceToNextLevel);
            sliderCharacterLevel.value = playerLevelExperience.needExperienceToNextLevel / playerLevelExperience.needExperienceToNextLevel;
        }
    }

    private void SetWarPower(Client.EodAbilityStatus abilityStatus)
    {
        // The battle power is printed with plain ToString, without thousands separators.
        labelWarPowerValue.text = abilityStatus.GetBattlePower().ToString();
    }

    private void SetCharacterAbilities(Client.EodAbilityStatus abilityStatus)
    {
        // Every slot receives the same status and renders its own option. A slot with no option
        // set ignores the call.
        foreach (var optionSlot in optionSlots)
        {
            optionSlot.SetEodUIFriendCharacterOptionInfoSlot(abilityStatus);
        }
    }
}
