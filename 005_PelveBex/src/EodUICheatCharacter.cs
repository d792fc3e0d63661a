/*
 * Debug panel that lets a tester set the selected character's level, guardian level, or experience
 * within the current level, and push the change to the server. The slider handlers turn the 0..1
 * slider positions into values shown in labels. The apply buttons set isExperienceUpCheat and then
 * start a character-level or a guardian-level request. Each request's OnTransfer callback reads
 * the labels, the flag and the experience slider to fill the request, and its OnComplete callback
 * copies the server's answer into the local CharacterInfo and refreshes the mini info UI. The
 * guardian slider is shown only when the character is at level 50 or above.
 */
using PelveBex;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.GameDatascript;
using UnityEngine;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;

public sealed class EodUICheatCharacter : MonoBehaviour
{
    // Character, Guardian
    public UILabel labelCharacterLevelValue;
    public UILabel labelGuardianLevelValue;
    public UILabel labelExperienceValue;
    public UILabel labelPlayerID;
    public UILabel labelCharacterID;
    
    public UISlider characterLevelSlider;
    public UISlider guardianLevelSlider;
    public UISlider experienceSlider;
    
    // 경험치 업 체크
    private bool isExperienceUpCheat = false;

    // 초월 던전 다시 도전 가능하도록. 
    public UIToggle toggleTranscendentDungeon; 
    
    #region Event

    /// <summary>
    /// Holds the handler fetched for the most recent character-level request; it is replaced on
    /// every send, as is the guardian handler below.
    /// </summary>
    private CheatSetupCharacterLevelEvent setupCharacterLevelEvent = null;
    private CheatSetupGuardianLevelEvent setupGuardianLevelEvent = null;

    #endregion
    
    private void Start()
    {
        // Unity calls Start once, so these labels show the character that was selected when the
        // panel first started.
        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        
        // 플레이어 아이디,  캐릭터 아이디
        labelPlayerID.text = string.Format("PlayerID : {0}", EodDataManager.Get.PlayerID);
        labelCharacterID.text = string.Format("CharacterID : {0}", characterInfo.CharacterID);
    }
    
    private void OnEnable()
    {
        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        // Runs each time the panel is enabled, so the guardian slider is shown at level 50 or
        // above and hidden below it.
        if (characterInfo.Level >= 50)
        {
            guardianLevelSlider.gameObject.SetActive(true);
        }
        else
        {
            guardianLevelSlider.gameObject.SetActive(false);
        }
    }

    public void OnSliderCharacterLevel()
    {
        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        // The slider runs from 0 to 1, so this maps it onto levels 1..50, and the cast truncates:
        // 0.5 gives 25.5, which is shown as 25.
        var value = (characterLevelSlider.value * 49f + 1f);
        labelCharacterLevelValue.text = ((int)value).ToString();
    }

    public void OnSliderGuardianLevel()
    {
        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        // Same mapping onto guardian levels 1..2000: 0.5 gives 1000.5, which is shown as 1000.
        var value = (guardianLevelSlider.value * 1999f + 1f);
        labelGuardianLevelValue.text = ((int)value).ToString();
    }

    public void OnSliderExperience()
    {
        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        // At level 50 the slider stands for progress toward the next guardian level; otherwise it
        // stands for progress toward the next character level. In both cases its lowest allowed
        // position is the experience already earned.
        if (characterInfo.Level == 50)
        {
            CharacterGuardianLevel characterGuardianLevel =
                EodGameDatascriptManager.Get.CharacterGuardianLevelTable.GetData((int)characterInfo.GuardianLevel);
            // Example: 300 guardian experience out of 1000 needed gives 0.3, so a slider dragged
            // to 0.1 snaps back to 0.3.
            float sliderMin = (float)characterInfo.GuardianExperience / characterGuardianLevel.gNeedNextExp;
            if (experienceSlider.value < sliderMin)
            {
                experienceSlider.value = sliderMin;
            }
        }
        else
        {
            PlayerLevelExperience playerLevelExperience =
                EodGameDatascriptManager.Get.PlayerLevelExperienceTable.GetData(characterInfo.Level);
            float sliderMin = (float)characterInfo.Experience / playerLevelExperience.needExperienceToNextLevel;
            if (experienceSlider.value < sliderMin)
            {
                experienceSlider.value = sliderMin;
            }
        }

        // Capping at 0.99 keeps the requested experience below the amount needed for the next
        // level.
        if (experienceSlider.value >= 1.0f)
        {
            // 최대 경험치가 아니면 99%까지밖에 안턱오른다.
            experienceSlider.value = 0.99f;
        }

        // The # format rounds to a whole number, so 0.456 shows as 46%.
        labelExperienceValue.text = string.Format("{0:#}%", experienceSlider.value * 100f);
    }

    public void OnClickCharacterLevelApply()
    {
        // A tap made while more than one finger is on the screen is ignored.
        if (Input.touchCount > 1)  return;

        // The flag must be set before sending, because the transfer callback reads it to decide
        // what the request carries. False means the label's level is sent as it is.
        isExperienceUpCheat = false;
        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        // The level slider only reaches 50, so a character at 50 or above sends nothing from this
        // button.
        if (characterInfo.Level >= 50)
            return;
        SendNetworkCheatSetupCharacterLevel();
    }

    public void OnClickGuardianLevelApply()
    {
        if (Input.touchCount > 1)  return;

        isExperienceUpCheat = false;
        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo();
        // A guardian already at 2000, the slider's top value, sends nothing.
        if (characterInfo.GuardianLevel >= 2000)
            return;
        SendNetworkCheatSetupGuardianLevel();
    }

    public void OnClickExperienceApply()
    {
        if (Input.touchCount > 1)  return;

        // True makes the transfer callback keep the current level and send only the experience to
        // add, taken from the experience slider.
        isExperienceUpCheat = true;
        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo();
        // At level 50 the experience goes to the guardian, so the guardian request is used; below
        // 50 the character request is used.
        if (characterInfo.Level == 50)
        {
            SendNetworkCheatSetupGuardianLevel();
            return;
        }

        SendNetworkCheatSetupCharacterLevel();
    }

    //초월 던전 다시 도젼. 
    public void OnClickTranscendentDungeon()
    {
        if (Input.touchCount > 1)  return;

        // The toggle's current state is passed to the scene manager directly; no server request is
        // made.
        EodSceneManager.Get.SetUseDungeon(toggleTranscendentDungeon.value);
    }
    

    public void SendNetworkCheatSetupCharacterLevel()
    {
        // The waiting UI opened here is removed in OnCompleteCheatSetupCharacterLevel.
        EodUIManager.Get.CreateWaitingUI(false, true, true);

        setupCharacterLevelEvent = EodNetworkManager.Get.GetEventHandlerTest<CheatSetupCharacterLevelEvent>(
            PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.CheatSetupCharacterLevel);
        // Both callbacks are attached before Transfer is called, so they are in place when the
        // request is built and answered.
        setupCharacterLevelEvent.OnTransfer =
            OnTransferCheatSetupCharacterLevel;
        setupCharacterLevelEvent.OnComplete =
            OnCompleteCheatSetupCharacterLevel;
        setupCharacterLevelEvent.Transfer();
    }

    void OnTransferCheatSetupCharacterLevel(PelveBex.EvilOfDarkness.Protocol.Cheat.SetupCharacterLevel.Request request)
    {
        CAutoLoginAccount autoLoginAccount = new CAutoLoginAccount();
        // The request fields are filled only if the stored auto-login account loads; otherwise
        // they are left as they were.
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccount))
        {
            // UInt64.Parse throws if the stored number is not a plain unsigned integer.
            request.authenticationNumber = System.UInt64.Parse(autoLoginAccount.strAutoLoginNumber);
            CharacterInfo characterInfo =
                EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if (characterInfo != null)
            {
                request.characterId = characterInfo.CharacterID;
                // The label holds the value last written by OnSliderCharacterLevel.
                request.characterLevel = System.Convert.ToInt16(labelCharacterLevelValue.text);

                if (isExperienceUpCheat)
                {
                    // The label's level is replaced with the current level, so only the experience
                    // changes.
                    request.characterLevel = characterInfo.Level;
                    
                    PlayerLevelExperience playerLevelExperience = EodGameDatascriptManager.Get.PlayerLevelExperienceTable.GetData(characterInfo.Level);
                    if (playerLevelExperience != null)
                    {
                        // Sends the gap between the target and the current experience. Example:
                        // 1000 needed at slider 0.75 with 300 earned gives 750 - 300 = 450.
                        request.addCharacterExperience = (long)(playerLevelExperience.needExperienceToNextLevel * experienceSlider.value) - (long)characterInfo.Experience;
                    }
                }
            }
        }
    }

    void OnCompleteCheatSetupCharacterLevel(int result,
        PelveBex.EvilOfDarkness.Protocol.Cheat.SetupCharacterLevel.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();

        switch (result)
        {
            case PelveBex.EvilOfDarkness.Result.Common.Success:

                if (response != null)
                {
                    CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

                    // The old level is stored before Level is overwritten with the server's value.
                    characterInfo.SetBeforeCharacterLevel((int)characterInfo.Level);
                    characterInfo.Level = response.characterLevel;
                    characterInfo.Experience = response.characterExperience;

                    // A character reaching 50 with no guardian level yet starts at guardian level
                    // 1.
                    if(characterInfo.Level == 50 && characterInfo.GuardianLevel == 0)
                    {
                        characterInfo.GuardianLevel = 1;
                    }
                        
                    // Refreshes the mini info UI with the new level, experience and guardian
                    // level; if GenerateUIUnit yields no EodUICharMiniInfo, the refresh is
                    // skipped.
                    var uiMinInfo = EodUIManager.Get.GenerateUIUnit("CharacterMiniInfo") as EodUICharMiniInfo;
                    if (uiMinInfo != null)
                    {
                        uiMinInfo.SetPlayerLevel(characterInfo);
                        uiMinInfo.SetExperience(characterInfo);
                        uiMinInfo.SetGuardiansLevel(characterInfo.GuardianLevel);
                    }
                        
                    // Checked again here, as in OnEnable, because the new level may have crossed
                    // 50.
                    if (characterInfo.Level >= 50)
                    {
                        guardianLevelSlider.gameObject.SetActive(true);
                    }
                    else
                    {
                        guardianLevelSlider.gameObject.SetActive(false);
                    }
                }

                break;

            default:
                PelveBex.EvilOfDarkness.Result.Common.IsValid(result);
                break;
        }
    }
    
    public void SendNetworkCheatSetupGuardianLevel()
    {
        // Follows the same steps as SendNetworkCheatSetupCharacterLevel for the guardian protocol;
        // the waiting UI is removed in OnCompleteCheatSetupGuardianLevel.
        EodUIManager.Get.CreateWaitingUI(false, true, true);

        setupGuardianLevelEvent = EodNetworkManager.Get.GetEventHandlerTest<CheatSetupGuardianLevelEvent>(
            PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.CheatSetupGuardianLevel);
        setupGuardianLevelEvent.OnTransfer =
            OnTransferCheatSetupGuardianLevel;
        setupGuardianLevelEvent.OnComplete =
            OnCompleteCheatSetupGuardianLevel;
        setupGuardianLevelEvent.Transfer();
    }
    
    void OnTransferCheatSetupGuardianLevel(PelveBex.EvilOfDarkness.Protocol.Cheat.SetupGuardianLevel.Request request)
    {
        CAutoLoginAccount autoLoginAccount = new CAutoLoginAccount();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccount))
        {
            request.authenticationNumber = System.UInt64.Parse(autoLoginAccount.strAutoLoginNumber);
            CharacterInfo characterInfo =
                EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if (characterInfo != null)
            {
                request.characterId = characterInfo.CharacterID;
                // The label holds the value last written by OnSliderGuardianLevel.
                request.guardianLevel = System.Convert.ToInt16(labelGuardianLevelValue.text);

                if (isExperienceUpCheat)
                {
                    // The guardian level is kept as it is, so only the guardian experience
                    // changes.
                    request.guardianLevel = characterInfo.GuardianLevel;

                    CharacterGuardianLevel characterGuardianLevel = EodGameDatascriptManager.Get.CharacterGuardianLevelTable.GetData(characterInfo.GuardianLevel);
                    if (characterGuardianLevel != null)
                    {
                        // Same gap as for character experience, measured against the current
                        // guardian level's gNeedNextExp.
                        request.addGuardianExperience = (long)(characterGuardianLevel.gNeedNextExp * experienceSlider.value) - (long)characterInfo.GuardianExperience;
                    }
                }
            }
        }
    }
    
    void OnCompleteCheatSetupGuardianLevel(int result,
       PelveBex.EvilOfDarkness.Protocol.Cheat.SetupGuardianLevel.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();

        switch (result)
        {
            case PelveBex.EvilOfDarkness.Result.Common.Success:

                if (response != null)
                {
                    CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo();
                    // Only guardian values change here, so the mini info's player level is not
                    // refreshed.
                    characterInfo.GuardianLevel = response.guardianLevel;
                    characterInfo.GuardianExperience = response.guardianExperience;

                    
                    var uiMinInfo = EodUIManager.Get.GenerateUIUnit("CharacterMiniInfo") as EodUICharMiniInfo;
                    if (uiMinInfo != null)
                    {
                        uiMinInfo.SetExperience(characterInfo);
                        uiMinInfo.SetGuardiansLevel(characterInfo.GuardianLevel);
                    }
                }

                break;

            default:
                PelveBex.EvilOfDarkness.Result.Common.IsValid(result);
                break;
        }
    }
}
