/*
 * Debug panel that queues level changes for the Berserker and DemonHunter characters. Each toggle
 * handler, when its toggle is on, opens a system message with OK and Cancel that asks for
 * confirmation, passing a callback that turns the toggle back off. Nothing changes while the panel
 * is open. When the panel is destroyed, every toggle still on applies its level and last-cleared
 * stage, and the account data is saved once if anything changed.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.GameDatascript;
using CodeStage.AntiCheat.ObscuredTypes;
using Character = PelveBex.EvilOfDarkness.Define.Character;

public sealed class EodUICheat : MonoBehaviour
{
    [SerializeField]
    UIToggle berserkMaxlevelToggle;
    [SerializeField]
    UIToggle berserkResetToggle;
    [SerializeField]
    UIToggle demonhunterMaxlevelToggle;
    [SerializeField]
    UIToggle demonhunterResetToggle;

    /// <summary>
    /// Stage code written as the last cleared stage by the max-level toggles; the reset toggles
    /// write 0 instead.
    /// </summary>
    const int lastStageCode = 100310;

    /// <summary>
    /// Target level for the max-level toggles and for the prompt text; the reset toggles use 1.
    /// </summary>
    int cheatLevel = 50;

    public void BerserkCheat()
    {
        // Captured in a local so the callback passed to the message box turns off this exact
        // toggle.
        UIToggle currentToggle = berserkMaxlevelToggle;
        if (currentToggle.value)
        {
            var window = EodUIManager.Get.GenerateUIUnit("SystemMessage", null) as EodUIMessage;
            window.SetVisible(true);
            // The fourth argument, the one after null, is the callback that unchecks the toggle;
            // leaving the toggle on is what makes OnDestroy apply the change.
            window.SetButtonStateAndMessage(EodUIMessage.eBTN_STATE.eOK_CANCEL,
                                            "버서커를 " + cheatLevel.ToString() + "레벨로 변경하시겠습니까?",
                                            null,
                                            delegate
            {
                currentToggle.value = false;
            }
            );
            
        }
        else
        {
            // Reached when the toggle was switched off; setting false again leaves it off. The
            // reset handlers have no such branch.
            currentToggle.value = false;
        }
    }

    public void DemonHunterCheat()
    {
        UIToggle currentToggle = demonhunterMaxlevelToggle;
        if (currentToggle.value)
        {
            var window = EodUIManager.Get.GenerateUIUnit("SystemMessage", null) as EodUIMessage;
            window.SetVisible(true);
            window.SetButtonStateAndMessage(EodUIMessage.eBTN_STATE.eOK_CANCEL,
                                            "데몬헌터를 " + cheatLevel.ToString() + "레벨로 변경하시겠습니까?",
                                            null,
                                            delegate
            {
                currentToggle.value = false;
            }
            );

        }
        else
        {
            currentToggle.value = false;
        }
    }

    public void BerserkReset()
    {
        UIToggle currentToggle = berserkResetToggle;
        if (currentToggle.value)
        {
            var window = EodUIManager.Get.GenerateUIUnit("SystemMessage", null) as EodUIMessage;
            window.SetVisible(true);
            window.SetButtonStateAndMessage(EodUIMessage.eBTN_STATE.eOK_CANCEL,
                                            "버서커를 " + 1.ToString() + "레벨로 변경하시겠습니까?",
                                            null,
                                            delegate
            {
                currentToggle.value = false;
            }
            );

        }
    }

    public void DemonHunterReset()
    {
        UIToggle currentToggle = demonhunterResetToggle;
        if (currentToggle.value)
        {
            var window = EodUIManager.Get.GenerateUIUnit("SystemMessage", null) as EodUIMessage;
            window.SetVisible(true);
            window.SetButtonStateAndMessage(EodUIMessage.eBTN_STATE.eOK_CANCEL,
                                            "데몬헌터를 " + 1.ToString() + "레벨로 변경하시겠습니까?",
                                            null,
                                            delegate
            {
                currentToggle.value = false;
            }
            );

        }
    }

    /// <summary>
    /// Changes are applied in a fixed order: Berserker max, Berserker reset, DemonHunter max,
    /// DemonHunter reset. LastClearStage is one shared value, so the last applied toggle wins: with
    /// Berserker max and DemonHunter reset both on, it ends at 0.
    /// </summary>
    void OnDestroy()
    {
        bool someOneChanged = false;
        if (berserkMaxlevelToggle.value)
        {
            SetData(Character.eClass.Berserker, cheatLevel, lastStageCode);
            someOneChanged = true;
        }
        if (berserkResetToggle.value)
        {
            SetData(Character.eClass.Berserker, 1, 0);
            someOneChanged = true;
        }
        if (demonhunterMaxlevelToggle.value)
        {
            SetData(Character.eClass.DemonHunter, cheatLevel, lastStageCode);
            someOneChanged = true;
        }
        if (demonhunterResetToggle.value)
        {
            SetData(Character.eClass.DemonHunter, 1, 0);
            someOneChanged = true;
        }
        // Saving happens once, after all changes, and only when at least one toggle was on.
        if (someOneChanged)
        {
            EodDataManager.Get.SaveAccountData();
        }
    }


    /// <summary>
    /// Finds the class's general type code in the character table, then sets the level on the
    /// character with that code. The last-cleared stage is account-wide in EodDataManager rather
    /// than per character.
    /// </summary>
    void SetData(Character.eClass characterClass, int level, int lastClearStage )
    {
        var data = EodGameDatascriptManager.Get.CharacterTable.GetDataByClass(characterClass);
        var info = EodDataManager.Get.GetMyCharacterByTypeCode(data.generalTypeCode);

        info.Level = level;
        EodDataManager.Get.LastClearStage = lastClearStage;
    }



}
