/*
 * Drives the servant screen. Each showing resets the pending combat-power flags, localizes the tab
 * labels and refreshes the notice marks. It then asks the server for the selected character's
 * servants; the reply updates that character's ServantRack and redraws the open tab. Tab toggles
 * show or hide the info, piece, achievement and piece-store windows: info and piece build the
 * shared icon table active, the other two build it inactive. Combat-power changes reported through
 * SetBattlePowerChanged are saved on OnClose before closing; with none pending it closes at once,
 * and either way onEndCombatUpdate fires once.
 */
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using static PelveBex.EvilOfDarkness.Protocol.Game.SaveCombatPower;
using PelveBex.EvilOfDarkness.Data;
using static PelveBex.EvilOfDarkness.Define.Character;
using PelveBex.EvilOfDarkness.Result;
using UnityEngine;

public sealed class EodUIServant : EodUIBase
{
    public EodUIServantRootWindowInfo servantInfoWindow;
    public EodUIServantRootWindowPiece servantPieceWindow;
    public EodUIServantRootWindowAchieve servantAchieveWindow;
    public EodUIServantRootWindowPieceStore servantPieceStoreWindow;

    public UIToggle toggleServantPieceStore;

    public EodUIServantTable servantTable;

    public UILabel labelToggleServant;
    public UILabel labelToggleServantPiece;
    public UILabel labelToggleServantAchievement;
    public UILabel labelToggleServantPieceStore;
    public UILabel labelBackButtonName;

    /// <summary>
    /// Notice-mark component on the same GameObject, fetched in Awake and again on demand by
    /// RefreshNoticeMark.
    /// </summary>
    EodUIServantNoticeStates noticeStates;

    void Awake()
    {
        noticeStates = GetComponent<EodUIServantNoticeStates>();
    }

    void Start()
    {
    }

    void Update()
    {
    }

    public override void SetVisible( bool visible )
    {
        base.SetVisible( visible );

        // Initialization runs on every show, not only the first, so each opening fetches servants
        // again and clears pending flags; hiding does nothing beyond the base call.
        if ( true == visible )
        {
            Initialize();
        }
    }

    void Initialize()
    {
        InitializeText();
        RefreshNoticeMark();

        // Clears flags left from an earlier opening so that OnClose saves only changes reported
        // during this one.
        m_PowerChangeType = 0;
        SendNetworkGetServants();
    }


    void InitializeText()
    {
        labelBackButtonName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 57001 );
        
        labelToggleServant.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 57001 );
        labelToggleServantPiece.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 57003 );
        labelToggleServantAchievement.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 57004 );
        labelToggleServantPieceStore.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 57062 );
    }

    public void RefreshNoticeMark()
    {
        // Fetches the component again while the field is null, so a call that comes before Awake
        // still reaches it.
        if ( noticeStates == null )
        {
            noticeStates = GetComponent<EodUIServantNoticeStates>();
        }
        noticeStates.SetEodUIServantNoticeStates();
    }

    public void OnClickClose()
    {
        EodStateManager.Get.OutState();
    }

    public void OnToggleServantInfo( UIToggle toggle = null)
    {
        // Input with more than one touch is ignored; this also applies when RefreshActivatedWindow
        // calls in, so a refresh during a multi-touch is skipped.
        if(Input.touchCount > 1 )
            return;

        // A null toggle comes from RefreshActivatedWindow: only the table's info-window mode is
        // applied again, and the window's visibility is left as it is.
        if ( toggle == null )
        {
            servantTable.SetServantInfoWindowTable();

            return;
        }

        servantInfoWindow.SetEodUIServantRootWindowInfo( toggle.value );

        // Switching off only hides this window; the tab being switched on builds the icon table
        // for its own mode.
        if ( toggle.value == true )
        {
            SetServantSlotTable( true );
            servantTable.SetServantInfoWindowTable();
        }
    }

    public void OnToggleServantPiece( UIToggle toggle = null)
    {
        if ( Input.touchCount > 1 )
            return;

        if ( toggle == null )
        {
            servantTable.SetServantPieceWindowTable();
            return;
        }

        servantPieceWindow.SetEodUIServantRootWindowPiece( toggle.value );

        if ( toggle.value == true )
        {
            SetServantSlotTable( true );
            servantTable.SetServantPieceWindowTable();
        }
    }

    public void OnToggleServantAchieve( UIToggle toggle = null )
    {
        if ( Input.touchCount > 1 )
            return;

        // With no toggle there is nothing to refresh, so a refresh of the achievement tab does
        // nothing.
        if ( toggle == null )
            return;

        servantAchieveWindow.SetEodUIServantRootWindowAchieve( toggle.value );

        if ( toggle.value == true )
        {
            // The achievement and piece-store tabs build the icon table with false, unlike the
            // info and piece tabs.
            SetServantSlotTable( false );
        }
    }

    public void OnToggleServantPieceStore( UIToggle toggle = null )
    {
        if ( Input.touchCount > 1 )
            return;

        if ( toggle == null )
            return;

        servantPieceStoreWindow.SetEodUIServantRootWindowPieceStore( toggle.value );

        if ( toggle.value == true )
        {
            SetServantSlotTable( false );
        }
    }

    public void OnClickGuide()
    {
        if ( Input.touchCount > 1 )
            return;

        // The result is used only if GenerateUIUnit returns an EodUIGuidebook; otherwise nothing
        // changes, including the state stack.
        EodUIGuidebook eodUIGuidebook = EodUIManager.Get.GenerateUIUnit( "Guidebook", null ) as EodUIGuidebook;

        if (eodUIGuidebook != null)
        {
            // The Guidebook state is pushed before the guidebook is shown and pointed at category
            // 1011001.
            EodStateManager.Get.InState(eStatePosition.Guidebook);

            eodUIGuidebook.SetVisible(true);
            eodUIGuidebook.LinkGuideCatagory(1011001);
        }
    }

    public void ThrowServantInfoOnActivatedWindow( PelveBex.EvilOfDarkness.Data.ServantInfo servantInfo )
    {
        // Every active window gets the servant, so with both the info and piece windows active,
        // both are updated.
        if ( servantInfoWindow.isActiveAndEnabled == true )
            servantInfoWindow.SetEodUIServantRootWindowInfo( servantInfo );

        if ( servantPieceWindow.isActiveAndEnabled == true )
            servantPieceWindow.SetEodUIServantRootWindowPiece( servantInfo );
    }

    public void RefreshActivatedWindow()
    {
        if ( servantInfoWindow.isActiveAndEnabled == true )
        {
            OnToggleServantInfo();
        }

        if ( servantPieceWindow.isActiveAndEnabled == true )
        {
            OnToggleServantPiece();
        }

        if ( servantAchieveWindow.isActiveAndEnabled == true )
        {
            OnToggleServantAchieve();
        }

        // Notice marks are refreshed after the tabs, for example once OnCompleteGetServants has
        // written new summon data into the rack.
        if ( noticeStates != null )
        {
            noticeStates.SetEodUIServantNoticeStates();
        }
    }

    void SetServantSlotTable(bool isActive)
    {
        servantTable.CreateServantIcons(this, isActive);
    }

    public void OnClose()
    {
        // With pending flags the close is deferred: OnCompleteChangeCombatPower repeats these
        // closing steps once the server answers.
        if ( m_PowerChangeType != 0 )
        {
            SendNetworkChangeCombatPower();
            return;
        }

        if ( noticeStates != null )
        {
            noticeStates.CloseServant();
        }

        EodUIManager.Get.RemoveUI( "Servant" );

        if ( onEndCombatUpdate != null )
        {
            onEndCombatUpdate();
            // Cleared after the call so each subscriber runs once per close.
            onEndCombatUpdate = null;
        }
    }

    public event System.Action onEndCombatUpdate;

    /// <summary>
    /// Bit flags of combat-power changes, accumulated here, sent as needUpdates and zeroed on each
    /// show.
    /// </summary>
    private eCombatPowerChangeType m_PowerChangeType = 0;

    public void SetBattlePowerChanged( eCombatPowerChangeType changeType )
    {
        // OR keeps earlier reports: two different flag values both stay set, and reporting the
        // same value twice changes nothing.
        m_PowerChangeType = m_PowerChangeType | changeType;
    }

    GetServantsEvent getServantsEvent = null;

    /// <summary>
    /// Until the answer the rack holds at least every servant of the table (as EodDataManager.ConvertToCharacterInfo builds
    /// it), so the servant tab, on as the window starts, lists them.
    /// </summary>
    void SendNetworkGetServants()
    {
        // OnCompleteGetServants looks up each table servant in this rack and writes into the entry
        // without a null check. The placeholders added here (level 1, EquipIndex -1, table grade)
        // must therefore be in place before the request goes out.
        var rack = EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID ).ServantRack;
        foreach ( PelveBex.EvilOfDarkness.GameDatascript.Servant data in EodGameDatascriptManager.Get.ServantTable.GetDataList() )
            if ( !rack.Exists( s => s.GeneralTypeCode == data.generalTypeCode ) )
                rack.Add( new ServantInfo { GeneralTypeCode = data.generalTypeCode, eGrade = data.summonGrade, Level = 1, EquipIndex = -1 } );
        // Callbacks are attached before Transfer, so OnTransferGetServants fills the request and
        // OnCompleteGetServants handles the reply.
        this.getServantsEvent = EodNetworkManager.Get.GetEventHandlerTest<GetServantsEvent>( eProtocolCode.GAME_GetServants );
        this.getServantsEvent.OnTransfer = OnTransferGetServants;
        this.getServantsEvent.OnComplete = OnCompleteGetServants;
        this.getServantsEvent.Transfer();
    }

    void OnTransferGetServants( PelveBex.EvilOfDarkness.Protocol.Game.GetServants.Request request )
    {
        var autoLoginAccount = new CAutoLoginAccount();
        // The authentication number and character id are filled only when the auto-login record
        // loads; otherwise the request keeps its defaults. UInt64.Parse throws if the stored
        // number is not a decimal integer.
        if ( EodRegistManager.Get.LoadReg_Class( EodRegistManager.ERegID.eAutoLoginAccount , autoLoginAccount , eClass.NONE ) == true )
        {
            request.authenticationNumber = System.UInt64.Parse( autoLoginAccount.strAutoLoginNumber );
            request.characterId = EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID ).CharacterID;
        }
    }

    /// <summary>
    /// The rack's servants (those the window's tabs show) that the server holds are marked summoned with their level,
    /// experience, grade and slot, and the tab shown is refreshed.
    /// </summary>
    void OnCompleteGetServants( int result , PelveBex.EvilOfDarkness.Protocol.Game.GetServants.Response response )
    {
        PelveBex.EvilOfDarkness.Data.CharacterInfo character = EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );
        // On failure, with no reply or with no selected character, the rack keeps the placeholders
        // set before the request and no window is refreshed.
        if ( result != PelveBex.EvilOfDarkness.Result.Common.SUCCESS || response == null || character == null )
        {
            return;
        }

        foreach ( PelveBex.EvilOfDarkness.GameDatascript.Servant data in EodGameDatascriptManager.Get.ServantTable.GetDataList() ?? new System.Collections.Generic.List<PelveBex.EvilOfDarkness.GameDatascript.Servant>() )
        {
            // A null servants array is treated as empty, so every table servant then falls back to
            // the unsummoned values.
            var servant = System.Array.Find( response.servants ?? new PelveBex.EvilOfDarkness.Protocol.Common.Data.Servant[0] , s => s.typeCode == data.generalTypeCode );
            var info = character.ServantRack.Find( s => s.GeneralTypeCode == data.generalTypeCode );
            // Matched servants take grade, level, experience and slot from the server and count as
            // summoned. Unmatched ones get the table grade, level 1, experience 0, unsummoned and
            // EquipIndex -1; a reply holding one servant at level 5 leaves every other entry at
            // level 1.
            info.eGrade = servant != null ? ( PelveBex.EvilOfDarkness.TableEnum.eSummonGrade )servant.grade : data.summonGrade;
            info.Level = servant != null ? servant.level : 1;
            info.Experience = servant != null ? servant.experience : 0;
            info.IsSummonCheck = servant != null;
            info.EquipIndex = servant != null ? servant.equipSlotIndex : -1;
        }
        RefreshActivatedWindow();
    }

    SaveCombatPowerEvent saveCombatPowerEvent = null;

    void SendNetworkChangeCombatPower()
    {
        // The waiting UI shown here is removed in OnCompleteChangeCombatPower.
        EodUIManager.Get.CreateWaitingUI( true , true , true );

        this.saveCombatPowerEvent = EodNetworkManager.Get.GetEventHandlerTest<SaveCombatPowerEvent>( eProtocolCode.PROTOCOL_SAVE_COMBAT_POWER );
        this.saveCombatPowerEvent.OnTransfer = OnTransferChangeCombatPower;
        this.saveCombatPowerEvent.OnComplete = OnCompleteChangeCombatPower;
        this.saveCombatPowerEvent.Transfer();
    }

    void OnTransferChangeCombatPower( PelveBex.EvilOfDarkness.Protocol.Game.SaveCombatPower.Request request )
    {
        var autoLoginAccount = new CAutoLoginAccount();
        // Every request field is set only when the auto-login record loads; character id and
        // combat power are also skipped when their source is null.
        if ( EodRegistManager.Get.LoadReg_Class( EodRegistManager.ERegID.eAutoLoginAccount , autoLoginAccount , eClass.NONE ) == true )
        {
            var tempNumber = System.UInt64.Parse( autoLoginAccount.strAutoLoginNumber );
            request.authenticationNumber = tempNumber;

            PelveBex.EvilOfDarkness.Data.CharacterInfo character_data = EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );

            if ( null != character_data )
            {
                request.characterId = character_data.CharacterID;
            }

            if ( EodEntityManager.Get.MyEntity.GetCombateAblility() != null )
            {
                request.combatPower = EodEntityManager.Get.MyEntity.GetCombateAblility().GetBattlePower();
            }
            // Sends the accumulated flags as an int.
            request.needUpdates = ( int )m_PowerChangeType;
        }
    }

    void OnCompleteChangeCombatPower( int result , PelveBex.EvilOfDarkness.Protocol.Game.SaveCombatPower.Response response )
    {
        // Closing completes whatever comes back; neither result nor response is examined.
        EodUIManager.Get.RemoveWaitingUI();

        if ( noticeStates != null )
        {
            noticeStates.CloseServant();
        }

        EodUIManager.Get.RemoveUI( "Servant" );

        if ( onEndCombatUpdate != null )
        {
            onEndCombatUpdate();
            onEndCombatUpdate = null;
        }
    }

}
