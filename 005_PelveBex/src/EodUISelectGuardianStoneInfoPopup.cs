/*
 * Shows the details of one guardian stone picked in the jewelry box window and lets the player
 * equip it to a registry slot or request an unequip. SetEodUISelectGuardianStoneInfoPopup is the
 * entry point: it resets labels and slot state, refreshes every registry slot, and stores the
 * item, the parent and the stone definition. It then fills the icon, name, ability texts and
 * enhance level. Item data is looked up by the owned item's GeneralTypeCode when there is one,
 * otherwise by the stone's index. Equip changes local item state directly, while unequip sends a
 * network request whose completion handler resets the item and redraws this popup, the parent list
 * and the combat options.
 */
using UnityEngine;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness.Protocol.Game;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;


public sealed class EodUISelectGuardianStoneInfoPopup : EodUIBase {

    public EodUIJewelryBoxWindow m_mainParent;
    public GameObject m_selectItemInfoObject;

    /// <summary>
    /// This is the owned item being shown; it is null when only a stone definition is previewed.
    /// Whether it is set decides which lookup the display methods use and whether equip and unequip
    /// do anything.
    /// </summary>
    public ItemInfo m_selectItemInfo;
    public ItemInfo m_equipedItemInfo;            
    /// <summary>
    /// The stone definition supplies the ability numbers and templates. When it is null, both
    /// description builders return an empty string.
    /// </summary>
    public GuardianStone m_guardianStone;
    public UISprite m_itemIcon;

    public UILabel m_labelMainTitle;
    public UILabel m_labelEnchantCount;
    public UILabel m_labelGuardianStoneSkillTitle;
    public UILabel m_labelGuardianStoneSkillDesc;
    public UILabel m_labelGuardianStoneAbilityTitle;
    public UILabel m_labelGuardianStoneAbilityDesc;
    
    public UILabel m_labelBtnGuardianStoneClear;
    public UILabel m_labelSelectGuardianStoneInfoPopup;

    public GameObject m_BtnClearGuardinaStone;

    public List<EodUIGuardianStoneRegistrySlot> m_guardianStoneRegistrySlotList;
    /// <summary>
    /// This is the target slot for equipping. Initialize sets it to -1, meaning no slot is chosen,
    /// and equip does nothing until the index is 0 or more.
    /// </summary>
    public int m_selectSlotIndex;

    /// <summary>
    /// Holds the handler from the most recent unequip request; each send replaces it.
    /// </summary>
    ToggleGuardianStoneEvent toggleGuardianStoneEvent;

    public EodUISelectGuardianStoneInfoPopup()
    {
    }

    // Use this for initialization
    void Awake() {
    }

    // Use this for initialization
    void Start () {
        
    }
    
    // Update is called once per frame
    void Update () {
    
    }

    public void ActiveGuardianStoneClearButton(bool bCheck)
    {
        NGUITools.SetActive(m_BtnClearGuardinaStone, bCheck);
    }

    /// <summary>
    /// The hint label is cleared whenever the info object is shown. The localized hint from
    /// InitializeText therefore survives only when neither an item nor a stone is given.
    /// </summary>
    public void ActiveSelectGuardianStoneInfo(bool bCheck)
    {
        NGUITools.SetActive(m_selectItemInfoObject, bCheck);
        if(bCheck)
        {
            m_labelSelectGuardianStoneInfoPopup.text = string.Empty;
        }
    }

    /// <summary>
    /// Initialize clears the stone, the icon and the slot choice so that state from a previous
    /// selection does not carry over. It does not reset m_selectItemInfo, which the caller
    /// overwrites right after.
    /// </summary>
    public void Initialize()
    {
        InitializeText();
        m_guardianStone = null;
        m_itemIcon.atlas = null;
        m_itemIcon.spriteName = string.Empty;
        m_selectSlotIndex = -1;

        ActiveGuardianStoneClearButton(false);
        ActiveSelectGuardianStoneInfo(false);
    }

    void InitializeText()
    {
        // Every label is blanked first. The five labels that get no localized key below stay empty
        // until the display methods fill them.
        m_labelMainTitle.text = string.Empty;
        m_labelEnchantCount.text = string.Empty;
        m_labelGuardianStoneSkillTitle.text = string.Empty;
        m_labelGuardianStoneSkillDesc.text = string.Empty;
        m_labelGuardianStoneAbilityTitle.text = string.Empty;
        m_labelGuardianStoneAbilityDesc.text = string.Empty;
        m_labelBtnGuardianStoneClear.text = string.Empty;
        m_labelSelectGuardianStoneInfoPopup.text = string.Empty;


        m_labelMainTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21177);
        m_labelBtnGuardianStoneClear.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21181);
        m_labelSelectGuardianStoneInfoPopup.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(150);
    }

    public void SetEodUISelectGuardianStoneInfoPopup(EodUIJewelryBoxWindow parent, ItemInfo pItemInfo, GuardianStone pGuardianStone)
    {
        Initialize();
        SetRegistrationSlotList();

        m_selectItemInfo = pItemInfo;
        m_mainParent = parent;
        m_guardianStone = pGuardianStone;

        

        // An owned item takes priority over a stone definition. The clear button appears only for
        // an equipped item; Initialize already hid it, so an unequipped item leaves it hidden.
        if (m_selectItemInfo != null)
        {
            ActiveSelectGuardianStoneInfo(true);
            if (m_selectItemInfo.IsEquipCheck)
            { 
                ActiveGuardianStoneClearButton(m_selectItemInfo.IsEquipCheck);
            }
        }
        else if (m_guardianStone != null)
        {
            ActiveSelectGuardianStoneInfo(true);
        }
        else 
        {
            // With neither an item nor a stone, the display methods that follow find no item data
            // and leave the labels and icon blank.
            ActiveSelectGuardianStoneInfo(false);
        }
        // 이미지.
        SetItemImageInfo();
        // 이름.
        SetItemName();
        // 능력치.
        SetItemAbilityInfo();
        // 강화 수치.
        SetItemEnchantCount();
    }

    public void SetRegistrationSlotList()
    {
        // m_guardianStoneRegistrySlotList must be assigned, because foreach over a null list
        // throws.
        foreach (EodUIGuardianStoneRegistrySlot guardianStoneSlot in m_guardianStoneRegistrySlotList)
        {
            guardianStoneSlot.SetEodUIGuardianStoneRegistrySlot();
        }
    }

    public void ResetAllRegistrationSlotIconImage()
    {

        foreach (EodUIGuardianStoneRegistrySlot guardianStoneSlot in m_guardianStoneRegistrySlotList)
        {
            guardianStoneSlot.ActiveRegistrySelectIcon(false);
        }
    }
    public void SetItemImageInfo()
    {
        Item itemData = null;
        if (m_selectItemInfo != null)
        {
            // The owned item's GeneralTypeCode and the stone's index are both used as ItemTable
            // keys. The same two-way lookup is repeated in SetItemName and SetItemAbilityInfo.
            itemData = EodGameDatascriptManager.Get.ItemTable.GetData((int)m_selectItemInfo.GeneralTypeCode);
        }
        else if (m_guardianStone != null)
        {
            itemData = EodGameDatascriptManager.Get.ItemTable.GetData(m_guardianStone.index);
        }

        // With no item data, the icon keeps the null atlas and empty sprite name that Initialize
        // set.
        if (itemData != null)
        {
            SetSkillImage(itemData);
        }
    }

    void SetSkillImage(Item itemData)
    {
        Image image = EodGameDatascriptManager.Get.ImageTable.GetData(itemData.iconImageCode);
        if (image != null)
        {
            SetItemImage(image.atlasName, image.fileName);
        }
        else
        {

        }
    }

    void SetItemImage(string filePath, string fileName)
    {
        // The atlas is fetched by name from EodDataManager, and the sprite name selects the image
        // inside it.
        m_itemIcon.atlas = EodDataManager.Get.GetAtlas(filePath);
        m_itemIcon.spriteName = fileName;
    }

    public void SetItemName()
    {
        // Blanking the title here overwrites the localized title from InitializeText, so a failed
        // lookup leaves the title empty.
        m_labelMainTitle.text = string.Empty;
        Item itemData = null;
        if (m_selectItemInfo != null)
        {
            itemData = EodGameDatascriptManager.Get.ItemTable.GetData((int)m_selectItemInfo.GeneralTypeCode);
        }
        else if (m_guardianStone != null)
        {
            itemData = EodGameDatascriptManager.Get.ItemTable.GetData(m_guardianStone.index);
        }

        if (itemData != null)
        {
            m_labelMainTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(itemData.nameTextKey);
        }
        else
        {

        }
    }

    public void SetItemEnchantCount()
    {
        m_labelEnchantCount.text = string.Empty;
        // An enhance level of 0 shows nothing, and level 3 shows +3. A stone-only preview has no
        // item, so the label stays empty.
        if (m_selectItemInfo != null && m_selectItemInfo.EnhanceLevel > 0)
        {
            m_labelEnchantCount.text = string.Format("+{0}", (int)m_selectItemInfo.EnhanceLevel);
        }
    }
    public void SetItemAbilityInfo()
    {
        Item itemData = null;
        if (m_selectItemInfo != null)
        {
            itemData = EodGameDatascriptManager.Get.ItemTable.GetData((int)m_selectItemInfo.GeneralTypeCode);
        }
        else if (m_guardianStone != null)
        {
            itemData = EodGameDatascriptManager.Get.ItemTable.GetData(m_guardianStone.index);
        }

        // The name title is written again with the same text SetItemName uses, then the two
        // headings and the two descriptions are set.
        if (itemData != null)
        {
            // 이름.
            m_labelMainTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(itemData.nameTextKey);
            // 기본능력 타이틀.
            m_labelGuardianStoneSkillTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21179);
            // 기본능력 설명.
            m_labelGuardianStoneSkillDesc.text = GetGuardianStoneBaseDesc(itemData);
            // 발동능력 타이틀.
            m_labelGuardianStoneAbilityTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21180);
            // 발동능력.
            m_labelGuardianStoneAbilityDesc.text = GetGuardianStonePreconditionDesc();
        }
        else
        {
        }

    }
    /// <summary>
    /// The base ability text is built in two passes. The first pass computes the numbers for the
    /// stone's abilityType; the second formats the localized description template with the values
    /// that type passes.
    /// </summary>
    string GetGuardianStoneBaseDesc(Item itemData)
    {
        string strValue = string.Empty;
        if (m_guardianStone == null)
        {
            return strValue;
        }
        float fBaseValue = 0.0f;
        float fEquipValue = 0.0f;
        float fLowValue = 0.0f;
        float fMaxValue = 0.0f;
        float fProbValue = 0.0f;
        float fLimitValue = 0.0f;

        // 기본능력 발동확률 = 기작(기본능력 발동확률) + 강화수치 x 강화추가수치(기본능력 발동확률)
        // 기본능력 발동확률 = 기본능력 발동확률
        // 상황별 다름

        // 기본능력 % = 기작(기본능력 % + 강화수치 x 강화추가수치(기본능력 %)) 제한(기본능력 %)
        fLimitValue = m_guardianStone.limitBaseAbility;

        // A stone-only preview uses enhance level 0, so the values show their unenhanced base.
        int nEnhanceLevel = 0;
        if (m_selectItemInfo != null)
        {
            nEnhanceLevel = m_selectItemInfo.EnhanceLevel;
        }
        else
        {
            nEnhanceLevel = 0;
        }

        //  기본발동확률
        fProbValue = m_guardianStone.baseAbilityInvokeRate + (m_guardianStone.levelPerBaseInvokeRate * nEnhanceLevel);
        // For the percentage types, baseAbility 5, levelPerBaseAbility 1.5 and enhance level 4
        // give 5 + 6 = 11. A limit of 10 caps this at 10, and a limit of 0 leaves 11. fProbValue,
        // computed the same way from the invoke-rate fields, is passed only for AttackSpeedPerHit.
        switch ((eGuardianStoneType)m_guardianStone.abilityType)
        {
            case eGuardianStoneType.ShieldPerHpRate:
            case eGuardianStoneType.DamagePerHit:
            case eGuardianStoneType.DamageRegist:
            case eGuardianStoneType.DamageReflect:
            case eGuardianStoneType.AttackSpeedPerHit:
            case eGuardianStoneType.DamageToPoisoneEnemy:
            case eGuardianStoneType.HpRatePercentPerSec:
            case eGuardianStoneType.DivineLightToSilence:
                // 기본능력치 
                // 기본능력 % = 기작(기본능력 % + 강화수치 x 강화추가수치(기본능력 %)) 제한(기본능력 %)
                fBaseValue = m_guardianStone.baseAbility + (m_guardianStone.levelPerBaseAbility * nEnhanceLevel);
                fBaseValue = GetLimiteValue(fBaseValue, fLimitValue);
                fEquipValue = fBaseValue;
                    break;
            // The Bombbit damage range comes from the Bombbit table, keyed by enhance level,
            // rather than from the stone's fields. fBaseValue and fEquipValue stay 0 for this
            // type.
            case eGuardianStoneType.BombbitPerRandomSummon:
                fLowValue = EodGameDatascriptManager.Get.BombbitTable.GetLowDamagePercent(nEnhanceLevel);
                fMaxValue = EodGameDatascriptManager.Get.BombbitTable.GetMaxDamagePercent(nEnhanceLevel);
                break;
            case eGuardianStoneType.DiedToLifeRateAdd:
            case eGuardianStoneType.DiedToStalthAndlLifeAdd:
                fBaseValue = m_guardianStone.baseAbility + (m_guardianStone.levelPerBaseAbility * nEnhanceLevel);
                fBaseValue = GetLimiteValue(fBaseValue, fLimitValue);
                fEquipValue = fBaseValue;
                break;
            // In this branch the enhance level scales param2 rather than the base ability. The
            // base is baseAbility + levelPerBaseAbility, capped by the limit, and the max value is
            // param1 + param2 × level.
            case eGuardianStoneType.AttackPerStaminaRate:
                fBaseValue = m_guardianStone.baseAbility + (m_guardianStone.levelPerBaseAbility);
                fBaseValue = GetLimiteValue(fBaseValue, fLimitValue);
                fEquipValue = fBaseValue;

                float fSatckSpeed = m_guardianStone.param2 * nEnhanceLevel;

                // A scaled value below -100 is replaced by 0, so the max becomes just param1. For
                // example, param2 of -30 at level 4 gives -120, which resets to 0.
                if (fSatckSpeed < -100.0f)
                {
                    fSatckSpeed = 0;
                }
                fMaxValue = m_guardianStone.param1 + fSatckSpeed;
                break;
        }

        // The template comes from the item data's descriptionTextCode. Each case passes its own
        // arguments in order, and string.Format throws a FormatException if the template uses a
        // placeholder index beyond those arguments.
        string strBase = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(itemData.descriptionTextCode);
        // An abilityType that matches no case returns an empty string.
        switch ((eGuardianStoneType)m_guardianStone.abilityType)
        {
            case eGuardianStoneType.ShieldPerHpRate:
                //  {0}초 동안 받는 피해의 {1}% 만큼 보호막이 생깁니다. ( 보호막 유지 시간 기본스킬 지속시간, 보호막 수치 기본스킬 %, )
                strValue = string.Format(strBase, m_guardianStone.baseDuration, fEquipValue);
                break;
            case eGuardianStoneType.DamagePerHit:
                // 공격시 <color=blue>{0}% </color> 추가 피해를 입힙니다. ( 추가 피해 % 기본스킬 %, )
                strValue = string.Format(strBase, fEquipValue);
                break;
            case eGuardianStoneType.DamageRegist:
                // 100%의 확률로 타격 시 공격력의 <color=blue>{0}% </color> 만큼 추가로 공격한다. ( 추가 피해 % 기본스킬 %, )
                strValue = string.Format(strBase, fEquipValue);
                break;
            case eGuardianStoneType.DamageReflect:
                // 100%의 확률로 타격한 적에게 공격력의 <color=blue>{0}% </color>만큼의 마법 데미지를 준다 . ( 추가 피해 % 기본스킬 %, )
                strValue = string.Format(strBase, fEquipValue);
                break;
            // Four values are passed. The template picks them by index, so any it does not
            // reference are ignored.
            case eGuardianStoneType.AttackSpeedPerHit:
                // %의 확률로 {0}초 동안 공격속도가 <color=blue>{2}%</color> 만큼 증가한다. ( 추가 피해 % 기본스킬 %, )
                strValue = string.Format(strBase, fProbValue, m_guardianStone.baseDuration, fEquipValue, m_guardianStone.param2);
                break;
            case eGuardianStoneType.DamageToPoisoneEnemy:
                // 100%의 확률로 독에 중독돤 적을 공격시 추가 피해를 입힌다 ( 추가 피해 % 기본스킬 %, )
                strValue = string.Format(strBase, fEquipValue);
                break;
            case eGuardianStoneType.HpRatePercentPerSec:
                // (1 * 강화수치)초마다 현재 HP의 <color=blue>{0}%</color>를 HP로 소모하여 스킬 재사용 대기시간을 <color=blue>{1}%</color> 감소시킨다. ( 추가 피해 % 기본스킬 %, )
                strValue = string.Format(strBase, fEquipValue, m_guardianStone.param4);
                break;
            case eGuardianStoneType.DivineLightToSilence:
                // 발동 시 매 {0}번째 신성력이 <color=blue>{1}%</color> 만큼 감소한다. ( 추가 피해 % 기본스킬 %, )
                strValue = string.Format(strBase, fEquipValue, m_guardianStone.param4);
                break;
            // 보폼비.
            case eGuardianStoneType.BombbitPerRandomSummon:
                // param1 is passed first, followed by the low and max damage percentages from the
                // Bombbit table.
                strValue = string.Format(strBase, m_guardianStone.param1, fLowValue, fMaxValue);
                break;
            case eGuardianStoneType.DiedToLifeRateAdd:
                // 캐릭터가 죽는 순간 {0}%(강화수치)의 확률로 <color=blue>{1}초</color>동안 피해량이 <color=blue>{2}%</color> 만큼 증가하고 방어력은 <color=blue>{3}%</color> 만큼 감소합니다. ( 추가 피해 % 기본스킬 %, )
                strValue = string.Format(strBase, m_guardianStone.param3, m_guardianStone.baseDuration, fEquipValue, m_guardianStone.param1);
                break;

            case eGuardianStoneType.DiedToStalthAndlLifeAdd:
                // 캐릭터가 죽는 순간 <color=blue>{0}초</color> 동안 피해량이 <color=blue>{1}%</color> 만큼 증가하고 감지 능력을 잃게 됩니다. ( 추가 피해 % 기본스킬 %, )
                strValue = string.Format(strBase, m_guardianStone.baseDuration, fEquipValue, m_guardianStone.param1);
                break;
            // Six values are passed, with the computed max value first and fEquipValue third.
            case eGuardianStoneType.AttackPerStaminaRate:
                //  레리건 수호석 체력이 지속적으로 회복되고을 체력이 비례해서 공격력이 감소 + 최대 {0}%까지 감소합니다. 최대 {1}초 동안 지속됩니다. ( 추가 피해 % 기본스킬 %, )
                strValue = string.Format(strBase, fMaxValue, m_guardianStone.baseDuration, fEquipValue, m_guardianStone.param4, m_guardianStone.param5, m_guardianStone.param3);
                break;
        }
        return strValue;
    }

    /// <summary>
    /// The triggered-ability text is chosen by preconditionAbilityType. Unlike the base text,
    /// neither its rate nor its value is scaled by enhance level.
    /// </summary>
    string GetGuardianStonePreconditionDesc()
    {
        // PRECONDITION_ABILITY_TYPE
        string strValue = string.Empty;
        if (m_guardianStone == null)
        {
            return strValue;
        }
        float fPreProbValue = 0.0f;
        float fBaseValue = 0.0f;

        // 발동능력 발동확률
        fPreProbValue = m_guardianStone.preconditionAbilityInvokeRate;
        // 발동능력 수치
        fBaseValue = m_guardianStone.preconditionAbility;

        // The template key is preconditionDextCode on the stone itself, not a field of the item
        // data.
        string strBase = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(m_guardianStone.preconditionDextCode);
        switch ((eGuardianStoneType)m_guardianStone.preconditionAbilityType)
        {
            // CT초기화
            case eGuardianStoneType.CollTimeResetPerEnemyKill:
                //  적을 죽일 시 {0}%의 확률로 스킬 재사용 대기시간를 초기화한다.
                strValue = string.Format(strBase, fPreProbValue);
                break;
            case eGuardianStoneType.DivineForcePercent:
                // 처치한 몬스터 수량만큼 레벨에 따라 신성력을 <color=blue>{0}%</color> 만큼 충전합니다
                strValue = string.Format(strBase, fBaseValue);
                break;
            case eGuardianStoneType.UnbeatablePerHpCheckRate:
                // 정상적인 로그아웃 이후 <color=blue>{0}초</color>마다 {1}% 확률로 HP 남음이 20%이하라면 필리절 본능이 발동합니다.
                strValue = string.Format(strBase, m_guardianStone.param2, fPreProbValue, fBaseValue);
                break;
            case eGuardianStoneType.ProvokePerCriticalHit:
                //치명타 타격이 {0}%의 확률로 적을 도발합니다. 최대 중첩수 : <color=blue>{1}</color>
                strValue = string.Format(strBase, fPreProbValue, fBaseValue);
                break;
            case eGuardianStoneType.CoolTimeRegistPerCriticalHit:
                // <color=blue> {0}% </color> % 확률로 치명타 시 스킬 재사용 대기시간 <color=blue>{1}초</color>가 증가합니다.
                strValue = string.Format(strBase, fBaseValue, m_guardianStone.param2);
                break;
            case eGuardianStoneType.PoisonPerHit:
                // 공격 시 <color=blue>{0}%</color>의 확률로 중첩될때마다 <color=blue>{1}%</color>씩 물리 방어력 저하와 공격력 약화효과가 {2}.{3}[초] 만큼 적용된다. 최대 중첩수 : 4 (5단계까지 존재)
                strValue = string.Format(strBase, fPreProbValue, fBaseValue, m_guardianStone.param1, m_guardianStone.param2);
                break;
            case eGuardianStoneType.NotDamageToShieldPerHpRate:
                // HP100%에서 <color=blue>{0}초</color> 마다 HP가 1% 씩 피해량에 비례해서보호막을 생성합니다. <color=blue>{1}%</color> % 확률로 발동
                strValue = string.Format(strBase, m_guardianStone.param2, fBaseValue);
                break;
            // Only param2 is passed for this type; the invoke rate and the value are not used.
            case eGuardianStoneType.DivineLightPerRandomAttack:
                //  <color=blue>{0}%</color>의 확률로 신성력을 1씩 추가로 충전합니다.
                strValue = string.Format(strBase, m_guardianStone.param2);
                break;
            case eGuardianStoneType.BombbitPerCriticalHit:
                // 치명타 타격에 <color=blue>{0}%</color> 확률로 <color=blue>{1}</color>개의 보폭비를 소환합니다
                strValue = string.Format(strBase, fPreProbValue, fBaseValue);
                break;
            case eGuardianStoneType.DamagePecentPerEnemyHpLow:
                // 자신의 HP가 <color=blue>{0}%</color> 이하일 때 주는 피해량이<color=blue>{1}%</color> 증가한다.
                strValue = string.Format(strBase, m_guardianStone.param2, fBaseValue);
                break;
            case eGuardianStoneType.DamagePecentPerEnemyHpOver:
                // 자신의 HP가 <color=blue>{0}%</color> 이상일 때 주는 피해량이<color=blue>{1}%</color> 증가한다.
                strValue = string.Format(strBase, m_guardianStone.param2, fBaseValue);
                break;
            case eGuardianStoneType.HpRateAddPerCriticlaHit:
                // 치명타 타격에 <color=blue>{0}%</color> 확률로 HP회복 수치가 <color=blue>{1}%</color> 증폭됩니다.
                strValue = string.Format(strBase, fPreProbValue, fBaseValue);
                break;
        }
        return strValue;
    }

    /// <summary>
    /// A limit of 0 means no cap. A value of 12 with limit 0 returns 12, and with limit 10 returns
    /// 10.
    /// </summary>
    float GetLimiteValue(float fValue, float fLimite)
    {
        if(fLimite == 0)
        {
            return fValue;
        }
        return Mathf.Min(fValue, fLimite);
    }

    public void OnClose()
    {
        if (Input.touchCount > 1)
        {
            return;
        }
    }

    public void OnClickEquipGuardiansStone()
    {
        // Input with more than one finger down is ignored; each click handler in this class starts
        // with the same guard.
        if (Input.touchCount > 1)
        {
            return;
        }

        // Equipping needs both an owned item and a chosen slot. With no item, a message is shown
        // instead; with an item but no slot, nothing happens.
        if (m_selectItemInfo != null)
        {
            if (m_selectSlotIndex > -1)
            {
                CharacterInfo info = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

                if (info != null)
                {
                    // 보관함으로 보낼 아이템.
                    ItemInfo backToBoxItemInfo = info.GetNewGuardianStoneBySlot(m_selectSlotIndex);
                    // Any stone already in the chosen slot goes back to the box: its slot index
                    // becomes 0 and its equip flag is cleared.
                    if(backToBoxItemInfo != null)
                    {
                        backToBoxItemInfo.SlotIndex = 0;
                        backToBoxItemInfo.IsEquipCheck = false;
                    }
                    else
                    {
                    }
                    // 장착시킬 슬롯 번호 넣기
                    m_selectItemInfo.SlotIndex = m_selectSlotIndex;
                    // 체크.
                    m_selectItemInfo.IsEquipCheck = true;

                    //  다시 셋팅
                    SetEodUISelectGuardianStoneInfoPopup(m_mainParent, m_selectItemInfo, m_guardianStone);
                    // After the popup is rebuilt with the now-equipped item, the parent list and
                    // the combat options are refreshed from the same character info.
                    m_mainParent.ResetGuardianStoneItemListPopup();

                    EodEntityManager.Get.MyEntity.GetCombateAblility().RefreshOptionMakager(info);
                }
                else
                {
                }
            }
        }
        else
        {
            // 선택해 주세요.
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            // The OK-message state is entered before the message text is set.
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(146));
        }
    }
    public void OnClickClearGuardiansStone()
    {
        if (Input.touchCount > 1)
        {
            return;
        }
        // Unequipping needs a selected item and a loaded character, otherwise the click does
        // nothing. The item's own state changes only when the response arrives.
        if (m_selectItemInfo != null)
        {
            CharacterInfo info = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

            if (info != null)
            {
                // 착용제거 패킷.
                SendNetworkUnequipGuardianStone();
            }
            else
            {
            }
        }
        else
        {
        }
    }

    public void OnClickGuide()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        // If the unit created under this name is not an EodUIGuidebook, the as cast yields null
        // and nothing opens.
        EodUIGuidebook guidebook = EodUIManager.Get.GenerateUIUnit("Guidebook", null) as EodUIGuidebook;

        if (guidebook != null)
        {
            EodStateManager.Get.InState(eStatePosition.Guidebook);
            guidebook.SetVisible(true);
            guidebook.LinkGuideCatagory(1012002);
        }
    }
    
    void SendNetworkUnequipGuardianStone()
    {
        // The waiting overlay stays up until OnCompleteUnequipGuardianStone removes it.
        EodUIManager.Get.CreateWaitingUI(true, true, true);
        
        toggleGuardianStoneEvent = EodNetworkManager.Get.GetEventHandlerTest<ToggleGuardianStoneEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.Game_ToggleGuardianStoneReq);
        // Both callbacks are attached to the handler before Transfer is called.
        toggleGuardianStoneEvent.OnTransfer = OnTransferUnequipGuardianStone;
        toggleGuardianStoneEvent.OnComplete = OnCompleteUnequipGuardianStone;
        toggleGuardianStoneEvent.Transfer();
    }
    void OnTransferUnequipGuardianStone(ToggleGuardianStone.Request request)
    {
        // The authentication number is filled only when a saved auto-login record loads.
        // ulong.Parse throws if the stored string is not a valid number.
        CAutoLoginAccount account = new CAutoLoginAccount();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, account))
            request.authenticationNumber = ulong.Parse(account.strAutoLoginNumber);
        else
        {
        }

        CharacterInfo item = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (item != null)
        {
            request.characterId = item.CharacterID;
        }
        else
        {
        }
        request.guardianStoneCode = (int)m_selectItemInfo.GeneralTypeCode;
        // The stone is identified by its type code and sent with equip slot -1.
        request.equipSlotIndex = -1;
    }
    void OnCompleteUnequipGuardianStone(int result, ToggleGuardianStone.Response response)
    {
        // Local state changes only when a response is present. The waiting overlay is removed in
        // every case.
        if (response != null)
        {
            CharacterInfo info = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

            if (info != null)
            {
                // The item gets slot -1 and equip flag false, matching the request. Rebuilding the
                // popup then leaves the clear button hidden, since the item is no longer equipped.
                m_selectItemInfo.SlotIndex = -1;
                m_selectItemInfo.IsEquipCheck = false;

                SetEodUISelectGuardianStoneInfoPopup(m_mainParent, m_selectItemInfo, m_guardianStone);
                m_mainParent.ResetGuardianStoneItemListPopup();
                EodEntityManager.Get.MyEntity.GetCombateAblility().RefreshOptionMakager(info);
                // Unlike equipping, unequipping also reports a battle power change to the parent
                // window.
                m_mainParent.SetBattlePowerChanged(eCombatPowerChangeType.GuardianStone);
            }
            else
            {
            }
        }
        else
        {
        }

        EodUIManager.Get.RemoveWaitingUI();
    }
}
