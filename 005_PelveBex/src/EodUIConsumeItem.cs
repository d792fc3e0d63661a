/*
 * Runs the consumable quick slot for the selected character. SetConsumeItem resets the widget and
 * finds the first equipped consumable. It then reads that item's cooldown, heal type, heal percent
 * and per-mode use limit from the data tables, and shows the slot only in allowed game modes. A
 * use starts from a tap or, when the saved auto-use threshold is crossed, from Update; both set
 * m_checkUseConsumeNetwork and send a UsePotion request. OnCompleteUsePotion clears that flag and,
 * on success, heals locally, lowers the shown count and starts the cooldown that Update counts
 * down. The auto level is stored per character slot in the registry.
 */
using System;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using static PelveBex.EvilOfDarkness.Protocol.Game.UsePotion;
using UnityEngine;

public sealed class EodUIConsumeItem : MonoBehaviour
{
	public EodUIGameButtons	m_mainParent;
	/// <summary>
	/// Marks for auto levels 1, 2 and 3 sit at indices 0, 1 and 2, so ActiveConsumeMark needs at
	/// least three entries.
	/// </summary>
	public GameObject[]		m_autoConsumeMark;
	public GameObject		m_AutoConsumeBlock;
	public UILabel			m_labelConsumeItemCount;
	public UILabel			m_labelAutoConsumeDesc;
	public UILabel			m_labelConsumeCoolTime;
	public UITexture		m_ItemIcon;
	public ItemInfo			m_itemInfo;

	private ConsumeItem m_consumeItemTable;
	private List<ConsumeMap.Unit> m_listConsumeMapTable;
	public eConsumeType m_eConsumeType;
	public bool m_checkStageTypeAbleGroup;
	public bool m_checkUseConsumeCoolTime;
	public bool m_checkUseConsumeNetwork;
	public bool m_checkAutoConsumeUseState;
	/// <summary>
	/// Uses left in this mode: the smaller of stock and m_consumeCountLimit, then lowered by one
	/// per granted use; every request requires it to be above 0.
	/// </summary>
	public int m_nowConsumeItemCount;
	/// <summary>
	/// Per-mode cap from the consume map table; it stays 0 when no row matches the current mode,
	/// which makes the usable count 0.
	/// </summary>
	public int m_consumeCountLimit;
	/// <summary>
	/// Auto-use level: 0 off, 1 at 70%, 2 at 50%, 3 at 30%.
	/// </summary>
	public int m_consumeState;
	/// <summary>
	/// Heal amount as a percent of the maximum; 30 restores 30% of LifeMax or StaminaMax.
	/// </summary>
	public int m_consumeValue;
	/// <summary>
	/// Whole seconds shown on the cooldown label, lowered once per elapsed second.
	/// </summary>
	public int m_nowRemainedUsedConsumeCooltime;
	/// <summary>
	/// Seconds since the cooldown began; the cooldown ends when this reaches m_maxCooltimeValue.
	/// </summary>
	public float m_nowCooltimeValue;
	public float m_maxCooltimeValue;
	/// <summary>
	/// Sub-second accumulator; each full second drained from it lowers
	/// m_nowRemainedUsedConsumeCooltime by one.
	/// </summary>
	public float m_nowUsedConsumeCooltime;

	/// <summary>
	/// Handler of the latest request; its callbacks are reassigned on every send.
	/// </summary>
	private UsePotionEvent usePotionEvent;

	private void Awake()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
		// While the cooldown runs, auto-use is not evaluated at all.
		if( m_checkUseConsumeCoolTime == true )
		{
			m_nowCooltimeValue += Time.deltaTime;
			m_nowUsedConsumeCooltime += Time.deltaTime;

			// The label is drawn before the decrement, so a new second shows one frame after it is
			// crossed. With an apply time of 3 the label reads 3, 2, 1 and is cleared at 3
			// seconds.
			SetUsdeConsumeCooltime( m_nowRemainedUsedConsumeCooltime );

			if( m_nowUsedConsumeCooltime >= 1.0f )
			{
				// Subtracting one instead of zeroing keeps the overshoot, so frame time is not
				// lost between seconds.
				m_nowUsedConsumeCooltime--;
				m_nowRemainedUsedConsumeCooltime -= 1;
			}

			if( m_nowCooltimeValue >= m_maxCooltimeValue )
			{
				m_checkUseConsumeCoolTime		=	false;
				m_nowCooltimeValue				=	0.0f;
				m_nowUsedConsumeCooltime		=	0.0f;
				// Reloaded for the next use; the cast truncates, so an apply time of 2.5 shows 2.
				m_nowRemainedUsedConsumeCooltime =	( int )m_maxCooltimeValue;

				SetUsdeConsumeCooltime( 0 );
			}
		}
		else
		{
			if( m_checkAutoConsumeUseState == true )
			{
				// m_checkStageTypeAbleGroup is not tested here; after SetConsumeItem in a
				// disallowed mode, m_nowConsumeItemCount stays 0 because SetConsumeItemCount is
				// skipped, and that blocks this path.
				if( m_checkUseConsumeNetwork == false && m_checkUseConsumeCoolTime == false
					&& m_nowConsumeItemCount > 0 )
				{
					if( CheckAutoConsumeItemUseState() == true )
					{
						// Auto-use is disarmed until OnCompleteUsePotion re-arms it from
						// m_consumeState on a granted use, or the auto button is pressed. This keeps
						// it from firing again every frame while the request is pending.
						m_checkAutoConsumeUseState = false;
						m_checkUseConsumeNetwork = true;

						SendNetworkUsePotion();
					}
				}
			}
		}
	}

	public void Initialize()
	{
		InitializeText();

		m_eConsumeType				=	eConsumeType.None;

		m_checkStageTypeAbleGroup	=	false;
		m_checkUseConsumeCoolTime	=	false;
		m_checkUseConsumeNetwork	=	false;
		m_checkAutoConsumeUseState	=	false;
		m_nowConsumeItemCount		=	0;
		m_consumeCountLimit			=	0;
		m_consumeState				=	0;
		m_consumeValue				=	0;
		m_nowRemainedUsedConsumeCooltime = 0;

		m_nowCooltimeValue			=	0.0f;
		m_maxCooltimeValue			=	0.0f;
		m_nowUsedConsumeCooltime	=	0.0f;

		ActiveConsumeIcon( false );
		// Runs after m_consumeState is zeroed, so the saved level from the registry replaces it
		// and the auto flag and marks follow it.
		InitAutoConsumeButtonState();
	}

	private void InitializeText()
	{
		m_labelConsumeItemCount.text		=	string.Empty;
		m_labelAutoConsumeDesc.text			=	string.Empty;
		m_labelConsumeCoolTime.text			=	string.Empty;
	}

	public void InitAutoConsumeButtonState()
	{
		CAutoConsumeState autoConsumeState = new CAutoConsumeState();
		// Character IDs 0 to 4 map to bSlot_0 through bSlot_4; any other ID leaves m_consumeState
		// unchanged, and a failed load sets it to 0.
		if( EodRegistManager.Get.LoadReg_Class( EodRegistManager.ERegID.eAutoConsumeClass, autoConsumeState, PelveBex.EvilOfDarkness.Define.Character.eClass.None ) == true )
		{
			switch( EodDataManager.Get.SelectCharacterID )
			{
			case	0:
				{
					m_consumeState	=	autoConsumeState.bSlot_0;
				}
				break;
			case	1:
				{
					m_consumeState	=	autoConsumeState.bSlot_1;
				}
				break;
			case	2:
				{
					m_consumeState	=	autoConsumeState.bSlot_2;
				}
				break;
			case	3:
				{
					m_consumeState	=	autoConsumeState.bSlot_3;
				}
				break;
			case	4:
				{
					m_consumeState	=	autoConsumeState.bSlot_4;
				}
				break;
			}
		}
		else
		{
			m_consumeState	=	0;
		}

		InitAutoConsumeUseState();

		ActiveConsumeMark();
		// Writes the value straight back, so a missing record is created with this slot filled.
		SetAutoConsumeButtonState();
	}

	public void InitAutoConsumeUseState()
	{
		// Levels 1 to 3 arm auto-use and 0 disarms it; any other value leaves the flag unchanged.
		switch( m_consumeState )
		{
		case	0:
			{
				m_checkAutoConsumeUseState	=	false;
			}
			break;
		case	1:
			{
				m_checkAutoConsumeUseState	=	true;
			}
			break;
		case	2:
			{
				m_checkAutoConsumeUseState	=	true;
			}
			break;
		case	3:
			{
				m_checkAutoConsumeUseState	=	true;
			}
			break;
		}
	}

	public void ActiveConsumeMark()
	{
		// Everything is hidden first so only the current level's mark stays on; a value outside 0
		// to 3 leaves all of them hidden and the label text unchanged.
		ActiveAutoConsumeBlock( false );
		foreach( var consumeMark in m_autoConsumeMark )
		{
			NGUITools.SetActive( consumeMark, false );
		}

		switch( m_consumeState )
		{
		case	0:
			{
				ActiveAutoConsumeBlock( true );
				m_labelAutoConsumeDesc.text	=	EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21365);
				m_labelAutoConsumeDesc.fontSize = 14;
			}
			break;
		case	1:
			{
				NGUITools.SetActive( m_autoConsumeMark[ 0 ], true );
				ActiveAutoConsumeBlock( false );
				// These percents match the thresholds in GetAutoConsumeItemPercent; change both
				// together.
				m_labelAutoConsumeDesc.text	= "70%";
				m_labelAutoConsumeDesc.fontSize = 16;
			}
			break;
		case	2:
			{
				NGUITools.SetActive( m_autoConsumeMark[ 1 ], true );
				ActiveAutoConsumeBlock( false );
				m_labelAutoConsumeDesc.text	=	"50%";
				m_labelAutoConsumeDesc.fontSize = 16;
			}
			break;
		case	3:
			{
				NGUITools.SetActive( m_autoConsumeMark[ 2 ], true );
				ActiveAutoConsumeBlock( false );
				m_labelAutoConsumeDesc.text	=	"30%";
				m_labelAutoConsumeDesc.fontSize = 16;
			}
			break;
		}
	}

	public void ActiveAutoConsumeBlock( bool bCheck )
	{
		NGUITools.SetActive( m_AutoConsumeBlock, bCheck );
	}

	public void ActiveConsumeIcon( bool bCheck )
	{
		NGUITools.SetActive( m_ItemIcon.gameObject, bCheck );
	}

	public void SetConsumeItem()
	{
		// Clears all state first, so the flags and counts below start from zero and the icon stays
		// hidden unless an item is found.
		Initialize();

		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );
		if( characterInfo != null )
		{
			// Find returns the first equipped consumable in Worthes, or null when none is
			// equipped.
			m_itemInfo	=	characterInfo.Worthes.Find( delegate( ItemInfo item )
				{
					return ( item.EquipType == eEquipType.Consume ) && ( item.IsEquipCheck == true );
				}
			);

			if( m_itemInfo != null )
			{
				ActiveConsumeIcon( true );

				m_consumeItemTable			=	null;
				m_listConsumeMapTable		=	null;
				m_consumeItemTable			=	EodGameDatascriptManager.Get.ConsumeItemTable.GetData( ( int )m_itemInfo.GeneralTypeCode );
				if( m_consumeItemTable != null )
				{
					// These three read m_consumeItemTable, so they must follow its null check.
					SetUseConsumeCooltime();
					SetConsumeType();
					SetConsumeValue();
					m_listConsumeMapTable		=	EodGameDatascriptManager.Get.ConsumeMapTable.GetListData( m_consumeItemTable.stageTypeAbleGroupId );
					if( m_listConsumeMapTable != null )
					{
						SetConsumeCountLimit();

						// Sets m_checkStageTypeAbleGroup as a side effect, and the count and icon
						// below depend on it.
						if( CheckStageTypeAbleGroup() == true )
						{
							m_mainParent.ActiveConsumeRoot( true );
						}
						else
						{
							m_mainParent.ActiveConsumeRoot( false );
						}
					}
					else
					{
					}
				}
				else
				{
				}

				// Still false whenever the item or map lookup failed, since Initialize cleared it.
				if( m_checkStageTypeAbleGroup == true )
				{
					SetConsumeItemCount();
					SetItemImage();
				}
			}
			else
			{
			}
		}
		else
		{
			ActiveConsumeIcon( false );
		}
	}

	public void SetAutoConsumeButtonState()
	{
		CAutoConsumeState autoConsumeState = new CAutoConsumeState();
		// The load result is ignored, so on failure whatever the fresh object holds is saved for
		// the other slots; only the selected character's slot is overwritten.
		EodRegistManager.Get.LoadReg_Class( EodRegistManager.ERegID.eAutoConsumeClass, autoConsumeState, PelveBex.EvilOfDarkness.Define.Character.eClass.None );
		switch( EodDataManager.Get.SelectCharacterID )
		{
		case	0:
			{
				autoConsumeState.bSlot_0	=	m_consumeState;
			}
			break;
		case	1:
			{
				autoConsumeState.bSlot_1	=	m_consumeState;
			}
			break;
		case	2:
			{
				autoConsumeState.bSlot_2	=	m_consumeState;
			}
			break;
		case	3:
			{
				autoConsumeState.bSlot_3	=	m_consumeState;
			}
			break;
		case	4:
			{
				autoConsumeState.bSlot_4	=	m_consumeState;
			}
			break;
		}
		EodRegistManager.Get.SaveReg_Class( EodRegistManager.ERegID.eAutoConsumeClass, autoConsumeState, PelveBex.EvilOfDarkness.Define.Character.eClass.None );
	}

	public void SetConsumeCountLimit()
	{
		ConsumeMap.Unit consumeMapTable = EodGameDatascriptManager.Get.ConsumeMapTable.GetByStageInGameMode( m_consumeItemTable.stageTypeAbleGroupId, EodSceneManager.Get.m_eInGameMode );
		// With no row for this group and mode, the previous limit is kept.
		if( consumeMapTable != null )
		{
			m_consumeCountLimit	=	consumeMapTable.consumeCountLimit;
		}
		else
		{
		}
	}

	public void SetUseConsumeCooltime()
	{
		// An apply time of 0 means no cooldown starts after a use.
		m_maxCooltimeValue				=	m_consumeItemTable.consumeApplyTime;
		m_nowRemainedUsedConsumeCooltime =	( int )m_maxCooltimeValue;
	}

	public void SetUsdeConsumeCooltime( int nValue )
	{
		m_labelConsumeCoolTime.text = string.Empty;
		// Zero or negative values clear the label instead of showing 0.
		if( nValue > 0 )
		{
			m_labelConsumeCoolTime.text = nValue.ToString();
		}
		else
		{
			m_labelConsumeCoolTime.text = string.Empty;
		}
	}

	public void SetConsumeType()
	{
		ConsumeDivision.Unit division	=	EodGameDatascriptManager.Get.ConsumeDivisionTable.GetByDivision( m_consumeItemTable.consumeDivisionGroupId );
		m_eConsumeType					=	division.consumeType;
	}

	public void SetConsumeValue()
	{
		// Same division row as SetConsumeType; the percent is used by SetUsedConsumeInfo.
		ConsumeDivision.Unit division	=	EodGameDatascriptManager.Get.ConsumeDivisionTable.GetByDivision( m_consumeItemTable.consumeDivisionGroupId );
		m_consumeValue					=	division.consumeDivisionValue;
	}

	public void SetConsumeItemCount()
	{
		m_labelConsumeItemCount.text = string.Empty;

		int nCount = 0;
		// Takes the smaller of stock and limit: stock 12 with limit 5 gives x5, and stock 3 gives
		// x3.
		if( m_itemInfo.Count >= m_consumeCountLimit )
		{
			nCount = m_consumeCountLimit;
		}
		else
		{
			nCount = m_itemInfo.Count;
		}

		m_nowConsumeItemCount = nCount;

		m_labelConsumeItemCount.text = String.Format( "x{0}", nCount );
	}

	public void ResetConsumeItemCount()
	{
		m_labelConsumeItemCount.text = string.Empty;
		// Shows the session count, not the stock: with limit 5 and stock 12, one use shows x4
		// while the stock becomes 11.
		m_labelConsumeItemCount.text = String.Format( "x{0}", m_nowConsumeItemCount );
	}

	private void SetItemImage()
	{
		// The icon code here comes from the item table by GeneralTypeCode, while SetSpriteImage
		// takes it from m_itemInfo.ItemData.
		Item item = EodGameDatascriptManager.Get.ItemTable.GetData( ( int )m_itemInfo.GeneralTypeCode );
		if( item != null )
		{
			PelveBex.EvilOfDarkness.GameDatascript.Image data = EodGameDatascriptManager.Get.ImageTable.GetData( item.iconImageCode );
			if( data != null )
			{
				SetItemImage( data.filePath + data.fileName );
			}
			else
			{
			}
		}
		else
		{
		}
	}

	private void SetItemImage( string filePathName )
	{
		string path = "GameData/" + filePathName;

		Texture texture = EodResourceManager.Get.LoadTexture( path );
		if( texture == null )
		{
			SetSpriteImage();
		}
		else
		{
			// Disables a sprite left by an earlier fallback so the texture is what shows.
			UISprite itemIcon		=	m_ItemIcon.GetComponent<UISprite>();
			if( itemIcon != null )
				itemIcon.enabled	=	false;
			m_ItemIcon.enabled		=	true;
			m_ItemIcon.mainTexture	=	texture;
		}
	}

	/// <summary>
	/// Fallback when no loose texture is found. It hides the UITexture behind a UISprite on the
	/// same object at the same depth; m_ItemIcon is kept, so a later item set still reaches it.
	/// </summary>
	private void SetSpriteImage()
	{
		PelveBex.EvilOfDarkness.GameDatascript.Image data = EodGameDatascriptManager.Get.ImageTable.GetData( m_itemInfo.ItemData.iconImageCode );
		if( data != null )
		{
			UISprite itemIcon		=	m_ItemIcon.GetComponent<UISprite>();
			if( itemIcon == null )
				itemIcon			=	m_ItemIcon.gameObject.AddComponent<UISprite>();
			itemIcon.enabled		=	true;
			itemIcon.depth			=	m_ItemIcon.depth;
			m_ItemIcon.enabled		=	false;

			// The atlas is loaded by name from Resources and the sprite chosen by file name alone,
			// without the path; if the atlas is not found, the sprite keeps its previous atlas.
			GameObject resourceObject	=	Resources.Load( data.atlasName ) as GameObject;
			if( resourceObject != null )
			{
				itemIcon.atlas			=	resourceObject.GetComponent<UIAtlas>();
				itemIcon.spriteName		=	data.fileName;
			}
		}
		else
		{
		}
	}

	public void SetUsedConsumeInfo()
	{
		switch( m_eConsumeType )
		{
		case	eConsumeType.HpHeal:
			{
				// Only an entity with a model component is healed.
				if( EodSceneManager.Get.CurrentScene.GetMyEntity().transform.GetComponent<EodEntityModelComponent>() != null )
				{
					float fLifeMax		=	EodSceneManager.Get.CurrentScene.GetMyEntity().GetCombateAblility().LifeMax;
					float fLife			=	EodSceneManager.Get.CurrentScene.GetMyEntity().GetCombateAblility().Life;
					float fLifePercent	=	EodSceneManager.Get.CurrentScene.GetMyEntity().GetCombateAblility().LifePercent;
					float fLifePrecent	=	( m_consumeValue / ( float )100.0 );

					// Adds m_consumeValue percent of the maximum and clamps it: with LifeMax 1000,
					// Life 400 and value 30 the result is 700, and Life 900 gives 1200, clamped to
					// 1000.
					float fNowLife		=	fLife + ( fLifeMax * fLifePrecent );
					if( fNowLife > fLifeMax )
					{
						fNowLife		=	fLifeMax;
					}

					EodSceneManager.Get.CurrentScene.GetMyEntity().GetCombateAblility().Life		=	fNowLife;
					EodSceneManager.Get.CurrentScene.GetMyEntity().GetCombateAblility().RefreshUpdate();
				}
			}
			break;
		case	eConsumeType.StmHeal:
			{
				if( EodSceneManager.Get.CurrentScene.GetMyEntity().transform.GetComponent<EodEntityModelComponent>() != null )
				{
					float fStaminaMax		=	EodSceneManager.Get.CurrentScene.GetMyEntity().GetCombateAblility().StaminaMax;
					float fStamina			=	EodSceneManager.Get.CurrentScene.GetMyEntity().GetCombateAblility().Stamina;
					float fStaminaPercent	=	EodSceneManager.Get.CurrentScene.GetMyEntity().GetCombateAblility().StaminaPercent;
					float fStaminaPrecent	=	( m_consumeValue / ( float )100.0 );

					// Same rule as for life, applied to stamina.
					float fNowStamina		=	fStamina + ( fStaminaMax * fStaminaPrecent );
					if( fNowStamina > fStaminaMax )
					{
						fNowStamina		=	fStaminaMax;
					}

					EodSceneManager.Get.CurrentScene.GetMyEntity().GetCombateAblility().Stamina		=	fNowStamina;
					EodSceneManager.Get.CurrentScene.GetMyEntity().GetCombateAblility().RefreshUpdate();
				}
			}
			break;
		case	eConsumeType.DualHeal:
			{
			}
			break;
		}
	}

	public int GetAutoConsumeItemPercent()
	{
		int nValue = 0;

		// Level 0 and unknown values give 0, which never triggers the strict less-than check for a
		// non-negative percent.
		switch( m_consumeState )
		{
		case	0:
			{
				nValue	=	0;
			}
			break;
		case	1:
			{
				nValue	=	70;
			}
			break;
		case	2:
			{
				nValue	=	50;
			}
			break;
		case	3:
			{
				nValue	=	30;
			}
			break;
		}

		return nValue;
	}

	public bool CheckStageTypeAbleGroup()
	{
		// Stops at the first row whose mode equals the current one; an empty list leaves the flag
		// at its previous value.
		foreach( var consumeMapTable_Unit in m_listConsumeMapTable )
		{
			if( EodSceneManager.Get.m_eInGameMode != consumeMapTable_Unit.stageTypeAbleGroup )
			{
				m_checkStageTypeAbleGroup	=	false;
			}
			else
			{
				m_checkStageTypeAbleGroup	=	true;
				break;
			}
		}

		return m_checkStageTypeAbleGroup;
	}

	public bool CheckAutoConsumeItemUseState()
	{
		bool bUseCheck = false;

		// Types other than HpHeal and StmHeal return false.
		switch( m_eConsumeType )
		{
		case	eConsumeType.HpHeal:
			{
				if( EodSceneManager.Get.CurrentScene.GetMyEntity() == null )
				{
					return false;
				}

				if( EodSceneManager.Get.CurrentScene.GetMyEntity().transform.GetComponent<EodEntityModelComponent>() != null )
				{
					float fLifePercent		=	EodSceneManager.Get.CurrentScene.GetMyEntity().GetCombateAblility().LifePercent;
					float fAutoConsumePercent =	GetAutoConsumeItemPercent();

					// Strictly below: at level 2 (threshold 50), LifePercent 49.9 triggers and 50
					// does not.
					if( fLifePercent < fAutoConsumePercent )
					{
						bUseCheck	=	true;
					}
				}
			}
			break;
		case	eConsumeType.StmHeal:
			{
				if( EodSceneManager.Get.CurrentScene.GetMyEntity() == null )
				{
					return false;
				}

				if( EodSceneManager.Get.CurrentScene.GetMyEntity().transform.GetComponent<EodEntityModelComponent>() != null )
				{
					float fStaminaPercent		=	EodSceneManager.Get.CurrentScene.GetMyEntity().GetCombateAblility().StaminaPercent;
					float fAutoConsumePercent	=	GetAutoConsumeItemPercent();

					if( fStaminaPercent < fAutoConsumePercent )
					{
						bUseCheck	=	true;
					}
				}
			}
			break;
		case	eConsumeType.DualHeal:
			{
			}
			break;
		}

		return bUseCheck;
	}

	public void OnClickClose()
	{
		if( Input.touchCount > 1 )
		{
			return;
		}
	}

	public void OnClickAutoConsume()
	{
		// Cycles through 0, 1, 2, 3 and back to 0.
		m_consumeState++;
		if( m_consumeState >= 4 )
		{
			m_consumeState	=	0;
		}

		ActiveConsumeMark();
		SetAutoConsumeButtonState();
		// Moving to 0 disarms auto-use at once, and any other level arms it.
		InitAutoConsumeUseState();
	}

	public void OnClickCunsumeItem()
	{
		if( m_checkStageTypeAbleGroup == true )
		{
			if( m_checkUseConsumeNetwork == false && m_checkUseConsumeCoolTime == false
				&& m_nowConsumeItemCount > 0 )
			{
				// Set before sending, so repeated taps cannot send a second request until
				// OnCompleteUsePotion clears it.
				m_checkUseConsumeNetwork = true;

				SendNetworkUsePotion();
			}
		}
		else
		{
		}
	}

	private void SendNetworkUsePotion()
	{
		usePotionEvent									=	EodNetworkManager.Get.GetEventHandlerTest<UsePotionEvent>( PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.Game_UsePotion_Req );
		// OnTransfer fills the outgoing request and OnComplete receives the result; both are set
		// before Transfer.
		usePotionEvent.OnTransfer						=	OnTransferUsePotion;
		usePotionEvent.OnComplete						=	OnCompleteUsePotion;
		usePotionEvent.Transfer();
	}

	private void OnTransferUsePotion( PelveBex.EvilOfDarkness.Protocol.Game.UsePotion.Request request )
	{
		CAutoLoginAccount autoLogin = new CAutoLoginAccount();
		if( EodRegistManager.Get.LoadReg_Class( EodRegistManager.ERegID.eAutoLoginAccount, autoLogin, PelveBex.EvilOfDarkness.Define.Character.eClass.None ) == true )
		{
			// ulong.Parse throws if the stored number is not a valid unsigned integer; when the
			// registry load fails, no field is filled here.
			request.authenticationNumber	=	ulong.Parse( autoLogin.strAutoLoginNumber );
			request.potionGtc				=	( Int32 )m_itemInfo.GeneralTypeCode;
			CharacterInfo characterInfo		=	EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );
			if( characterInfo != null )
			{
				request.characterId			=	characterInfo.CharacterID;
			}
			else
			{
			}
		}
		else
		{
		}
	}

	/// <summary>
	/// Any reply clears the pending flag. Auto-use, the heal, the count decrement and the cooldown
	/// are re-armed or applied only on result 0, so a refused use costs nothing locally and is not
	/// asked again at once.
	/// </summary>
	private void OnCompleteUsePotion( int result, PelveBex.EvilOfDarkness.Protocol.Game.UsePotion.Response response )
	{
		m_checkUseConsumeNetwork = false;

		switch( result )
		{
		case 0:
			{
				InitAutoConsumeUseState();

				// A success without a response re-arms auto-use but changes nothing else.
				if( response != null )
				{
					CharacterInfo charcterInfo = EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );
					if( charcterInfo != null )
					{
						// Stock takes the server's remaining count while the session count drops
						// by one, so the two can differ.
						m_itemInfo.Count	=	response.remainPotionCount;
						m_nowConsumeItemCount--;

						SetUsedConsumeInfo();

						// A zero apply time skips the cooldown, so the next use is allowed at
						// once.
						if( m_maxCooltimeValue == 0.0f )
						{
							m_checkUseConsumeCoolTime	=	false;
						}
						else
						{
							m_checkUseConsumeCoolTime	=	true;
						}

						ResetConsumeItemCount();
					}
					else
					{
					}
				}
				else
				{
				}
			}
			break;

		// Each listed code shows its localized text in an OK box; any other nonzero result only
		// clears the pending flag.
		case 2109:
			{
				EodStateManager.Get.InState( eStatePosition.OkMessageButton );
				EodUISystemMessage.Get.SetText( EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(325) );
			}
			break;

		case 2326:
			{
				EodStateManager.Get.InState( eStatePosition.OkMessageButton );
				EodUISystemMessage.Get.SetText( EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(326) );
			}
			break;

		case 2347:
			{
				EodStateManager.Get.InState( eStatePosition.OkMessageButton );
				EodUISystemMessage.Get.SetText( EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(327) );
			}
			break;

		case 2348:
			{
				EodStateManager.Get.InState( eStatePosition.OkMessageButton );
				EodUISystemMessage.Get.SetText( EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(328) );
			}
			break;

		case 2034:
			{
				EodStateManager.Get.InState( eStatePosition.OkMessageButton );
				EodUISystemMessage.Get.SetText( EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(329) );
			}
			break;
		}
	}
}
