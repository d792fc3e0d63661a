/*
 * Drives a popup that raises an inventory item's enhance level: it shows the chosen item, lets the
 * player pick a target level on a stepped slider, prices the steps in essence and gold, and sends
 * the enhance request. SetEodUIInvenItemUpgradePopup fills the labels and icons, and each slider
 * change runs CalculationUpgradeSteps, which writes the target level into m_LabelUpgradeStepValue;
 * the cost math, the preview and the network request all read the level back from that label's
 * text. The cached held and needed amounts gate the upgrade button, and an event discount applies
 * to gold only. On a good reply the item, gold and essence are updated locally, an effect plays,
 * and after m_EffectDuration the state stack closes this popup and its parent and opens the result
 * popup.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using PelveBex;
using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using static PelveBex.EvilOfDarkness.Protocol.Game.EnhanceItem;

public sealed class EodUIInvenItemUpgradePopup : MonoBehaviour 
{
    /// <summary>
    /// Seconds used in three places that must agree: the delay passed to the result popup, the
    /// Invoke delay of EffectAnimationEnd, and the stop time given to the state manager.
    /// </summary>
    public float m_EffectDuration = 2.0f;

    public GameObject m_SourceItemIconSpawn;
    public GameObject m_DestItemIconSpawn;
    public GameObject m_ServiceEventObject;

    /// <summary>
    /// Icons are created lazily on first use and then reused; a null field means no icon has been
    /// spawned yet.
    /// </summary>
    private EodUIInvenItemIcon m_InvenSourceItemIcon;
    private EodUIInvenItemIcon m_InvenDestItemIcon;

    public UILabel		m_LabelTitleName;
    public UILabel		m_LabelUpGradeDestItem;
    public UILabel		m_LabelUpgradeStepSetting;
    public UILabel		m_LabelUpgradeCostInfo;
    public UILabel		m_LabelUpgradeStepValue;

    public UILabel		m_LabelHoldEssence;
    public UILabel		m_LabelHoldEssenceValue;
    public UILabel		m_LabelNeedEssence;
    public UILabel		m_LabelNeedEssenceValue;

    public UILabel		m_LabelHoldGold;
    public UILabel		m_LabelHoldGoldValue;
    public UILabel		m_LabelNeedGold;
    public UILabel		m_LabelNeedGoldValue;

    public UILabel		m_LabelSourceItemUpgradeLevel;
    public UILabel      m_LabelSourceItemName;
    public UILabel		m_LabelSourceItemAbilityName;
    public UILabel		m_LabelSourceItemAbilityValue;

    public UILabel      m_LabelDestItemUpgradeLevel;
    public UILabel		m_LabelDestItemName;
    public UILabel		m_LabelDestItemAbilityName;
    public UILabel		m_LabelDestItemAbilityValue;
    public UILabel		m_LabelUpgradeAbilityValue;
    public UILabel		m_LabelBtnItemUpgrade;

    public UILabel      m_LabelEventValue;

    public UISlider     m_SlideController;

	private Animator	m_Animator;

    /// <summary>
    /// The parent's own m_Parent is used on success to build the result popup, store the
    /// pre-upgrade ability and recompute battle power.
    /// </summary>
    private EodUIInvenSelectItemInfo m_Parent;
    private ItemInfo m_ItemInfo;

    /// <summary>
    /// Cached amounts that OnClickItemUpgrade and OnMessageNeedGoldCheck compare. They hold
    /// whatever SetHoldResources and SetNeedResources last wrote, so those must run before the
    /// button is used.
    /// </summary>
    private int     m_HoldGold;
    private int     m_HoldEssence;
    private int     m_NeedGold;
    private int     m_NeedEssence;

    public UIPlaySound m_SoundConsumeCoin;

	/// <summary>
	/// Kept in a field so the handler and its callbacks stay referenced while the request is in
	/// flight.
	/// </summary>
	private EnhanceItemEvent enhanceItemEvent;

	#region Monobehavior Functions
	void Awake () 
	{
		m_Animator = gameObject.GetComponent<Animator>();
	}

	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	#endregion //Monobehaviour Functions

    /// <summary>
    /// Reads m_ItemInfo, so the field must be assigned first. The slider gets one step per upgrade
    /// level, and its value is the current level as a fraction of the last step index. For example,
    /// with upgradeLimit 11 and EnhanceLevel 3 the value is 3/10 = 0.3. The event badge starts
    /// hidden and only SetSerivceEvent shows it.
    /// </summary>
    public void Initialize()
    {
        InitializeText();
        Item itemData = EodGameDatascriptManager.Get.ItemTable.GetData((int)m_ItemInfo.GeneralTypeCode);
        m_SlideController.numberOfSteps = itemData.upgradeLimit;
        m_SlideController.value = (float)m_ItemInfo.EnhanceLevel / (m_SlideController.numberOfSteps - 1);
        m_ServiceEventObject.SetActive(false);
    }

    private void InitializeText()
    {
        m_LabelTitleName.text               = string.Empty;
        m_LabelUpGradeDestItem.text         = string.Empty;
        m_LabelUpgradeStepSetting.text      = string.Empty;
        m_LabelUpgradeCostInfo.text         = string.Empty;
        m_LabelHoldEssence.text             = string.Empty;
        m_LabelHoldGold.text                = string.Empty;
        m_LabelNeedEssence.text             = string.Empty;
        m_LabelNeedGold.text                = string.Empty;
        m_LabelBtnItemUpgrade.text          = string.Empty;

        m_LabelTitleName.text               = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5093);                // 아이템 강화
        m_LabelUpGradeDestItem.text         = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5094);                // 강화 아이템
        m_LabelUpgradeStepSetting.text      = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5095);                // 강화 단계 설정     
        m_LabelUpgradeCostInfo.text         = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5096);                // 강화 비용 정보
        m_LabelHoldEssence.text             = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5098);                // 보유한 정수
        m_LabelNeedEssence.text             = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5099);                // 필요한 정수
        m_LabelHoldGold.text                = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5100);                // 보유한 골드
        m_LabelNeedGold.text                = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5101);                // 필요한 골드
        m_LabelBtnItemUpgrade.text          = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5097);                // 강화하기
    }

    //아이템 인포 넘어옴
    public void SetEodUIInvenItemUpgradePopup(EodUIInvenSelectItemInfo parent, ItemInfo itemInfo)
    {
        // Both fields are assigned before Initialize because Initialize and every setter below
        // read m_ItemInfo.
        m_ItemInfo = itemInfo;
        m_Parent = parent;
        Initialize();

        if(itemInfo != null)
        {
            //아이템 네임 셋팅
            SetItemName();
            //아이템 능력치 셋팅
            SetItemAbility();
            
            SetSourceItemUpgrade();

            // Held amounts are loaded before CalculationUpgradeSteps, because SetNeedResources
            // colours the cost labels by comparing against them.
            SetHoldResources();

            SetSourceItemIcon(itemInfo);

            CalculationUpgradeSteps();
        }
        else
        {
            //아이템 정보가 없다
        }
    }

    /// <summary>
    /// Re-reads holdings, then recomputes costs, so the amounts and their affordable or short
    /// colouring match the current inventory.
    /// </summary>
    public void Refresh()
    {
        SetHoldResources();
        SetNeedResources();
    }

    /// <summary>
    /// On first call, spawns the shared InvenItemIcon prefab under the spawn object and hides that
    /// object's UITexture so only the icon shows. If the prefab can't be created the field stays
    /// null and the next call tries again.
    /// </summary>
    private void SetSourceItemIcon(ItemInfo itemInfo)
    {
        if(m_InvenSourceItemIcon == null)
        {
            // 아이콘 프리팹을 얻어옴
            GameObject itemPrefeb = EodUIManager.Get.CreateSubUI("InvenItemIcon");
            if(itemPrefeb == null)
            {
                return;
            }

            //프리팹 spon
            UITexture textureChange = m_SourceItemIconSpawn.GetComponent<UITexture>();
            textureChange.enabled = false;

            // 복제해서 삽입
            GameObject itemIcon = NGUITools.AddChild(m_SourceItemIconSpawn, itemPrefeb);
            m_InvenSourceItemIcon = itemIcon.GetComponent<EodUIInvenItemIcon>();

            m_InvenSourceItemIcon.SetEodUIInvenItemIcon(itemInfo);
		}
        else
        {
            //아이템 인벤의 아이콘과 셋팅
            m_InvenSourceItemIcon.SetEodUIInvenItemIcon(itemInfo);
        }
    }

    /// <summary>
    /// Same lazy creation as SetSourceItemIcon, but under the destination spawn point; it receives
    /// the preview item built in SetDestItemUpgrade.
    /// </summary>
    private void SetDestItemIcon(ItemInfo itemInfo)
    {
        if(m_InvenDestItemIcon == null)
        {
            // 아이콘 프리팹을 얻어옴
            GameObject itemPrefeb = EodUIManager.Get.CreateSubUI("InvenItemIcon");
            if(itemPrefeb == null)
            {
                return;
            }

            //프리팹 spon
            UITexture textureChange = m_DestItemIconSpawn.GetComponent<UITexture>();
            textureChange.enabled = false;

            // 복제해서 삽입
            GameObject itemIcon = NGUITools.AddChild(m_DestItemIconSpawn, itemPrefeb);
            m_InvenDestItemIcon = itemIcon.GetComponent<EodUIInvenItemIcon>();
            m_InvenDestItemIcon.SetEodUIInvenItemIcon(itemInfo);
		}
        else
        {
            //아이템 인벤의 아이콘과 셋팅
            m_InvenDestItemIcon.SetEodUIInvenItemIcon(itemInfo);
        }
    }

    public void OnClickClose()
    {
        // Taps made with more than one finger on screen are ignored, here and in the other click
        // handlers.
        if (Input.touchCount > 1 )
            return;

        EodStateManager.Get.OutState();
    }

    public void OnClickItemUpgrade()
    {
        if (Input.touchCount > 1 )
            return;

        // Essence is checked first and gets no discount; only when enough is held does the gold
        // check run.
        if(m_HoldEssence < m_NeedEssence)
        {
            //MessageBox 출력
            //메시지 "정수가 부족합니다."
            string systemMessage = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(122);
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, systemMessage);
            return;
        }
        else
        {
            OnMessageNeedGoldCheck();        
        }
    }

    private void OnMessageNeedGoldCheck()
    {
        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        // An active EnhancementCost service event lowers the gold price; with no event the full
        // m_NeedGold is required.
        GameServiceData serviceData = characterInfo.gameServiceInfo.FindEvent(eGameServiceEventType.EnhancementCost);

        int needGold = m_NeedGold;
        if(serviceData != null)
        {
            // The discounted price is m_NeedGold times one minus the event parameter as a ratio,
            // truncated to int. For example, a ratio of 0.2 on 1,000 gold gives 800.
            double serviceDis = 1.0 - MathUtility.PercentToRatio(serviceData.parameter);
            needGold = (int)(m_NeedGold * serviceDis);
        }

        if(m_HoldGold < needGold)
        {
            //메시지 "골드가 부족합니다. 상점으로 이동하시겠습니까?"
            string systemMessage = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(123);
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            // Unlike the essence message, this one offers two choices: confirm opens the gold
            // shop, cancel does nothing.
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OKCancel, systemMessage, OnMessageGoGoodsShop, OnMessageItemUpgradeCancel);
            return;
        }
        else
        {
            OnMessageItemUpgradeOK();
        }
    }

    //상점 바로가기
    private void OnMessageGoGoodsShop()
    {
        // The shop state is pushed before the shop UI is generated; if generation fails the state
        // is still pushed.
        EodStateManager.Get.InState(eStatePosition.GoodsShop);
        var goodsShop = EodUIManager.Get.GenerateUIUnit("GoodsShop", null) as EodUIGoodsShop;
        if(goodsShop != null)
        {
            goodsShop.SetVisible(true);
            //구매창으로 바로가기
            goodsShop.SetGoodsType(EodUIGoodsShop.eGoodsType.Gold);
        }
    }

    /// <summary>
    /// Recomputes the target level, the preview, the costs and the event badge from the current
    /// slider position.
    /// </summary>
    public void SetSlideControll()
    {
        CalculationUpgradeSteps();
    }

    public void OnClickStepPlus()
    {
        if (Input.touchCount > 1 )
            return;

        // Moves by exactly one step fraction; with 11 steps that is 1/10 = 0.1.
        // CalculationUpgradeSteps later rounds the value to the nearest step and stops it from
        // going below the current level.
        m_SlideController.value += 1f / (m_SlideController.numberOfSteps - 1);
    }

    public void OnClickStepMinus()
    {
        if (Input.touchCount > 1 )
            return;

        m_SlideController.value -= 1f / (m_SlideController.numberOfSteps - 1);
    }

    public void OnClickGuide()
    {
        if (Input.touchCount > 1 )
            return;

        EodUIGuidebook popup = EodUIManager.Get.GenerateUIUnit("Guidebook", null) as EodUIGuidebook;
        if(popup != null)
        {
            EodStateManager.Get.InState(eStatePosition.Guidebook);
            popup.SetVisible(true);
            popup.LinkGuideCatagory(1004003);
        }
    }

    private void OnMessageItemUpgradeOK()
    {
        SendNetworkEnhanceItem();
    }

    private void OnMessageItemUpgradeCancel()
    {
        //아무것도 하지 않음()
    }

    /// <summary>
    /// Runs only after the server confirmed the upgrade and the local item, gold and essence were
    /// updated in OnCompleteEnhanceItem.
    /// </summary>
    private void SuccessItemUpgrade()
    {
        //코인 사운드 출력
        m_SoundConsumeCoin.Play();

        //아이템 갱신
        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        
        // The ability before the upgrade is stored by OnCompleteEnhanceItem, before it applies
        // the new level to the item found by ID.

        EodUILobby lobby = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
        // Assumes the Lobby UI unit exists and is an EodUILobby.
        lobby.UpdateGoodsTween();

        //이펙트 출력
        m_Animator.SetTrigger("ItemUpgradeFX");

        //팝업 생성
        m_Parent.m_Parent.CreateResultPopup(m_ItemInfo, EodUIInvenSelectItemInfo.eItemProccessType.eUpgrade, m_EffectDuration);

        //이펙트 타이머 작성
        Invoke("EffectAnimationEnd", m_EffectDuration);

        //상태지속시간 조정
        EodStateManager.Get.SetStopState(m_EffectDuration);

        //전투력 재계산
        if(m_ItemInfo.IsEquipCheck == true)
        {
           // Battle power is recomputed only for an equipped item, since that is the only case
           // where the upgrade changes equipment stats.
           m_Parent.m_Parent.SetBattlePowerChanged(eCombatPowerChangeType.Equipment);
        }
    }

    /// <summary>
    /// The order matters: the stop time set in SuccessItemUpgrade is cleared first, then two states
    /// are popped (this popup, then the selection popup), and only then is the result popup state
    /// pushed.
    /// </summary>
    private void EffectAnimationEnd()
    {
        //상태지속 조정 실패(강화실패 연결로 인해)
        EodStateManager.Get.SetStopState(0.0f);
        //강화팝업 종료
        EodStateManager.Get.OutState();
        //선택팝업 종료
        EodStateManager.Get.OutState();
        //결과 팝업 생성
        EodStateManager.Get.InState(eStatePosition.InvenWorkResultPopup);
    }

    //강화 계산하기
    private void CalculationUpgradeSteps()
    {
        // Keeps the slider from going below the item's current level, so the displayed target is
        // always at least EnhanceLevel + 1.
        if(m_SlideController.value < (float)m_ItemInfo.EnhanceLevel / (m_SlideController.numberOfSteps - 1))
        {
            m_SlideController.value = (float)m_ItemInfo.EnhanceLevel / (m_SlideController.numberOfSteps - 1);
        }

        // The label shows the step index plus one, which is the target level. For example, 11
        // steps, value 0.3 → round(0.3 × 10) + 1 = 4 for an item at level 3. Later code parses
        // this text back into an int.
        m_LabelUpgradeStepValue.text = string.Format("{0}", Mathf.RoundToInt(m_SlideController.value * (m_SlideController.numberOfSteps - 1)) + 1);  

        SetDestItemUpgrade();
        SetNeedResources();
        // Runs after SetNeedResources so the discounted price uses the freshly computed
        // m_NeedGold.
        SetSerivceEvent();
    }

    private void SetSourceItemUpgrade()
    {
        m_LabelSourceItemUpgradeLevel.text = string.Empty;
        m_LabelSourceItemUpgradeLevel.text = string.Format("LV.{0}", m_ItemInfo.EnhanceLevel);
    }

    // 제일 밑 [ 적용 결과 장비 강화 셋팅 ex) 강화 3 -> 5] 
    private void SetDestItemUpgrade()
    {
        m_LabelDestItemUpgradeLevel.text = string.Empty;
        // Reads the target level from the label set just before in CalculationUpgradeSteps, not
        // from the slider.
        int upgradeLevel = System.Convert.ToInt32(m_LabelUpgradeStepValue.text);
        m_LabelDestItemUpgradeLevel.text = string.Format("LV.{0}", upgradeLevel);

        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        ItemInfo dummy = new ItemInfo();
        dummy.GeneralTypeCode = m_ItemInfo.GeneralTypeCode;
        dummy.Grade = m_ItemInfo.Grade;
        dummy.ItemGrade = m_ItemInfo.ItemGrade;
        dummy.EquipType = m_ItemInfo.EquipType;
        dummy.BaseAbility = m_ItemInfo.BaseAbility;
        dummy.EnhanceLevel = (ObscuredInt)upgradeLevel;
        dummy.LorvitorTierLevel = m_ItemInfo.LorvitorTierLevel;
        dummy.SocketOptionList = m_ItemInfo.SocketOptionList;

        float improveAbility = dummy.ImprovedAbility;
        float backupImproveAblitiy = m_ItemInfo.ImprovedAbility;

        m_LabelDestItemAbilityValue.text = string.Format("+ {0:#,##0.#}", improveAbility);
        m_LabelUpgradeAbilityValue.text = string.Format("▲{0:#,##0.#}", improveAbility - backupImproveAblitiy);

        //아이템 하나 조립함
        SetDestItemIcon(dummy);  
    }

    //필요한 자원이 뭐가 있나
    private void SetNeedResources()
    {
        // Total cost for every step from the current level up to the target. Loop index i is the
        // level before a step, and step i uses upgrade table row i + 1.
        int destLevel = System.Convert.ToInt32(m_LabelUpgradeStepValue.text);

        DefaultValue df = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1014001);
        // Without this default-value row nothing is recomputed, so the cached needs and their
        // labels keep their previous values.
        if(df == null)   return;

        ItemDecompose decomposeData = EodGameDatascriptManager.Get.ItemDecomposeTable.GetData(m_ItemInfo.ItemData.decompositionCode);

        int essence = 0;
        int gold = 0;
        for(int i = (int)m_ItemInfo.EnhanceLevel; i < destLevel; ++i)
        {
            ItemUpgrade upgradeData = EodGameDatascriptManager.Get.ItemUpgradeTable.GetData(i + 1);

            int baseValue = 5;
            
            int alphaValue = baseValue;

            for(int j = 1; j < (int)m_ItemInfo.Grade; ++j)
            {
                // Essence grows once per grade above 1. (j+1)/7 is integer division, so the
                // multiplier is 1 for j below 6 and 2 from j = 6 onward. For example, if df.value
                // were 0.5 and the grade 3: j=1 gives 5 + 2 = 7, j=2 gives 7 + 3 = 10.
                alphaValue = (alphaValue + (int)(alphaValue * df.value)) * ((j+1) / 7 + 1);
            }

            float vari = 0.01f;
            // Adds 1% (truncated) plus the current level. With alphaValue 10 and i = 2 this is
            // (int)10.1 + 2 = 12.
            int betaValue = (int)(alphaValue + alphaValue * vari) + i;

            // 1레벨이면 가중치 없고
            if(i > 0)
            {
                essence += betaValue;
            }
            else // 0레벨 ~ 1 레벨이면 가중치 영향 받음
            {
                essence += alphaValue;
            }

            // The gold factor depends only on grade and item value, so it is the same for every
            // step. For example, grade 1 and itemValue 100 give (int)(1 × 125) = 125, and a row
            // with upgradeCost 10 then adds 1,250 gold.
            int bbeta = (int)(Mathf.Pow((int)m_ItemInfo.Grade, 1.25f)
                * (m_ItemInfo.ItemData.itemValue * 1.25f));

            gold += upgradeData.upgradeCost * bbeta;
        }

        // Stored undiscounted; the event discount is applied only when checking and when showing
        // the badge.
        m_NeedEssence = essence;
        m_NeedGold = gold;

        m_LabelNeedEssenceValue.text = essence.ToString("#,##0");
        m_LabelNeedGoldValue.text = gold.ToString("#,##0");
        
        // Uses one ItemGradeColor entry when the amount is affordable and another when it is
        // short. The three-component Color constructor sets alpha to 1.
        if(m_HoldGold >= gold)
        {
            m_LabelNeedGoldValue.color = new Color(EodDataManager.Get.ItemGradeColor[1].r, EodDataManager.Get.ItemGradeColor[1].g, EodDataManager.Get.ItemGradeColor[1].b);
        }
        else
        {
            m_LabelNeedGoldValue.color = new Color(EodDataManager.Get.ItemGradeColor[6].r, EodDataManager.Get.ItemGradeColor[6].g, EodDataManager.Get.ItemGradeColor[6].b);
        }

        if(m_HoldEssence >= essence)
        {
            m_LabelNeedEssenceValue.color = new Color(EodDataManager.Get.ItemGradeColor[1].r, EodDataManager.Get.ItemGradeColor[1].g, EodDataManager.Get.ItemGradeColor[1].b);
        }
        else
        {
            m_LabelNeedEssenceValue.color = new Color(EodDataManager.Get.ItemGradeColor[6].r, EodDataManager.Get.ItemGradeColor[6].g, EodDataManager.Get.ItemGradeColor[6].b);
        }
    }

    //서비스 이벤트 적응
    private void SetSerivceEvent()
    {
        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        GameServiceData serviceData = characterInfo.gameServiceInfo.FindEvent(eGameServiceEventType.EnhancementCost);

        if(serviceData != null)
        {
            m_ServiceEventObject.SetActive(true);
            double serviceDis = 1.0 - MathUtility.PercentToRatio(serviceData.parameter);
            int resultCost = (int)(m_NeedGold * serviceDis);
            
            m_LabelEventValue.text = string.Format("이벤트 DC {0}%\n{1:#,##0}", serviceData.parameter, resultCost);
        }
    }
    private void SetItemName()
    {
        Item itemData = EodGameDatascriptManager.Get.ItemTable.GetData((int)m_ItemInfo.GeneralTypeCode);
        if(itemData != null)
        {
            // Line breaks in the localized name are removed so it fits on one label line; the same
            // name goes on both the source and preview sides.
            string name = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(itemData.nameTextKey).Replace("\n", string.Empty);
            m_LabelSourceItemName.text = name;
            m_LabelDestItemName.text = name;
        }
        else
        {
            //아이템 데이터가 없습니다 
        }
    }

    private void SetItemAbility()
    {
        m_LabelSourceItemAbilityName.text = string.Empty;
        m_LabelDestItemAbilityName.text = string.Empty;

        // Equip types not listed in the switch keep code 0 and look up text 0.
        int textCode = 0;

        switch(m_ItemInfo.EquipType)
        {
        case eEquipType.Weapon:
        case eEquipType.Helmet:
        case eEquipType.Armor:
        case eEquipType.Gloves:
        case eEquipType.Shoes:
            textCode = 21007; // 공격력
            break;
        case eEquipType.Shield:
            textCode = 21006; // 방어력
            break;
        case eEquipType.NecklaceWeapon:
            textCode = 21158; // 무기 아이템 추가 공격력
            break;
        case eEquipType.NecklaceArmor:
            textCode = 21159; // 방어구 아이템 추가 방어
            break;
        }

        // Only the ability name is set for the preview side here; its value is filled by
        // SetDestItemUpgrade.
        m_LabelSourceItemAbilityName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(textCode);
        m_LabelDestItemAbilityName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(textCode);

        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        // Shows the current ability; SetDestItemUpgrade subtracts this same property to get the
        // gain.
        m_LabelSourceItemAbilityValue.text = string.Format("+ {0:#,##0.#}", m_ItemInfo.ImprovedAbility);
    }

    /// <summary>
    /// Essence is the Worthes entry whose type code matches the item's decomposition output. If
    /// there is no decomposition row, neither essence nor gold is updated and the cached values
    /// stay as they were.
    /// </summary>
    private void SetHoldResources()
    {
        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        // 아이템 데이터 테이블을 찾아
        ItemDecompose decomposeData = EodGameDatascriptManager.Get.ItemDecomposeTable.GetData(m_ItemInfo.ItemData.decompositionCode);
        
        if(decomposeData != null)
        {
            //필요로하는 정수 아이템을 찾기
            ItemInfo findData = characterInfo.Worthes.Find(target => (int)target.GeneralTypeCode == decomposeData.decompositionItemCode);

            // 정수를 찾을 수 없음 => 없다
            if(findData == null)
            {
                m_LabelHoldEssenceValue.text = 0.ToString();
                m_HoldEssence = 0;
            }
            else // 찾은 정수의 갯수 보여줌
            {
                m_LabelHoldEssenceValue.text = findData.Count.ToString("#,##0");
                m_HoldEssence = findData.Count;
            }

            //골드 데이터 불러오기
            m_LabelHoldGoldValue.text = characterInfo.GetWorthesItemCount(eEquipType.GoldType).ToString("#,##0");
            m_HoldGold = characterInfo.GetWorthesItemCount(eEquipType.GoldType);
        }
    }

    private void SendNetworkEnhanceItem()
    {
        // A waiting UI blocks input until OnCompleteEnhanceItem removes it.
        EodUIManager.Get.CreateWaitingUI(true, true, true);
        enhanceItemEvent = EodNetworkManager.Get.GetEventHandlerTest<EnhanceItemEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.ItemEnhance);
        enhanceItemEvent.OnTransfer = OnTransferEnhanceItem;
        enhanceItemEvent.OnComplete = OnCompleteEnhanceItem;

        enhanceItemEvent.Transfer();
    }

    /// <summary>
    /// Fills the outgoing request from the saved auto-login account, the selected character, the
    /// item ID and the target level parsed from the step label. If the account can't be loaded the
    /// request fields are left untouched. ulong.Parse throws when the stored number isn't numeric.
    /// </summary>
    private void OnTransferEnhanceItem(Request request)
    {
        CAutoLoginAccount stAutoAccount = new CAutoLoginAccount();
        if(EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, stAutoAccount, PelveBex.EvilOfDarkness.Define.Character.eClass.NOT) == true)
        {
            request.authenticationNumber = ulong.Parse(stAutoAccount.strAutoLoginNumber);
            CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            short destLevel = System.Convert.ToInt16(m_LabelUpgradeStepValue.text);

            request.characterId = characterInfo.CharacterID;
            request.itemId = m_ItemInfo.ID;
            request.enhanceLevel = destLevel;            
        }
        else
        {
            //계정정보 찾기 실패!
            return;
        }
    }

    /// <summary>
    /// The waiting UI is removed before any check, so it also goes away on failure; a non-zero
    /// result ends here with no local change.
    /// </summary>
    private void OnCompleteEnhanceItem(int result, Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();

        if(result != 0)//통신 실패
        {
            return;
        }

        //강화 성공 통신 요청 유효하면..
        if(response != null)
        {
            CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if(characterInfo != null)
            {
                //선택한 아이템 찾기
                ItemInfo itemInfo = characterInfo.FindItem(response.itemId);
                if(itemInfo != null)
                {
                    // Stored before the level changes, so the result popup can compare the old
                    // ability with the new one.
                    m_Parent.m_Parent.m_BeforeUpgradeAbility = itemInfo.ImprovedAbility;

                    //강화 레벨 변경
                    itemInfo.EnhanceLevel = response.enhanceLevel;

                    //강화 골드 사용
                    if(response.paidMoneyGamePlay > 0)
                    {
                        // Costs are taken from the amounts the server reports as paid, not from
                        // the locally computed estimate, by adding a negative count.
                        characterInfo.AddWorthesItemCount(eEquipType.GoldType, -response.paidMoneyGamePlay, false);
                    }
                    
                    //강화 정수 사용
                    if(response.paidEssense > 0)
                    {
                        // The essence type comes from m_ItemInfo's decomposition data, the same
                        // lookup SetHoldResources uses.
                        ItemDecompose decomposeData = EodGameDatascriptManager.Get.ItemDecomposeTable.GetData(m_ItemInfo.ItemData.decompositionCode);
                        if(decomposeData != null)
                        {
                            characterInfo.AddWorthesItemCount(decomposeData.decompositionItemCode, -response.paidEssense, false);
                        }
                    }

                    SuccessItemUpgrade();
                }
            }
            else
            {
                //캐릭터 정보가 없습니다
            }

            // Quest progress and analytics run whenever a response arrives, even if the character
            // or item lookup above found nothing.
            EodQuestManager.Get.SetState(eQuestKindType.ItemUpgrade, EodQuestEvent.eQuestState.Completed, -1);
            
            // Analytics 연동, @인벤토리 변경 아이템 강화
            AnalyticsManager.Instance.LogGoldToItemUpgrade(response.paidMoneyGamePlay, characterInfo.Level, characterInfo.GuardianLevel);
        }
        else
        {
            //응답 없음
        }
    }
}
