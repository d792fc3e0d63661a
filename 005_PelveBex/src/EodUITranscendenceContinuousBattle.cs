/*
 * Shows the setup popup for a transcendence continuous battle. It stores the stage code, mode and
 * callback to hand to EodContinuousBattleManager on start. Two toggles choose between hold and
 * equipped, and the choice is saved as registry integer 0 or 1 under
 * eTranscendenceContinueBattleSetting. Whenever the character has no guardian stone with
 * IsEquipCheck set, the choice is forced back to 0.
 */
using System;
using UnityEngine;

using PelveBex.EvilOfDarkness.Data;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;




public sealed class EodUITranscendenceContinuousBattle : EodUIBase
{
    #region Variables
    public UIToggle toggleHoldGuardianStone;
    public UIToggle toggleEquippedGuardianStone;

    /// <summary>
    /// These three fields are filled only by SetEodUITranscendenceContinuousBattle and read only by
    /// OnClickGameStart, so that setter must run before the start button is used.
    /// </summary>
    private int                 stageCode;
    private PelveBex.EvilOfDarkness.TableEnum.eInGameMode    inGameMode;     // * ACT1 ~ ACT10을 위해 존재함.
    private Action              callback;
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


    //----------------------------------------------------------------
    public override void SetVisible(bool Visible)
    {
        base.SetVisible(Visible);
        if (Visible)
            Initialize();
        else
        {
        }
    }

    private void Initialize()
    {
    }

    public void SetEodUITranscendenceContinuousBattle(int stageCode, PelveBex.EvilOfDarkness.TableEnum.eInGameMode inGameMode, Action callback)
    {
        #region Variables
		int         a_nRegistrySetting;
        CharacterInfo a_characterInfo;
        #endregion

        SetVisible(true);
        this.stageCode      = stageCode;			// * Stage 코드.
        this.inGameMode     = inGameMode;
        this.callback       = callback;

        // Saved value 0 checks the hold toggle and 1 checks the equipped toggle; any other value
        // leaves both unchecked. The value is then also assigned directly after each Set call.
        a_nRegistrySetting = EodRegistManager.Get.LoadReg_Int(EodRegistManager.ERegID.eTranscendenceContinueBattleSetting);
        toggleHoldGuardianStone.Set(a_nRegistrySetting == 0, true);		// * Call OnToggleHoldGuardianStone().
        toggleHoldGuardianStone.value = a_nRegistrySetting == 0;
        toggleEquippedGuardianStone.Set(a_nRegistrySetting == 1, true);	// * Call OnToggleEquippedGuardianStone().
        toggleEquippedGuardianStone.value = a_nRegistrySetting == 1;

        a_characterInfo = EodDataManager.Get.GetCharacterInfo();
        // The equipped check is true if any guardian stone reports IsEquipCheck. When none does,
        // the saved choice is overwritten with 0 even if 1 was stored.
        bool a_bEquipped = a_characterInfo.GuardianStones.Exists(target => target.IsEquipCheck);
        if (a_bEquipped == false)
        {
            // * 장착 된 파수군 정수가 없으면 별다른 토글 선택 없이 보관 토글은 활성화 그리고
            // * 장착 활성화가 토글을 비활성화 시켜줌.
            toggleHoldGuardianStone.Set(true, true);
            toggleEquippedGuardianStone.Set(false, true);
            EodRegistManager.Get.SaveReg_Value(EodRegistManager.ERegID.eTranscendenceContinueBattleSetting, 0);	// * 보관에 체크.
        }
    }

    public void OnToggleHoldGuardianStone()
    {
        // Unchecking is ignored; only a toggle turning on writes the registry.
        if (toggleHoldGuardianStone.value == false)		return;

        EodRegistManager.Get.SaveReg_Value(
			EodRegistManager.ERegID.eTranscendenceContinueBattleSetting,
			0
		);
    }

    public void OnToggleEquippedGuardianStone()
    {
        if (toggleEquippedGuardianStone.value == false)		return;

        CharacterInfo a_characterInfo = EodDataManager.Get.GetCharacterInfo();
        // The choice is checked again when the toggle turns on. Without an equipped stone, a
        // localized message is shown, the toggles revert to hold, and 0 is saved in place of 1.
        bool a_bEquipped = a_characterInfo.GuardianStones.Exists(target => target.IsEquipCheck);
        if (a_bEquipped == false)
        {
            // * 장착 된 파수군 정수가 없을 때 비활성화 시켜야함. 관련 메시지도 추가.
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(394));
            toggleHoldGuardianStone.Set(true, true);		// * 보관에 체크.
            toggleEquippedGuardianStone.Set(false, true);
            EodRegistManager.Get.SaveReg_Value(
				EodRegistManager.ERegID.eTranscendenceContinueBattleSetting,
				0
			);	// * 보관에 체크.
        }
        else
        {
            EodRegistManager.Get.SaveReg_Value(
				EodRegistManager.ERegID.eTranscendenceContinueBattleSetting,
				1
			);
        }
    }

    public void OnClickGameStart()
    {
        // A tap made with more than one finger on the screen is ignored.
        if (Input.touchCount > 1)       return;
        EodContinuousBattleManager.Get.StartGamePlay(stageCode, inGameMode, callback);
    }

    public void OnClickClose()
    {
        if (Input.touchCount > 1)       return;
        // Closing only leaves the current state; the stored stage and the saved toggle choice stay
        // as they are.
        EodStateManager.Get.OutState();
    }
}
