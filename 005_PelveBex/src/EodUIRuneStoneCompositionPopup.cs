/*
 * Runs the rune stone composition panel, which sits between the smithy and a grid of rune stone
 * slots. SetEodUIRuneStoneCompositionPopup stores the parent, resets the labels and what is shown,
 * and has the slot popup rebuild its grid. A clicked slot calls ActiveCompositionMaterialRoot and
 * SetRuneStoneCompositionInfo here, which store the chosen item and map its equip type to a rune
 * stone type. OnClickCompositionOK checks the selection and the counts, then shows either an OK
 * message or an OK/Cancel confirmation. The confirmation's OK callback leaves the message state
 * and, when offline, runs a coroutine that shows and then removes the waiting UI.
 */
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public sealed class EodUIRuneStoneCompositionPopup : MonoBehaviour
{
    /// <summary>
    /// Smithy that owns this panel; it can be null, because SetEodUIRuneStoneCompositionPopup
    /// defaults its argument to null.
    /// </summary>
    public EodUISmithy						m_Parent							= null;

    public GameObject						m_CompositionMaterialRoot			= null;

    public GameObject						m_ButtonManager						= null;

    public GameObject						m_CompositionSuccesFx				= null;

    public EodUISelectCompositionRuneStoneInfo	m_SelectCompositionRuneStoneInfo	= null;

    public EodUIRuneStoneCompositionSlotPopup m_RuneStoneCompositionSlotPopup = null;

    public EodUIRuneStoneCompositionResultInfo	m_RuneStoneCompositionResultInfo = null;

    public UILabel							m_LabelMainTitle					= null;

    public UILabel							m_LabelRuneStoneCompositionResultTitle = null;

    public UILabel							m_LabelRuneStoneCompositionSelectDesc = null;

    public UILabel							m_LabelRuneStoneCompositionResultDesc = null;

	public UILabel							m_LabelRuneStoneCompositionPriceDesc = null;

	public UILabel							m_LabelRuneStoneCompositionPriceValue = null;

	public UILabel							m_LabelBtnCompositionOK				= null;

	public UILabel							m_LabelBtnCompositionCancel			= null;

	/// <summary>
	/// Material slots whose m_MaterialCountCheck flags gate the OK button; DeleteItemSlot destroys
	/// their GameObjects and empties the list.
	/// </summary>
	public List<EodUIItemCompositionMaterialSlot> m_ItemCompositionMaterialSlotList = new List<EodUIItemCompositionMaterialSlot>();

    public UITable						    m_CompositonMaterialSlotTable		= null;

	/// <summary>
	/// Item picked from the slot grid; while this is null, OnClickCompositionOK returns at once.
	/// </summary>
	private Item								m_SelectRuneStonData				= null;

	/// <summary>
	/// Reset to eNone on every selection; it stays eNone when the item is null or its equip type is
	/// not one of the four rune stone types.
	/// </summary>
	private eRuneStoneType						m_eRuneStoneTypeState				= eRuneStoneType.eNone;

    private bool							    m_CheckCreateItemCompositionMaterialSlotFirst = false;

    private bool								m_CheckCreateItemCompositionMaterialSlotSecond = false;

	void Awake()
	{

	}

	void Start()
	{

	}

	/// <summary>
	/// The flags move on by one frame per Update: a frame with First set clears it and sets Second,
	/// and the next frame clears Second. Second is checked first, so a flag set in one frame is not
	/// also cleared in that same frame.
	/// </summary>
	void Update()
	{
        if (m_CheckCreateItemCompositionMaterialSlotSecond == true)
        {
            m_CheckCreateItemCompositionMaterialSlotSecond = false;
        }

        if (m_CheckCreateItemCompositionMaterialSlotFirst == true)
        {
            m_CheckCreateItemCompositionMaterialSlotFirst                       = false;
            m_CheckCreateItemCompositionMaterialSlotSecond						= true;
        }
	}

	/// <summary>
	/// Returns the panel to its idle look: buttons and material area hidden, and both description
	/// labels shown.
	/// </summary>
	public void						Initialize()
	{
		InitializeText();

		ActiveButtonManager(false);

		ActiveCompositionMaterialRoot(false);

		ActiveLabelRuneStoneCompositionSelectDesc(true);
		
		ActiveLabelRuneStoneCompositionResultDesc(true);
	}

	/// <summary>
	/// Every label is blanked and then filled from the text table by key in the current language;
	/// the price value label is left empty.
	/// </summary>
	private void					InitializeText()
	{
		m_LabelMainTitle.text										= string.Empty;

		m_LabelRuneStoneCompositionResultTitle.text					= string.Empty;

		m_LabelRuneStoneCompositionSelectDesc.text					= string.Empty;

		m_LabelRuneStoneCompositionResultDesc.text					= string.Empty;

		m_LabelRuneStoneCompositionPriceDesc.text					= string.Empty;

		m_LabelRuneStoneCompositionPriceValue.text					= string.Empty;

		m_LabelBtnCompositionOK.text								= string.Empty;

		m_LabelBtnCompositionCancel.text							= string.Empty;

		m_LabelMainTitle.text										= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21081);

		m_LabelRuneStoneCompositionResultTitle.text					= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21115);

		m_LabelRuneStoneCompositionSelectDesc.text					= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(66);

		m_LabelRuneStoneCompositionResultDesc.text					= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(67);

		m_LabelRuneStoneCompositionPriceDesc.text					= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21116);

		m_LabelBtnCompositionOK.text								= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21081);

		m_LabelBtnCompositionCancel.text							= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21086);
	}

	private void					DeleteItemSlot()
	{
		foreach (var itemCompositionSlot in m_ItemCompositionMaterialSlotList)
		{
			Destroy(itemCompositionSlot.gameObject);
		}

		m_ItemCompositionMaterialSlotList.Clear();
	}

    /// <summary>
    /// Invoke finds the method by its name string, so renaming DestroyEffect would stop the effect
    /// being removed, and no compiler error would flag it.
    /// </summary>
    public void DeleteCompositionSuccessFx(float fAddDelay)
    {
        Invoke("DestroyEffect", fAddDelay);
    }

    void DestroyEffect()
    {
        Destroy(m_CompositionSuccesFx);

        // Nulling the field after Destroy means later code sees no live effect.
        m_CompositionSuccesFx = null;
    }

    /// <summary>
    /// Loads the effect prefab from Resources and parents it under this popup. When the prefab is
    /// missing, nothing is shown and m_CompositionSuccesFx keeps its old value.
    /// </summary>
    public void						CreateRuneStoneCompositionSuccessFX()
    {
        GameObject prefab = null;

        string strName = "GameData/UI/Smithy/EodUIRuneStoneComposition_FX";

        prefab = Resources.Load(strName) as GameObject;

        if(prefab != null)
        {
            m_CompositionSuccesFx               = NGUITools.AddChild(gameObject, prefab);

            // The animator gets this popup as its parent and a 0.5 second extra delay.
            m_CompositionSuccesFx.GetComponentInChildren<RuneStoneCompositionEffectAnimator>().SetParentObject(this);
            m_CompositionSuccesFx.GetComponentInChildren<RuneStoneCompositionEffectAnimator>().AddDelay(0.5f);

            // The transform is reset so the effect sits at the popup's origin at unit scale,
            // whatever the prefab stored.
            m_CompositionSuccesFx.transform.localPosition = Vector3.zero;

            m_CompositionSuccesFx.transform.localRotation = Quaternion.identity;

            m_CompositionSuccesFx.transform.localScale = Vector3.one;
        }
        else
        {
            
        }
    }

	/// <summary>
	/// Raises the frame flag that Update steps through, then destroys the current material slots.
	/// </summary>
	public void						CreateCompositionMaterialSlotFirst()
	{
        m_CheckCreateItemCompositionMaterialSlotFirst = true;

        DeleteItemSlot();
	}

	public void						ActiveButtonManager(bool bCheck)
	{
		NGUITools.SetActive(m_ButtonManager, bCheck);
	}

	public void						ActiveCompositionMaterialRoot(bool bCheck)
	{
		// The root's own GameObject is toggled, so all material slots under it appear or disappear
		// together.
		NGUITools.SetActive(m_CompositionMaterialRoot.gameObject, bCheck);
	}

	public void						ActiveLabelRuneStoneCompositionSelectDesc(bool bCheck)
	{
		NGUITools.SetActive(m_LabelRuneStoneCompositionSelectDesc.gameObject, bCheck);
	}

	public void						ActiveLabelRuneStoneCompositionResultDesc(bool bCheck)
	{
		NGUITools.SetActive(m_LabelRuneStoneCompositionResultDesc.gameObject, bCheck);
	}

	/// <summary>
	/// Initialize runs before the slot popup rebuild, so the panel is back in its idle state before
	/// new slots are created.
	/// </summary>
	public void						SetEodUIRuneStoneCompositionPopup(EodUISmithy pParent = null)
	{
		m_Parent												= pParent;

        Initialize();

        m_RuneStoneCompositionSlotPopup.SetEodUIRuneStoneCompositionSlotPopup();
	}

	/// <summary>
	/// Selecting any item, even a null one, shows the buttons and hides both description labels.
	/// </summary>
	public void						SetRuneStoneCompositionInfo(Item pRuneStonData)
	{
		ActiveButtonManager(true);
		
		ActiveLabelRuneStoneCompositionSelectDesc(false);

		ActiveLabelRuneStoneCompositionResultDesc(false);

		m_eRuneStoneTypeState									= eRuneStoneType.eNone;

		m_SelectRuneStonData									= pRuneStonData;

		if(m_SelectRuneStonData != null)
		{
			// Maps the equip type to a rune stone type; for example eStoneRuneStone3 becomes
			// eWisdom. Types not listed leave eNone.
			switch(m_SelectRuneStonData.equipType)
			{
				case eEquipType.eStoneRuneStone1 :
				{
					m_eRuneStoneTypeState						= eRuneStoneType.eBravery;
				}
				break;
			
				case eEquipType.eStoneRuneStone2 :
				{
					m_eRuneStoneTypeState						= eRuneStoneType.eGuard;
				}
				break;

				case eEquipType.eStoneRuneStone3 :
				{
					m_eRuneStoneTypeState						= eRuneStoneType.eWisdom;
				}
				break;

				case eEquipType.eStoneRuneStone4 :
				{
					m_eRuneStoneTypeState						= eRuneStoneType.eTalent;
				}
				break;
			}
		}
		else
		{
			
		}
	}

	/// <summary>
	/// Returns false at the first material slot whose m_MaterialCountCheck is false; an empty list
	/// returns true.
	/// </summary>
	public	bool					CheckRuneStoneCompositionMaterialCount()
	{
		bool bCheck													= true;

        foreach (var itemCompositionSlot in m_ItemCompositionMaterialSlotList)
        {
            if (itemCompositionSlot.m_MaterialCountCheck == false)
            {
                bCheck                              = false;
                
                return bCheck;    
            }
        }

		return	bCheck;
	}

    /// <summary>
    /// Reads only the flag on the selected rune stone info panel.
    /// </summary>
    public bool CheckRuneStoneCount()
    {
        bool bCheck                                             = true;

        //  룬스톤 개수가 0이하일때
        if (m_SelectCompositionRuneStoneInfo.m_MaterialCountCheck == false)
        {
            bCheck                                              = false;
        }

        return bCheck;
    }

	/// <summary>
	/// OK callback of the confirmation: it first leaves the message state that OnClickCompositionOK
	/// entered. When NetworkConnectionState is true, nothing further happens here.
	/// </summary>
	public  void					OnMessageRuneStoneComposition()
	{
		EodStateManager.Get.OutState();
	
		if(EodGameManager.Get.NetworkConnectionState == false)
		{
           	SendNetworkRuneStoneCompositionTest();
		}
	}

    public void OnCancel()
    {
        OnClose();
    }

    public void OnClose()
    {
        EodStateManager.Get.OutState();
    }

	/// <summary>
	/// The checks run in a fixed order: selection, then materials, then the rune stone count. Only
	/// the first failing check is reported, each with its own text key, and a confirmation is asked
	/// for only when all of them pass.
	/// </summary>
	public void OnClickCompositionOK()
	{
		if(m_SelectRuneStonData == null)
		{
			return;
		}

		if(CheckRuneStoneCompositionMaterialCount() == false)
		{
            // The message state is entered before the text is set; with null callbacks, closing
            // the message is handled outside this class.
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);

            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(69)
                                           , null, null, null);

			return;
		}

        if(CheckRuneStoneCount() == false)
        {
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);

            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(70)
                                           , null, null, null);

			return;
        }

		// This state is left again in OnMessageRuneStoneComposition when OK is pressed.
		EodStateManager.Get.InState(eStatePosition.RuneStoneMixMessage);

        EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OKCancel, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(68)
                                       , OnMessageRuneStoneComposition, null, null);
	}

	/// <summary>
	/// Clears every slot's highlight and selected flag, drops the selection, and reruns the full
	/// setup. That setup destroys and recreates all slots in the grid.
	/// </summary>
	public void OnClickCompositionCancel()
	{
        m_RuneStoneCompositionSlotPopup.ActiveAllSelectObject(false);

        ActiveButtonManager(false);

        m_SelectRuneStonData = null;

        SetEodUIRuneStoneCompositionPopup(m_Parent);
	}

	public  void					SendNetworkRuneStoneCompositionTest()
	{
		// Shows the waiting UI, which the coroutine started next removes.
		EodUIManager.Get.CreateWaitingUI(true, true, true);

		OnTransferRuneStoneComposition();
	}

	private void					OnTransferRuneStoneComposition()
	{
		StartCoroutine(OnCompleteRuneStoneComposition());
	}

	private IEnumerator				OnCompleteRuneStoneComposition()
	{
		// A zero-second wait still suspends the coroutine, so the waiting UI is removed on a later
		// frame rather than at once.
		yield return new WaitForSeconds(0.0f);

		EodUIManager.Get.RemoveWaitingUI();

		yield return null;
	}
}
