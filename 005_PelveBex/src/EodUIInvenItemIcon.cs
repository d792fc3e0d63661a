using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;

public sealed class EodUIInvenItemIcon : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject m_GradeRoot = null;
	public UnityEngine.GameObject m_RuneStoneSlot1 = null;
	public UnityEngine.GameObject m_RuneStoneSlot2 = null;

	public UILabel m_LabelUpgradeLevel = null;
	public UILabel m_LabelItemCount = null;
	public UILabel m_LabelItemGrade = null;
	public UILabel m_labelLorvitorItemTierLevel = null;
	public UITexture m_TextureIcon = null;
	public UITexture m_TextureBackIcon = null;
	public UITexture m_TextureRuneIcon1 = null;
	public UITexture m_TextureRuneIcon2 = null;
	public ItemInfo m_ItemInfo = null;

	void Awake() { }
	void Start() { }
	void Update() { }

	public void Initialize()
	{
		InitializeText();
	}

	private void InitializeText()
	{
		m_labelLorvitorItemTierLevel.text = string.Empty;
	}

	//아이템 인벤토리에 아이템 아이콘의 그림을 설정한다.
	public void SetEodUIInvenItemIcon(ItemInfo itemInfo)
	{
		// Resets the tier label before anything else. A null item then clears the count, level,
		// grade and both textures, and hides the rune slots.
		Initialize();

		m_ItemInfo = itemInfo;

		//정보가 있다면
		if (itemInfo != null)
		{
			SetItemImage();
			SetItemUpgradeLevel();
			SetItemCount();
			SetItemGrade();
			SetRuneStoneImage();
			SetLorvitorItemTierLevel();
		}
		else
		{
			m_LabelItemCount.text = string.Empty;
			m_LabelUpgradeLevel.text = string.Empty;
			m_TextureBackIcon.mainTexture = null;
			m_TextureIcon.mainTexture = null;
			m_LabelItemGrade.text = string.Empty;
			m_RuneStoneSlot1.SetActive(false);
			m_RuneStoneSlot2.SetActive(false);
		}
	}


	//그림을 변경한다.
	private void SetItemImage()
	{
		string backGroundGradeSpriteName = string.Empty;

		//배경 그림파일의 이름을 얻어온다.
		backGroundGradeSpriteName = PelveBex.EvilOfDarkness.Client.Define.BackgroundGradeName.GetBackgroundGradeName(m_ItemInfo.ItemGrade);

		Item itemData = EodGameDatascriptManager.Get.ItemTable.GetData((int)m_ItemInfo.GeneralTypeCode);

		//정보가 있다면
		if (itemData != null)
		{
			Image iconImageData = EodGameDatascriptManager.Get.ImageTable.GetData(itemData.iconImageCode);

			//정보가 있다면
			if (iconImageData != null)
			{
				// The icon loads first and the grade background second. If either texture fails to
				// load, the sprite path runs for the item icon, even when the missing file was the
				// background.
				SetItemImage(false, iconImageData.filePath + iconImageData.fileName);
				SetItemImage(true, "Image/" + backGroundGradeSpriteName);
			}
		}
	}
	//아이템 그림 처리
	private void SetItemImage(bool backgroundCheck, string filePathName)
	{
		UnityEngine.Texture texture = null;

		string filePath = "GameData/" + filePathName;

		texture = EodResourceManager.Get.LoadTexture(filePath);

		//없다면
		if (texture == null)
		{
			//텍스쳐가 아니라면 스프라이트에서 찾는다.
			SetSpriteImage();
		}
		else
		{
			//배경이라면
			if (backgroundCheck)
			{
				m_TextureBackIcon.mainTexture = texture;
			}
			else
			{
				UISprite sprite = m_TextureIcon.GetComponent<UISprite>();
				if (sprite != null)
					sprite.enabled = false;
				m_TextureIcon.enabled = true;
				m_TextureIcon.mainTexture = texture;
			}
		}
	}

	//텍스쳐 형식이 아닌 그림이라면 이쪽에서 찾는다.
	private void SetSpriteImage()
	{
		Image image = EodGameDatascriptManager.Get.ImageTable.GetData(m_ItemInfo.ItemData.iconImageCode);

		if (image != null)
		{
			// Shows an NGUI sprite on the icon's GameObject when no texture loads at that path.
			// It keeps the texture's depth so draw order stays the same, then hides the
			// UITexture, which stays for any later call.
			UISprite sprite = m_TextureIcon.GetComponent<UISprite>();
			if (sprite == null)
				sprite = m_TextureIcon.gameObject.AddComponent<UISprite>();
			sprite.enabled = true;

			//해당 뎁스
			sprite.depth = m_TextureIcon.depth;

			//기존 텍스쳐는 숨긴다.
			m_TextureIcon.enabled = false;

			UnityEngine.GameObject go = UnityEngine.Resources.Load(image.atlasName) as UnityEngine.GameObject;
			if (go != null)
			{
				sprite.atlas = go.GetComponent<UIAtlas>();
				sprite.spriteName = image.fileName;
			}
		}
	}

	private void SetRuneStoneImage()
	{
		if (m_ItemInfo.eTargetInvenType == TableEnum.eTargetInventoryType.Currency)
		{
			m_RuneStoneSlot1.SetActive(false);
			m_RuneStoneSlot2.SetActive(false);
			return;
		}

		// Null check for m_ItemInfo. The public entry point only calls this method when the info
		// is non-null, and the Currency test above reads the field first.
		if (m_ItemInfo == null)
		{
			m_RuneStoneSlot1.SetActive(false);
			m_RuneStoneSlot2.SetActive(false);
			return;
		}

		// Each slot is shown or hidden from socketCount, so 0 hides both, 1 shows only the first,
		// and 2 or more shows both. Both rune textures are cleared before refilling, so a reused
		// icon keeps no stones from the previous item.
		m_RuneStoneSlot1.SetActive((m_ItemInfo.ItemData.socketCount >= 1) ? true : false);
		m_RuneStoneSlot2.SetActive((m_ItemInfo.ItemData.socketCount >= 2) ? true : false);

		m_TextureRuneIcon1.mainTexture = null;
		m_TextureRuneIcon2.mainTexture = null;

		// A generalCode of 0 or less leaves that slot empty but visible, so the empty socket frame
		// still shows.
		if (m_ItemInfo.SocketOptionList.Count > 0 && 0 < m_ItemInfo.SocketOptionList[0].generalCode)
		{
			SetRuneStoneImage(m_ItemInfo.SocketOptionList[0].generalCode, m_TextureRuneIcon1);
		}

		if (m_ItemInfo.SocketOptionList.Count > 1 && 0 < m_ItemInfo.SocketOptionList[1].generalCode)
		{
			SetRuneStoneImage(m_ItemInfo.SocketOptionList[1].generalCode, m_TextureRuneIcon2);
		}
	}

	private void SetRuneStoneImage(int itemCode, UITexture iconTexture)
	{
		Item itemData = EodGameDatascriptManager.Get.ItemTable.GetData(itemCode);

		//정보가 있다면
		if (itemData != null)
		{
			Image iconImageData = EodGameDatascriptManager.Get.ImageTable.GetData(itemData.iconImageCode);

			//정보가 있다면
			if (iconImageData != null)
			{

				string filePath = "GameData/" + iconImageData.filePath + iconImageData.fileName;

				UnityEngine.Texture texture = EodResourceManager.Get.LoadTexture(filePath);

				//있다면
				if (texture != null)
				{
					iconTexture.mainTexture = texture;
				}
			}
		}
	}

	//아이템 레벨
	private void SetItemUpgradeLevel()
	{
		//타입이 재화라면 레벨 옵션을 없앤다.
		if (m_ItemInfo.eTargetInvenType == TableEnum.eTargetInventoryType.Currency)
		{
			// Currency items hide the level, grade and upgrade widgets, and non-Currency items
			// hide the count. Each widget is turned back on when the next item needs it.
			NGUITools.SetActive(m_LabelUpgradeLevel.gameObject, false);
			return;
		}

		NGUITools.SetActive(m_LabelUpgradeLevel.gameObject, true);

		if (0 < (int)m_ItemInfo.EnhanceLevel)
		{
			m_LabelUpgradeLevel.text = string.Format("{0}", m_ItemInfo.EnhanceLevel);
		}
		else
		{
			m_LabelUpgradeLevel.text = m_ItemInfo.EnhanceLevel.ToString();
		}
	}

	private void SetItemCount()
	{
		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

		if (m_ItemInfo.eTargetInvenType != TableEnum.eTargetInventoryType.Currency)
		{
			NGUITools.SetActive(m_LabelItemCount.gameObject, false);
			return;
		}

		NGUITools.SetActive(m_LabelItemCount.gameObject, true);

		// Shows the count with an "X " prefix, so a count of 25 reads "X 25".
		m_LabelItemCount.text = string.Format("X {0}", m_ItemInfo.Count);
	}

	//아이템 등급
	private void SetItemGrade()
	{
		if (m_ItemInfo.eTargetInvenType == TableEnum.eTargetInventoryType.Currency)
		{
			NGUITools.SetActive(m_GradeRoot, false);
			return;
		}

		NGUITools.SetActive(m_GradeRoot, true);

		//Grade
		m_LabelItemGrade.text = m_ItemInfo.Grade.ToString();
	}

	private void SetLorvitorItemTierLevel()
	{
		m_labelLorvitorItemTierLevel.text = string.Empty;

		Item itemData = EodGameDatascriptManager.Get.ItemTable.GetData((int)m_ItemInfo.GeneralTypeCode);
		if (itemData != null)
		{
			if (itemData.lorvitorItem)
			{
				m_labelLorvitorItemTierLevel.text = string.Format("{0}", m_ItemInfo.LorvitorTierLevel);
			}
		}

		// The tier label is visible only when the label has text, which happens only for items
		// whose table entry is marked lorvitorItem. A missing table entry leaves it hidden.
		m_labelLorvitorItemTierLevel.gameObject.SetActive(!string.IsNullOrEmpty(m_labelLorvitorItemTierLevel.text));
	}
}
