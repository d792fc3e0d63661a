/*
 * One entry in the avatar-set picker. It shows a check mark when its slotIndex equals the parent's
 * current slot number, and loads its icon from the set's body avatar image. A click forwards the
 * selection and hides the picker, but only when this entry is not already selected.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness;



public sealed class EodUIAvatarSetSlot : MonoBehaviour
{
	public EodUIAvatarSetSelect m_Parent = null;
    public UITexture m_ItemIcon = null;						// 아아템 이미지

	public UISprite checkItem = null;							// 체크

	public PelveBex.EvilOfDarkness.GameDatascript.AvatarSet avatarSetTabelInfo = null;
	public int slotIndex = 0;
	public bool checkSelectItem = false;
	
	private void Awake()
	{

	}

	private void Start()
	{
		
	}

	private void Update()
	{

	}

	public void Initialize()
    {
		InitializeText();
	}

    private void InitializeText()
    {
	}
	
	public void SetAvatarSetSlot(PelveBex.EvilOfDarkness.GameDatascript.AvatarSet avatarSetInfo)
	{
		Initialize();
		avatarSetTabelInfo = avatarSetInfo;
		if (avatarSetTabelInfo != null)
		{
			SetSelectState();
			SetItemImage();
		}
	}
	
	private void SetSelectState()
	{
		// slotIndex is not assigned in this class, so it is compared as configured on the
		// component.
		if (m_Parent.nowAvatarSlotNumber == slotIndex)
		{
			checkSelectItem = true;
			NGUITools.SetActive(checkItem.gameObject, true);
		}
		else 
		{
			checkSelectItem = false;
			NGUITools.SetActive(checkItem.gameObject, false);
		}
	}
	
	private void SetItemImage()
	{
		// The icon chain runs from the set's body avatar row to its image row. A missing row at
		// either step leaves the icon unchanged.
		var pTabelInfo = EodGameDatascriptManager.Get.AvatarTable.GetData(avatarSetTabelInfo.avatarIndexBody);
		if (pTabelInfo != null)
		{
			var pImage = EodGameDatascriptManager.Get.ImageTable.GetData(pTabelInfo.iconImageCode );
			if (pImage != null)
			{
				SetItemImage(pImage.filePath + pImage.fileName);

			}
		}
	}

	private void SetItemImage(string filePathName)
	{
		// With a filePath of "Icon/" and a fileName of "A", the load path is "GameData/Icon/A". A
		// failed load keeps the previous texture.
		string imagePath = "GameData/" + filePathName;
		Texture pTexture = EodResourceManager.Get.LoadTexture(imagePath);
		if (pTexture == null) {
			return;
		}
		m_ItemIcon.mainTexture = pTexture;
    }
	
    public void OnClose() {
       
		NGUITools.SetActive(m_Parent.gameObject, false);
	}

    public void OnClickAvatarSlot() {
	
		// Clicking the entry that is already selected does nothing.
		if (checkSelectItem == false) {
			m_Parent.SetSelectAvatarSet(slotIndex);
			NGUITools.SetActive(m_Parent.gameObject, false);
		}
	}
}
