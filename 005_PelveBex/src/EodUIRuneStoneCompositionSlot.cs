/*
 * One cell of the rune stone grid, standing for a single equip type at a single level.
 * SetEodUIRuneStoneCompositionSlot maps slot index 0–5 to grades StoneRuneStone1–6, finds the
 * first table item of that type and grade, and fills the level label, the selected character's
 * owned count and the icons. Clicking a slot at grades 1–5 clears every highlight through the slot
 * popup, highlights this slot and passes its item to the composition popup by way of
 * m_Parent.m_Parent. Grade 6 only shows a message. CheckSelectState is shared with the slot popup
 * so that a highlight and its flag stay in step.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Data;

public sealed class EodUIRuneStoneCompositionSlot : MonoBehaviour
{
    public EodUIRuneStoneCompositionSlotPopup		m_Parent						= null;

    public GameObject							    m_SpriteSelect					= null;

    public UILabel								    m_LabelRuneStoneGrade			= null;

    public UILabel								    m_LabelRuneStoneCount			= null;

    public UITexture							    m_ItemIcon						= null;
	
	public UITexture								m_BackgroundIcon				= null;

	public eEquipType								m_eEquipType					= eEquipType.eNone;

    /// <summary>
    /// Set only by the index switch; it keeps its default when the index is outside 0–5.
    /// </summary>
    private PelveBex.EvilOfDarkness.Define.Item.eGrade m_Grade;

    public Item										m_ItemData						= null;

    private bool									m_CheckSelectState				= false;

    public int								 	    m_SlotIndex						= 0;

    public bool										CheckSelectState				{ get { return m_CheckSelectState;	} set { m_CheckSelectState = value; } }

	void Awake()
	{
		 
	}

	void Start()
	{
        
	}

	void Update()
	{
		
	}

    /// <summary>
    /// The highlight is hidden only when this slot is not marked selected, so re-initializing a
    /// selected slot keeps its highlight.
    /// </summary>
    public void						Initialize()
	{
		InitializeText();

        if(m_CheckSelectState == false)
        {
		    ActiveSelectObject(false);
        }
	}

	private void					InitializeText()
	{
        m_LabelRuneStoneGrade.text								= string.Empty;

        m_LabelRuneStoneCount.text								= string.Empty;
	}

    public void                     ActiveSelectObject(bool bCheck)
    {
        NGUITools.SetActive(m_SpriteSelect, bCheck);
    }

    /// <summary>
    /// Initialize runs first, while the old slot data is still in place, and m_ItemData is cleared
    /// before the lookup. A failed lookup therefore leaves empty labels and not stale ones.
    /// </summary>
    public  void                    SetEodUIRuneStoneCompositionSlot(EodUIRuneStoneCompositionSlotPopup pParent, int nSlot, eEquipType eType)
    {
        Initialize();

        m_Parent												= pParent;

        m_SlotIndex                                             = nSlot;

		m_eEquipType											= eType;

		m_ItemData												= null;
		
		// The character is looked up only as a gate; without a selected character no item is
		// searched for, so the labels stay empty.
		PelveBex.EvilOfDarkness.Data.CharacterInfo CharacterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

		if(CharacterInfo != null)
		{
            // The index alone picks the grade; for example index 2 with eStoneRuneStone4 looks up
            // the first item with that type and grade StoneRuneStone3.
            switch(m_SlotIndex)
            {
                case 0:
                {
                    m_Grade                                     = PelveBex.EvilOfDarkness.Define.Item.eGrade.StoneRuneStone1;

                    m_ItemData									= EodGameDatascriptManager.Get.ItemTable.SearchFirst(m_eEquipType, m_Grade);
                }
                break;

				case 1:
                {
                    m_Grade                                     = PelveBex.EvilOfDarkness.Define.Item.eGrade.StoneRuneStone2;

                    m_ItemData									= EodGameDatascriptManager.Get.ItemTable.SearchFirst(m_eEquipType, m_Grade);
                }
                break;

				case 2:
                {
                    m_Grade                                     = PelveBex.EvilOfDarkness.Define.Item.eGrade.StoneRuneStone3;

                    m_ItemData									= EodGameDatascriptManager.Get.ItemTable.SearchFirst(m_eEquipType, m_Grade);
                }
                break;

				case 3:
                {
                    m_Grade                                     = PelveBex.EvilOfDarkness.Define.Item.eGrade.StoneRuneStone4;

                    m_ItemData									= EodGameDatascriptManager.Get.ItemTable.SearchFirst(m_eEquipType, m_Grade);
                }
                break;

				case 4:
                {
                    m_Grade                                     = PelveBex.EvilOfDarkness.Define.Item.eGrade.StoneRuneStone5;

                    m_ItemData									= EodGameDatascriptManager.Get.ItemTable.SearchFirst(m_eEquipType, m_Grade);
                }
                break;

				case 5:
                {
                    m_Grade                                     = PelveBex.EvilOfDarkness.Define.Item.eGrade.StoneRuneStone6;

                    m_ItemData									= EodGameDatascriptManager.Get.ItemTable.SearchFirst(m_eEquipType, m_Grade);
                }
                break;
            }

			// When no item matches, the labels stay blank and the icons keep their earlier
			// textures.
			if(m_ItemData != null)
			{
                SetRuneStoneGrade();
					
				SetRuneStoneCount();
					
				SetItemImage();
			}
			else
			{
				
			}
		}
		else
		{
			
		}
    }
    
    public void                     SetRuneStoneGrade()
    {
        m_LabelRuneStoneGrade.text								    = string.Empty;

        // Shows the enum's integer value, so the level text follows however eGrade is numbered.
        m_LabelRuneStoneGrade.text								    = string.Format("Lv.{0}", (int)m_Grade);
    }

    /// <summary>
    /// Reads m_ItemData without a null check; SetEodUIRuneStoneCompositionSlot calls it only after
    /// confirming an item was found.
    /// </summary>
    public  void                    SetRuneStoneCount()
    {
        m_LabelRuneStoneCount.text                                  = string.Empty;

        PelveBex.EvilOfDarkness.Data.CharacterInfo CharacterInfo  = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		
        if(CharacterInfo != null)
        {
            int nCount                                              = 0;

            // The count is found by the item's equip type and grade; a character who has none
            // shows 0.
            PelveBex.EvilOfDarkness.Data.ItemInfo ItemInfo        = CharacterInfo.GetWorthesTypeAndGrade(m_ItemData.equipType, m_ItemData.grade);

			if(ItemInfo != null)
			{
				nCount                                                  = ItemInfo.Count;
			}
            
            m_LabelRuneStoneCount.text                              = nCount.ToString();
        }
        else
        {
            
        }
    }

	private void					SetItemImage()
	{
		string strBackgroundGrade							= string.Empty;

        strBackgroundGrade                                  = PelveBex.EvilOfDarkness.Client.Define.BackgroundGradeName.GetBackgroundGradeName(m_ItemData.grade);

		PelveBex.EvilOfDarkness.GameDatascript.Image ImageTable = EodGameDatascriptManager.Get.ImageTable.GetData(m_ItemData.iconImageCode);

		if(ImageTable != null)
		{
            SetItemImage(false, ImageTable.filePath + ImageTable.fileName);

            SetItemImage(true, "Image/" + strBackgroundGrade);
		}
		else
		{
			
		}
	}

    private void					SetItemImage(bool backgroundCheck, string filePathName)
	{
		string strBackgroundGrade								= "GameData/" + filePathName;

		// A null texture returns early and leaves the current icon unchanged.
		Texture LoadTexture										= EodResourceManager.Get.LoadTexture(strBackgroundGrade);

		if(LoadTexture == null)
		{
			return;
		}

        if(backgroundCheck == true)
        {
			m_BackgroundIcon.mainTexture						= LoadTexture;
		}
        else
        {
			m_ItemIcon.mainTexture							= LoadTexture;
        }
	}

	public void						OnClose()
	{

	}

    /// <summary>
    /// Grades 1–5 can be chosen for composition; grade 6 is refused with a message, and any other
    /// grade does nothing.
    /// </summary>
    public  void                    OnClickRuneStoneSlot()
    {
        switch (m_Grade)
        {
			case PelveBex.EvilOfDarkness.Define.Item.eGrade.StoneRuneStone1:
			case PelveBex.EvilOfDarkness.Define.Item.eGrade.StoneRuneStone2:
			case PelveBex.EvilOfDarkness.Define.Item.eGrade.StoneRuneStone3:
			case PelveBex.EvilOfDarkness.Define.Item.eGrade.StoneRuneStone4:
			case PelveBex.EvilOfDarkness.Define.Item.eGrade.StoneRuneStone5:
            {
                // Every slot across all four lists is cleared first, so only one highlight and one
                // CheckSelectState can be true.
                m_Parent.ActiveAllSelectObject(false);

                ActiveSelectObject(true);

                m_CheckSelectState                              = true;

                m_Parent.m_Parent.ActiveCompositionMaterialRoot(true);

                // m_ItemData is passed as it is; a null item still switches the panel into its
                // selected layout.
                m_Parent.m_Parent.SetRuneStoneCompositionInfo(m_ItemData);
            }
            break;

			case PelveBex.EvilOfDarkness.Define.Item.eGrade.StoneRuneStone6:
            {
				EodStateManager.Get.InState(eStatePosition.OkMessageButton);

                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(71)
                                               , null, null, null);
            }
            break;
        }
    }
}
