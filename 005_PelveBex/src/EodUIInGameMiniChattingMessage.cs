/*
 * Keeps a short rolling list of chat previews. Each non-null message passed to
 * SetInGameMiniChattingMessage creates a slot prefab under a UITable, and once the list holds more
 * than three slots the oldest is destroyed. DeleteInGameMiniChattingMessageSlotList destroys every
 * slot and empties the list.
 */
using System.Collections.Generic;
using UnityEngine;

public sealed class EodUIInGameMiniChattingMessage : MonoBehaviour
{
    //---------------------------------------------------------
	public UITable m_UItable = null;
	/// <summary>
	/// The oldest slot is at index 0 and the newest at the end, matching the order they were added.
	/// </summary>
	public List<EodUIInGameMiniChattingMessageSlot> m_inGameMiniChattingMessageSlotList = new List<EodUIInGameMiniChattingMessageSlot>();
	public CChattingMsgInfo m_miniMsg;

	// Use this for initialization
	void Awake()
	{
	}

	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}

	//---------------------------------------------------------
	public void DeleteInGameMiniChattingMessageSlotList()
	{
		foreach (EodUIInGameMiniChattingMessageSlot tmp in m_inGameMiniChattingMessageSlotList)
		{
			GameObject.Destroy(tmp.gameObject);
		}
		m_inGameMiniChattingMessageSlotList.Clear();
	}
	public void Initialize()
    {
		//------------------------------
		InitializeText();
		//------------------------------
	}

	private void InitializeText()
    {
	}

	public void SetInGameMiniChattingMessage(CChattingMsgInfo pMsg)
    {

		//--------------------------------
		Initialize();

		//--------------------------------
		m_miniMsg = pMsg;
		if (m_miniMsg != null)
        {
			CreateInGameMiniChattingMessageSlot();
		}
        else
        {

		}
	}

	//-----------
	public void CreateInGameMiniChattingMessageSlot()
	{
		GameObject pRes = EodUIManager.Get.CreateSubUI("InGameMiniChattingMessageSlot");
		// If the prefab lookup fails, nothing is added and the list stays unchanged.
		if (pRes == null)
			return;

		//setprefab
		GameObject pMsgSlot = NGUITools.AddChild(m_UItable.gameObject, pRes);
		EodUIInGameMiniChattingMessageSlot pMsgCon = pMsgSlot.GetComponent<EodUIInGameMiniChattingMessageSlot>();
		pMsgCon.SetInGameMiniChattingMessage(m_miniMsg);

		// The local transform is reset after parenting so each slot starts at the table origin
		// with unit scale; the UITable then positions it.
		pMsgCon.transform.localPosition = Vector3.zero;
		pMsgCon.transform.localRotation = Quaternion.identity;
		pMsgCon.transform.localScale = Vector3.one;

		m_inGameMiniChattingMessageSlotList.Add(pMsgCon);


		// Caps the list at three. Adding a fourth makes Count 4, so the first entry is destroyed
		// and removed, leaving 3.
		if (m_inGameMiniChattingMessageSlotList.Count > 3)
        {
			GameObject.Destroy(m_inGameMiniChattingMessageSlotList[0].gameObject);
			m_inGameMiniChattingMessageSlotList.RemoveAt(0);
		}
		// Makes the table lay out its children again after this add or removal.
		m_UItable.repositionNow = true;
	}

	//---------------------------------------------------------
	public void OnClickClose()
    {
		if (Input.touchCount > 1)
		{
			return;
		}
	}

}
