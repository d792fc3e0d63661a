/*
 * Renders one inventory entry from an ItemInfo and reports clicks to its owning
 * EodUIItemInventory. SetInvenItem stores the parent, the slot index and the item, then
 * InitInvenItemSlot runs a chain of setters that each read m_itemInfo plus the item, image and
 * text tables to fill labels, marks and icons. Resource-type entries take a reduced path: they
 * show a stack count, but no grade, rune sockets or ability comparison. The slot can also become a
 * toggle for the composition popup, or remove itself with a shrink animation that asks the parent
 * to re-lay out its slots.
 */
using UnityEngine;
using TableEnum = PelveBex.EvilOfDarkness.TableEnum;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Client.Define;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Client;
using System;
using System.Collections;
using System.Collections.Generic;

public sealed class EodUIItemInventorySlot : EodUIBase
{
	private EodUIItemInventory m_Parent = null;							// 부모노드

	public GameObject					m_SpriteItemSelectSale;
	public GameObject					m_SpriteLockIcon;
	public GameObject					m_EnhanceLevelIcon;
	public GameObject					m_GradeRoot;
	public GameObject					m_SpriteNewMark;
	public GameObject					m_spriteEquipState;
	public GameObject					m_spriteLorvitorMark;

	public GameObject					m_BtnRuneStoneSlot1;
	public GameObject					m_BtnRuneStoneSlot2;
	public GameObject					m_spritTutorialEquipItemSelect;
	public List<EodUIItemRuneStoneSocketSlot>	m_ItemRuneStoneSocketSlotList;
	public UILabel						m_LabelItemName;
	public UILabel						m_LabelLevel;
	public UILabel						m_LabelEquipState;
	public UILabel						m_LabelCount;
	public UILabel						m_LabelAbilityVariation;
	public UILabel						m_LabelGrade;
	public UILabel						m_labelLorvitorTierLevel;

	public UITexture					m_ItemIcon;
	public UITexture					m_BackgroundIcon;
	public UITexture					m_TextureRuneIcon1;
	public UITexture					m_TextureRuneIcon2;

	/// <summary>
	/// Set through SetInvenItem; most setters dereference it, so they must not run before an item
	/// is assigned.
	/// </summary>
	public ItemInfo						m_itemInfo = null;
	public int							m_SlotIndex;
	/// <summary>
	/// Tracks whether the tutorial selection sprite is shown; ActiveTutorialEquipItem sets both
	/// together.
	/// </summary>
	public bool							m_checkTutotialEquipItem = false;
	
	/// <summary>
	/// Seconds used both as the shrink tween duration and as the wait before destruction, so the
	/// object is destroyed only after the animation has played.
	/// </summary>
	float deleteTime = 0.2f;

	void Awake() { }
	
	// Use this for initialization
	void Start() { }
	
	// Update is called once per frame
	void Update() { }
	
	/// <summary>
	/// Only showing the slot resets it; hiding leaves labels and marks as they are.
	/// </summary>
	public override void SetVisible( bool visible ) { base.SetVisible ( visible ); if( visible ) Initialize(); }

	public void DeleteInvenItemSlot()
	{
		StartCoroutine(DeleteSlot());
	}

	/// <summary>
	/// Flattens the slot to zero height over deleteTime, then destroys it.
	/// </summary>
	IEnumerator DeleteSlot()
	{
		TweenScale.Begin( gameObject, deleteTime, new Vector3( 1.0f, 0.0f, 1.0f) );
		yield return new WaitForSeconds( deleteTime );
		Destroy( gameObject );
		// Needs m_Parent, which SetInvenItem sets; the flag asks the parent to re-lay out its
		// remaining slots.
		m_Parent.m_UpdateReposition = true;
		yield return null;
		m_Parent.m_UpdateReposition = true;
	}

	public void	ActiveTutorialEquipItem( bool bCheck )
	{
		m_checkTutotialEquipItem = bCheck;

		NGUITools.SetActive( m_spritTutorialEquipItemSelect, bCheck );		
	}

	public void ActiveItemEquipState(bool bCheck)
	{
		NGUITools.SetActive( m_spriteEquipState, bCheck );		
	}

	public void ActiveLorvitorMark(bool bCheck)
	{
		NGUITools.SetActive(m_spriteLorvitorMark, bCheck);
	}

	/// <summary>
	/// Clears the name, level, equip and tier labels and turns off the tutorial, equip and lorvitor
	/// marks; m_itemInfo and the icons are left untouched.
	/// </summary>
	public void	Initialize()
	{
		InitializeText();
		ActiveTutorialEquipItem( false );
		ActiveItemEquipState(false);
		ActiveLorvitorMark(false);
		m_checkTutotialEquipItem = false;		
	}
	
	private void InitializeText()
	{
		m_LabelItemName.text		= string.Empty;
		m_LabelLevel.text			= string.Empty;
		m_LabelEquipState.text		= string.Empty;
		m_labelLorvitorTierLevel.text	= string.Empty;
	}

	/// <summary>
	/// Each setter reads m_itemInfo directly, so it must be assigned first; SetInvenItem does this
	/// before calling here.
	/// </summary>
	public void InitInvenItemSlot()
	{
		SetItemName();
		SetItmeLevel();
		SetLorvitorTierLevel();
		SetItemCount();
		SetItemStatus();
		SetItemImage();
		SetItemGrade();
		SetAbilityVariation();
		SetLockIcon();
		SetEnhanceLevelIcon();
		SetRuneStoneImage();
		SetNewItemMark();
		SetLorvitorItemMark();
		SetConsumeItemEquip();
	}

	/// <summary>
	/// Compares this item's ImprovedAbility with the item the selected character has equipped in
	/// the same EquipType.
	/// </summary>
	public void SetAbilityVariation()
	{
		CharacterInfo pCharInfo = EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );

		// Resource items get no comparison label, and neither do items that are already equipped.
		if( m_itemInfo.eTargetInvenType == TableEnum.eTargetInventoryType.InventoryResource )
		{
			NGUITools.SetActive( m_LabelAbilityVariation.gameObject, false );

			return;
		}
		
		if( !m_itemInfo.IsEquipCheck )
		{
			NGUITools.SetActive( m_LabelAbilityVariation.gameObject, true );
            // Takes the first item in the rack that is equipped and has a matching EquipType.
            ItemInfo equipedItem = pCharInfo.ItemRack.Find( equipItem => equipItem.IsEquipCheck && equipItem.EquipType == m_itemInfo.EquipType );
			if( equipedItem != null )
			{
				// Example: this item 1200, equipped 1500 gives -300, shown in red as "▼ 300". The
				// #,##0 format rounds to a whole number with thousands separators, so 1234.6 shows
				// as "1,235".
				float abilityVariation = m_itemInfo.ImprovedAbility - equipedItem.ImprovedAbility;
				if( abilityVariation > 0 )
				{
					m_LabelAbilityVariation.text	= string.Format( "▲ {0:#,##0}", abilityVariation );
					m_LabelAbilityVariation.color	= new Color( 0.0f, 1.0f, 0.0f, 1.0f );
				}
				else if( abilityVariation < 0 )
				{
					m_LabelAbilityVariation.text	= string.Format( "▼ {0:#,##0}", Mathf.Abs( abilityVariation ) );
					m_LabelAbilityVariation.color	= new Color( 1.0f, 0.0f, 0.0f, 1.0f );
				}
				else		// abilityVariation == 0
				{
					// The label is hidden; it is shown again when a later item differs in ability.
					NGUITools.SetActive( m_LabelAbilityVariation.gameObject, false );
				}
			}
			else		// equipedItem == null
			{
				// With nothing equipped in that type, the whole ImprovedAbility counts as a gain
				// and is shown in green; an item with zero ability shows "▲ 0".
				m_LabelAbilityVariation.text	= string.Format( "▲ {0:#,##0}", m_itemInfo.ImprovedAbility );
				m_LabelAbilityVariation.color	= new Color( 0.0f, 1.0f, 0.0f, 1.0f );
			}
		}
		else		// m_itemInfo.IsEquipCheck == true
		{
			NGUITools.SetActive( m_LabelAbilityVariation.gameObject, false );
		}
	}

	/// <summary>
	/// Initialize runs first, so labels and marks left from a previous item are cleared before the
	/// tutorial flag and the new data are applied.
	/// </summary>
	public void SetInvenItem( EodUIItemInventory pParent, int nIndex, ItemInfo item, bool bTutotialEquipItem = false )
	{
		Initialize();
		ActiveTutorialEquipItem( bTutotialEquipItem );

		m_Parent		= pParent;
		m_SlotIndex		= nIndex;
		m_itemInfo		= item;
		// All three fields must be set before this call, because the setters read m_itemInfo and
		// clicks later use m_Parent and m_SlotIndex.
		InitInvenItemSlot();
	}

	/// <summary>
	/// Turns the slot into a selectable entry for the composition popup: the button is disabled and
	/// a UIToggle is added in its place.
	/// </summary>
	public void SetInvenCompositionState()
	{
		gameObject.GetComponent<UIButton>().enabled = false;

		// UIToggle 넣고 스프라이트 활성화
		UIToggle		toogle	= gameObject.AddComponent<UIToggle>();
		// Toggles that share group 50 act as radio buttons, so selecting this slot deselects any
		// other slot in the group. Because optionCanBeNone is false, one entry stays selected once
		// a choice is made.
		toogle.group			= 50;
		toogle.startsActive		= false;
		toogle.optionCanBeNone	= false;
		
		m_SpriteItemSelectSale.SetActive( true );
		// The select sprite is switched on here; from then on the toggle shows or hides it through
		// activeSprite as its value changes.
		toogle.activeSprite		= m_SpriteItemSelectSale.GetComponent<UISprite>();

		// The lambda captures the new toggle so the callback can read its value.
		toogle.onChange.Add( new EventDelegate( () => { CallbackOnToggleItemSlot( toogle ); } ) );

		m_LabelAbilityVariation.gameObject.SetActive( false );
	}

	/// <summary>
	/// onChange fires on both selection and deselection; only a selection hands this item to the
	/// parent's composition popup.
	/// </summary>
	void CallbackOnToggleItemSlot( UIToggle toggle )
	{
		if ( toggle.value == true )
		{
			m_Parent.m_InvenCompositionPopup.SetReosurceItemInfo( m_itemInfo );
		}
	}

	/// <summary>
	/// Looks up the table entry by GeneralTypeCode and shows its name in the current language; an
	/// unknown code clears the name.
	/// </summary>
	private void SetItemName()
	{
		Item pData = EodGameDatascriptManager.Get.ItemTable.GetData((int)m_itemInfo.GeneralTypeCode);
		
		if( pData != null )
		{
			m_LabelItemName.text	= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( pData.nameTextKey );
		}
		else
		{
			m_LabelItemName.text	= string.Empty;
		}
	}

	/// <summary>
	/// Shows EnhanceLevel as the level text, but only when the item's table entry exists.
	/// </summary>
	private void SetItmeLevel()
	{
		Item pData = EodGameDatascriptManager.Get.ItemTable.GetData((int)m_itemInfo.GeneralTypeCode);

		if(pData != null)
		{
			m_LabelLevel.text	= m_itemInfo.EnhanceLevel.ToString();
		}
		else
		{
			m_LabelLevel.text	= string.Empty;
		}
	}

	/// <summary>
	/// Cleared first, so a slot reused for a non-lorvitor item shows no stale tier.
	/// </summary>
	public void SetLorvitorTierLevel()
	{
		m_labelLorvitorTierLevel.text = string.Empty;
		Item pData = EodGameDatascriptManager.Get.ItemTable.GetData((int)m_itemInfo.GeneralTypeCode);

		if (pData != null)
		{
			if (pData.lorvitorItem)
			{
				m_labelLorvitorTierLevel.text = string.Format("{0}", m_itemInfo.LorvitorTierLevel);
			}
		}
	}

	/// <summary>
	/// Only resource items show a stack count; for example, a Count of 1250 shows as "X 1,250".
	/// </summary>
	private void SetItemCount()
	{
		if( m_itemInfo.eTargetInvenType == TableEnum.eTargetInventoryType.InventoryResource )
		{
			m_LabelCount.text	= string.Format( "X {0:#,##0}", m_itemInfo.Count );
		}
		else
		{
			m_LabelCount.text	= string.Empty;
		}
	}

	/// <summary>
	/// Maps grades Common through Legend to ItemGradeColor entries 0 to 5, falls back to entry 0
	/// for any other grade, and always uses full opacity on the level label.
	/// </summary>
	private void SetItemColor()
	{
		switch( m_itemInfo.ItemGrade )
		{
		case PelveBex.EvilOfDarkness.Define.Item.eGrade.Common :	m_LabelLevel.color = new Color( EodDataManager.Get.ItemGradeColor[0].r,		EodDataManager.Get.ItemGradeColor[0].g,		EodDataManager.Get.ItemGradeColor[0].b,		1.0f );	break;
		case PelveBex.EvilOfDarkness.Define.Item.eGrade.Rare :	m_LabelLevel.color = new Color( EodDataManager.Get.ItemGradeColor[1].r,			EodDataManager.Get.ItemGradeColor[1].g,		EodDataManager.Get.ItemGradeColor[1].b,		1.0f );	break;
		case PelveBex.EvilOfDarkness.Define.Item.eGrade.Magic :	m_LabelLevel.color = new Color( EodDataManager.Get.ItemGradeColor[2].r,			EodDataManager.Get.ItemGradeColor[2].g,		EodDataManager.Get.ItemGradeColor[2].b,		1.0f );	break;
		case PelveBex.EvilOfDarkness.Define.Item.eGrade.Epic :	m_LabelLevel.color = new Color( EodDataManager.Get.ItemGradeColor[3].r,				EodDataManager.Get.ItemGradeColor[3].g,		EodDataManager.Get.ItemGradeColor[3].b,		1.0f );	break;
		case PelveBex.EvilOfDarkness.Define.Item.eGrade.Unique :	m_LabelLevel.color = new Color( EodDataManager.Get.ItemGradeColor[4].r,			EodDataManager.Get.ItemGradeColor[4].g,		EodDataManager.Get.ItemGradeColor[4].b,		1.0f );	break;
		case PelveBex.EvilOfDarkness.Define.Item.eGrade.Legend :	m_LabelLevel.color = new Color( EodDataManager.Get.ItemGradeColor[5].r,			EodDataManager.Get.ItemGradeColor[5].g,		EodDataManager.Get.ItemGradeColor[5].b,		1.0f );	break;
		default :								m_LabelLevel.color = new Color( EodDataManager.Get.ItemGradeColor[0].r,		EodDataManager.Get.ItemGradeColor[0].g,		EodDataManager.Get.ItemGradeColor[0].b,		1.0f ); break;
		}
	}

	/// <summary>
	/// Equipped items show a fixed localized text from the text table; other items show nothing.
	/// </summary>
	private void SetItemStatus()
	{
		if( m_itemInfo.IsEquipCheck )
		{
			m_LabelEquipState.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 5002 );
		}
		else
		{
			m_LabelEquipState.text = string.Empty;
		}
	}
	/// <summary>
	/// slot 이미지 획득
	/// </summary>
	private void SetItemImage()
	{
		// The background texture name is derived from the item grade, while the icon comes from
		// the image entry that the item's table data references.
		string backgroundGradeName = string.Empty;
		backgroundGradeName = BackgroundGradeName.GetInvenSlotBackgroundName( m_itemInfo.ItemGrade );
		Item itemData = EodGameDatascriptManager.Get.ItemTable.GetData( (int)m_itemInfo.GeneralTypeCode );

		if( itemData != null )
		{
			PelveBex.EvilOfDarkness.GameDatascript.Image iconData = EodGameDatascriptManager.Get.ImageTable.GetData( itemData.iconImageCode );

			if( iconData != null )
			{
				// The icon is loaded before the background, and the image path and file name are
				// joined with no separator added. If the table or image entry is missing, both
				// textures stay unchanged.
				SetItemImage( false, iconData.filePath + iconData.fileName );
				SetItemImage( true, "Image/" +  backgroundGradeName );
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
	/// Loads a texture under "GameData/". For the item icon it disables any UISprite fallback and
	/// re-enables the UITexture. If loading fails for either the icon or the background, it falls
	/// back to SetSpriteImage.
	/// </summary>
	private void SetItemImage( bool backgroundCheck, string filePathName )
	{
		string filePath		= "GameData/" + filePathName;
		Texture pTexture	= EodResourceManager.Get.LoadTexture( filePath );

		if( pTexture == null )
		{
			SetSpriteImage();
			return;
		}
		else
		{
			if (backgroundCheck == true )
			{
				m_BackgroundIcon.mainTexture = pTexture;
			}
			else
			{
				UISprite itemIconSprite = m_ItemIcon.GetComponent<UISprite>();
				if( itemIconSprite != null )
					itemIconSprite.enabled = false;
				m_ItemIcon.enabled = true;
				m_ItemIcon.mainTexture = pTexture;
			}
		}
	}

	/// <summary>
	/// ui 초기 로딩 시간 축소를 위해 아틀라스 이미지를 바로 로딩하지 않고,
	/// 아이템 획득 이벤트나, 정보이미지 획득시 로딩!
	/// </summary>
	private void SetSpriteImage()
	{
		// Shows a UISprite on the same object instead of the UITexture, keeping its depth. m_ItemIcon
		// is only hidden, so a later item set on this slot can go back to a texture icon.
		PelveBex.EvilOfDarkness.GameDatascript.Image iconData = EodGameDatascriptManager.Get.ImageTable.GetData( m_itemInfo.ItemData.iconImageCode );

		// The image entry here comes from m_itemInfo.ItemData rather than from a lookup by
		// GeneralTypeCode. The UISprite is added only once and is reused afterwards.
		if( iconData != null )
		{
			UISprite itemIconSprite		= m_ItemIcon.GetComponent<UISprite>();
			if( itemIconSprite == null )
				itemIconSprite			= m_ItemIcon.gameObject.AddComponent<UISprite>();
			itemIconSprite.enabled		= true;
			itemIconSprite.depth		= m_ItemIcon.depth;
			m_ItemIcon.enabled			= false;

			// Loads the atlas prefab named by the image entry and picks the sprite by the same
			// fileName used for textures. If the prefab is missing, the sprite keeps whatever
			// atlas and name it had before.
			GameObject pObject			= Resources.Load( iconData.atlasName ) as GameObject;
			if( pObject != null )
			{
				itemIconSprite.atlas	= pObject.GetComponent<UIAtlas>();
				itemIconSprite.spriteName = iconData.fileName;
			}
		}
		else
		{

		}
	}

	/// <summary>
	/// Resource items hide both socket buttons and skip the rune icons.
	/// </summary>
	private void SetRuneStoneImage()
	{
		if( m_itemInfo.eTargetInvenType == TableEnum.eTargetInventoryType.InventoryResource )
		{
			m_BtnRuneStoneSlot1.SetActive( false );
			m_BtnRuneStoneSlot2.SetActive( false );

			return;
		}

		// A socketCount of 0 shows neither button, 1 shows the first, and 2 or more shows both.
		m_BtnRuneStoneSlot1.SetActive( m_itemInfo.ItemData.socketCount >= 1 ? true : false );
		m_BtnRuneStoneSlot2.SetActive( m_itemInfo.ItemData.socketCount >= 2 ? true : false );

		// Both rune textures are cleared first, so a reused slot keeps no rune from its previous
		// item, and a socket whose load fails stays empty.
		m_TextureRuneIcon1.mainTexture = null;
		m_TextureRuneIcon2.mainTexture = null;

		// A socket is drawn only when the option list reaches that index and its generalCode is
		// positive; a code of 0 or less draws nothing.
		if( m_itemInfo.SocketOptionList.Count > 0 && m_itemInfo.SocketOptionList[0].generalCode > 0 )
		{
			SetRuneStoneImage( m_itemInfo.SocketOptionList[0].generalCode, m_TextureRuneIcon1 );
		}

		if( m_itemInfo.SocketOptionList.Count > 1 && m_itemInfo.SocketOptionList[1].generalCode > 0 )
		{
			SetRuneStoneImage( m_itemInfo.SocketOptionList[1].generalCode, m_TextureRuneIcon2 );
		}
	}

	/// <summary>
	/// Resolves a rune item code to a texture through the item and image tables; if any step is
	/// missing, the texture stays as the caller cleared it.
	/// </summary>
	private void SetRuneStoneImage( int itemCode, UITexture iconTexture )
	{
		Item useItem = EodGameDatascriptManager.Get.ItemTable.GetData( itemCode );

		if( useItem != null )
		{
			PelveBex.EvilOfDarkness.GameDatascript.Image iconData = EodGameDatascriptManager.Get.ImageTable.GetData( useItem.iconImageCode );

			if( iconData != null )
			{
				string filePath = "GameData/" + iconData.filePath + iconData.fileName;
				Texture pTexture = EodResourceManager.Get.LoadTexture( filePath );

				if( pTexture != null )
				{
					iconTexture.mainTexture = pTexture;
				}
				else
				{

				}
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
	/// Resource items hide the grade display; all other items show Grade as its ToString text.
	/// </summary>
	private void SetItemGrade()
	{
		if( m_itemInfo.eTargetInvenType == TableEnum.eTargetInventoryType.InventoryResource )
		{
			m_GradeRoot.SetActive( false );
		}
		else
		{
			m_GradeRoot.SetActive( true );
			m_LabelGrade.text = m_itemInfo.Grade.ToString();
		}
	}

	private void SetNewItemMark()
	{
		m_SpriteNewMark.SetActive(m_itemInfo.IsNewItem);
	}

	/// <summary>
	/// If GeneralTypeCode has no table entry, the mark is left unchanged.
	/// </summary>
	private void SetLorvitorItemMark()
	{
		Item pData = EodGameDatascriptManager.Get.ItemTable.GetData((int)m_itemInfo.GeneralTypeCode);
		if (pData != null)
		{
			ActiveLorvitorMark(pData.lorvitorItem);
		}
		else
		{
		}
	}

	/// <summary>
	/// The equip-state sprite is cleared first and shown only for consumable items that are
	/// equipped.
	/// </summary>
	private void SetConsumeItemEquip()
	{
		ActiveItemEquipState(false);
		if (m_itemInfo != null)
		{
			eEquipType equipType = m_itemInfo.EquipType;

			if (equipType == eEquipType.Consume)
			{
				if (m_itemInfo.IsEquipCheck)
				{
					ActiveItemEquipState(true);
				}
			}
		}
		else
		{
		}
	}
																	// 아이템 특정 부위 슬롯을 클릭 했을때...
	public void OnClickItem()
	{
		// Ignores taps while more than one finger is on the screen.
		if( Input.touchCount > 1 )
		{
			return;
		}

		// The parent receives both the item and its slot index so it can show the selection.
		NGUITools.SetActive( m_Parent.m_SelectItemObject, true );
		m_Parent.SetSelectInvenItemInfo( m_itemInfo, m_SlotIndex );

		//튜토리얼 체크
		if( EodTutorialManager.Get.m_nowProgressTutorialData != null )
		{
			// The tutorial step is completed only when the running tutorial's code matches the one
			// the parent is waiting for.
			if(EodTutorialManager.Get.GetNowTutorialGeneralCode() == m_Parent.m_progressTutorialCode )
			{
				ActiveTutorialEquipItem(false);
				m_Parent.ActiveTutorialMainPanel( false );
				m_Parent.AcitveTutorialInvenScrollPanel( false );			
				// Resetting the code to -1 stops a later click from completing the same step
				// again.
				m_Parent.m_progressTutorialCode = -1; // 1회용별 코드..

				EodTutorialManager.Get.SendCompleteTutorialCode();
				EodTutorialManager.Get.EndNowProgressTutorial();
			}
		}
		// The click clears the new flag on the item itself, hides the mark and has the parent
		// refresh its notice mark.
		if(m_itemInfo.IsNewItem == true)
		{
			m_itemInfo.IsNewItem = false;
			SetNewItemMark();
			m_Parent.RefreshNoticeMark();
		}
	}

	/// <summary>
	/// 아이템 잠금 아이콘 활성화 설정자
	/// </summary>
	private void SetLockIcon()
	{
		// The lock sprite's visibility follows IsLock.
		if( m_itemInfo.IsLock)
		{
			NGUITools.SetActive( m_SpriteLockIcon.gameObject, true );
		}
		else
		{
			NGUITools.SetActive( m_SpriteLockIcon.gameObject, false );
		}
	}

	/// <summary>
	/// 강화 레벨 표시 
	/// </summary>
	private void SetEnhanceLevelIcon()
	{
		// The enhance-level icon appears only for the three equipment inventory types listed;
		// resource and all other types hide it.
		if( m_itemInfo.eTargetInvenType == TableEnum.eTargetInventoryType.InventoryCharacterEquip
			|| m_itemInfo.eTargetInvenType == TableEnum.eTargetInventoryType.InventoryCharacterBelt
			|| m_itemInfo.eTargetInvenType == TableEnum.eTargetInventoryType.InventoryEquip )
		{
			m_EnhanceLevelIcon.SetActive( true );
		}
		else
		{
			m_EnhanceLevelIcon.SetActive( false );
		}
	}
}
