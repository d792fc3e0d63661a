/*
 * Builds and manages the rune stone grid: four lists of slots, one for each equip type
 * eStoneRuneStone1–4, each laid out in its own UITable. SetEodUIRuneStoneCompositionSlotPopup
 * destroys the existing slots and raises a flag. Update turns that flag into creation two frames
 * later, after Unity has finished the deferred Destroy calls. CreateEodUIRuneStoneSlotSecond then
 * instantiates six slots per table from one prefab, passes each its index and equip type, and asks
 * the tables to lay out again. Clicked slots call back into ActiveAllSelectObject and into
 * m_Parent.
 */
using System.Collections.Generic;
using UnityEngine;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Data;

public sealed class EodUIRuneStoneCompositionSlotPopup : MonoBehaviour
{
    /// <summary>
    /// Composition popup that the slots reach through m_Parent.m_Parent when one of them is
    /// clicked.
    /// </summary>
    public EodUIRuneStoneCompositionPopup		    m_Parent									= null;

    public List<EodUIRuneStoneCompositionSlot>      m_BraveryRuneStoneSlotList;

	public List<EodUIRuneStoneCompositionSlot>      m_GuardRuneStoneSlotList;
	
	public List<EodUIRuneStoneCompositionSlot>      m_WisdomRuneStoneSlotList;

	public List<EodUIRuneStoneCompositionSlot>      m_TalentRuneStoneSlotList;

    /// <summary>
    /// Two flags form the delay between deleting slots and creating them; see Update.
    /// </summary>
    private bool							        m_CheckCreateRuneStoneSlotFirst             = false;

	private bool									m_CheckCreateRuneStoneSlotSecond			= false;

    public  UITable                                 m_BraveryRuneStoneTable                     = null;
    
	public  UITable                                 m_GuardRuneStoneTable                       = null;
    
	public  UITable                                 m_WisdomRuneStoneTable                      = null;

	public  UITable                                 m_TalentRuneStoneTable                      = null;

	void Awake()
	{

	}

	void Start()
	{

	}

	/// <summary>
	/// For example, CreateEodUIRuneStoneSlotFirst in frame N sets First. In frame N+1, Second is
	/// still false and First moves to Second. In frame N+2, the slots are created. Checking Second
	/// before First keeps the two steps on different frames.
	/// </summary>
	void Update()
	{
		if(m_CheckCreateRuneStoneSlotSecond == true)
		{
			m_CheckCreateRuneStoneSlotSecond = false;

			CreateEodUIRuneStoneSlotSecond();
		}

        if(m_CheckCreateRuneStoneSlotFirst == true)
        {
			m_CheckCreateRuneStoneSlotFirst						= false;

			m_CheckCreateRuneStoneSlotSecond					= true;
        }
	}

	public void						Initialize()
	{
		InitializeText();
	}

	private void					InitializeText()
	{
	}

	/// <summary>
	/// Destroy is deferred to the end of the frame, but the lists are emptied at once, so no list
	/// ever holds a slot that is about to be destroyed.
	/// </summary>
	private void					DeleteItemSlot()
	{
        foreach (var itemCompositionSlot in m_BraveryRuneStoneSlotList)
		{
			Destroy(itemCompositionSlot.gameObject);
		}

		m_BraveryRuneStoneSlotList.Clear();

        foreach (var itemCompositionSlot in m_GuardRuneStoneSlotList)
		{
			Destroy(itemCompositionSlot.gameObject);
		}

		m_GuardRuneStoneSlotList.Clear();

        foreach (var itemCompositionSlot in m_WisdomRuneStoneSlotList)
		{
			Destroy(itemCompositionSlot.gameObject);
		}

		m_WisdomRuneStoneSlotList.Clear();

        foreach (var itemCompositionSlot in m_TalentRuneStoneSlotList)
		{
			Destroy(itemCompositionSlot.gameObject);
		}

		m_TalentRuneStoneSlotList.Clear();
	}

	/// <summary>
	/// Sets both the highlight sprite and the CheckSelectState flag, so a later Initialize on a
	/// slot does not bring back a cleared highlight.
	/// </summary>
	public  void                    ActiveAllSelectObject(bool bCheck)
	{
        foreach (var itemCompositionSlot in m_BraveryRuneStoneSlotList)
		{
            itemCompositionSlot.ActiveSelectObject(bCheck);

            itemCompositionSlot.CheckSelectState                        = bCheck;
		}

        foreach (var itemCompositionSlot in m_GuardRuneStoneSlotList)
		{
            itemCompositionSlot.ActiveSelectObject(bCheck);

            itemCompositionSlot.CheckSelectState                        = bCheck;
		}

        foreach (var itemCompositionSlot in m_WisdomRuneStoneSlotList)
		{
            itemCompositionSlot.ActiveSelectObject(bCheck);

            itemCompositionSlot.CheckSelectState                        = bCheck;
		}

        foreach (var itemCompositionSlot in m_TalentRuneStoneSlotList)
		{
            itemCompositionSlot.ActiveSelectObject(bCheck);

            itemCompositionSlot.CheckSelectState                        = bCheck;
		}
	}

    public  void                    SetEodUIRuneStoneCompositionSlotPopup()
    {
		Initialize();

		CreateEodUIRuneStoneSlotFirst();
    }

    /// <summary>
    /// The old slots are deleted now; the new ones are built only after the delay in Update.
    /// </summary>
    public  void                    CreateEodUIRuneStoneSlotFirst()
	{
		DeleteItemSlot();

		m_CheckCreateRuneStoneSlotFirst							= true;
	}

	public  void                    CreateEodUIRuneStoneSlotSecond()
	{
		eEquipType eType                                            = eEquipType.eStoneRuneStone1;


		//  룬스톤 슬롯
		GameObject itemCompositionMaterialSlotPrefab                = EodUIManager.Get.CreateSubUI("RuneStoneCompositionSlot");

		if (itemCompositionMaterialSlotPrefab == null)
		{
			return;
		}

		// The loop index becomes the slot index, and the slot maps it to a grade: 0 gives
		// StoneRuneStone1 and 5 gives StoneRuneStone6.
		for (int i = 0; i < 6; ++i)
		{
			GameObject propItemCompositionMaterialSlot				= NGUITools.AddChild(m_BraveryRuneStoneTable.gameObject, itemCompositionMaterialSlotPrefab);

			EodUIRuneStoneCompositionSlot prefabSlot                = propItemCompositionMaterialSlot.GetComponent<EodUIRuneStoneCompositionSlot>();

			// The slot is filled before its transform is reset; filling does not depend on
			// position.
			prefabSlot.SetEodUIRuneStoneCompositionSlot(this, i, eType);

			prefabSlot.transform.localPosition						= Vector3.zero;

			prefabSlot.transform.localRotation						= Quaternion.identity;

			prefabSlot.transform.localScale							= Vector3.one;

			m_BraveryRuneStoneSlotList.Add(prefabSlot);

			// repositionNow only asks the UITable to lay out its children again on its own next
			// update.
			m_BraveryRuneStoneTable.repositionNow					= true;
		}

		m_BraveryRuneStoneTable.repositionNow						= true;

		// The same steps repeat for the other three tables, with equip types 2, 3 and 4 in turn.
		eType                                                       = eEquipType.eStoneRuneStone2;

		for (int i = 0; i < 6; ++i)
		{
			GameObject propItemCompositionMaterialSlot				= NGUITools.AddChild(m_GuardRuneStoneTable.gameObject, itemCompositionMaterialSlotPrefab);

			EodUIRuneStoneCompositionSlot prefabSlot                = propItemCompositionMaterialSlot.GetComponent<EodUIRuneStoneCompositionSlot>();

			prefabSlot.SetEodUIRuneStoneCompositionSlot(this, i, eType);
            
			prefabSlot.transform.localPosition						= Vector3.zero;

			prefabSlot.transform.localRotation						= Quaternion.identity;

			prefabSlot.transform.localScale							= Vector3.one;

			m_GuardRuneStoneSlotList.Add(prefabSlot);

			m_GuardRuneStoneTable.repositionNow						= true;
		}

		m_GuardRuneStoneTable.repositionNow							= true;

		eType                                                       = eEquipType.eStoneRuneStone3;

		for (int i = 0; i < 6; ++i)
		{
			GameObject propItemCompositionMaterialSlot				= NGUITools.AddChild(m_WisdomRuneStoneTable.gameObject, itemCompositionMaterialSlotPrefab);

			EodUIRuneStoneCompositionSlot prefabSlot                = propItemCompositionMaterialSlot.GetComponent<EodUIRuneStoneCompositionSlot>();

			prefabSlot.SetEodUIRuneStoneCompositionSlot(this, i, eType);

			prefabSlot.transform.localPosition						= Vector3.zero;

			prefabSlot.transform.localRotation						= Quaternion.identity;

			prefabSlot.transform.localScale							= Vector3.one;

			m_WisdomRuneStoneSlotList.Add(prefabSlot);

			m_WisdomRuneStoneTable.repositionNow					= true;
		}

		m_WisdomRuneStoneTable.repositionNow						= true;

		eType                                                       = eEquipType.eStoneRuneStone4;

		for (int i = 0; i < 6; ++i)
		{
			GameObject propItemCompositionMaterialSlot				= NGUITools.AddChild(m_TalentRuneStoneTable.gameObject, itemCompositionMaterialSlotPrefab);

			EodUIRuneStoneCompositionSlot prefabSlot                = propItemCompositionMaterialSlot.GetComponent<EodUIRuneStoneCompositionSlot>();

			prefabSlot.SetEodUIRuneStoneCompositionSlot(this, i, eType);

			prefabSlot.transform.localPosition						= Vector3.zero;

			prefabSlot.transform.localRotation						= Quaternion.identity;

			prefabSlot.transform.localScale							= Vector3.one;

			m_TalentRuneStoneSlotList.Add(prefabSlot);

			m_TalentRuneStoneTable.repositionNow					= true;
		}

		m_TalentRuneStoneTable.repositionNow						= true;
	}

	public void						OnClose()
	{

	}
}
