using UnityEngine;
using System.Collections.Generic;
using static PelveBex.EvilOfDarkness.TableEnum;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Data;

/// <summary>
/// One row in the blacksmith item list: shows an item's war power difference, enhancement level,
/// equip state, icon and grade, and forwards clicks to the parent smithy screen according to its
/// current mode.
/// </summary>
public sealed class EodUISmithyItemSlot : MonoBehaviour
{
	public EodUISmithy    m_Parent;
	public GameObject     spriteHigh;											//높다.
	public GameObject     spriteLow;											//낮다.
	public GameObject     spriteItemSelectCheck;								//선택 했다는 상태표시.
	public UILabel        labelItemUpgradeLevel;								//강화레벨.
	public UILabel        labelItemEquipState;								//착용 상태.
	public UILabel        labelItemWarPower;									//Item 전투력.
	public UITexture      m_ItemIcon;											//아이템 아이콘.
	public UITexture      m_BackgroundIcon;										//배경 아이콘.
	public List<GameObject> m_GradeList;										//Grade.
	public List<EodUIItemRuneStoneSocketSlot> m_ItemRuneStoneSocketSlotList;	//ItemRuneStoneSocketSlot
	public ItemInfo       m_itemInfo;											//아이템 정보.
	public int            m_SlotIndex;											//슬롯 인덱스.
	public int            m_NowItemWarPower;									//현재 아이템 전투력.
	public int            m_WarPower;											//방어구 장착시 전투력.
	/// <summary>
	/// Set by ActiveItemSelectState, and also flipped directly in the single-select branch of
	/// OnClickItem.
	/// </summary>
	public bool           checkItemSelectDecomposition;                    		//선택한 아이템? ★★★★★.
	public bool           checkItemSelectState;                            		//선택 상태인가? ★★★★★.
	
	void Awake()
	{
	}
	
	void Start()
	{
	}
	
	void Update()
	{
	}
	
	/// <summary>
	/// Initializes the slot. 슬롯 초기화 
	/// </summary>
	public void Initialize()
	{
		// Resets the selection flags and hides the high/low arrows, so a reused slot keeps nothing
		// from the item it showed before.
		InitializeText();
		
		checkItemSelectDecomposition = false;	//선택한 아이템? ★★★★★.
		checkItemSelectState = false;			//선택 상태인가? ★★★★★.
		
		NGUITools.SetActive(spriteHigh, false);
		NGUITools.SetActive(spriteLow, false);
		ActiveItemSelectState(false);
	}
	
	/// <summary>
	/// Initializes the text. 텍스트 초기화 
	/// </summary>
	void InitializeText()
	{
		labelItemUpgradeLevel.text      = string.Empty;
	}
	
	/// <summary>
	/// Actives the item select state. 아이템 선택 상태 On/Off
	/// </summary>
	public void ActiveItemSelectState(bool bCheck)
	{
	    checkItemSelectDecomposition = bCheck;
		NGUITools.SetActive(spriteItemSelectCheck, bCheck);
	}
	
	/// <summary>
	/// Sets the smithy item. 대장간 아이템 세팅.
	/// </summary>
	public void SetSmithyItem(EodUISmithy pParent, ItemInfo pitemInfo, int nSlot)
	{	
		//초기화.
		Initialize();
		//변수 세팅
		m_Parent = pParent;	
		m_itemInfo = pitemInfo;	
		m_SlotIndex = nSlot;
		// The fractional part of WarPower is dropped by the cast.
		m_NowItemWarPower = (int)pitemInfo.WarPower;//아이템 전투력.
		// With nothing to compare against, the difference equals the item's own war power, so any
		// positive item shows as higher.
		m_WarPower = 0;
		//EodUISmithyItemSlot.
		SetSmithyItemSlot();
	}
	
	/// <summary>
	/// Sets the smithy item slot.
	/// </summary>
	public void SetSmithyItemSlot()
	{
		//아이템 선택 상태.
		SetSelectItemState();
		//아이템 전투력.
		SetWarPower();
		//아이템 전투력 상태.
		SetWarPowerState();
		//아이템 강화 레벨.
		SetItmeUpgradeLevel();
		//아이템 상태.
		SetItemStatus();
		//아이템 이미지
		SetItemImage();
		//아이템 Grade.
		SetItemGrade();
		//ItemRuneStoneSocketSlot.
		SetItemRuneStoneSocketSlot();
	}
	
	/// <summary>
	/// Sets the select item state.	선택 아이템 상태 
	/// </summary>
	public void SetSelectItemState()
	{
		// Only the slot whose item ID matches the parent's remembered item starts out checked; all
		// others keep the unchecked state set by Initialize.
		if(m_Parent.m_ItemInfo != null)
		{
			if(m_Parent.m_ItemInfo.ID == m_itemInfo.ID)
			{
				ActiveItemSelectState(true);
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
	/// Sets the war power. 아이템 차이 전투력 세팅.
	/// </summary>
	public void SetWarPower()
	{
		// Cleared first so an equal power (difference 0) shows an empty label instead of a stale
		// number.
		labelItemWarPower.text = string.Empty;
		// Example: item power 120 against 100 gives 20, shown in ItemBaseColor[1]; 80 against 100
		// gives -20, shown with its minus sign in ItemBaseColor[2].
		int nDiff = m_NowItemWarPower - m_WarPower;//차이.
		if(nDiff > 0)//높다.
		{
			labelItemWarPower.text = nDiff.ToString();
			labelItemWarPower.color = new Color(
		            EodDataManager.Get.ItemBaseColor[1].r,
		            EodDataManager.Get.ItemBaseColor[1].g,
		            EodDataManager.Get.ItemBaseColor[1].b, 1.0f);
		}
		else if(nDiff < 0)//낮다.
		{
			labelItemWarPower.text = nDiff.ToString();
			labelItemWarPower.color = new Color(
		            EodDataManager.Get.ItemBaseColor[2].r,
		            EodDataManager.Get.ItemBaseColor[2].g,
		            EodDataManager.Get.ItemBaseColor[2].b, 1.0f);
		}
		else //같다.
		{
		}
	}
	
	/// <summary>
	/// Sets the state of the war power. 아이템 차이 전투력 상태 세팅.
	/// </summary>
	public void SetWarPowerState()
	{
		// Both arrows are hidden first so only one of them can ever be visible.
		NGUITools.SetActive(spriteHigh, false);
		NGUITools.SetActive(spriteLow, false);
		if(m_NowItemWarPower > m_WarPower)//높다.
		{
			NGUITools.SetActive(spriteHigh, true);
		}
		else if(m_NowItemWarPower < m_WarPower)//낮다.
		{
			NGUITools.SetActive(spriteLow, true);
		}
		else //같다.
		{
			NGUITools.SetActive(spriteHigh, false);
			NGUITools.SetActive(spriteLow, false);
		}
	}
	
	/// <summary>
	/// Sets the itme upgrade level. 아이템 업그레이드 레벨 세팅.
	/// </summary>
	void SetItmeUpgradeLevel()
	{
		labelItemUpgradeLevel.text = string.Empty;
		labelItemUpgradeLevel.text = m_itemInfo.EnhanceLevel.ToString();
	}
	
	/// <summary>
	/// Sets the item status. 아이템 상태 세팅.
	/// </summary>
	void SetItemStatus()
	{
		if(m_itemInfo.IsEquipCheck)//착용 상태.
		{
			labelItemEquipState.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5002);
 		}
		else
		{
			labelItemEquipState.text = string.Empty;
		}
	}
	
	/// <summary>
	/// Sets the item image. 아이템 이미지 세팅.
	/// </summary>
	void SetItemImage()
	{
		// The background texture is chosen by grade, the icon by the item table's image code.
		string nameBG = string.Empty;
		//Background image name.
		nameBG = PelveBex.EvilOfDarkness.Client.Define.BackgroundGradeName.GetBackgroundGradeName(m_itemInfo.ItemGrade);
		
		Item itemGD = EodGameDatascriptManager.Get.ItemTable.GetData((int)m_itemInfo.GeneralTypeCode);
		if(itemGD != null)
		{
			Image imgGD = EodGameDatascriptManager.Get.ImageTable.GetData(itemGD.iconImageCode);
			if(imgGD != null)
			{
				//아이콘.
				SetItemImage(false, imgGD.filePath + imgGD.fileName);
				// Both textures load only when both the item row and the image row exist;
				// otherwise the previous textures stay.
				SetItemImage(true, "Image/" + nameBG);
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
	/// Sets the item image.
	/// </summary>
	void SetItemImage(bool backgroundCheck, string filePathName)
	{
		string migFile = "GameData/" + filePathName;
		Texture txt = EodResourceManager.Get.LoadTexture(migFile);
		// A failed load leaves the current texture in place instead of blanking it.
		if(txt == null) return;
		
		if(backgroundCheck)
		{
		    m_BackgroundIcon.mainTexture = txt;
		}
		else
		{
		    m_ItemIcon.mainTexture = txt;
		}
	}
	
	/// <summary>
	/// Sets the item grade. 아이템 Grade 세팅.
	/// </summary>
	void SetItemGrade()
	{
		// One grade object is lit per grade point, so m_GradeList needs at least as many entries
		// as the highest grade, or indexing throws.
		foreach(var grade in m_GradeList)
		{
			NGUITools.SetActive(grade, false);
		}
		if(m_itemInfo != null)
		{
			if((int)m_itemInfo.ItemGrade > 0)
			{
				for(int i = 0; i < (int)m_itemInfo.ItemGrade; i++)
				{
					NGUITools.SetActive(m_GradeList[i], true);
				}
			}
		}
		else
		{
		}
	}
	
	/// <summary>
	/// Sets the item rune stone socket slot. 장비 아이템 룬석 소켓 세팅 ★★★★★.
	/// </summary>
	public void SetItemRuneStoneSocketSlot()
	{
		Item itemGD = EodGameDatascriptManager.Get.ItemTable.GetData((int)m_itemInfo.GeneralTypeCode);
		if(itemGD != null)
		{
			// Every socket slot is hidden, and only when the item row exists.
			foreach(var slot in m_ItemRuneStoneSocketSlotList)
			{
				NGUITools.SetActive(slot.gameObject, false);
			}
		}
		else
		{
		}
	}
	
	/// <summary>
	/// Raises the close event.
	/// </summary>
	public void OnClose()
	{
	}
	
	/// <summary>
	/// Raises the click item event. 아이템 클릭 이벤트.
	/// </summary>
	public void OnClickItem()
	{
		// The parent's mode decides whether a click toggles a multi-selection, replaces a single
		// selection, or just marks the slot.
		switch(m_Parent.m_eSmithyType)
		{
			case eSmithyType.DECOMPOSITION://분해.
			{
				//다중선택.
				if(m_Parent.m_CheckItemSelectDecomposition)
				{
					// Equipped items cannot be picked for dismantling; a message box shows text 43
					// instead.
					if(m_itemInfo.IsEquipCheck)
					{
						EodStateManager.Get.InState(eStatePosition.OkMessageButton);
						EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, 
							EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(43), null, null, null);
					}
					else 
					{
						//선택한 상태이면.
						if(checkItemSelectDecomposition)
						{
							// The local flag and the parent's list change together so they stay in
							// step.
							ActiveItemSelectState(false);
							m_Parent.RemoveItemSelectDecomposition(this);
						}
						else//선택하지 않은 상태이면.
						{
							ActiveItemSelectState(true);
							m_Parent.AddItemSelectDecomposition(this);
						}
					}
				}
				//단일선택.
				else
				{
					// Clicking the already selected slot does nothing in single-select mode.
					if(checkItemSelectDecomposition == false)
					{
						checkItemSelectDecomposition = !checkItemSelectDecomposition;
						m_Parent.SetSelectDecompositionItemInfo(m_Parent, m_itemInfo);
						
						//모든 슬롯 선택 상태 Off.
						m_Parent.ActiveAllSmithyItemSlotSelectState(false);	
						ActiveItemSelectState(true);
						// Clearing the parent's remembered item stops SetSelectItemState from
						// re-checking a slot when the list is rebuilt.
						m_Parent.m_ItemInfo = null;
					}
				}
			}
			break;
			
			case eSmithyType.UPGRADE://업그레이드.
			{
				m_Parent.SetSelectUpgradeItemInfo(m_Parent, m_itemInfo);
				
				//모든 슬롯 선택 상태 Off.
				m_Parent.ActiveAllSmithyItemSlotSelectState(false);	
				ActiveItemSelectState(true);
				m_Parent.m_ItemInfo = null;
			}
			break;
			
			case eSmithyType.RUNE_STONE_SOCKET://룬스톤 소켓.
			{
				//모든 슬롯 선택 상태 Off.
				m_Parent.ActiveAllSmithyItemSlotSelectState(false);	
				ActiveItemSelectState(true);
				m_Parent.m_ItemInfo = null;
			}
			break;
		}
	}
}
