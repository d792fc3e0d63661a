/*
 * Shows one avatar set as a selectable icon in the select-screen popup. SetAvatarSetSlot stores
 * the parent, the set row and the index, then chooses the icon. Set number 1 uses a fixed
 * per-class image code, while any other set uses the icon of the set's body avatar. The atlas and
 * sprite then come from the image table. Clicking a checked slot sends its stored index to the
 * parent.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.GameDatascript;

public sealed class EodUICharacterSelectAvatarSetSlot : MonoBehaviour
{
	public EodUICharacterSelect m_Parent;
	public UISprite m_ItemIcon;

	public AvatarSet avatarSetTabelInfo = null;

	/// <summary>
	/// Holds the set number passed in by the popup, not the slot's position in the list; -1 until
	/// SetAvatarSetSlot runs.
	/// </summary>
	public int slotIndex = -1;

	void Awake()
	{
	}
	
	void Start()
	{
	}
	
	void Update()
	{
	}

	public void Initialize()
	{
		InitializeText();
	}
	
	void InitializeText()
	{
	}
	
	public void SetAvatarSetSlot(EodUICharacterSelect parent, AvatarSet avatarSetInfo, int index)
	{
		Initialize();

		m_Parent = parent;
		slotIndex = index;
		avatarSetTabelInfo = avatarSetInfo;

		if (avatarSetTabelInfo != null)
		{
			SetItemImage();
		}
	}

	void SetItemImage()
	{
		// Set 1 takes its icon from a per-class image code; an unlisted class leaves the code at 0
		// before the lookup.
		if (avatarSetTabelInfo.setNumber == 1)
		{
			int imageCode = 0;

			switch (avatarSetTabelInfo.classType)
			{
				case PelveBex.EvilOfDarkness.Define.Character.eClass.Berserker:
					imageCode = 530112001;
					break;
				case PelveBex.EvilOfDarkness.Define.Character.eClass.DemonHunter:
					imageCode = 530122001;
					break;
				case PelveBex.EvilOfDarkness.Define.Character.eClass.Archon:
					imageCode = 530132001;
					break;
				case PelveBex.EvilOfDarkness.Define.Character.eClass.Knight:
					imageCode = 530142001;
					break;
			}

			// When the image row is missing, the icon keeps whatever atlas and sprite it had
			// before.
			Image imageInfo = EodGameDatascriptManager.Get.ImageTable.GetData(imageCode);
			if (imageInfo != null)
			{
				SetItemImage(imageInfo.atlasName, imageInfo.fileName);
            }
            else
            {
            }
		}
		else
		{
			// Other sets show the icon of their body avatar, which needs both the avatar row and
			// its image row to exist.
			PelveBex.EvilOfDarkness.GameDatascript.Avatar avatarTableInfo = EodGameDatascriptManager.Get.AvatarTable.GetData(avatarSetTabelInfo.avatarIndexBody);

			if (avatarTableInfo != null)
			{
				Image imageInfo = EodGameDatascriptManager.Get.ImageTable.GetData(avatarTableInfo.iconImageCode);
				if (imageInfo != null)
				{
					SetItemImage(imageInfo.atlasName, imageInfo.fileName);
				}
                else
                {
                }
            }
            else
            {
            }
        }
    }

	/// <summary>
	/// The atlas is fetched from EodDataManager by the table's atlas name, and the sprite is picked
	/// from it by file name.
	/// </summary>
	void SetItemImage(string filePath, string fileName)
	{
		m_ItemIcon.atlas = EodDataManager.Get.GetAtlas(filePath);
		m_ItemIcon.spriteName = fileName;
	}

	public void OnClose()
	{
		if (Input.touchCount > 1)
			return;
	}

	public void OnClickAvatarSlot(UIToggle toggle)
	{
		if (Input.touchCount > 1)
			return;

		// Toggle callbacks also fire on uncheck; only a slot becoming checked reports its index.
		if (toggle.value == true)
		{
			m_Parent.SetSelectAvatarSet(slotIndex);
		}
	}
}
