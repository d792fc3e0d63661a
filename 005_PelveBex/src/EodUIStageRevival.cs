/*
 * Runs the revive popup shown during a stage. Each time it becomes visible, it shows the player's
 * gem balance and a revive cost. The cost is read from the default-value table, using a different
 * row in guardian-raid mode. A revive tap either shows a not-enough-gems message or sends one of
 * two server requests; the raid request also carries an instant-revive count. Each request fills
 * its fields in an OnTransfer callback from the saved auto-login number, the selected character
 * and the current stage. On success, the matching OnComplete callback deducts the cost locally,
 * respawns the player's entity with the Invincible_State option, restores life and stamina,
 * re-enables movement and closes the popup.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.GameDatascript;

using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Result;
using PelveBex.EvilOfDarkness.Protocol.Game;
using static PelveBex.EvilOfDarkness.Protocol.Game.ReviveInStage;
using static PelveBex.EvilOfDarkness.Protocol.Game.ReviveInStageGuardianRaid;

public sealed class EodUIStageRevival : EodUIBase
{
    #region Variables
    public UILabel labelPossessGemAmount;
    public UILabel labelRevivalCost;

    /// <summary>
    /// Written by SetRevivalCost on every show and read in two places: OnClickRevival's
    /// affordability check and both completion handlers' gem deduction. Until a table row is found
    /// it keeps its previous value, which is 0 on the first show.
    /// </summary>
    private int									revivalCostValue;
    /// <summary>
    /// The event handles are stored in fields, and their OnTransfer and OnComplete callbacks point
    /// back at this instance.
    /// </summary>
    private ReviveInStageEvent					reviveInStageEvent;
    private ReviveInStageGuardianRaidEvent		reviveInStageGuardianRaidEvent;

    /// <summary>
    /// Starts at 1, and only OnCompleteReviveInStageGuardianRaid changes it. It becomes the
    /// server's count plus one, so it is always the value the next raid request sends.
    /// </summary>
    private int reviveInstantlyCount = 1;	// * 재도전 버튼을 누른 회수.
    #endregion


    #region MonoBehaviour
    private void Awake()
    {
    }

    private void Start()
    {
    }

    private void Update()
    {
    }
    #endregion


    //-------------------------------------------------------------------
    public override void SetVisible(bool visible)
    {
        // The base call runs first so the popup is shown before its labels are filled. Hiding the
        // popup does nothing beyond the base behavior.
        base.SetVisible(visible);
        if (visible)
            Initialize();
    }

    private void Initialize()
    {
        SetPossessGemAmount();
        SetRevivalCost();
    }

    private void SetPossessGemAmount()
    {
        // This is the same GameCashMoney value that OnClickRevival compares against the cost, so
        // the label matches the check.
        labelPossessGemAmount.text = EodDataManager.Get.GameCashMoney.ToString("#,##0");	// * "#,##0" 천단위 , 찍어줌.
    }

    private void SetRevivalCost()
    {
        DefaultValue defaultValue;
        DefaultValue raidDefaultValue;

        // Only guardian raid uses the raid row; every other mode falls to the default row. If
        // GetData returns null, revivalCostValue is left unchanged, and that old value is both
        // displayed and later charged.
        switch (EodSceneManager.Get.m_eInGameMode)
        {
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eInGame_GuardianRaid:
                {
                    raidDefaultValue = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1014005);
                    if(raidDefaultValue != null)
                        revivalCostValue = (int)raidDefaultValue.value;
                }
                break;

            default:
                {
                    defaultValue = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1003011);
                    if (defaultValue != null)
                        revivalCostValue = (int)defaultValue.value;
                }
                break;
        }

        labelRevivalCost.text = revivalCostValue.ToString();
    }

    public void OnClickRevival()
    {
        // A tap made with more than one finger on the screen is ignored.
        if (Input.touchCount > 1)
        {
            return;
        }

        // A balance equal to the cost counts as enough. For example, cost 50 with 50 gems sends
        // the request, while cost 50 with 49 gems shows the message.
        if (revivalCostValue > EodDataManager.Get.GameCashMoney)
        {
            Item itemData = EodGameDatascriptManager.Get.ItemTable.GetItemType(eEquipType.Gem);
            if (itemData != null)
            {
                // The OK-message state is entered before the text is set. The text is the gem
                // item's localized name joined with a second localized text. If the gem item is
                // not in the table, nothing is shown.
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(itemData.nameTextKey) + EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(210));
            }
        }
        else
        {
			// * 트랜센던스 던전의 부활 개념이 일반 던전과 다르기 때문에 분리시킴.
			if (EodSceneManager.Get.m_eInGameMode == PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eInGame_GuardianRaid)
					SendNetworkEventReviveInStageGuardianRaid();
			else	SendNetworkEventReviveInStage();
        }
    }

    public void OnClickStop()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        // Story and guardian-raid modes start the scene's stage-fail sequence and close this
        // popup. Every other mode opens StageMissionFailPopup and leaves this popup visible.
        if (
			EodSceneManager.Get.m_eInGameMode == PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eInGame_Story ||
			EodSceneManager.Get.m_eInGameMode == PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eInGame_GuardianRaid
		)
		{
            EodSceneGamePlay			scene;

			// * From EodUIStageFail.OnClickCancel().
            scene = (EodSceneManager.Get.CurrentScene as EodSceneGamePlay);
            // If the current scene is not an EodSceneGamePlay, the cast yields null, and only the
            // popup is closed.
            if (scene != null)      scene.StartStageFailEvent();
            SetVisible(false);	// * 팝업창 닫기.
        }

        else
            EodUIManager.Get.SetVisible("StageMissionFailPopup", true);
    }


    /* ****************************************************************************************************** */
    #region SendNetworkEvent
    private void SendNetworkEventReviveInStage()
    {
        // The waiting UI goes up before the request. Each completion handler removes it first,
        // whatever the result.
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        // Both callbacks are assigned before Transfer, so they are in place when the transfer
        // fills the request and reports the result.
        reviveInStageEvent = EodNetworkManager.Get.GetEventHandlerTest<ReviveInStageEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.Game_ReviveInStage);	// * 5402
        reviveInStageEvent.OnTransfer	= OnTransferReviveInStage;
        reviveInStageEvent.OnComplete	= OnCompleteReviveInStage;
        reviveInStageEvent.Transfer();
    }

    /// <summary>
    /// Fills the outgoing request in steps, and each field depends on the lookup before it. Without
    /// a saved auto-login record nothing is set. Without the selected character only the
    /// authentication number is set. The stage code is set only when the current scene is a
    /// gameplay scene with a stage.
    /// </summary>
    private void OnTransferReviveInStage(PelveBex.EvilOfDarkness.Protocol.Game.ReviveInStage.Request request)
    {
        CAutoLoginAccount	sAutoLogIn;
        CharacterInfo		characterInfo;
        EodSceneGamePlay	scene;

		// * AutoLogIn.
        sAutoLogIn = new CAutoLoginAccount();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, sAutoLogIn) == true)
        {
            // ulong.Parse needs the stored string to be a plain decimal number; otherwise it
            // throws before the character and stage fields are set.
            request.authenticationNumber = ulong.Parse(sAutoLogIn.strAutoLoginNumber);	// * 인증 번호 설정.

            if ((characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID)) != null)
            {
                request.characterId = characterInfo.CharacterID;
                if ((scene = EodSceneManager.Get.CurrentScene as EodSceneGamePlay)		!= null &&
                     scene.GetStage()													!= null)
                    request.stageCode = scene.GetStage().GetGeneralTypeCode();	// * 몰라.
            }
        }
    }

    /// <summary>
    /// Only a Success result with a non-null response changes anything. Any other outcome just
    /// removes the waiting UI and leaves the popup open, so the player can tap again.
    /// </summary>
    private void OnCompleteReviveInStage(int result, PelveBex.EvilOfDarkness.Protocol.Game.ReviveInStage.Response response)
    {
        CharacterInfo characterInfo;
        float life;
        float stamina;
        EodUIGameButtons gameButtons;

        EodUIManager.Get.RemoveWaitingUI();

        switch (result)
        {
            case (int)PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolResult.Success:
                if (response != null)
                {
                    characterInfo = EodDataManager.Get.GetCharacterInfo();
                    if (characterInfo != null)
                    {
                        // The deduction uses the locally held revivalCostValue as a negative
                        // count. The gem label shows the new balance the next time the popup
                        // opens.
                        characterInfo.AddWorthesItemCount(eEquipType.Gem, -revivalCostValue);		// * 부활에 사용한 잼 만큼 까줌.
                    }

                    // * From EntityStateFlag.Spawn.OnPreProcess().
                    EodSceneManager.Get.CurrentScene.GetMyEntity().ChangeState(EodEntity.eState.Spawn, false);
                    // IsDead is cleared right after the switch to Spawn state. The invincibility
                    // option is then applied to the entity's combat ability.
                    EodSceneManager.Get.CurrentScene.GetMyEntity().IsDead = false;
                    EodSceneManager.Get.CurrentScene.GetMyEntity().GetCombateAblility().GetOptMngSum.SetEctOption(null, EOptionBase.Invincible_State, 0f, 3f, true, true, 0);

                    // * Set Invicible Effect. From EodSpawnEffect.OnSkillCastComplete().
                    if ((EodSceneManager.Get.CurrentScene.GetMyEntity().transform).GetComponent<EodEntityModelComponent>() != null)
                    {
                        (EodSceneManager.Get.CurrentScene.GetMyEntity().transform).GetComponent<EodEntityModelComponent>().SetDarkState(1);
                        // Life and stamina are restored to their maximums only when the entity has
                        // an EodEntityModelComponent. Without it, the entity still respawns and is
                        // made invincible, but keeps its old life and stamina. RefreshUpdate runs
                        // after both values are set.
                        life		= EodSceneManager.Get.CurrentScene.GetMyEntity().GetCombateAblility().LifeMax;
                        stamina		= EodSceneManager.Get.CurrentScene.GetMyEntity().GetCombateAblility().StaminaMax;
                        EodSceneManager.Get.CurrentScene.GetMyEntity().GetCombateAblility().Life = life;
                        EodSceneManager.Get.CurrentScene.GetMyEntity().GetCombateAblility().Stamina = stamina;
                        EodSceneManager.Get.CurrentScene.GetMyEntity().GetCombateAblility().RefreshUpdate();

                        // In the eMulty_Transcendence network mode, the restored life is sent to
                        // the party, with the same value passed for both life arguments.
                        if (EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence)
                            EodPartyClientManager.Get.SendNetLifeChange(EodSceneManager.Get.CurrentScene.GetMyEntity()._EntityKey,
                                                                        life,
                                                                        life);
                    }

                    // Movement is re-enabled whether or not the model component was found.
                    EodInputManager.Get.EnableMoveInput = true;

                    // The GameButtons unit is looked up by name, and its revive check is skipped
                    // if the lookup or the cast fails.
                    gameButtons = EodUIManager.Get.GetUIUnit("GameButtons") as EodUIGameButtons;
                    if (gameButtons != null)
                        gameButtons.ReviveAutoCheck();	// * 버튼 업데이트
                    SetVisible(false);	// * 팝업창 닫기.
                }
                break;
            default:
                break;
        }
    }


    /// <summary>
    /// Mirrors SendNetworkEventReviveInStage, except that it uses the raid protocol code and the
    /// raid callbacks.
    /// </summary>
    private void SendNetworkEventReviveInStageGuardianRaid()
    {
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        reviveInStageGuardianRaidEvent	= EodNetworkManager.Get.GetEventHandlerTest<ReviveInStageGuardianRaidEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.Game_ReviveInStageGuardianRaid);
        reviveInStageGuardianRaidEvent.OnTransfer	= OnTransferReviveInStageGuardianRaid;
        reviveInStageGuardianRaidEvent.OnComplete	= OnCompleteReviveInStageGuardianRaid;
        reviveInStageGuardianRaidEvent.Transfer();
    }

    /// <summary>
    /// Fills the request the same way as OnTransferReviveInStage. It adds reviveInstantlyCount,
    /// which is sent only when the selected character is found.
    /// </summary>
    private void OnTransferReviveInStageGuardianRaid(PelveBex.EvilOfDarkness.Protocol.Game.ReviveInStageGuardianRaid.Request request)
    {
        #region Variable
        CAutoLoginAccount	sAutoLogIn;
        CharacterInfo		characterInfo;
        EodSceneGamePlay	scene;
        #endregion


		// * AutoLogIn.
        sAutoLogIn = new CAutoLoginAccount();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, sAutoLogIn) == true)
        {
            request.authenticationNumber = ulong.Parse(sAutoLogIn.strAutoLoginNumber);	// * 인증 번호 설정.

            if ((characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID)) != null)
            {
                request.characterId = characterInfo.CharacterID;
                if ((scene = EodSceneManager.Get.CurrentScene as EodSceneGamePlay)		!= null &&
                    scene.GetStage()													!= null)
                    request.stageCode = scene.GetStage().GetGeneralTypeCode();	// * 몰라. 서버 개발자 주석임.

                request.reviveInstantlyCount = reviveInstantlyCount;	// * 재도전 버튼을 누른 회수.
            }
        }
    }

    /// <summary>
    /// Follows the same success path as OnCompleteReviveInStage; the only difference is that it
    /// first updates the instant-revive count from the response.
    /// </summary>
    private void OnCompleteReviveInStageGuardianRaid(int result, PelveBex.EvilOfDarkness.Protocol.Game.ReviveInStageGuardianRaid.Response response)
    {
        CharacterInfo characterInfo;
        float life;
        float stamina;
        EodUIGameButtons gameButtons;

        EodUIManager.Get.RemoveWaitingUI();

        switch (result)
        {
            case (int)PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolResult.Success:
                if (response != null)
                {
                    // For example, a response count of 1 stores 2, and the next raid revive
                    // request sends 2.
                    reviveInstantlyCount = response.reviveInstantlyCount + 1;	// * 재도전 버튼을 누른 회수.

                    characterInfo = EodDataManager.Get.GetCharacterInfo();
                    if (characterInfo != null)
                    {
                        characterInfo.AddWorthesItemCount(eEquipType.Gem, -revivalCostValue);		// * 부활에 사용한 잼 만큼 까줌.
                    }

                    // * From EntityStateFlag.Spawn.OnPreProcess().
                    EodSceneManager.Get.CurrentScene.GetMyEntity().ChangeState(EodEntity.eState.Spawn, false);
                    EodSceneManager.Get.CurrentScene.GetMyEntity().IsDead = false;
                    EodSceneManager.Get.CurrentScene.GetMyEntity().GetCombateAblility().GetOptMngSum.SetEctOption(null, EOptionBase.Invincible_State, 0f, 3f, true, true, 0);

                    // * Set Invicible Effect. From EodSpawnEffect.OnSkillCastComplete().
                    if ((EodSceneManager.Get.CurrentScene.GetMyEntity().transform).GetComponent<EodEntityModelComponent>() != null)
                    {
                        (EodSceneManager.Get.CurrentScene.GetMyEntity().transform).GetComponent<EodEntityModelComponent>().SetDarkState(1);
                        life		= EodSceneManager.Get.CurrentScene.GetMyEntity().GetCombateAblility().LifeMax;
                        stamina		= EodSceneManager.Get.CurrentScene.GetMyEntity().GetCombateAblility().StaminaMax;
                        EodSceneManager.Get.CurrentScene.GetMyEntity().GetCombateAblility().Life = life;
                        EodSceneManager.Get.CurrentScene.GetMyEntity().GetCombateAblility().Stamina = stamina;
                        EodSceneManager.Get.CurrentScene.GetMyEntity().GetCombateAblility().RefreshUpdate();

                        if (EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence)
                            EodPartyClientManager.Get.SendNetLifeChange(EodSceneManager.Get.CurrentScene.GetMyEntity()._EntityKey,
                                                                        life,
                                                                        life);
                    }

                    // As in the normal-stage handler, movement is re-enabled whether or not the
                    // model component was found.
                    EodInputManager.Get.EnableMoveInput = true;

                    gameButtons = EodUIManager.Get.GetUIUnit("GameButtons") as EodUIGameButtons;
                    if (gameButtons != null)
                        gameButtons.ReviveAutoCheck();	// * 버튼 업데이트
                    // The popup closes only on this success path, leaving the stored count ready
                    // for the next raid revive.
                    SetVisible(false);	// * 팝업창 닫기.
                }
                break;
            default:
                break;
        }
    }
    #endregion SendNetworkEvent
}
