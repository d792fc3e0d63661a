/*
 * A slot in the decomposition popup that shows one item. SetDecompositionItem resets the slot and
 * stores the parent and info. For a non-null info, it records the item ID, writes the +level
 * label, loads the icon and grade background, lights the grade pips and hides the rune stone
 * socket slots. DeleteDecompositionItemSlot shrinks the slot, destroys it and flags the parent to
 * reposition. Showing the slot clears the label and the instance ID.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PelveBex.EvilOfDarkness;
using static PelveBex.EvilOfDarkness.TableEnum;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Client.Define;

using GameDatascript = PelveBex.EvilOfDarkness.GameDatascript;
using ClientDefine = PelveBex.EvilOfDarkness.Client.Define;
using eGrade = PelveBex.EvilOfDarkness.Define.Item.eGrade;

public sealed class EodUIDecompositionItemSlot : EodUIBase
{
	#region << Member variable >>
	
	public EodUIDecompositionPopup m_Parent = null;

	public UILabel labelItemUpgradeLevel = null;
	
	public UITexture m_ItemIcon = null;
	public UITexture m_BackgroundIcon = null;
	
	//아이템 등급
	public List<GameObject> m_GradeList = new List<GameObject>();
	
	//아이템 슬롯 리스트
	public List<EodUIItemRuneStoneSocketSlot> m_ItemRuneStoneSocketSlotList = new List<EodUIItemRuneStoneSocketSlot>();
	
	public ItemInfo m_itemInfo = null;
	
	/// <summary>
	/// ID of the displayed item; 0 when the slot is empty.
	/// </summary>
	public ulong m_InstanceID = 0;

	/// <summary>
	/// Seconds used both for the shrink tween and for the wait before destroying.
	/// </summary>
	private float deleteTime = 0.3f;
	#endregion

	#region << Unity Method >>
	// Use this for initialization
	void Awake()
	{
		
	}
	
	// Use this for initialization
	void Start()
	{
		
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}
	#endregion
	
	#region << EodUIDecompositionItemSlot Method >>
	public void Initialize()
	{
		InitializeText();

		m_InstanceID = 0;
	}
	
	private void InitializeText()
	{
		labelItemUpgradeLevel.text = string.Empty;
	}

	public override void SetVisible(bool visible)
	{
		base.SetVisible(visible);
		
		if (true == visible)
		{
			Initialize();
		}
	}
	
	public void DeleteDecompositionItemSlot()
	{
		StartCoroutine(DeleteSlot());
	}
	
	private IEnumerator DeleteSlot()
	{
		// Scaling to (0,1,1) collapses only the width.
		TweenScale.Begin(gameObject, deleteTime, new Vector3(0.0f, 1.0f, 1.0f));
		yield return new WaitForSeconds(deleteTime);
		
		Destroy(gameObject);
		// Destroy takes effect at the end of the frame. Setting the flag again one frame later
		// makes the parent reposition once the object is actually gone.
		m_Parent.m_UpdateReposition = true;
		yield return null;
		m_Parent.m_UpdateReposition = true;
	}
	
	public void SetDecompositionItem(EodUIDecompositionPopup pParent, PelveBex.EvilOfDarkness.Data.ItemInfo pitemInfo)
	{
		Initialize();
		
		m_Parent = pParent;
		m_itemInfo = pitemInfo;
		
		if (null != m_itemInfo)
		{
			m_InstanceID = pitemInfo.ID;

			SetItmeUpgradeLevel();
			SetItemImage();
			SetItemGrade();
			SetItemRuneStoneSocketSlot();
		}
		else
		{
		}
	}
	
	private void SetItmeUpgradeLevel()
	{
		labelItemUpgradeLevel.text = string.Empty;
		// For example, EnhanceLevel 7 shows "+7" and 0 shows "+0".
		labelItemUpgradeLevel.text = string.Format("+{0}", m_itemInfo.EnhanceLevel);
	}
	
	private void SetItemImage()
	{
		string pKey = string.Empty;
		// The background name is derived from the info's ItemGrade.
		pKey = ClientDefine.BackgroundGradeName.GetBackgroundGradeName(m_itemInfo.ItemGrade);
		
		GameDatascript.Item pitemData = EodGameDatascriptManager.Get.ItemTable.GetData((int)m_itemInfo.GeneralTypeCode);
		if (null != pitemData)
		{
			GameDatascript.Image pImageData = EodGameDatascriptManager.Get.ImageTable.GetData(pitemData.iconImageCode);
			if (null != pImageData)
			{
				// The icon path is the image row's filePath plus fileName. The background path is
				// "Image/" plus the grade name.
				SetItemImage(false, pImageData.filePath + pImageData.fileName);
				
				SetItemImage(true, "Image/" + pKey);
			}
			else
			{
			}
		}
		else
		{
		}
		
	}
	
	/// <summary>
	/// Loads "GameData/" plus the path. When the texture does not load, the target widget keeps its
	/// previous texture.
	/// </summary>
	private void SetItemImage(bool backgroundCheck, string filePathName)
	{
		string pPath = "GameData/" + filePathName;
		
		Texture pTexture = EodResourceManager.Get.LoadTexture(pPath);
		if(null == pTexture)
		{
			return;
		}
		
		if(true == backgroundCheck)
		{
			m_BackgroundIcon.mainTexture = pTexture;
		}
		else
		{
			m_ItemIcon.mainTexture = pTexture;
		}
	}
	
	
	private void SetItemGrade()
	{
		// All pips are hidden first, then the first ItemGrade entries are lit; grade 3 turns on
		// indices 0 to 2. A grade larger than m_GradeList.Count throws
		// ArgumentOutOfRangeException.
		foreach(GameObject importGD in m_GradeList)
		{
			NGUITools.SetActive(importGD, false);
		}
		
		if(null != m_itemInfo)
		{
			if(0 < (int)m_itemInfo.ItemGrade)
			{
				for(int i = 0; i < (int)m_itemInfo.ItemGrade; ++i)
				{
					NGUITools.SetActive(m_GradeList[i], true);
				}
			}
		}
		else
		{
		}
	}
	
	/// <summary>
	/// When the item has a table row, every socket slot is hidden. Without a row, the slots keep
	/// their current state.
	/// </summary>
	public void SetItemRuneStoneSocketSlot()
	{
		Item pitemData = EodGameDatascriptManager.Get.ItemTable.GetData((int)m_itemInfo.GeneralTypeCode);
		if (null != pitemData)
		{
			foreach (EodUIItemRuneStoneSocketSlot slotList in m_ItemRuneStoneSocketSlotList)
			{
				NGUITools.SetActive(slotList.gameObject, false);
			}
		}
		else
		{
		}
	}
	
	
	public void OnClose()
	{
		SetVisible(false);
	}
	#endregion
}
