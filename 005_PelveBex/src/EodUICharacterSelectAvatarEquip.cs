/*
 * Controls the avatar-set popup on the character-select screen. SetAvatarSetSelect stores the
 * class, fills the localized labels, and then shows one slot object for each avatar-set row the
 * table returns for that class, hiding the rest. Each shown slot is given the parent screen and
 * its set row, and slot clicks report to that parent directly. OnClose hides the popup through the
 * parent unless more than one finger is touching.
 */
using UnityEngine;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using Character = PelveBex.EvilOfDarkness.Define.Character;

public sealed class EodUICharacterSelectAvatarEquip : MonoBehaviour
{
	public EodUICharacterSelect m_MainParent;

	public UILabel labelSelectItemDesc;
	public UILabel labelBrnClose;

	/// <summary>
	/// Pre-placed slot objects; the list needs at least as many entries as the class has avatar
	/// sets, since slot i is indexed directly.
	/// </summary>
	public List<EodUICharacterSelectAvatarSetSlot> listAvatarSetSlot = new List<EodUICharacterSelectAvatarSetSlot>();

    public int nowAvatarSlotNumber = 0;
    public Character.eClass nowCharacterClass = Character.eClass.Berserker;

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
		labelSelectItemDesc.text = string.Empty;
		labelBrnClose.text = string.Empty;

		labelSelectItemDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(37);
		labelBrnClose.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5036);

    }

    public void InitializeAvatarSetSlot()
    {
        //Set non-active to all avatar set slot.
        foreach (EodUICharacterSelectAvatarSetSlot setAvatarSetSlot in listAvatarSetSlot)
        {
            NGUITools.SetActive(setAvatarSetSlot.gameObject, false);
        }

        // Slot i gets table row i, and the row's setNumber becomes that slot's index, which is the
        // value reported when the slot is clicked.
        List<AvatarSet> currentAvatarSet = EodGameDatascriptManager.Get.AvatarSetTable.GetDatas(nowCharacterClass);

        for (int i = 0; i < currentAvatarSet.Count; i++)
        {
            NGUITools.SetActive(listAvatarSetSlot[i].gameObject, true);
            listAvatarSetSlot[i].SetAvatarSetSlot(m_MainParent, currentAvatarSet[i], currentAvatarSet[i].setNumber);
        }
    }

    public void SetAvatarSetSelect(Character.eClass eCharacterClass)
    {
        nowCharacterClass = eCharacterClass;

        Initialize();

        InitializeAvatarSetSlot();
    }

    /// <summary>
    /// Adds one to the incoming slot number before forwarding it to the parent screen.
    /// </summary>
    public void SetSelectAvatarSet(int nSlotNumber)
    {
        m_MainParent.SetSelectAvatarSet(nSlotNumber+1);
    }

    public void OnClose()
	{
		if (Input.touchCount > 1)
			return;

        m_MainParent.ActiveEquipAvatarWindow(false);
	}

}
