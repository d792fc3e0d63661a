/*
 * Shows one avatar item in a shop popup and handles clicks on it. SetAvatarItemSlot first resets
 * the slot, then stores the parent popup and the avatar table row. It looks up whether the
 * selected character owns that avatar and refreshes the possession, equip, price, icon and enchant
 * labels. UpdateAvatarItemSlotState repeats the lookup and the label refresh but not the icon, and
 * it reads m_AvatarTabel without a null check, so a non-null row must be set first. A click builds
 * a fresh AvatarInfo from the table row and reports equip state or buy state to the parent. It
 * then starts the parts-change coroutine on the parent's parent.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Data;

public sealed class EodUIAvatarItemSlot : MonoBehaviour
{
	/// <summary>
	/// Assigned only by SetAvatarItemSlot; OnClickAvatarItem calls into it and into its own
	/// m_Parent.
	/// </summary>
	EodUIAvatarItemPopup m_Parent = null;	
	public GameObject m_GoldObject = null;					// 금 가격
	public GameObject m_GemObject = null;					// 보석 가격
	public GameObject m_RubyObject = null;					// 루비 가격
	
	public UILabel m_LabelPossessionState = null;			// 보유상태
	public UILabel m_LabelEquipState = null;				// 착용상태
	public UILabel m_LabelItemPrice = null;					// 가격
	public UILabel m_labelAvatarEnchantLevel = null;		// 인챈트 레벨

	public UISprite m_ItemIcon = null;						// 아바타 아이템 이미지
	public PelveBex.EvilOfDarkness.GameDatascript.Avatar m_AvatarTabel = null;		// 아바타 데이터 테이블
	/// <summary>
	/// Null means the selected character does not own this avatar. This choice drives the
	/// possession, equip and enchant labels and the branch taken on click.
	/// </summary>
	public AvatarInfo m_AvatarInfo = null;					// 아바타 정보

	public int m_SlotIndex = 0;								// 슬롯 번호

	
	private void Awake()
	{

	}

	private void Start()
	{
		
	}

	private void Update()
	{

	}

    /// <summary>
    /// Clears ownership, slot number and currency icons but keeps m_AvatarTabel and m_Parent, which
    /// SetAvatarItemSlot overwrites right after.
    /// </summary>
    public void Initialize()
    {
		InitializeText();
		NGUITools.SetActive(m_GoldObject, false);
		NGUITools.SetActive(m_GemObject, false);
		NGUITools.SetActive(m_RubyObject, false);
		m_AvatarInfo = null;
		m_SlotIndex = 0;
    }

    private void InitializeText()
    {
		m_labelAvatarEnchantLevel.text = string.Empty;
    }

    public void SetAvatarItemSlot(EodUIAvatarItemPopup pParent, int nSlot,
                                    PelveBex.EvilOfDarkness.GameDatascript.Avatar pAvatarInfo)
	{
		// Resetting first means a reused slot given a null row keeps no stale owned state or
		// enchant text.
		Initialize();
		m_Parent = pParent;
		m_SlotIndex = nSlot;
		m_AvatarTabel = pAvatarInfo;
		if (m_AvatarTabel != null)
		{				
			// Ownership is resolved on the currently selected character by the table's
			// avatarIndex. A null result marks the item as not owned.
			var pCharInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
			m_AvatarInfo = pCharInfo.FindAvatarGeneralCode(m_AvatarTabel.avatarIndex);
			
			UpdatePossessionState();
			UpdateEquipState();
			UpdateItemPrice();
			UpdateItemImage();
			SetAvatarEnchantLevel();
		}
	}
	
	public void UpdateAvatarItemSlotState()
	{		
		var pCharInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		m_AvatarInfo = pCharInfo.FindAvatarGeneralCode(m_AvatarTabel.avatarIndex);
		
		UpdatePossessionState();
		UpdateEquipState();
		UpdateItemPrice();
		SetAvatarEnchantLevel();
	}
	
	// 보유상태
	public void UpdatePossessionState()
	{
		// The label ends up empty for owned items and shows the localized "not owned" text
		// otherwise.
		m_LabelPossessionState.text = string.Empty;
		if (m_AvatarInfo != null)
		{				
			m_LabelPossessionState.text = string.Empty;
		}
		else
		{
			m_LabelPossessionState.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5004 );//"미보유";
		}
	}
	
	// 착용상태
	public void UpdateEquipState()
	{
		// The text appears only when the item is owned and its IsEquipCheck flag is set. Unowned
		// or unequipped items leave the label empty.
		m_LabelEquipState.text = string.Empty;
		if (m_AvatarInfo != null)
		{
			if (m_AvatarInfo.IsEquipCheck) {
				m_LabelEquipState.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5002);//"착용중";
            }
            else {
                m_LabelEquipState.text = string.Empty;
			}
		}
	}
	
	// 돈
	public void UpdateItemPrice()
	{
		// Only the currency icon that matches priceType is shown; a price type other than Gold,
		// Gem or Ruby hides all three.
		NGUITools.SetActive(m_GoldObject, (m_AvatarTabel.priceType == eEquipType.Gold));
		NGUITools.SetActive(m_GemObject, (m_AvatarTabel.priceType == eEquipType.Gem));
		NGUITools.SetActive(m_RubyObject, (m_AvatarTabel.priceType == eEquipType.Ruby));
		m_LabelItemPrice.text = m_AvatarTabel.price.ToString();
	}
	
	// 이미지
	private void UpdateItemImage()
	{
		// If the image row is missing, the icon keeps whatever atlas and sprite it had before.
		var pImage = EodGameDatascriptManager.Get.ImageTable.GetData( m_AvatarTabel.iconImageCode );
		if (pImage != null)
		{
			SetItemImage(pImage.atlasName, pImage.fileName);
		}
	}

	private void SetItemImage(string filePath,string fileName)
	{
		m_ItemIcon.atlas = EodDataManager.Get.GetAtlas(filePath);
		m_ItemIcon.spriteName = fileName;
	}

	public void SetAvatarEnchantLevel()
	{
		m_labelAvatarEnchantLevel.text = string.Empty;
        if (m_AvatarInfo != null) {
            // An EnchantLevel of 3, for example, shows "Lv.3"; unowned items show nothing.
            m_labelAvatarEnchantLevel.text = string.Format("Lv.{0}", m_AvatarInfo.EnchantLevel);
        }
	}
	
	public void OnClickAvatarItem()
	{
		// Switches the state manager to the avatar info popup before the parent is updated.
		EodStateManager.Get.InState(eStatePosition.AvataInfoPopup);
		
		AvatarInfo pClickAvatar = null;
		// For an owned item the parent receives its current equip flag, general code and equip
		// type. The click avatar always comes from the table row, not from the owned data.
		if(m_AvatarInfo != null)
		{
			pClickAvatar = new AvatarInfo();
			pClickAvatar.EquipType = m_AvatarTabel.equipType;
			pClickAvatar.GeneralTypeCode = m_AvatarTabel.avatarIndex;
			pClickAvatar.PartModelCode = m_AvatarTabel.avatarPartsGeneralCode;
			
			if(m_AvatarInfo.IsEquipCheck == false)
			{
				m_Parent.SetAvatarItemEquipState(m_AvatarInfo.IsEquipCheck, m_AvatarInfo.GeneralTypeCode, m_AvatarInfo.EquipType);
			}
            else {
                m_Parent.SetAvatarItemEquipState(m_AvatarInfo.IsEquipCheck, m_AvatarInfo.GeneralTypeCode, m_AvatarInfo.EquipType);
            }
        }
        else {
            // An unowned item is reported to the parent as a buy candidate by table index and
            // equip type.
            pClickAvatar = new AvatarInfo();
            pClickAvatar.EquipType = m_AvatarTabel.equipType;
            pClickAvatar.GeneralTypeCode = m_AvatarTabel.avatarIndex;
            pClickAvatar.PartModelCode = m_AvatarTabel.avatarPartsGeneralCode;
            m_Parent.SetAvatarItemBuyState(m_AvatarTabel.avatarIndex, m_AvatarTabel.equipType);
        }
		
		// The parent records this avatar first, so the collection passed to the coroutine already
		// includes it. The coroutine runs on the parent's parent behaviour.
		m_Parent.SetClickAvatar(pClickAvatar);
		m_Parent.m_Parent.StartCoroutine(m_Parent.m_Parent.ChangeInvenCharacterParts(m_Parent.GetClickAvatars()));
	}
}
