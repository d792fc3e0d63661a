/*
 * Shows the result popup after an inventory item process: composition, promotion, decomposition or
 * upgrade. The owner calls SetEodUIInvenWorkResultPopup with the inventory, the resulting item and
 * the process type. That call resets the texts, builds or reuses the item icon, picks the title
 * and shows the item name. For upgrades only, it also starts a coroutine that counts the ability
 * label up from the pre-upgrade value to the item's improved value. OnClickOK leaves the current
 * state and passes closing back to the stored parent, so the setup call must come before it.
 */
using UnityEngine;
using System.Collections;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;

public sealed class EodUIInvenWorkResultPopup : EodUIBase
{
	public GameObject			m_ItemIconSpawn = null;
	/// <summary>
	/// Created lazily by SetSourceItemIcon the first time it succeeds, then reused for every later
	/// result.
	/// </summary>
	EodUIInvenItemIcon m_InvenItemIcon = null;

	public UILabel m_LabelResultTitle = null;
	public UILabel m_LabelItemName = null;
	public UILabel m_LabelBtnOk = null;

	public UILabel m_LabelBaseAbility = null;
	public UILabel m_LabelAbilityVariation = null;
	public ItemInfo m_ItemInfo = null;

	/// <summary>
	/// Set only by SetEodUIInvenWorkResultPopup; OnClickOK dereferences it, so it stays null until
	/// that call.
	/// </summary>
	EodUIItemInventory m_Parent = null;
	//-------------------------------------------------------------------
	public EodUIInvenWorkResultPopup()
	{
		
	}
	//-------------------------------------------------------------------
	void Awake()
	{
	
	}
	//-------------------------------------------------------------------
	void Start() 
	{
	
	}
	//-------------------------------------------------------------------
	void Update() 
	{
		
	}
	//-------------------------------------------------------------------
	public override void SetVisible( bool visible ) 
	{
		base.SetVisible(visible);
		// Texts are reset each time the popup is shown, not when it is hidden.
		if(visible)
			Initialize();
	}
	//-------------------------------------------------------------------
	public void Initialize()
	{
		InitializeText();
	}
	//-------------------------------------------------------------------
	private void InitializeText()
	{
		m_LabelResultTitle.text	= string.Empty;
		m_LabelBtnOk.text = string.Empty;

		m_LabelBtnOk.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21085 ); //확인...21085
	}
	//-------------------------------------------------------------------
	public void SetEodUIInvenWorkResultPopup( EodUIItemInventory parent, ItemInfo itemInfo, EodUIInvenSelectItemInfo.eItemProccessType eType )
	{
		// Resets texts even when itemInfo is null; in that case the icon, item name and ability
		// labels keep whatever the previous result left.
		Initialize();
		
		m_Parent = parent;
		m_ItemInfo = itemInfo;
		
		if(m_ItemInfo != null)
		{
			SetSourceItemIcon(m_ItemInfo);
			SetTitleName(eType);
			SetItemName();
			SetItemUpgradeVariation(eType);
		}
	}
	//-------------------------------------------------------------------
	private void SetSourceItemIcon(ItemInfo itemInfo)
	{
		// If CreateSubUI returns null, no icon is made and the field stays null, so the next
		// result tries again.
		if (m_InvenItemIcon == null)
		{
			GameObject resource = EodUIManager.Get.CreateSubUI("InvenItemIcon");
			
			if(resource == null)
				return;
		
			// The new icon is parented under m_ItemIconSpawn, so its placement follows that
			// object.
			GameObject obj = NGUITools.AddChild(m_ItemIconSpawn, resource);
		
			m_InvenItemIcon = obj.GetComponent<EodUIInvenItemIcon>();
			
			m_InvenItemIcon.SetEodUIInvenItemIcon(itemInfo );
		}
		else
		{
			m_InvenItemIcon.SetEodUIInvenItemIcon(itemInfo );
		}
		
	}
	
	//-------------------------------------------------------------------
	public void OnClickOK()
	{
		// Ignores taps made while more than one finger is down.
		if(Input.touchCount > 1)
			return;
			
		// The state is left before the parent is told, matching the state entered when the popup
		// was opened elsewhere.
		EodStateManager.Get.OutState();
		m_Parent.OnCloseWorkResult();
	}
	//-------------------------------------------------------------------
	public void OnClose()
	{
		SetVisible(false);
	}
	//-------------------------------------------------------------------
	private void SetTitleName(EodUIInvenSelectItemInfo.eItemProccessType eType)
	{
		switch(eType)
		{
			case EodUIInvenSelectItemInfo.eItemProccessType.eComposition:
				m_LabelResultTitle.text	= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5090);
				break;
			case EodUIInvenSelectItemInfo.eItemProccessType.ePromotion:
                // This case and the two below set fixed literals instead of text-table lookups, so
                // they don't follow the current language.
                m_LabelResultTitle.text	= "승급 성공";
				break;
			case EodUIInvenSelectItemInfo.eItemProccessType.eDecomposition:
                m_LabelResultTitle.text	= "분해 성공";
				break;
			case EodUIInvenSelectItemInfo.eItemProccessType.eUpgrade:
                m_LabelResultTitle.text = "강화 성공";
				break;
			default:
				m_LabelResultTitle.text	= string.Empty;
				break;
		}
	}
	//-------------------------------------------------------------------
	private void SetItemName()
	{
		// GeneralTypeCode is cast to int to use as the item table key; when no row matches, the
		// name label keeps its previous text.
		var itemData = EodGameDatascriptManager.Get.ItemTable.GetData((int)m_ItemInfo.GeneralTypeCode);
		if(itemData != null)
		{
			// Line breaks are removed so a multi-line table name shows on one line.
			m_LabelItemName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(itemData.nameTextKey).Replace("\n", string.Empty);
		}
	}
	//-------------------------------------------------------------------
	private void SetItemUpgradeVariation(EodUIInvenSelectItemInfo.eItemProccessType eType)
	{
		if(eType != EodUIInvenSelectItemInfo.eItemProccessType.eUpgrade)
		{
			// Both ability labels are hidden for any process other than an upgrade.
			NGUITools.SetActive(m_LabelBaseAbility.gameObject, false);
			NGUITools.SetActive(m_LabelAbilityVariation.gameObject, false);
		}
		else
		{
			NGUITools.SetActive(m_LabelAbilityVariation.gameObject, false);
			string				strAbilityInfo = string.Empty;
			// Equip types not listed leave the prefix empty, so the label shows only the "+ value"
			// part.
			switch(m_ItemInfo.EquipType)
			{
				case eEquipType.WEAPON:
				case eEquipType.ARMOR:
				case eEquipType.HELMET:
				case eEquipType.GLOVE:
				case eEquipType.BOOTS:		strAbilityInfo = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21007); //21007
					break;
				case eEquipType.HALLOWS:		strAbilityInfo = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21006); //21006
					break;
				case eEquipType.AMOR_COSTUME:	strAbilityInfo = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21158); //21158
					break;
				
				case eEquipType.WEAPON_COSTUME:	strAbilityInfo = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21159); //21159
					break;
			}
			
			// The pre-upgrade ability is read from the ItemInventory UI unit, not from m_Parent or
			// the item itself.
			EodUIItemInventory main = EodUIManager.Get.GenerateUIUnit("ItemInventory") as EodUIItemInventory;
						
			// The format "#,##0" rounds to a whole number with group separators, e.g. 1234.6 shows
			// as "1,235".
			m_LabelBaseAbility.text = string.Format("{0}  + {1:#,##0}", strAbilityInfo, main.m_BeforeUpgradeAbility );
			StartCoroutine(TweenUpgradeLabel(strAbilityInfo, main.m_BeforeUpgradeAbility ));
		}
	}
	//--------------------------------------------------------------------
	private IEnumerator TweenUpgradeLabel(string baseOptionName, float beforeAbility)
	{
		var characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		float SourceAbility = beforeAbility;
		
		float DestAbility = m_ItemInfo.ImprovedAbility;
		float ActualValue = beforeAbility;
		
		// A 0.1 s ping-pong scale to 1.05 makes the label pulse while the number counts up.
		TweenScale t = TweenScale.Begin(m_LabelBaseAbility.gameObject, 0.1f, new Vector3(1.05f, 1.05f, 1.05f));
		t.style = UITweener.Style.PingPong;
		
		// If the improved value is not above the starting value, the loop is skipped and the final
		// value shows at once.
		while(ActualValue < DestAbility)
		{
			// The step is the full difference times the frame time, so the count takes about one
			// second whatever the gap; e.g. from 100 to 160 it adds 60 per second, about 2 per
			// frame at 30 fps.
			ActualValue += Time.deltaTime * (DestAbility - SourceAbility);
			m_LabelBaseAbility.text = string.Format("{0}  + {1:#,##0}", baseOptionName, ActualValue);
			yield return null;
		}
		
		t.enabled = false;
		// Writes the exact target, because the last step usually overshoots it.
		m_LabelBaseAbility.text = string.Format("{0}  + {1:#,##0}", baseOptionName, DestAbility);
	}
}
