/*
 * Refreshes every slot in m_AvatarEquipItemSlotList in list order, and each slot looks up its own
 * equipped avatar item. Initialize only runs the empty text setup, and OnClose and the lifecycle
 * methods do nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public sealed class EodUIAvatarEquipItemInfoPopup : MonoBehaviour
{
    public EodUIItemInventory m_Parent;
	public List<EodUIAvatarEquipItemSlot> m_AvatarEquipItemSlotList;


    void Awake ()
    {

    }

    void Start ()
    {

    }

    void Update ()
    {

    }

	public void Initialize()
	{
		InitializeText();
	}

	private void InitializeText()
	{

	}

	/// <summary>
	/// 아바타 장착 아이템 팝업에 관한 시각화 셋팅
	/// </summary>
	public void SetAvatarEquipItemInfoPopup()
	{
		foreach(EodUIAvatarEquipItemSlot data in m_AvatarEquipItemSlotList)
		{
		    data.SetAvatarEquipItemSlot();
		}
	}

    public void OnClose()
    {
    }
}
