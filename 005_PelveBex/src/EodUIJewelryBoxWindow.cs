/*
 * Runs the jewelry box window. It switches between a guardian stone view and a rune stone view by
 * rebuilding two child popups through EodUIManager: an item list under m_itemListManagerObject and
 * an info panel under m_itemInfoManagerObject. Showing the window runs Initialize, which wires
 * both tab toggles and clears the selection and the combat power change flags. A tab change
 * removes all four popup keys and regenerates only the pair for that tab, and the guardian stone
 * list reports selections back here. Closing, or finishing the combat power save request, logs
 * equipped guardian stones to analytics, removes the window and fires onEndCombatUpdate once.
 */
using PelveBex.EvilOfDarkness.Client.Define;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Game;
using System;
using UnityEngine;
using Action = System.Action;

public sealed class EodUIJewelryBoxWindow : EodUIBase
{
	/// <summary>
	/// Fired by OnClose and by OnCompleteChangeCombatPower, then set to null, so a subscriber is
	/// notified at most once and must subscribe again for a later opening.
	/// </summary>
	public event Action onEndCombatUpdate;

	#region Public member variables
	public GameObject							m_itemInfoManagerObject;
	public GameObject							m_itemListManagerObject;
	public UIToggle								m_tolgleGuardianStoneTab;
	public UIToggle								m_tolgleRuneStoneTab;
	#endregion

	#region Private member variables
	/// <summary>
	/// Guardian stone item chosen in the list; it is handed to the info popup whenever that popup
	/// is rebuilt, and both tab handlers reset it to null.
	/// </summary>
	private ItemInfo							m_selectItemInfo;
	#endregion

	#region Public member properties

	#endregion

	#region Private member properties
	/// <summary>
	/// Pairs with m_selectItemInfo. Initialize and the guardian stone tab clear it, but the rune
	/// stone tab leaves it as it was.
	/// </summary>
	public GuardianStone						m_guardianStone;
	#endregion

	#region Public methods
	#endregion

	#region Protected methods
	#endregion

	#region Private methods
	#endregion
	/// <summary>
	/// Sibling component on the same GameObject that drives the tab notice marks; every use checks
	/// it for null, so the window also works without it.
	/// </summary>
	private EodUIJewelryBoxWindowNoticeStates noticeStates;			// 룬스톤, 가드스톤 알림 임시처리



	/// <summary>
	/// Awake is called when the script instance is being loaded.
	/// </summary>
	void Awake()
	{
		noticeStates = GetComponent<EodUIJewelryBoxWindowNoticeStates>();
	}

	/// <summary>
	/// Start is called just before any of the Update methods is called the first time.
	/// </summary>
	void Start()
	{

	}

	/// <summary>
	/// Update is called every frame, if the MonoBehaviour is enabled.
	/// </summary>
	void Update()
	{
	}

	public override void SetVisible( bool visible )
	{
		base.SetVisible( visible );

		// Initialize runs only when showing and only after the base class has applied visibility,
		// so hiding keeps the selection and the change flags.
		if( visible )
			Initialize();
	}

	public void Initialize()
	{
		InitializeText();

		// UIToggle onChange fires when a toggle turns off as well as on; each handler returns
		// early unless its own toggle is now on, so one tab swap rebuilds the popups once.
		EventDelegate.Add( m_tolgleGuardianStoneTab.onChange, OnClickGuardianStoneTab );
		EventDelegate.Add( m_tolgleRuneStoneTab.onChange, OnClickRuneStoneTab );

		m_guardianStone			= null;
		// Clears the bit flags that SetBattlePowerChanged ORs together and
		// OnTransferChangeCombatPower sends as needUpdates.
		m_PowerChangeType		= eCombatPowerChangeType.CombatPowerChangeType_None;

		RefreshNoticeMark();
	}

	private void InitializeText()
	{
	}

	public void SetEodUIJewelryBoxWindow( eJewelryBoxType eType )
	{
		// Each case removes the other tab's popups by passing false and regenerates its own; an
		// eJewelryBoxType value not listed here changes nothing.
		switch( eType )
		{
		case eJewelryBoxType.eGuardianStone :
			CreateGuardianStoneInfoPopup( true );
			CreateGuardianStoneItemListPopup( true );
			CreateRuneStoneInfoPopup( false );
			CreateRuneStoneItemListPopup( false );
			break;
		case eJewelryBoxType.eRuneStone :
			CreateGuardianStoneInfoPopup( false );
			CreateGuardianStoneItemListPopup( false );
			CreateRuneStoneInfoPopup( true );
			CreateRuneStoneItemListPopup( true );
			break;
		}
	}

	public void RefreshNoticeMark()
	{
		if( noticeStates == null )
			noticeStates = GetComponent<EodUIJewelryBoxWindowNoticeStates>();

		if( noticeStates != null )
			noticeStates.SetEodUIJewelryBoxWindowNoticeStates();
	}

	/// <summary>
	/// Removes any popup already under key before generating, so each call yields a fresh instance.
	/// With visible false it only removes and returns null, which is how the Create methods close a
	/// popup. Callers cast with 'as' and check for null.
	/// </summary>
	private EodUIBase ActivatePopupUI( string key, bool visible, Transform parent )
	{
		EodUIManager.Get.RemoveUI( key );
		if( false == visible )
			return null;

		var result = EodUIManager.Get.GenerateUIUnit( key, parent );
		EodUIManager.Get.SetVisible( key, visible );
		return result;
	}

	/// <summary>
	/// These key strings must match the lookups in ResetGuardianStoneItemListPopup,
	/// SetRefreshRuneStoneItemSlot and OnSelectGuardianStoneItemInfo.
	/// </summary>
	public void CreateGuardianStoneItemListPopup( bool visible )
	{
		var key = "GuardianStoneItemListPopup";
		var result = ActivatePopupUI( key, visible, m_itemListManagerObject.transform ) as EodUIGuardianStoneItemListPopup;
		if( result != null )
		{
			result.SetEodUIGuardianStoneItemListPopup( this );
		}
		else
		{
		}
	}

	public void CreateRuneStoneItemListPopup( bool visible )
	{
		var key = "RuneStoneItemListPopup";
		var result = ActivatePopupUI( key, visible, m_itemListManagerObject.transform ) as EodUIRuneStoneItemListPopup;
		if( result != null )
		{
			result.SetEodUIRuneStoneItemListPopup( this );
		}
		else
		{
		}
	}

	public void CreateGuardianStoneInfoPopup( bool visible )
	{
		var key = "SelectGuardianStoneInfoPopup";
		var result = ActivatePopupUI( key, visible, m_itemInfoManagerObject.transform ) as EodUISelectGuardianStoneInfoPopup;
		if( result != null )
		{
			// Passes the stored selection, which is null right after a tab switch, so the panel
			// opens empty until a slot is picked.
			result.SetEodUISelectGuardianStoneInfoPopup( this, m_selectItemInfo, m_guardianStone );
		}
		else
		{
		}
	}

	public void CreateRuneStoneInfoPopup( bool visible )
	{
		var key = "SelectRuneStoneInfoPopup";
		var result = ActivatePopupUI( key, visible, m_itemInfoManagerObject.transform ) as EodUISelectRuneStoneInfoPopup;
		if( result != null )
		{
			result.SetEodUISelectRuneStoneInfoPopup( this );
		}
		else
		{
		}
	}

	public void ResetGuardianStoneItemListPopup()
	{
		// Looks up the live list popup instead of regenerating it, and does nothing when the
		// guardian stone list is not present.
		var itemListPopupUI = EodUIManager.Get.GetUIUnit( "GuardianStoneItemListPopup" ) as EodUIGuardianStoneItemListPopup;
		if( itemListPopupUI != null )
		{
			itemListPopupUI.ResetAllItemSlotEquipState();
		}
	}
	
	public void SetRefreshRuneStoneItemSlot()
	{
		var itemListPopupUI = EodUIManager.Get.GetUIUnit( "RuneStoneItemListPopup" ) as EodUIRuneStoneItemListPopup;
		if( itemListPopupUI != null )
		{
			itemListPopupUI.SetRefreshItemSlot();
		}
	}

	/// <summary>
	/// 수호석 슬롯 클릭
	/// </summary>
	public void OnSelectGuardianStoneItemInfo( eJewelryBoxType eType, ItemInfo pItemInfo, GuardianStone pGuardianStone )
	{
		// The selection is stored first, so a later rebuild by CreateGuardianStoneInfoPopup shows
		// the same stone.
		m_selectItemInfo	= pItemInfo;
		m_guardianStone		= pGuardianStone;

		// The cast result is used without a null check, so this must only be called while the
		// guardian stone info popup exists, as it does once the guardian stone tab has been built.
		var getEodUISelectGuardianStoneInfoPopupUI = EodUIManager.Get.GetUIUnit( "SelectGuardianStoneInfoPopup" ) as EodUISelectGuardianStoneInfoPopup;
		getEodUISelectGuardianStoneInfoPopupUI.SetEodUISelectGuardianStoneInfoPopup( this, m_selectItemInfo, pGuardianStone );
	}

	/// <summary>
	/// 툴팁 표시
	/// </summary>
	/// <param name="statePosition"></param>
	private void SetToolTip( eStatePosition statePosition )
	{
		// No tooltip while a tutorial is active, whether it shows up as progress data or as a
		// current tutorial general code that is not none.
		if( null != EodTutorialManager.Get.m_nowProgressTutorialData || false == PelveBex.EvilOfDarkness.Define.GeneralTypeCode.IsNone( EodTutorialManager.Get.GetNowTutorialGeneralCode() ) )
			return;

		ToolTipInfo.SetTooltipState( statePosition );
	}
	#region Tab Event
	/// <summary>
	/// 수호석 탭 클릭
	/// </summary>
	public void OnClickGuardianStoneTab()
	{
		if( m_tolgleGuardianStoneTab.value == false )
			return;

		m_selectItemInfo = null;
		m_guardianStone = null;
		SetEodUIJewelryBoxWindow( eJewelryBoxType.eGuardianStone );

		
		SetToolTip( eStatePosition.GuardianJewelryBox );
	}

	/// <summary>
	/// 룬스톤 탭 클릭
	/// </summary>
	public void OnClickRuneStoneTab()
	{
		if( m_tolgleRuneStoneTab.value == false )
			return;

		m_selectItemInfo = null;
		SetEodUIJewelryBoxWindow( eJewelryBoxType.eRuneStone );

		SetToolTip( eStatePosition.RunestoneJewelryBox );
	}
	#endregion

	/// <summary>
	/// 닫기 버튼 클릭
	/// </summary>
	public void OnClickClose()
	{
		// Ignores the tap while more than one finger is touching the screen.
		if( Input.touchCount > 1 )
			return;

		EodStateManager.Get.OutState();
	}

	/// <summary>
	/// Closes the notice marks and logs analytics while character data is still reachable, then
	/// removes the window and fires the one-shot callback.
	/// </summary>
	public void OnClose()
	{
		if( noticeStates != null )
			noticeStates.CloseJewelryBoxWindow();

		AnalyticsUseGuardianStoneLog();


        EodUIManager.Get.RemoveUI( "JewelryBoxWindow" );

        if( onEndCombatUpdate != null )
        {
            onEndCombatUpdate();
            onEndCombatUpdate = null;
        }
    }

    private void AnalyticsUseGuardianStoneLog()
    {
        var charInfo = EodDataManager.Get.GetCharacterInfo();
        // Only stones whose IsEquipCheck is true are logged, one analytics event each, with the
        // item name resolved in the current language.
        var equippedGuardianStones = charInfo.GuardianStones.FindAll(target => target.IsEquipCheck);
        foreach (var e in equippedGuardianStones)
            AnalyticsManager.Instance.LogUseGuardianStone(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(e.ItemData.nameTextKey),
                                                          (int)e.EnhanceLevel,
                                                          charInfo.ClassType.ToString(),
                                                          (int)charInfo.Level,
                                                          (int)charInfo.GuardianLevel);
    }

    #region 캐릭터 전투력 변경시 로직 추가
    

	eCombatPowerChangeType m_PowerChangeType = eCombatPowerChangeType.CombatPowerChangeType_None;
	public void SetBattlePowerChanged( eCombatPowerChangeType changeType )
	{
		// Combines flags with bitwise OR, so repeating a flag has no effect and distinct flags
		// build up: two calls with different single-bit flags leave both bits set for needUpdates.
		m_PowerChangeType |= changeType;
	}

	
	// 캐릭터 전투력 변경 요청
	SaveCombatPowerEvent saveCombatPowerEvent;
	private void SendNetworkChangeCombatPower()
	{
		// Shows a locking wait UI; OnCompleteChangeCombatPower removes it on every result.
		EodUIManager.Get.CreateWaitingUI( true, true, true );		// 네트워크 대기순환(잠금)

		saveCombatPowerEvent = EodNetworkManager.Get.GetEventHandlerTest<SaveCombatPowerEvent>( PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.GAME_SERVER_SAVE_COMBAT_POWER );
		// Both handlers are attached before Transfer, so OnTransferChangeCombatPower fills the
		// request and OnCompleteChangeCombatPower receives the reply.
		saveCombatPowerEvent.OnTransfer = OnTransferChangeCombatPower;
		saveCombatPowerEvent.OnComplete = OnCompleteChangeCombatPower;
		saveCombatPowerEvent.Transfer();
	}
	#region 캐릭터 전투력 변경
	// 캐릭터 전투력 변경 요청(보내기 전)
	private void OnTransferChangeCombatPower( SaveCombatPower.Request request )
	{
		CAutoLoginAccount tCAutoLoginAccount = new CAutoLoginAccount();
		bool IsOldLogin = EodRegistManager.Get.LoadReg_Class( EodRegistManager.ERegID.eAutoLoginAccount, tCAutoLoginAccount );
		// The request fields are filled only when the saved auto-login account loads; otherwise
		// the request goes out unfilled.
		if( IsOldLogin == true )
		{
			// ulong.Parse throws if the stored number is not a valid unsigned integer.
			request.authenticationNumber	= ulong.Parse( tCAutoLoginAccount.strAutoLoginNumber );

			PelveBex.EvilOfDarkness.Data.CharacterInfo infoFromCharacterID = EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );
			if( infoFromCharacterID != null )
			{
				request.characterId	= infoFromCharacterID.CharacterID;
			}
			if( EodEntityManager.Get.MyEntity.GetCombateAblility() != null )
			{
				request.combatPower	= EodEntityManager.Get.MyEntity.GetCombateAblility().GetBattlePower();
			}
			request.needUpdates = (int)m_PowerChangeType;

		}
		else
		{
		}
	}

	// 캐릭터 전투력 변경 요청(받은 후)
	private void OnCompleteChangeCombatPower( int result, SaveCombatPower.Response response )
	{
		// Removed first and on every result, so input unlocks even when the save fails.
		EodUIManager.Get.RemoveWaitingUI();      // 네트워크 대기순환(해제)
		switch (result)
		{
				// 요청 완료
				case PelveBex.EvilOfDarkness.Result.Common.SUCCESS:
					if (response==null)
					{
						// 데이터 이상
                        Debug.LogError( "SaveCombatPower error(no data)" );
						break;
					}

					if (false==PelveBex.EvilOfDarkness.Result.Common.IsValid(result))
					{
						// 실패
                        UnityEngine.Debug.LogErrorFormat( "SaveCombatPower error[%d][%s]", result, string.Empty );
					}
					break;
				default:
                    Debug.Log( "전투력 갱신 실패 " + result );

                    break;
		}
		
		// After the result is logged, this repeats OnClose's teardown, so the window closes
		// whether the save succeeded or not.
		if( noticeStates != null )
			noticeStates.CloseJewelryBoxWindow();

		AnalyticsUseGuardianStoneLog();


        EodUIManager.Get.RemoveUI( "JewelryBoxWindow" );

        if( onEndCombatUpdate != null )
        {
            onEndCombatUpdate();
            onEndCombatUpdate = null;
        }
    }
	#endregion
	#endregion
}
