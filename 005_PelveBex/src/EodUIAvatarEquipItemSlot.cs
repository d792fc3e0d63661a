using UnityEngine;

/// <summary>
/// 각각의 AvatarEquipItemSlot UI에 어떠한 정보를 셋팅할지 관한 스크립트입니다.
/// </summary>
public sealed class EodUIAvatarEquipItemSlot : EodUIBase
{
	/// <summary>
	/// Icon for the equipped avatar item of one equip type.
	/// </summary>
	public EodUIAvatarEquipItemInfoPopup m_Parent;
	
	public eEquipType m_eAvatarItemEquipType;
	public PelveBex.EvilOfDarkness.Data.AvatarInfo m_AvatarInfo            = null;
	public PelveBex.EvilOfDarkness.GameDatascript.Avatar m_AvatarTabel     = null;

	public UISprite m_ItemIcon;

	void Awake ()
	{

	}

	void Start ()
	{

	}
	
	void Update ()
	{

	}

	/// <summary>
	/// 기본정보 초기화 부분
	/// </summary>
	public void Initialize()
	{
		InitializeText();
	}
	
	/// <summary>
	/// 해당 UI의 텍스트를 초기화합니다.
	/// </summary>
	private void InitializeText()
	{

	}

	/// <summary>
	/// 모든 Texture를 초기화합니다.
	/// </summary>
	private void InitTexture()
	{

	}

    /// <summary>
    /// 아바타 장착 아이템 팝업의 슬롯 정보를 갱신합니다.
    /// </summary>
	public void SetAvatarEquipItemSlot()
	{
		// 정보 초기화 부분
		m_AvatarInfo = null;

		Initialize();
		InitTexture();

		// The character is read without a null check, so a missing selection throws.
		PelveBex.EvilOfDarkness.Data.CharacterInfo infoCharacter = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

		// 아바타 장착 아이템중 현재 장착 아이템이 무엇인지 찾아내기
		m_AvatarInfo = infoCharacter.AvatarRack.Find(
											        (PelveBex.EvilOfDarkness.Data.AvatarInfo data) =>
												    {
														bool bTrue = true;
													    // Takes the first item of this slot's type that is
													    // flagged as equipped.
													    return (data.EquipType == m_eAvatarItemEquipType && data.IsEquipCheck == bTrue);
												    });

		if(m_AvatarInfo != null)
		{
			// Avatar => Item 아이템 정보얻기
			m_AvatarTabel = EodGameDatascriptManager.Get.AvatarTable.GetData(m_AvatarInfo.GeneralTypeCode);

			// If the table has no row for the item, the icon keeps whatever sprite it showed
			// before.
			if(m_AvatarTabel != null)
			{
				UpdateItemImage();
			}
		}
		else
		{
			// Clears the icon when nothing of this type is equipped.
			m_ItemIcon.spriteName = string.Empty;
		}
	}

	/// <summary>
	/// 아이템 아이콘 Image Setting
	/// </summary>
	private void UpdateItemImage()
	{
		//아이템 아이콘 이미지
		PelveBex.EvilOfDarkness.GameDatascript.Image imageData = EodGameDatascriptManager.Get.ImageTable.GetData(m_AvatarTabel.iconImageCode);
		if(imageData != null)
		{
		    SetItemImage(imageData.atlasName, imageData.fileName);
		}
	}

	/// <summary>
	/// 아이템 이미지 => Atlas
	/// </summary>
	private void SetItemImage(string filePath, string fileName)
	{
		//아틀라스 파일을 읽는 new 방식.
		m_ItemIcon.atlas      = EodDataManager.Get.GetAtlas(filePath);
		m_ItemIcon.spriteName = fileName;
	}

	public void OnClose()
	{
		SetVisible(false);
	}
}
