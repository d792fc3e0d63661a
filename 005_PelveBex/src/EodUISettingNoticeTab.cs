/*
 * Binds the notification settings tab to the shared notice settings object from EodGameSettings.
 * Each boolean setting is mirrored onto an On/Off toggle pair, and the party invite state onto
 * three toggles. Every handler writes the setting from its toggle, then persists the whole object
 * through SaveSettings. The broadcast toggle acts as a master switch. While it is off, every other
 * handler except the party all-off and ranking-off ones forces its own setting off and reselects
 * the Off toggle instead of taking the user's choice.
 */
using UnityEngine;

// ############################################################################
public sealed class EodUISettingNoticeTab : MonoBehaviour
{
    #region Property

    /// <summary>
    /// Each setting has an On and an Off toggle, and Start gives the two opposite values.
    /// </summary>
    public UIToggle toggleBroadcastNoticeOn;
    public UIToggle toggleBroadcastNoticeOff;
    
    public UIToggle toggleNotificationOn;
    public UIToggle toggleNotificationOff;
    
    public UIToggle toggleNightNoticeOn;
    public UIToggle toggleNightNoticeOff;
    
   
    public UIToggle toggleEventNoticeOn;
    public UIToggle toggleEventNoticeOff;
    
    public UIToggle toggleAdmissionReChargeOn;
    public UIToggle toggleAdmissionReChargeOff;


    public UIToggle toggleFreeGachaNoticeOn;
    public UIToggle toggleFreeGachaNoticeOff;


    /// <summary>
    /// Three toggles stand for partyInviteOnOffState 0, 1 and 2, in that order.
    /// </summary>
    public UIToggle togglePartyInviteAllOn;
    public UIToggle togglePartyInviteFriendOn;
    public UIToggle togglePartyInviteAllOff;


    public UIToggle toggleRankingNoticeOn;
    public UIToggle toggleRankingNoticeOff;    

    #endregion

    #region UnityEngine

    void Awake()
    {
    }

    /// <summary>
    /// When the settings object is null, every toggle keeps its scene value.
    /// </summary>
    void Start()
    {
        if (EodGameSettings.Get.GetnoticeSettings() != null)
        { 
            toggleBroadcastNoticeOn.value = EodGameSettings.Get.GetnoticeSettings().broadcastNotice;
            toggleBroadcastNoticeOff.value = !EodGameSettings.Get.GetnoticeSettings().broadcastNotice;

            toggleNotificationOn.value = EodGameSettings.Get.GetnoticeSettings().notification;
            toggleNotificationOff.value = !EodGameSettings.Get.GetnoticeSettings().notification;

            toggleNightNoticeOn.value = EodGameSettings.Get.GetnoticeSettings().nightNotice;
            toggleNightNoticeOff.value = !EodGameSettings.Get.GetnoticeSettings().nightNotice;

            toggleEventNoticeOn.value = EodGameSettings.Get.GetnoticeSettings().eventNotice;
            toggleEventNoticeOff.value = !EodGameSettings.Get.GetnoticeSettings().eventNotice;

            toggleAdmissionReChargeOn.value = EodGameSettings.Get.GetnoticeSettings().admissionNotice;
            toggleAdmissionReChargeOff.value = !EodGameSettings.Get.GetnoticeSettings().admissionNotice;

            toggleFreeGachaNoticeOn.value = EodGameSettings.Get.GetnoticeSettings().freegachaNotice;
            toggleFreeGachaNoticeOff.value = !EodGameSettings.Get.GetnoticeSettings().freegachaNotice;

            toggleRankingNoticeOn.value = EodGameSettings.Get.GetnoticeSettings().rankingUserNotice;
            toggleRankingNoticeOff.value = !EodGameSettings.Get.GetnoticeSettings().rankingUserNotice;

            // All three are cleared first so at most one ends up selected. A state outside 0 to 2
            // leaves all three off.
            togglePartyInviteAllOn.value = false;
            togglePartyInviteFriendOn.value = false;
            togglePartyInviteAllOff.value = false;

            switch (EodGameSettings.Get.GetnoticeSettings().partyInviteOnOffState)
            {               
                case 0:
                    togglePartyInviteAllOn.value = true;
                    break;
                case 1:
                    togglePartyInviteFriendOn.value = true;
                    break;
                case 2:
                    togglePartyInviteAllOff.value = true;
                    break;
            }
        }
    }

    #endregion

    #region Function

    /// <summary>
    /// Writes the whole settings object under eNoticeSettings, so each save also stores any other
    /// fields already changed in memory.
    /// </summary>
    private void SaveSettings()
    {
        EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eNoticeSettings, EodGameSettings.Get.GetnoticeSettings());
    }

    #region 공지사항 알림 ON/OFF TOGGLE

    /// <summary>
    /// Stores the master value. Turning it off clears six flags and selects every Off toggle,
    /// including party AllOff, though partyInviteOnOffState itself is not changed here. Turning it
    /// on restores nothing, so the other settings stay off until each is switched on again.
    /// </summary>
    public void OnToggleBroadcastNotice()
    {
        EodGameSettings.Get.GetnoticeSettings().broadcastNotice = toggleBroadcastNoticeOn.value;

        if (toggleBroadcastNoticeOn.value == false)
        {
            EodGameSettings.Get.GetnoticeSettings().notification = false;
            EodGameSettings.Get.GetnoticeSettings().nightNotice = false;
            EodGameSettings.Get.GetnoticeSettings().eventNotice = false;
            EodGameSettings.Get.GetnoticeSettings().admissionNotice = false;
            EodGameSettings.Get.GetnoticeSettings().freegachaNotice = false;
            EodGameSettings.Get.GetnoticeSettings().rankingUserNotice = false;
           
            toggleNotificationOn.Set(false, true);
            toggleNotificationOff.Set(true, true);     

            toggleNightNoticeOn.Set(false, true);
            toggleNightNoticeOff.Set(true, true);

            toggleEventNoticeOn.Set(false, true);
            toggleEventNoticeOff.Set(true, true);

            toggleAdmissionReChargeOn.Set(false, true);
            toggleAdmissionReChargeOff.Set(true, true);

            toggleFreeGachaNoticeOn.Set(false, true);
            toggleFreeGachaNoticeOff.Set(true, true);

            togglePartyInviteAllOn.Set(false, true);
            togglePartyInviteFriendOn.Set(false, true);
            togglePartyInviteAllOff.Set(true, true);

            toggleRankingNoticeOn.Set(false, true);
            toggleRankingNoticeOff.Set(true, true);
        }  

        SaveSettings();
    }
    
    public void OnToggleNotification()
    {
        // With the master off, the choice is rejected: the setting is forced false, the Off toggle
        // is selected and the result is saved. The next four handlers follow the same pattern.
        if (toggleBroadcastNoticeOn.value == false)
        {
            EodGameSettings.Get.GetnoticeSettings().notification = false;
            toggleNotificationOn.Set(false, true);
            toggleNotificationOff.Set(true, true);
            SaveSettings();
            return;
        }

        EodGameSettings.Get.GetnoticeSettings().notification = toggleNotificationOn.value;
        SaveSettings();
    }
   
    public void OnToggleNightNotice()
    {
        if (toggleBroadcastNoticeOn.value == false)
        {
            EodGameSettings.Get.GetnoticeSettings().nightNotice = false;
            toggleNightNoticeOn.Set(false, true);
            toggleNightNoticeOff.Set(true, true);
            SaveSettings();
            return;
        }

        EodGameSettings.Get.GetnoticeSettings().nightNotice = toggleNightNoticeOn.value;
        SaveSettings();
    }

    public void OnToggleEventNotice()
    {
        if (toggleBroadcastNoticeOn.value == false)
        {
            EodGameSettings.Get.GetnoticeSettings().eventNotice = false;
            toggleEventNoticeOn.Set(false, true);
            toggleEventNoticeOff.Set(true, true);
            // The forced-off path also turns the push service off.
            AnalyticsManager.Instance.SetPushService(false);
            SaveSettings();
            return;
        }

        EodGameSettings.Get.GetnoticeSettings().eventNotice = toggleEventNoticeOn.value;
        // Only the event notice is passed on to AnalyticsManager's push service setting.
        AnalyticsManager.Instance.SetPushService(EodGameSettings.Get.GetnoticeSettings().eventNotice);
        SaveSettings();
    }

    public void OnToggleAdmissionReCharge()
    {
        if (toggleBroadcastNoticeOn.value == false)
        {
            EodGameSettings.Get.GetnoticeSettings().admissionNotice = false;
            toggleAdmissionReChargeOn.Set(false, true);
            toggleAdmissionReChargeOff.Set(true, true);
            SaveSettings();
            return;
        }

        EodGameSettings.Get.GetnoticeSettings().admissionNotice = toggleAdmissionReChargeOn.value;
        SaveSettings();
    }

    public void OnToggleFreeGachaNotice()
    {
        if (toggleBroadcastNoticeOn.value == false)
        {
            EodGameSettings.Get.GetnoticeSettings().freegachaNotice = false;
            toggleFreeGachaNoticeOn.Set(false, true);
            toggleFreeGachaNoticeOff.Set(true, true);
            SaveSettings();
            return;
        }

        EodGameSettings.Get.GetnoticeSettings().freegachaNotice = toggleFreeGachaNoticeOn.value;
        SaveSettings();
    }

    /// <summary>
    /// Ignores multi-touch. With the master off, it stores state 0 and selects only the AllOff
    /// toggle. Otherwise it saves only when this toggle is selected and the state differs, so a
    /// call while the toggle is off changes nothing.
    /// </summary>
    public void OnTogglePartyInviteAllOn()
    {
        if (Input.touchCount > 1)
            return;

        if (toggleBroadcastNoticeOn.value == false)
        {
            EodGameSettings.Get.GetnoticeSettings().partyInviteOnOffState = 0;
            togglePartyInviteAllOn.Set(false, true);
            togglePartyInviteFriendOn.Set(false, true);
            togglePartyInviteAllOff.Set(true, true);
            SaveSettings();
            return;
        }

        if (togglePartyInviteAllOn.value == true)
        {
            if(EodGameSettings.Get.GetnoticeSettings().partyInviteOnOffState != 0)
            {
                EodGameSettings.Get.GetnoticeSettings().partyInviteOnOffState = 0;
                SaveSettings();
            }          
        }
        
    }

    /// <summary>
    /// Same as the all-on handler, but it selects state 1 when this toggle is on.
    /// </summary>
    public void OnTogglePartyInviteFriendOn()
    {
        if (Input.touchCount > 1)
            return;

        if (toggleBroadcastNoticeOn.value == false)
        {
            EodGameSettings.Get.GetnoticeSettings().partyInviteOnOffState = 0;
            togglePartyInviteAllOn.Set(false, true);
            togglePartyInviteFriendOn.Set(false, true);
            togglePartyInviteAllOff.Set(true, true);
            SaveSettings();
            return;
        }

        if (togglePartyInviteFriendOn.value == true)
        {
            if (EodGameSettings.Get.GetnoticeSettings().partyInviteOnOffState != 1)
            {
                EodGameSettings.Get.GetnoticeSettings().partyInviteOnOffState = 1;
                SaveSettings();
            }
                
        }
            
    }

    /// <summary>
    /// Has no master-switch check, so state 2 can be stored whatever the broadcast toggle shows; it
    /// saves only on an actual change.
    /// </summary>
    public void OnTogglePartyInviteAllOff()
    {
        if (Input.touchCount > 1)
            return;

        if (togglePartyInviteAllOff.value == true)
        {
            if (EodGameSettings.Get.GetnoticeSettings().partyInviteOnOffState != 2)
            {
                EodGameSettings.Get.GetnoticeSettings().partyInviteOnOffState = 2;
                SaveSettings();
            }
                
        }
            
    }

    /// <summary>
    /// With the master off, ranking notice is forced false. Otherwise it is set true and saved only
    /// if it was false.
    /// </summary>
    public void OnToggleRankingNoticeOn()
    {
        if (Input.touchCount > 1)
            return;

        if (toggleBroadcastNoticeOn.value == false)
        {
            EodGameSettings.Get.GetnoticeSettings().rankingUserNotice = false;
            toggleRankingNoticeOn.Set(false, true);
            toggleRankingNoticeOff.Set(true, true);
            SaveSettings();
            return;
        }

        if(toggleRankingNoticeOn.value == true)
        {
            if (EodGameSettings.Get.GetnoticeSettings().rankingUserNotice == false)
            {
                EodGameSettings.Get.GetnoticeSettings().rankingUserNotice = true;
                SaveSettings();
            }
                
        }
        
    }

    /// <summary>
    /// Has no master-switch check. It clears ranking notice and saves only when the Off toggle is
    /// selected and the value was true.
    /// </summary>
    public void OnToggleRankingNoticeOff()
    {
        if (Input.touchCount > 1)
            return;

        if (toggleRankingNoticeOff.value == true)
        {
            if (EodGameSettings.Get.GetnoticeSettings().rankingUserNotice == true)
            {
                EodGameSettings.Get.GetnoticeSettings().rankingUserNotice = false;
                SaveSettings();
            }               
        }

    }

    #endregion
    #endregion
}
