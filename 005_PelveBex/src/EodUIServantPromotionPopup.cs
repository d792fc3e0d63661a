/*
 * Runs the popup that raises an owned servant by one grade. SetEodUIServantPromotionPopup is the
 * entry point: it sets up the animator and localized texts. It then fills the current and
 * next-grade icons, stats, stat differences and the piece and gold costs, and keeps both costs in
 * fields. OnClickPromotion checks those costs against the pieces and gold held at click time and
 * sends a PromoteServant request only when both are enough. On a successful reply it updates the
 * servant, pieces, gold, quests and the open lobby and servant screens. A coroutine then plays the
 * effect, leaves the popup state and asks the parent window for the result popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using static PelveBex.EvilOfDarkness.Protocol.Game.PromoteServant;
using PromoteServant = PelveBex.EvilOfDarkness.Protocol.Game.PromoteServant;
using PelveBex.EvilOfDarkness.Result;
using static PelveBex.EvilOfDarkness.TableEnum;

//-------------------------------------------------------------------
// 2017.06.27.
// 가디언 승급 팝업.
//-------------------------------------------------------------------
public sealed class EodUIServantPromotionPopup : MonoBehaviour
{
    /// <summary>
    /// Placeholder in the layout; the piece icon is created as its sibling at the same position and
    /// scale, and the placeholder is then hidden.
    /// </summary>
    public GameObject servantPieceIconRoot;
    public EodUIServantIcon sourceServantIcon;
    public EodUIServantIcon destServantIcon;
    /// <summary>
    /// Created on the first SetServantPieceIcon call and reused after that.
    /// </summary>
    EodUIServantIcon servantPieceIcon;

	public UILabel labelTitleName;
    public UILabel labelPromotionServantSelect;
    public UILabel labelPromotionCostInfo;
    public UILabel labelPromotionTip;
    public UILabel labelSourceServant;
    public UILabel labelPromotionServant;
    public UILabel labelSourceHpName,labelSourceAttackName,labelSourceDefenceName;
    public UILabel labelSourceHpValue, labelSourceAttackValue,labelSourceDefenceValue;
    public UILabel labelDestHpName, labelDestAttackName, labelDestDefenceName;
    public UILabel labelDestHpValue, labelDestAttackValue,labelDestDefenceValue;
    public UILabel labelSourcePieceName,labelSourceGoldName;
    public UILabel labelDestPieceName,labelDestGoldName;
    public UILabel labelSourcePieceValue,labelSourceGoldValue;
    public UILabel labelDestPieceValue,labelDestGoldValue;
    public UILabel labelHpVariation,labelAttackVariation,labelDefenceVariation;
    public UILabel labelBtnServantPromotion;



    private ServantInfo servantInfo; // 강화할 서번트.
    /// <summary>
    /// Window that opened this popup; it is asked to show the result popup once the effect
    /// finishes.
    /// </summary>
    private EodUIServantRootWindowInfo parent;
    /// <summary>
    /// Pieces needed to promote from the current grade, set in SetPieceItemValue.
    /// </summary>
    private int promotionPieceCost;
    /// <summary>
    /// Gold needed, set at the end of SetGoldValue; both costs are read by the click check, the
    /// label colors and the deductions after success.
    /// </summary>
    private int promotionPriceCost;

    private PromoteServantEvent promoteServantEvent;
    /// <summary>
    /// Fetched in Initialize; CreateFX needs it to fire the effect trigger.
    /// </summary>
    Animator animator;

    //------------------------------------------------------------------------------
    // 2017.06.29.
    // 루틴처리.
    //------------------------------------------------------------------------------
    private void Awake()
    {
    }


    private void Start()
    {
    }


    private void Update()
    {
    }



    //------------------------------------------------------------------------------
    // 2017.06.29.
    // 초기화.
    //------------------------------------------------------------------------------
    private void Initialize()
    {
        // Initialize runs on every setup call, so the component is looked up again each time.
        animator = GetComponent<Animator>();


        InitializeText();
    }



    //------------------------------------------------------------------------------
    // 2017.06.29.
    // 다국어 처리 초기화.
    //------------------------------------------------------------------------------
    private void InitializeText()
    {
		// Labels are blanked first, then filled from the text table for the current language.
		labelTitleName.text = string.Empty;
        labelPromotionServantSelect.text = string.Empty;
        labelPromotionCostInfo.text = string.Empty;
        labelPromotionTip.text = string.Empty;
        labelSourceServant.text = string.Empty;
        labelPromotionServant.text = string.Empty;
        labelSourceHpName.text = string.Empty;
        labelSourceAttackName.text = string.Empty;
        labelSourceDefenceName.text = string.Empty;
        labelDestHpName.text = string.Empty;
        labelDestAttackName.text = string.Empty;
        labelDestDefenceName.text = string.Empty;
        labelSourcePieceName.text = string.Empty;
        labelSourceGoldName.text = string.Empty;
        labelDestPieceName.text = string.Empty;
        labelDestGoldName.text = string.Empty;
        labelBtnServantPromotion.text = string.Empty;



        labelTitleName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(57039);
        labelPromotionServantSelect.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(57040); // 변경될 서번트를 선택 해주세요.
        labelPromotionCostInfo.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(57043);
        labelPromotionTip.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(135); // TIP
        labelSourceServant.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(57041); // 현재 서번트
        labelPromotionServant.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(57042);
        // Chained assignment gives the current and next-grade columns the same stat name.
        labelSourceHpName.text = labelDestHpName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(57012); // HP
        labelSourceAttackName.text = labelDestAttackName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(57013);
        labelSourceDefenceName.text = labelDestDefenceName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(57014);
        labelSourcePieceName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(57044);
        labelSourceGoldName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(57046);
        labelDestPieceName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(57045);
        labelDestGoldName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(57047);
        labelBtnServantPromotion.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(57048);
    }



    //------------------------------------------------------------------------------
    // 2017.06.22.
    // UI 세팅.
    //------------------------------------------------------------------------------
    public void SetEodUIServantPromotionPopup(EodUIServantRootWindowInfo parent, ServantInfo servantInfo)
    {
        // Must run first, because it sets the animator and the static texts the rest of the setup
        // relies on.
        Initialize();
        this.servantInfo = servantInfo;
        this.parent = parent;

        // With no servant, only the static texts are set and both cost fields keep their earlier
        // values.
        if (servantInfo != null)
        {
            // Order matters: SetPieceItemValue and SetGoldValue store the costs that
            // SetValueLabelColor compares against.
            SetServantIcon();
            SetServantPieceIcon();
            SetServantAbility();
            SetServantAbilityVariation();
            SetPieceItemValue();
            SetGoldValue();
            SetValueLabelColor();
        }
    }


    //------------------------------------------------------------------------------
    // 2017.04.05.
    // UI 닫기 버튼(X). 
    //------------------------------------------------------------------------------
    public void OnClickClose()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        // Leaves the popup's state; the object itself is destroyed only in OnClose.
        EodStateManager.Get.OutState();
    }

    
    //------------------------------------------------------------------------------
    // 2017.06.22.
    // 창 닫기.
    //------------------------------------------------------------------------------
    public void OnClose()
    {
        Destroy(gameObject);
    }


    //------------------------------------------------------------------------------
    // 2017.06.22.
    // 강화하기(강링) 버튼 클릭.
    //------------------------------------------------------------------------------
    public void OnClickPromotion()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        // At or above the servant's max grade the click does nothing and shows no message.
        if (servantInfo.eGrade >= servantInfo.ServantData.maxGrade) // 최대 등급이라면 리턴.
        {
            return;
        }

        // Pieces are checked before gold, so when both are short only the piece message appears.
        // The costs come from setup, while the amounts held are read now.
        if (servantInfo.PieceCount < promotionPieceCost) // 조각 수가 부족한 경우.
        {
            string okMssage = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(342); // 서번트의 조각이 부족합니다.
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, okMssage);
        }
        else if (EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).GetWorthesItemCount(eEquipType.Gold) < promotionPriceCost) // 골드가 부족한 경우.
        {
            string okMssage = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(123); // 보유중인 골드가 부족합니다. 지금 상점으로 접속하시겠습니까?
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            // The OK/Cancel message takes OnConnectStore as its confirm action.
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OKCancel, okMssage, OnConnectStore);
        }
        else // 승급 요청.
        {
            // Nothing is subtracted here; OnCompletePromoteServant takes pieces and gold only
            // after the server reports success.
            SendNetworkPromoteServant();
        }
    }


    //------------------------------------------------------------------------------
    // 2017.04.14.
    // 상점으로 이동.
    //------------------------------------------------------------------------------
    private void OnConnectStore()
    {
        // If the created unit is not an EodUIGoodsShop, the cast gives null and no shop opens.
        EodUIGoodsShop goodsShop = EodUIManager.Get.GenerateUIUnit("GoodsShop") as EodUIGoodsShop;
        if (goodsShop != null)
        {
            EodStateManager.Get.InState(eStatePosition.GoodsShop);
            goodsShop.SetVisible(true);
            goodsShop.SetGoodsType(EodUIGoodsShop.eGoodsType.Gold); // goods shop 열기. zen 탭 정보로 가게.
        }
    }


    //------------------------------------------------------------------------------
    // 2017.06.26.
    // 승급 연출.
    //------------------------------------------------------------------------------
    IEnumerator CreateFX()
    {
        // Fires the promotion animation on this popup's Animator.
        animator.SetTrigger("ServantPromoteFX");

        // The stop state is given the same 2 that the wait below uses as seconds.
        EodStateManager.Get.SetStopState(2);
		yield return new WaitForSeconds( 2 );

        // After the wait, the popup leaves its state the same way the close button does, and then
        // the parent opens the promotion result popup.
        OnClickClose();
        parent.CreateResultPopup(EodUIServantResultPopup.ResultType.PromotionResult);
    }


    //------------------------------------------------------------------------------
    // 2017.06.21.
    // 노말 타입 아이콘 세팅.
    //------------------------------------------------------------------------------
    private void SetServantIcon()
    {
        // The left icon shows the servant as it is owned now.
        sourceServantIcon.SetEodUIServantIcon(servantInfo, EodUIServantIcon.eIconType.Normal);

        // The right icon uses a new ServantInfo with only the type code and the next grade set, so
        // the preview never changes the owned servant.
        ServantInfo tempSeratantInfo = new ServantInfo();
        tempSeratantInfo.GeneralTypeCode = servantInfo.GeneralTypeCode;
        tempSeratantInfo.eGrade = servantInfo.eGrade + 1; // 현재보다 1단계 높게 설정.
        destServantIcon.SetEodUIServantIcon(tempSeratantInfo, EodUIServantIcon.eIconType.Normal);
    }


    //------------------------------------------------------------------------------
    // 2017.06.22.
    // 조각 아이콘 세팅.
    //------------------------------------------------------------------------------
    private void SetServantPieceIcon()
    {
        // The piece icon is created once; later calls only refill it.
        if (servantPieceIcon == null)
        {
            GameObject asset = EodUIManager.Get.CreateSubUI("ServantIcon");
            if (asset == null)
            {
                // If the sub UI asset cannot be made, the placeholder stays visible and the field
                // stays null, so the next setup tries again.
                return;
            }

            // The instance is added under the placeholder's parent and copies its local position
            // and scale, so it takes the placeholder's place.
            GameObject instance = NGUITools.AddChild(servantPieceIconRoot.transform.parent.gameObject, asset);
            instance.transform.localPosition = servantPieceIconRoot.transform.localPosition;
            instance.transform.localScale = servantPieceIconRoot.transform.localScale;

            servantPieceIconRoot.SetActive(false);

            servantPieceIcon = instance.GetComponent<EodUIServantIcon>();
            // Same servant, drawn with the PieceItem icon type.
            servantPieceIcon.SetEodUIServantIcon(servantInfo, EodUIServantIcon.eIconType.PieceItem);
        }
        else
        {
            servantPieceIcon.SetEodUIServantIcon(servantInfo, EodUIServantIcon.eIconType.PieceItem);
        }
    }


    //------------------------------------------------------------------------------
    // 2017.06.21.
    // 서번트 능력치 세팅.
    //------------------------------------------------------------------------------
    private void SetServantAbility()
    {
        labelSourceHpValue.text = string.Empty;
        labelSourceAttackValue.text = string.Empty;
        labelSourceDefenceValue.text = string.Empty;
        labelDestHpValue.text = string.Empty;
        labelDestAttackValue.text = string.Empty;
        labelDestDefenceValue.text = string.Empty;

        // 서번트 테이블에서 서번트 정보를 얻어와.
        // 성장검 테이블에 서번트 정보와 성장점 정보를 얻어와.
        ServantLevelUPStatus statusByGrowthPoint = EodGameDatascriptManager.Get.ServantLevelUPStatusTable.GetData(servantInfo.GeneralTypeCode);

        // Each stat is computed from the base value, its growth value from the level-up table, a
        // grade and the current level; the next-grade column passes grade + 1 with the same level.
        // The "#,##0.#" format keeps at most one decimal, so 1234.56 shows as 1,234.6.
        labelSourceHpValue.text = ServantInfo.GradeImprovedAbilityCalculator(servantInfo.ServantData.hp, statusByGrowthPoint.hp, servantInfo.eGrade, servantInfo.Level).ToString("#,##0.#");
        labelSourceAttackValue.text = ServantInfo.GradeImprovedAbilityCalculator(servantInfo.ServantData.attkPow, statusByGrowthPoint.attkPow, servantInfo.eGrade, servantInfo.Level).ToString("#,##0.#");
        labelSourceDefenceValue.text = ServantInfo.GradeImprovedAbilityCalculator(servantInfo.ServantData.dfsPow, statusByGrowthPoint.dfsPow, servantInfo.eGrade, servantInfo.Level).ToString("#,##0.#");
        labelDestHpValue.text = ServantInfo.GradeImprovedAbilityCalculator(servantInfo.ServantData.hp, statusByGrowthPoint.hp, servantInfo.eGrade+1, servantInfo.Level).ToString("#,##0.#");
        labelDestAttackValue.text = ServantInfo.GradeImprovedAbilityCalculator(servantInfo.ServantData.attkPow, statusByGrowthPoint.attkPow, servantInfo.eGrade+1, servantInfo.Level).ToString("#,##0.#");
        labelDestDefenceValue.text = ServantInfo.GradeImprovedAbilityCalculator(servantInfo.ServantData.dfsPow, statusByGrowthPoint.dfsPow, servantInfo.eGrade+1, servantInfo.Level).ToString("#,##0.#");
    }


    //------------------------------------------------------------------------------
    // 2017.06.21.
    // 서번트 능력치 변화량 세팅.
    //------------------------------------------------------------------------------
    private void SetServantAbilityVariation()
    {
        // Recomputes the same six values as SetServantAbility in order to take their differences.
        ServantLevelUPStatus statusByGrowthPoint = EodGameDatascriptManager.Get.ServantLevelUPStatusTable.GetData(servantInfo.GeneralTypeCode);
        
        float originHp = ServantInfo.GradeImprovedAbilityCalculator(servantInfo.ServantData.hp, statusByGrowthPoint.hp, servantInfo.eGrade, servantInfo.Level);
        float originAttack = ServantInfo.GradeImprovedAbilityCalculator(servantInfo.ServantData.attkPow, statusByGrowthPoint.attkPow, servantInfo.eGrade, servantInfo.Level);
        float originDefence = ServantInfo.GradeImprovedAbilityCalculator(servantInfo.ServantData.dfsPow, statusByGrowthPoint.dfsPow, servantInfo.eGrade, servantInfo.Level);
        float levelupHp = ServantInfo.GradeImprovedAbilityCalculator(servantInfo.ServantData.hp, statusByGrowthPoint.hp, servantInfo.eGrade + 1, servantInfo.Level);
        float levelupAttack = ServantInfo.GradeImprovedAbilityCalculator(servantInfo.ServantData.attkPow, statusByGrowthPoint.attkPow, servantInfo.eGrade + 1, servantInfo.Level);
        float levelupDefence = ServantInfo.GradeImprovedAbilityCalculator(servantInfo.ServantData.dfsPow, statusByGrowthPoint.dfsPow, servantInfo.eGrade + 1, servantInfo.Level);

        

        // A gain shows green with an up arrow, a loss red with a down arrow, and no change a green
        // dash. For example, 1200.5 at the current grade and 1350 at the next give 149.5, shown as
        // "▲ 149.5".
        float variation = (levelupHp - originHp);
        if (variation > 0)
        {
            labelHpVariation.text = string.Format("▲ {0:#,##0.#}", variation);
            labelHpVariation.color = new Color(0, 1, 0, 1);
        }
        else if (variation < 0)
        {
            labelHpVariation.text = string.Format("▼ {0:#,##0.#}", variation);
            labelHpVariation.color = new Color(1, 0, 0, 1);
        }
        else
        {
            labelHpVariation.text = "-";
            labelHpVariation.color = new Color(0, 1, 0, 1);
        }


        // Attack uses the same three-way rule as HP.
        variation = (levelupAttack - originAttack);
        if (variation > 0)
        {
            labelAttackVariation.text = string.Format("▲ {0:#,##0.#}", variation);
            labelAttackVariation.color = new Color(0, 1, 0, 1);
        }
        else if (variation < 0)
        {
            labelAttackVariation.text = string.Format("▼ {0:#,##0.#}", variation);
            labelAttackVariation.color = new Color(1, 0, 0, 1);
        }
        else
        {
            labelAttackVariation.text = "-";
            labelAttackVariation.color = new Color(0, 1, 0, 1);
        }


        // Defence uses the same three-way rule as HP.
        variation = (levelupDefence - originDefence);
        if (variation > 0)
        {
            labelDefenceVariation.text = string.Format("▲ {0:#,##0.#}", variation);
            labelDefenceVariation.color = new Color(0, 1, 0, 1);
        }
        else if (variation < 0)
        {
            labelDefenceVariation.text = string.Format("▼ {0:#,##0.#}", variation);
            labelDefenceVariation.color = new Color(1, 0, 0, 1);
        }
        else
        {
            labelDefenceVariation.text = "-";
            labelDefenceVariation.color = new Color(0, 1, 0, 1);
        }
    }


    //------------------------------------------------------------------------------
    // 2017.06.29.
    // 조각 값 세팅.
    //------------------------------------------------------------------------------
    private void SetPieceItemValue()
    {
        DefaultValue data = null;
        // The current grade picks the table entry that holds the piece count needed to promote
        // from that grade.
        switch (servantInfo.eGrade)
        {
            case eSummonGrade.Normal:
                data = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1005001); // 강화석 일반 등급.
                break;
            case eSummonGrade.Rare:
                data = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1005002); // 강화석 레어 등급.
                break;
            case eSummonGrade.Epic:
                data = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1005003); // 강화석 에픽 등급.
                break;
            case eSummonGrade.Hero:
                data = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1005004); // 강화석 히어로 등급.
                break;
            case eSummonGrade.Legend:
                data = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1005021); // 강화석 전설 등급.
                break;
        }

        // Kept as an integer for the click check, the label color and the deduction after success.
        promotionPieceCost = (int)data.value;

        // The left label shows the pieces owned and the right label the pieces required.
        labelSourcePieceValue.text = servantInfo.PieceCount.ToString();
        labelDestPieceValue.text = data.value.ToString();
    }


    //------------------------------------------------------------------------------
    // 2017.06.22.
    // 골드 값 세팅.
    //------------------------------------------------------------------------------
    private void SetGoldValue()
    {
        // 강화비용 = 서번트등급별 비용값 * 등급계수
        // 등급계수 = X ^ 3, (X = 진급 단계)

        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        // 서번트 전시에선 등급별로 비용을 다르게 가져가야하기 때문에 여기서 처리하는 걸루.
        DefaultValue data = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1005013);
        // The cost is the base gold value times (grade + 1) cubed, using the grade's integer
        // value. With a base of 500 and grade value 2, 3 cubed is 27 and the cost is 13,500. This
        // local hides the field of the same name, which is set only at the end of the method.
        int promotionPriceCost = (int)data.value * (int)Mathf.Pow((int)servantInfo.eGrade + 1, 3);
        
        // The left label shows gold held and the right label the cost, both with group separators.
        labelSourceGoldValue.text = characterInfo.GetWorthesItemCount(eEquipType.Gold).ToString("#,##0");
        labelDestGoldValue.text = promotionPriceCost.ToString("#,##0");

        this.promotionPriceCost = promotionPriceCost;
    }


    //------------------------------------------------------------------------------
    // 2017.07.04.
    // 강화에 필요한 수치를 각자 보유량에 따라 색상 변경.
    //------------------------------------------------------------------------------
    private void SetValueLabelColor()
    {
        // Each required value turns red when the amount held is below it and green when it is
        // equal or higher, using the costs stored earlier in the setup.
        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        // 조각 수.
        if (servantInfo.PieceCount < promotionPieceCost)
        {
            labelDestPieceValue.color = new Color(1, 0, 0, 1);
        }
        else
        {
            labelDestPieceValue.color = new Color(0, 1, 0, 1);
        }

        // 골드.
        if (characterInfo.GetWorthesItemCount(eEquipType.Gold) < promotionPriceCost)
        {
            labelDestGoldValue.color = new Color(1, 0, 0, 1);
        }
        else
        {
            labelDestGoldValue.color = new Color(0, 1, 0, 1);
        }
    }


    //------------------------------------------------------------------------------
    // 2017.04.04.
    // 강화하기.
    //------------------------------------------------------------------------------
    private void SendNetworkPromoteServant()
    {
        // Blocks input with a waiting overlay that OnCompletePromoteServant removes.
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        promoteServantEvent = EodNetworkManager.Get.GetEventHandlerTest<PromoteServantEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.PromoteServant);
        // Both callbacks are attached before Transfer, so the request gets filled and the reply
        // gets handled.
        promoteServantEvent.OnTransfer = OnTransferPromoteServant;
        promoteServantEvent.OnComplete = OnCompletePromoteServant;
        promoteServantEvent.Transfer();
    }


    //------------------------------------------------------------------------------
    // 2017.04.04.
    // request 채우기.
    //------------------------------------------------------------------------------
    private void OnTransferPromoteServant(PromoteServant.Request request)
    {
        CAutoLoginAccount AccountClass = new CAutoLoginAccount();
        // If the saved auto-login account cannot be loaded, the request goes out without the
        // fields set here.
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, AccountClass))
        {
            request.authenticationNumber = ulong.Parse(AccountClass.strAutoLoginNumber);

            //서버에서 correctCheck를 해준다.
            CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if (characterInfo != null)
            {
                request.characterId = characterInfo.CharacterID;
                // The servant type code alone tells the server which servant to promote.
                request.servantCode = servantInfo.GeneralTypeCode;
            }
        }
    }


    //------------------------------------------------------------------------------
    // 2017.04.04.
    // completion packet 처리.
    //------------------------------------------------------------------------------
    private void OnCompletePromoteServant(int result, PromoteServant.Response response)
    {
        // The overlay is removed first, so it also goes away on failure.
        EodUIManager.Get.RemoveWaitingUI();
        
        // Only result 0 with a promoted servant in the reply changes local state; otherwise the
        // popup stays open as it was.
        if (result == 0)
        {
            if (response != null)
            {
                if (response.promotedServant != null)
                {
                    CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

                    // The rack entry is matched by the type code the server returns and
                    // overwritten with the server's level, experience, slot and grade. If no entry
                    // matches, nothing is deducted and no effect plays.
                    ServantInfo servant = characterInfo.ServantRack.Find(rackServant => rackServant.GeneralTypeCode == response.promotedServant.typeCode);
                    if (servant != null)
                    {
                        // 먼저 업글된 서번트 정보 갱신하고.
                        servant.Level = response.promotedServant.level;
                        servant.Experience = response.promotedServant.experience;
                        servant.EquipIndex = response.promotedServant.equipSlotIndex;
                        servant.eGrade = (PelveBex.EvilOfDarkness.TableEnum.eSummonGrade)response.promotedServant.grade;

                        // 조각 수 최신화.
                        servantInfo.ServantPiece.Count -= promotionPieceCost;

                        // 골드 차감.
                        characterInfo.AddWorthesItemCount(eEquipType.Gold, -promotionPriceCost, false);

                        // Logs the gold spent, together with the character's level values.
                        AnalyticsManager.Instance.LogGoldToHelperUp(promotionPriceCost, characterInfo.Level, characterInfo.GuardianLevel);

                        // 퀘스트.
                        EodQuestManager.Get.SetState(eQuestKindType.ServantPromote, PelveBex.EvilOfDarkness.Data.EodQuestEvent.eQuestState.Completed);
                        // When the new grade equals the servant's max grade, the
                        // ServantPromoteComplete quest state is set as well.
                        if(servant.eGrade == servant.ServantData.maxGrade)
                        {
                            EodQuestManager.Get.SetState(eQuestKindType.ServantPromoteComplete, PelveBex.EvilOfDarkness.Data.EodQuestEvent.eQuestState.Completed);
                        }

                        EodUILobby lobby = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
                        if (lobby != null)
                        {
                            lobby.UpdateGoodsTween(); // 로비 gold textbox 갱신.
                        }

                        EodUIServant eodUIServant = EodUIManager.Get.GetUIUnit("Servant") as EodUIServant;
                        if (eodUIServant != null)
                        {
                            // Tells the servant screen that its battle power changed through a
                            // promotion.
                            eodUIServant.SetBattlePowerChanged(eCombatPowerChangeType.ServantPromotion);
                        }

                        // The effect coroutine runs last, after all local data has been updated.
                        StartCoroutine(CreateFX());
                    }
                }
            }
        }
    }

}
