/*
 * Shows the details of one rune stone item: localized field labels, name, grade text and color,
 * owned count, icon over a grade background, and the stat option the rune grants on each equipment
 * slot. SetEodUIRuneStoneDetailInfoPopup is the entry point. It resets the labels, stores the
 * parent list popup, the form and the item data, and fills the value fields only when item data is
 * given. The promote and equip buttons open further popups through EodUIManager and pass the
 * stored values on. Icons load as textures first and fall back to an atlas sprite on the same
 * object.
 */
using PelveBex.EvilOfDarkness.Client.Define;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.GameDatascript;
using UnityEngine;

public sealed class EodUIRuneStoneDetailInfoPopup : EodUIBase
{
	#region Public member variables
	public GameObject		m_InventoryForm;

	public UILabel			m_LabelItemName;
	public UILabel			m_LabelItemCountName;
	public UILabel			m_LabelItemGradeName;
	public UILabel			m_LabelItemEqiuipTip;
	public UILabel			m_LabelRuneStoneOptionInfo;
	public UILabel			m_LabelBtnPromote;
	public UILabel			m_LabelBtnEquip;
	public UILabel			m_LabelItemCountValue;
	public UILabel			m_LabelItemGradeValue;
	public UILabel			m_LabelEquippedWeaponValue;
	public UILabel			m_LabelEquippedHeadValue;
	public UILabel			m_LabelEquippedBodyValue;
	public UILabel			m_LabelEquippedPantsValue;
	public UILabel			m_LabelEquippedGloveValue;
	public UILabel			m_LabelEquippedShoesValue;

	public UITexture		m_ItemIcon;
	public UITexture		m_BackgroundIcon;
	#endregion

	#region Private member variables
	/// <summary>
	/// List popup that opened this one; promotion passes it on to the rune stone info popup.
	/// </summary>
	private EodUIRuneStoneItemListPopup						m_Parent;
	private PelveBex.EvilOfDarkness.GameDatascript.Item	m_ItemData;
	#endregion

	#region Public member properties
	#endregion

	#region Private member properties
	/// <summary>
	/// Form this popup was opened in; only Inventory shows m_InventoryForm, and promotion passes it
	/// on.
	/// </summary>
	private EodUIRuneStoneItemListPopup.PopupForm m_PopupForm;
	#endregion

	#region Public methods
	#endregion

	#region Protected methods
	#endregion

	#region Private methods
	#endregion

	/// <summary>
	/// Awake is called when the script instance is being loaded.
	/// </summary>
	void Awake()
	{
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

	public void Initialize()
	{
		InitializeText();
	}

	/// <summary>
	/// Called on every SetEodUIRuneStoneDetailInfoPopup, so these fixed labels are rebuilt from the
	/// text table in the current language each time the popup is set.
	/// </summary>
	private void InitializeText()
	{
		m_LabelItemCountName.text		= string.Empty;
		m_LabelItemGradeName.text		= string.Empty;
		m_LabelItemEqiuipTip.text		= string.Empty;
		m_LabelRuneStoneOptionInfo.text	= string.Empty;
		m_LabelBtnPromote.text			= string.Empty;
		m_LabelBtnEquip.text			= string.Empty;

		m_LabelItemCountName.text		= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21189 );
		m_LabelItemGradeName.text		= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21094 );
		m_LabelItemEqiuipTip.text		= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 162 );
		m_LabelRuneStoneOptionInfo.text	= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21103 );
		m_LabelBtnPromote.text			= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 5052 );
		m_LabelBtnEquip.text			= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 5046 );
	}

	public void SetEodUIRuneStoneDetailInfoPopup( EodUIRuneStoneItemListPopup parent, EodUIRuneStoneItemListPopup.PopupForm popupType, PelveBex.EvilOfDarkness.GameDatascript.Item itemData )
	{
		// Initialize runs before the item is stored. With null itemData only the fixed labels
		// change, and the value labels keep whatever an earlier call wrote.
		Initialize();

		m_Parent		= parent;
		m_ItemData		= itemData;
		m_PopupForm		= popupType;

		if( m_ItemData != null )
		{
			SetItemName();
			SetItemGrade();
			SetItemCount();
			SetItemImage();
			SetRuneOption();
			SetPopupType( popupType );
		}
		else
		{
		}
	}

	public void OnClickClose()
	{
		EodStateManager.Get.OutState();
	}

	public void OnClickPromotion()
	{
		if( Input.touchCount > 1 )
			return;

		string name								= "SelectRuneStoneInfoPopup";
		// Returns if the info popup already exists, so repeated taps don't stack copies.
		if( EodUIManager.Get.ExistUIUnit( name ) )
			return;

		EodUISelectRuneStoneInfoPopup ui	= EodUIManager.Get.GenerateUIUnit( name, transform ) as EodUISelectRuneStoneInfoPopup;
		EodUIManager.Get.SetVisible( name, true );

		// Generated as a child of this popup and placed at a fixed local offset to its left.
		ui.transform.localPosition			= new Vector3( -525.0f, 0.0f, 0.0f );
		ui.SetEodUISelectRuneStoneInfoPopup( m_Parent, m_PopupForm, m_ItemData );
	}

	public void OnClickEquip()
	{
		if( Input.touchCount > 1 )
			return;

		if( EodStateManager.Get.StopState )
			return;

		// The owned count is read again at tap time instead of being taken from the count label.
		PelveBex.EvilOfDarkness.Data.CharacterInfo chracterInfo		= EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );
		ItemInfo itemInfo				= chracterInfo.FindWorthes( m_ItemData.generalTypeCode );
		// A missing item, or a count of zero or less, shows an OK system message and returns
		// before any popup is removed or opened.
		if( itemInfo == null || itemInfo.Count <= 0 )
		{
			string message				= "룬스톤이 없습니다.";
			EodStateManager.Get.InState( eStatePosition.OkMessageButton );
			EodUISystemMessage.Get.SetText( EodUISystemMessage.eState.OK, message, null, null, null );
			return;
		}

		// Removes the promote info popup, if it is open, before the equip popup is generated.
		OnCloseRuneStoneInfoPopup();

		string name						= "RuneStoneEquipPopup";
		// Generated under this popup's transform; the RuneStoneEquipPopup state is entered and the
		// item handed over only when the cast succeeds.
		EodUIRuneStoneEquipPopup ui		= EodUIManager.Get.GenerateUIUnit( name, transform ) as EodUIRuneStoneEquipPopup;
		EodUIManager.Get.SetVisible( name, true );

		if( ui != null )
		{
			EodStateManager.Get.InState( eStatePosition.RuneStoneEquipPopup );
			ui.SetEodUIRuneStoneEquipPopup( m_ItemData );
		}
		else
		{
		}
	}

	private void OnCloseRuneStoneInfoPopup()
	{
		string name = "SelectRuneStoneInfoPopup";
		EodUIManager.Get.RemoveUI( name );
	}

	private void SetItemName()
	{
		m_LabelItemName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( m_ItemData.nameTextKey );
	}

	private void SetItemGrade()
	{
		// Grade text comes from the grade enum, and grades not listed fall back to the eDark text.
		// The color comes separately from itemGrade as a 1-based index into ItemGradeColor, so
		// itemGrade 3 uses entry 2, and values below 1 keep the label's current color.
		int gradeTextCode = 0;
		switch( m_ItemData.grade )
		{
		case PelveBex.EvilOfDarkness.Define.Item.eGrade.eDark	:		gradeTextCode = 21065;			break;
		case PelveBex.EvilOfDarkness.Define.Item.eGrade.eBlue	:		gradeTextCode = 21066;			break;
		case PelveBex.EvilOfDarkness.Define.Item.eGrade.eGold	:		gradeTextCode = 21067;			break;
		case PelveBex.EvilOfDarkness.Define.Item.eGrade.eRed	:		gradeTextCode = 21068;			break;
		case PelveBex.EvilOfDarkness.Define.Item.eGrade.ePurple:		gradeTextCode = 21069;			break;
		case PelveBex.EvilOfDarkness.Define.Item.eGrade.eEpic	:		gradeTextCode = 21070;			break;
		case PelveBex.EvilOfDarkness.Define.Item.eGrade.eMyth	:		gradeTextCode = 21157;			break;
		default					:		gradeTextCode = 21065;			break;
		}
		m_LabelItemGradeValue.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( gradeTextCode );

		if( m_ItemData.itemGrade < 1 )
			return;

		m_LabelItemGradeValue.color = EodDataManager.Get.ItemGradeColor[m_ItemData.itemGrade - 1];
	}

	private void SetItemCount()
	{
		PelveBex.EvilOfDarkness.Data.CharacterInfo chracterInfo			= EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );
		ItemInfo itemInfo					= chracterInfo.FindWorthes( m_ItemData.generalTypeCode );
		if( itemInfo != null )
		{
			// A missing item shows a count of zero.
			m_LabelItemCountValue.text		= string.Format( "{0}개", itemInfo.Count );
		}
		else
		{
			m_LabelItemCountValue.text		= "0개";
		}
	}

	private void SetRuneOption()
	{
		// Each group entry writes the label for its equip type, so a later entry for the same slot
		// overwrites an earlier one. Slots with no entry keep their previous text, and entries
		// whose option parameter is missing or whose equip type is not one of the six are skipped.
		RuneOptionGroup groupData			= EodGameDatascriptManager.Get.RuneOptionGroupTable.GetData( m_ItemData.runeOptionGroupId );
		if( groupData != null )
		{
			foreach( var unit in groupData.groupList )
			{
				OptionParameter optionData					= EodGameDatascriptManager.Get.OptionParameterTable.GetDataByDivision( unit.optionDivision );
				if( optionData != null )
				{
					bool isPercentage						= unit.optionDataType == eOptionDataType.PERCENT ? true : false;
					string optionText						= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( optionData.optionTextCode );
					// Shows optionValueMax, with a '+ ' prefix when optionInitial contains Adjust.
					// Percent values use at most one decimal and a trailing percent sign, and flat
					// values use thousands separators: 12.5 becomes '12.5 %', 12 becomes '12 %',
					// and 1500 flat becomes '1,500'.
					string optionValue						= string.Format( "{0}{1}{2}", ( optionData.optionInitial.Contains( "Adjust" ) ? "+ " : string.Empty ), ( isPercentage ? unit.optionValueMax.ToString("0.#") : unit.optionValueMax.ToString( "#,##0" ) ), ( isPercentage ? " %" : string.Empty ) );
					switch( unit.equipType )
					{
					case eEquipType.eWeapon	:	m_LabelEquippedWeaponValue.text	= string.Format( "{0} {1}", optionText, optionValue );		break;
					case eEquipType.eHeadGear:	m_LabelEquippedHeadValue.text	= string.Format( "{0} {1}", optionText, optionValue );		break;
					case eEquipType.eClothes:	m_LabelEquippedBodyValue.text	= string.Format( "{0} {1}", optionText, optionValue );		break;
					case eEquipType.ePants	:	m_LabelEquippedPantsValue.text	= string.Format( "{0} {1}", optionText, optionValue );		break;
					case eEquipType.eGlove	:	m_LabelEquippedGloveValue.text	= string.Format( "{0} {1}", optionText, optionValue );		break;
					case eEquipType.eShoes	:	m_LabelEquippedShoesValue.text	= string.Format( "{0} {1}", optionText, optionValue );		break;
					}
				}
			}
		}
	}

	private void SetItemImage()
	{
		string getBackgroundImageName = string.Empty;
		getBackgroundImageName					= BackgroundGradeName.GetBackgroundGradeName( m_ItemData.grade );
		PelveBex.EvilOfDarkness.GameDatascript.Image itemImage			= EodGameDatascriptManager.Get.ImageTable.GetData( m_ItemData.iconImageCode );
		// Icon and background load only when the image row exists; otherwise both keep their
		// previous textures.
		if( itemImage != null )
		{
			SetItemImage( false, itemImage.filePath + itemImage.fileName );
			SetItemImage( true, "Image/" + getBackgroundImageName );
		}
		else
		{
		}
	}

	/// <summary>
	/// backgroundCheck chooses the target. True sets m_BackgroundIcon, and false sets m_ItemIcon
	/// and hides any UISprite fallback left on it. A failed load, of the background too, switches
	/// the item icon to the atlas sprite.
	/// </summary>
	private void SetItemImage( bool backgroundCheck, string filePathName )
	{
		string path				= "GameData/" + filePathName;
		Texture itemTexture		= EodResourceManager.Get.LoadTexture( path );
		if( itemTexture == null )
		{
			SetSpriteImage();
		}
		else if( backgroundCheck )
		{
			m_BackgroundIcon.mainTexture = itemTexture;
		}
		else
		{
			m_ItemIcon.mainTexture = itemTexture;
			m_ItemIcon.enabled = true;
			UISprite iconSprite = m_ItemIcon.GetComponent<UISprite>();
			if( iconSprite != null )
				iconSprite.enabled = false;
		}
	}

	private void SetSpriteImage()
	{
		PelveBex.EvilOfDarkness.GameDatascript.Image itemImage					= EodGameDatascriptManager.Get.ImageTable.GetData( m_ItemData.iconImageCode );
		if( itemImage != null )
		{
			// The UITexture is hidden and a UISprite at the same depth is shown instead; a later
			// texture load on this object switches back to the UITexture.
			UISprite itemSprite							= m_ItemIcon.GetComponent<UISprite>();
			if( itemSprite == null )
				itemSprite								= m_ItemIcon.gameObject.AddComponent<UISprite>();
			itemSprite.enabled							= true;
			itemSprite.depth							= m_ItemIcon.depth;
			m_ItemIcon.enabled							= false;

			// The atlas prefab is loaded from Resources by atlasName. If it is missing, the sprite
			// stays enabled with its previous atlas and sprite name.
			GameObject itemAtlas						= Resources.Load( itemImage.atlasName ) as GameObject;
			if( itemAtlas != null )
			{
				itemSprite.atlas						= itemAtlas.GetComponent<UIAtlas>();
				itemSprite.spriteName					= itemImage.fileName;
			}
		}
		else
		{
		}
	}

	private void SetPopupType( EodUIRuneStoneItemListPopup.PopupForm popupType )
	{
		// Any form other than Inventory hides this section.
		m_InventoryForm.SetActive( popupType == EodUIRuneStoneItemListPopup.PopupForm.Inventory ? true : false );
	}

	public void OnClose()
	{
	}
}
