/*
 * Runs the character-creation screen: it tracks the chosen class and avatar set, fills the
 * localized labels, and keeps a 3D preview model in step with the selection. Showing the window
 * through SetVisible resets everything to Berserker with that class's default set. Each class
 * toggle handler updates the shared class, the labels, the class icon, the default set and the
 * grade markers, then destroys and rebuilds the preview through SetCharacterInfo. The avatar-set
 * window works in zero-based slots while this class keeps a one-based set number, converting in
 * OnClickAvatarSet and SetSelectAvatarSet. The nickname field is mirrored while focused, and
 * CheckNicnameInputString checks its characters against a whitelist text asset.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using Character = PelveBex.EvilOfDarkness.Define.Character;

public sealed class EodUICharacterCreate : EodUIBase
{
    /// <summary>
    /// Popup listing avatar sets; it is shown or hidden only through ActiveEquipAvatarWindow and
    /// receives a zero-based slot from OnClickAvatarSet.
    /// </summary>
    public EodUIAvatarSetSelect avatarSetSelectWindow;
	/// <summary>
	/// Parent transform for the preview model; LoadCharacter attaches each new entity here at zero
	/// local position and rotation.
	/// </summary>
	public GameObject charMain;
	
	GameObject nowCharacterObject;

	public GameObject btnSlotLeft;
	public GameObject btnSlotRight;
	public GameObject btnCreateCharacter;
	public GameObject btnBack;

	/// <summary>
	/// Grade marker objects; SetGradeCharacter turns on a class-dependent count of them from index
	/// 0, so the array needs at least 7 entries for Archon.
	/// </summary>
	public GameObject[] gradeCharacter;

	public UIToggle btnBerserkerSlot;
	public UIToggle btnDemonHunterSlot;
	public UIToggle btnArchonSlot;
	public UIToggle btnKnightSlot;

	public SfRotationToDragPlan characterRotation;

	/// <summary>
	/// The preview model currently on screen; each SetCharacterInfo destroys it and assigns a new
	/// one, so only one preview exists per rebuild.
	/// </summary>
	public EodEntity m_UIEntity;

	/// <summary>
	/// Copy of the nickname field's text, refreshed every frame while the field has focus and
	/// cleared on each Initialize.
	/// </summary>
	public string strEnterNicname = string.Empty;

	public bool checkEnterNicnameAsciiCode = true;

	public UILabel labelClassName;
	public UILabel labelClassGrade;
	public UILabel labelClassDescription;
	public UILabel labelCreateCharacter;
	public UILabel labelInputNicname;
	public UILabel labelEquipAvataSet;

    public TextAsset textNicnameAsset;

	public UIInput inputEnterNicname;

	public UISprite m_ClassIcon;

    /// <summary>
    /// One-based avatar set number sent to EntityBuilder; the set window's slots are this value
    /// minus one.
    /// </summary>
    public int nowAvatarSetNumer = 0;
    public Character.eClass nowCharacterClass = Character.eClass.Berserker;
    
    void Awake()
    {

    }

	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
		// Polls rather than waiting for an input event, so strEnterNicname trails the field by at
		// most one frame while it is focused.
		if (inputEnterNicname.isSelected == true)
		{
			UpdataNicname();
		}
	}

	void UpdataNicname()
	{
		checkEnterNicnameAsciiCode = true;

		strEnterNicname = inputEnterNicname.value;
	}

	/// <summary>
	/// Each time the window is shown it resets to a fresh state; hiding it leaves the fields as
	/// they are.
	/// </summary>
	public override void SetVisible(bool visible)
	{
		base.SetVisible(visible);

		if (visible == true)
		{
			Initialize();
		}
	}

	/// <summary>
	/// Resets the nickname and class, publishes Berserker to EodDataManager, refreshes labels,
	/// applies the default set and grade markers, and hides the set popup. It does not build a
	/// preview model, since SetCharacterInfo runs only from the slot handlers and
	/// SetSelectAvatarSet.
	/// </summary>
	void Initialize()
	{
		strEnterNicname = string.Empty;
		checkEnterNicnameAsciiCode = true;

		nowCharacterClass = Character.eClass.Berserker;
		EodDataManager.Get.selectClassType = nowCharacterClass;

		InitializeText();

		SetAvatarBaseSetNumber(nowCharacterClass);

		// Marks the Berserker toggle as the one that starts checked, matching the class chosen
		// just above.
		btnBerserkerSlot.startsActive = true;

		ActiveEquipAvatarWindow(false);
	}

	void InitializeText()
	{
		labelClassName.text = string.Empty;
		labelClassGrade.text = string.Empty;
		labelClassDescription.text = string.Empty;
		labelCreateCharacter.text = string.Empty;
		labelInputNicname.text = string.Empty;
		labelEquipAvataSet.text = string.Empty;

		// Each label is filled from the text table by a numeric text id in the current language;
		// the class name and description depend on nowCharacterClass, so that field must be set
		// before this runs.
		labelClassGrade.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21077);
		labelCreateCharacter.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21076);
		labelInputNicname.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(36);
		labelEquipAvataSet.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(35);

		SetClassName();
		SetClassDesc();
	}

	/// <summary>
	/// Unity's Destroy removes the object at the end of the frame, so the old model may still exist
	/// briefly beside the new one.
	/// </summary>
	void DeleteCharacterObejct()
	{
		if (m_UIEntity != null)
			Destroy(m_UIEntity.gameObject);
	}

    public void ActiveEquipAvatarWindow(bool bCheck)
    {
        NGUITools.SetActive(avatarSetSelectWindow.gameObject, bCheck);
    }

    /// <summary>
    /// A class not listed in the switch leaves the label empty because it is cleared first;
    /// SetClassDesc follows the same pattern.
    /// </summary>
    void SetClassName()
	{
		labelClassName.text = string.Empty;

		switch (nowCharacterClass)
		{
			case Character.eClass.Berserker:
				labelClassName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(1001);
				break;

			case Character.eClass.DemonHunter:
				labelClassName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(1002);
				break;

			case Character.eClass.Archon:
				labelClassName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(1003);
				break;

			case Character.eClass.Knight:
				labelClassName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(1004);
				break;
		}
	}
	
	void SetClassDesc()
	{
		labelClassDescription.text = string.Empty;
		
		switch (nowCharacterClass)
		{
			case Character.eClass.Berserker:
				labelClassDescription.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(1007);
				break;
				
			case Character.eClass.DemonHunter:
				labelClassDescription.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(1008);
				break;
				
			case Character.eClass.Archon:
				labelClassDescription.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(1009);
				break;
				
			case Character.eClass.Knight:
				labelClassDescription.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(1010);
				break;
		}
	}

	/// <summary>
	/// The index must match the handler order: 0 Berserker, 1 DemonHunter, 2 Archon, 3 Knight. Any
	/// value outside 0 to 3 throws from the array index.
	/// </summary>
	public void SetClass(int Class)
	{
		string[] classname = { "icon_character_inq", "icon_character_wit", "icon_character_sai", "icon_character_knight" };
		m_ClassIcon.spriteName = classname[Class];
	}

	/// <summary>
	/// Destroying before loading keeps m_UIEntity pointing at the model just created.
	/// </summary>
	void SetCharacterInfo()
	{
		DeleteCharacterObejct();
		
		LoadCharacter();
    }

    /// <summary>
    /// Picks the default one-based set per class: Berserker 2, DemonHunter 5, Archon 1, Knight 1.
    /// It then refreshes the grade markers, so every class change updates both together.
    /// </summary>
    void SetAvatarBaseSetNumber(Character.eClass eClassType)
    {
        switch(eClassType)
        {
            case Character.eClass.Berserker:
                    nowAvatarSetNumer = 2;
                        break;
            case Character.eClass.DemonHunter:
    		        nowAvatarSetNumer = 5;
                        break;
            case Character.eClass.Archon:
                    nowAvatarSetNumer = 1;
                        break;
            case Character.eClass.Knight:
                    nowAvatarSetNumer = 1;
                        break;
        }

        SetGradeCharacter(eClassType);
    }

    /// <summary>
    /// Hides every marker, then shows the first N for the class: 5 for Berserker and Knight, 6 for
    /// DemonHunter, 7 for Archon. An unlisted class leaves N at 0, so all markers stay hidden.
    /// </summary>
    public void SetGradeCharacter(Character.eClass eClassType)
    {
        int setGetCharacterNumber = 0;

        switch (eClassType)
        {
            case Character.eClass.Berserker:
                setGetCharacterNumber = 5;
                break;

            case Character.eClass.DemonHunter:
                setGetCharacterNumber = 6;
                break;

            case Character.eClass.Archon:
                setGetCharacterNumber = 7;
                break;

            case Character.eClass.Knight:
                setGetCharacterNumber = 5;
                break;
        }

        for (int i = 0; i < gradeCharacter.Length; i++)
        {
            NGUITools.SetActive(gradeCharacter[i], false);
        }

        for (int i = 0; i < setGetCharacterNumber; i++)
        {
            NGUITools.SetActive(gradeCharacter[i], true);
        }
    }

    /// <summary>
    /// Converts the popup's zero-based slot to a set number, for example slot 0 becomes set 1, then
    /// rebuilds the preview with it.
    /// </summary>
    public void SetSelectAvatarSet(int nSlotNumber)
    {
        nowAvatarSetNumer = nSlotNumber + 1;

		SetCharacterInfo();
    }
	
	GameObject LoadCharacter()
	{
        // The entity is built from the current class and set number, so both fields must already
        // be updated before SetCharacterInfo is called.
        m_UIEntity = EntityBuilder.CreateCharacterUIPlayer(nowCharacterClass, nowAvatarSetNumer, false);

		// A Unity coroutine runs up to its first yield at once, so when no async load is pending
		// the entity is activated here, before it is parented below.
		StartCoroutine(ActivatePlayer(m_UIEntity));
		
		m_UIEntity.transform.parent = charMain.transform;
		m_UIEntity.transform.localPosition = Vector3.zero;
		m_UIEntity.transform.localRotation = Quaternion.identity;
		
		return m_UIEntity.gameObject;
	}
	
	/// <summary>
	/// Waits frame by frame until the resource manager reports no async loads pending, then shows
	/// the model and puts it in its Win state.
	/// </summary>
	IEnumerator ActivatePlayer(EodEntity player)
	{
		while (EodResourceManager.Get.HasResourceAsyncLoad)
		{
			yield return null;
		}
		
		player.gameObject.SetActive(true);
        player.ActivateEntity(EodEntity.eState.Win, false);
	}

	/// <summary>
	/// Returns true only when every character of str appears somewhere in the whitelist text; an
	/// empty string passes.
	/// </summary>
	public bool CheckNicnameInputString(string str)
	{
		if (textNicnameAsset == null )
		{
			string a = "CheckData/IDCheckText";
			
			// Loaded on first use and cached in the field, so later calls reuse the same asset.
			textNicnameAsset = Resources.Load(a) as TextAsset;
		}
		
		string checkNicnameText = textNicnameAsset.text;

		for (int i = 0; i < str.Length; i++)
		{
			char inputChar = str[i];

			if (checkNicnameText.Contains( inputChar) == false)
			{
				return false;
			}
		}

		return true;
	}

	// back 버튼
	public void OnClickBack()
	{
		// Shows the selection screen before this UI is removed.
		EodUIManager.Get.SetVisible("SelectCharacter", true);
		EodUIManager.Get.RemoveUI("CharacterCreate");
	}
	
	public void OnClickBerserkerSlot()
	{
		// The toggle callback fires when a toggle turns off as well as on; only the toggle that
		// just became checked continues.
		if (btnBerserkerSlot.value != true)
			return;

		nowCharacterClass = Character.eClass.Berserker;

		// Publishes the choice for other screens before refreshing labels, the icon, the default
		// set and the preview in that order.
		EodDataManager.Get.selectClassType = nowCharacterClass;

		SetClassName();
		SetClassDesc();
		SetClass(0);

		SetAvatarBaseSetNumber(nowCharacterClass);

		SetCharacterInfo();
	}
	
	public void OnClickDemonHunterSlot()
	{
		if (btnDemonHunterSlot.value != true)
			return;

		nowCharacterClass = Character.eClass.DemonHunter;

		EodDataManager.Get.selectClassType = nowCharacterClass;

		SetClassName();
		SetClassDesc();
		SetClass(1);

        SetAvatarBaseSetNumber(nowCharacterClass);

        SetCharacterInfo();
	}

	public void OnClickArchonSlot()
	{
		if (btnArchonSlot.value != true)
			return;

		nowCharacterClass = Character.eClass.Archon;

		EodDataManager.Get.selectClassType = nowCharacterClass;

		SetClassName();
		SetClassDesc();
		SetClass(2);

        SetAvatarBaseSetNumber(nowCharacterClass);

        SetCharacterInfo();
	}

	public void OnClickKnightSlot()
	{
		if (btnKnightSlot.value != true)
			return;

        nowCharacterClass = Character.eClass.Knight;

		EodDataManager.Get.selectClassType = nowCharacterClass;

		SetClassName();
		SetClassDesc();
		SetClass(3);

        SetAvatarBaseSetNumber(nowCharacterClass);

        SetCharacterInfo();
	}

    /// <summary>
    /// Passes the current set as a zero-based slot: Berserker's default set 2 opens with slot 1.
    /// </summary>
    public void OnClickAvatarSet()
    {
		ActiveEquipAvatarWindow(true);

        avatarSetSelectWindow.SetAvatarSetSelect(nowAvatarSetNumer - 1, nowCharacterClass);
	}

}
