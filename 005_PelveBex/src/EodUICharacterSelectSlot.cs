/*
 * Represents one character slot on the select screen, showing a marker when the slot holds a
 * character. One overload reads the marker from a given info's InstanceID. The other fetches the
 * info by slot index and, when the class table has a row, writes the slot index, class and general
 * type code into that info object. Selection by click or by Left Alt plus a digit highlights the
 * slot, then tells the parent screen.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using Character = PelveBex.EvilOfDarkness.Define.Character;

public sealed class EodUICharacterSelectSlot : MonoBehaviour
{
	public EodUICharacterSelect mainParent;

	public EodUICharacterSelectButtonManager m_characterSelectButtonManager;

	public GameObject markMng;
	
	/// <summary>
	/// Zero-based slot position, used for the data lookup, the shortcut key and the parent
	/// callbacks.
	/// </summary>
	public int m_SlotIndex;
	public int m_GeneralTypeCode;
	public Character.eClass m_ClassType;

	// 캐릭터 슬롯 정보 설정.
	public void SetCharacterSelectSlot(PelveBex.EvilOfDarkness.Data.CharacterInfo currentCharacterInfo)
	{
		InitializeText();

		NGUITools.SetActive(markMng, false);
		
		// Any InstanceID of 0 or more counts as an occupied slot.
		if (currentCharacterInfo.InstanceID > -1)
		{
			NGUITools.SetActive(markMng, true);
		}
	}

	public void SetCharacterSelectSlot()
	{
		InitializeText();
		
		NGUITools.SetActive(markMng, false);
		
		PelveBex.EvilOfDarkness.Data.CharacterInfo currentCharacterInfo = EodDataManager.Get.GetCharacterInfo(m_SlotIndex);
		
		if (currentCharacterInfo != null)
		{
			NGUITools.SetActive(markMng, true);
			
			PelveBex.EvilOfDarkness.GameDatascript.Character characterData = EodGameDatascriptManager.Get.CharacterTable.GetDataByClass(m_ClassType);
			
			if (characterData != null)
			{
				// Writes into the object returned by GetCharacterInfo, so other holders of that
				// object see these values.
				currentCharacterInfo.InstanceID = m_SlotIndex;
				currentCharacterInfo.ClassType = m_ClassType;
				currentCharacterInfo.GeneralTypeCode = m_GeneralTypeCode;
			}
            else
            {
            }
        }
        else
        {
        }
    }

    void InitializeText()
	{
	}
	
	public void OnClickCharacterSelect()
	{
		if (Input.touchCount > 1)
			return;

        // The highlight changes first; the parent then selects the slot and refreshes its data
        // display, in that order.
        m_characterSelectButtonManager.ActiveCharacterSelectObject(m_SlotIndex);

		mainParent.OnSelectCharacter(m_SlotIndex);
		mainParent.SetSelectCharacterDataInfo();
	}

	void Update()
	{
		if (Input.GetKey(KeyCode.LeftAlt))
		{
			// The key name is one above the slot index: slot 0 responds to Alt+1, slot 2 to Alt+3.
			if (Input.GetKeyDown((m_SlotIndex + 1).ToString()))
			{
				OnClickCharacterSelect();
			}
		}
	}
}
