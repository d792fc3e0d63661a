/*
 * Keeps a short on-screen list of recent chat messages. SetMiniChattingMessage stores the message
 * and, when it is not null, adds a slot under the table, dropping the oldest slot once more than
 * three exist. m_miniChattingMessageSlotList tracks the slots in arrival order, and
 * DeleteMiniChattingMessageSlotList uses it to destroy them all.
 */
using System.Collections.Generic;

using UnityEngine;

using static PelveBex.EvilOfDarkness.TableEnum;

public sealed class EodUIMiniChattingMessage : MonoBehaviour
{
	public UITable					m_UItable									= null;
	
	public CChattingMsgInfo			m_miniMsg									= null;
	public List<EodUIMiniChattingMessageSlot>		m_miniChattingMessageSlotList = new List<EodUIMiniChattingMessageSlot>();		//Mini Chatting Slot List	
	
	// Unity Kit
	void Awake()
	{
	}
	
	void Start()
	{
	}
	
	void Update()
	{			
	}	
	
	// EodUIMiniChattingMessage
	public void Initialize()
	{
		InitializeText();
		m_miniMsg	= null;
	}
	
	private void InitializeText()
	{
	}	
	
	// EodUIMiniChattingMessageSlot Clear
	public void DeleteMiniChattingMessageSlotList()
	{
		foreach(EodUIMiniChattingMessageSlot obj in m_miniChattingMessageSlotList)
		{
			Destroy(obj.gameObject);
		}
		
		m_miniChattingMessageSlotList.Clear();
	}
	
	public void SetMiniChattingMessage(CChattingMsgInfo pMsg)
	{
		// Initialize clears m_miniMsg first, so a null message leaves it null and adds no slot.
		Initialize();
		
		m_miniMsg	= pMsg;
				
		if(null != m_miniMsg)
		{
			CreateMiniChattingMessageSlot();
		}
		else
		{
		}
	}	
	
	public void CreateMiniChattingMessageSlot()
	{
		GameObject obj						= EodUIManager.Get.CreateSubUI("MiniChattingMessageSlot");
		if(null == obj)	
		{	
			return;
		}
		
		// NGUITools.AddChild instantiates the object under the table, and the new slot's transform
		// is then reset to the table's origin.
		GameObject objTable						= NGUITools.AddChild(m_UItable.gameObject, obj);
		EodUIMiniChattingMessageSlot slot		= objTable.GetComponent<EodUIMiniChattingMessageSlot>();

		slot.SetMiniChattingMessage(m_miniMsg);
		
		slot.transform.localPosition		= Vector3.zero;
		slot.transform.localRotation		= Quaternion.identity;
		slot.transform.localScale			= Vector3.one;
		
		m_miniChattingMessageSlotList.Add(slot);
		
		// Caps the list at three. A fourth slot pushes the count to 4, and index 0, the oldest, is
		// destroyed and removed.
		if(3 < m_miniChattingMessageSlotList.Count)
		{
			Destroy(m_miniChattingMessageSlotList[0].gameObject);
			m_miniChattingMessageSlotList.RemoveAt(0);
		}
		
		m_UItable.repositionNow = true;
	}
	
	public void OnClickClose()
	{
		// Pinch
		if(1 < Input.touchCount)
		{
			return;
		}		
	}	
}
