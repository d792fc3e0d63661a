/*
 * Keeps a stacked list of system notice rows in a UITable: each call to SetNoticeMsgInfo adds one
 * row, and a row is removed when it calls DeleteNoticeMsgSlot.
 */
using UnityEngine;
using System.Collections.Generic;

public sealed class EodUINoticeMsgInfo : MonoBehaviour
{
	// gameobject
	public UITable m_UItable = null;

	public string m_strNoticeMessage;
	public int m_msgType;

	public List<EodUINoticeMsgInfoSlot> m_noticeMsgInfoSlotList;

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

		m_strNoticeMessage = string.Empty;
		m_msgType = -1;
	}

	void InitializeText()
	{
	}

	/// <summary>
	/// Destroy takes effect at the end of the frame, so the row leaves the list while its object
	/// still exists.
	/// </summary>
	public void DeleteNoticeMsgSlot(EodUINoticeMsgInfoSlot itemSlot)
	{
		UnityEngine.Object.Destroy(itemSlot.gameObject);
		m_noticeMsgInfoSlotList.Remove(itemSlot);
	}

	public void SetNoticeMsgInfo(int nType, string strMsg)
	{
		Initialize();

		m_msgType = nType;

		m_strNoticeMessage = strMsg;

		CreateInNoticeMsgInfoSlot();
	}

	public void CreateInNoticeMsgInfoSlot()
	{
		// If the slot prefab cannot be created, the message is dropped and no row is added.
		GameObject mCreateSlot1 = EodUIManager.Get.CreateSubUI("NoticeMsgInfoSlot");
		if (mCreateSlot1 == null)
			return;

		GameObject newSlot;

		newSlot = NGUITools.AddChild(m_UItable.gameObject, mCreateSlot1);
		EodUINoticeMsgInfoSlot noticeMsgInfoSlot = newSlot.GetComponent<EodUINoticeMsgInfoSlot>();
		noticeMsgInfoSlot.SetNoticeMsgInfoSlot(this, m_msgType, m_strNoticeMessage);
		noticeMsgInfoSlot.transform.localPosition = Vector3.zero;
		noticeMsgInfoSlot.transform.localRotation = Quaternion.identity;
		noticeMsgInfoSlot.transform.localScale = Vector3.one;

		m_noticeMsgInfoSlotList.Add(noticeMsgInfoSlot);
		// Asks the table to lay out its children again so the new row takes its place.
		m_UItable.repositionNow = true;
	}

	public void OnClickClose()
	{
		if (Input.touchCount > 1)
		{
			return;
		}
	}
}
