/*
 * Shows a confirmation popup for breaking one inventory item down into an essence item, then asks
 * the server to do it. SetEodUIInvenSingleDecompositionPopup fills the labels and predicts the
 * essence stack that the result popup later displays. Pressing the decompose button can pass
 * through up to two OK/Cancel prompts, one for an enhanced item and one for grade 5 or above,
 * before SendNetworkDecomposeItem sends the request that OnTransferDecomposeItem fills. On a
 * successful reply the character's inventory is updated and the effect animation plays. After
 * m_EffectDuration seconds, EffectAnimationEnd moves the state manager into the result-popup
 * state.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Protocol.Game;
using static PelveBex.EvilOfDarkness.Protocol.Game.DecomposeItem;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using static PelveBex.EvilOfDarkness.TableEnum;
using PelveBex.EvilOfDarkness.Result;

public sealed class EodUIInvenSingleDecompositionPopup : MonoBehaviour
{
	#region Public Field

	public GameObject m_SourceItemIconSpawn;
	public GameObject m_DestItemIconSpawn;

	/// <summary>
	/// Set by SetSourceItemIcon to the icon spawned under m_SourceItemIconSpawn.
	/// </summary>
	private EodUIInvenItemIcon m_DestItemIcon;
	/// <summary>
	/// Icon spawned under m_DestItemIconSpawn that shows the predicted essence stack.
	/// </summary>
	private EodUIInvenItemIcon m_EssenceItemIcon;

	#region UI

	public UILabel m_LabelItemDecompositionTitle;
	public UILabel m_LabelDestItemSelect;
	public UILabel m_LabelDestItem;
	public UILabel m_LabelEssenceItem;
	public UILabel m_LabelDecompositionTip;
	public UILabel m_LabelBtnItemDecomposition;

	#endregion //UI
	
	#endregion //Public Field

    /// <summary>
    /// Cached in Awake; SuccessDecomposition fires its effect trigger, so this GameObject needs an
    /// Animator.
    /// </summary>
    private Animator m_Animator = null;
    private ItemInfo m_ItemInfo = null;
    /// <summary>
    /// Predicted essence result built by MakeEssenceItem; the essence name label, the destination
    /// icon and the result popup all read it.
    /// </summary>
    private ItemInfo m_EssenceItemInfo = null;
    /// <summary>
    /// Seconds used three ways: as the result popup's timing argument, as the Invoke delay for
    /// EffectAnimationEnd, and as the state manager's stop duration.
    /// </summary>
    public float m_EffectDuration = 2.0f;

    /// <summary>
    /// Owner panel; SuccessDecomposition creates the result popup on its own m_Parent.
    /// </summary>
    private EodUIInvenSelectItemInfo m_Parent = null;
	/// <summary>
	/// Handler fetched in SendNetworkDecomposeItem and replaced on every send.
	/// </summary>
	private DecomposeItemEvent decomposeItemEvent = null;

	private void Awake() 
	{
        m_Animator = GetComponent<Animator>();
	}
	
	private void Start () 
	{

	}
	
	private void Update () 
	{
	}

	#region Initialize

	public void Initialize()
	{
		InitializeText();
	}

	private void InitializeText()
	{
        // Labels are cleared first, then filled from the current-language text table; the title
        // and the button share one text key.
        m_LabelItemDecompositionTitle.text = string.Empty;
        m_LabelDestItemSelect.text = string.Empty;
        m_LabelDecompositionTip.text = string.Empty;
        m_LabelBtnItemDecomposition.text = string.Empty;

        m_LabelItemDecompositionTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5083);
        m_LabelBtnItemDecomposition.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5083);
        m_LabelDestItemSelect.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5084);
        m_LabelDecompositionTip.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(99);
	}

	#endregion //Initialize
	
	public void OnClose()
	{

	}



    /// <summary>
    /// Must be called with the item before any click handler runs, because those handlers read
    /// m_ItemInfo directly. MakeEssenceItem has to come before SetEssenceName and SetDestItemIcon
    /// because both read m_EssenceItemInfo. With a null item only the text is reset, and m_ItemInfo
    /// becomes null.
    /// </summary>
    public void SetEodUIInvenSingleDecompositionPopup(EodUIInvenSelectItemInfo parent, ItemInfo itemInfo)
    {
        Initialize();
        m_ItemInfo = itemInfo;
        m_Parent = parent;

        if (itemInfo != null)
        {
            MakeEssenceItem();
            SetItemName();
            SetEssenceName();
            SetSourceItemIcon(m_ItemInfo);
            SetDestItemIcon(m_EssenceItemInfo);
        }
        else
        {

        }
    }

    private void SetSourceItemIcon(ItemInfo itemInfo)
    {
        GameObject uiunit = EodUIManager.Get.CreateSubUI("InvenItemIcon");
        if (uiunit == null)
        {
            return;
        }

        // Hides the placeholder textures on both spawn points. SetDestItemIcon does not do this,
        // so it relies on this call running first. If CreateSubUI returned null, the placeholders
        // stay visible.
        m_SourceItemIconSpawn.GetComponent<UITexture>().enabled = false;
        m_DestItemIconSpawn.GetComponent<UITexture>().enabled = false;

        // NGUITools.AddChild instantiates the prefab as a child of the spawn point, so the icon
        // takes its place in that hierarchy.
        GameObject spawnedUI = NGUITools.AddChild(m_SourceItemIconSpawn, uiunit);
        m_DestItemIcon = spawnedUI.GetComponent<EodUIInvenItemIcon>();

        m_DestItemIcon.SetEodUIInvenItemIcon(itemInfo);
    }

    private void SetDestItemIcon(ItemInfo itemInfo)
    {
        GameObject uiunit = EodUIManager.Get.CreateSubUI("InvenItemIcon");
        if (uiunit == null)
        {
            return;
        }
        GameObject spawnedUI = NGUITools.AddChild(m_DestItemIconSpawn, uiunit);
        m_EssenceItemIcon = spawnedUI.GetComponent<EodUIInvenItemIcon>();

        m_EssenceItemIcon.SetEodUIInvenItemIcon(itemInfo);
    }

	#region OnClick
	
	public void OnClickItemDecomposition()
	{
		// Ignores the press while more than one finger is on the screen; every click handler here
		// uses the same guard.
		if (Input.touchCount > 1)
		{
			return;
		}

        // Enhanced items get an extra OK/Cancel prompt, with text key 106 formatted with the
        // level. OK continues to the grade check and Cancel does nothing; without enhancement the
        // grade check runs at once.
        if (m_ItemInfo.EnhanceLevel > 0)
        {
            string text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(106), m_ItemInfo.EnhanceLevel);
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OKCancel, text, OnMessageItemGradeCheck, OnMessageDecompositionCancel, null);
        }
        else 
        {
            OnMessageItemGradeCheck();
        }
	}
    public void OnClickClose()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        // Leaves the current state in the state manager; no local cleanup happens here.
        EodStateManager.Get.OutState();
    }

    public void OnClickGuide()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        // 아직 생성되지 않았을 경우, 생성한다.
        EodUIGuidebook guidebook = EodUIManager.Get.GenerateUIUnit("Guidebook", null) as EodUIGuidebook;
        if (guidebook != null)
        {
            // The Guidebook state is entered before the guidebook is shown and linked to its
            // category.
            EodStateManager.Get.InState(eStatePosition.Guidebook);
            guidebook.SetVisible(true);
            guidebook.LinkGuideCatagory(1004002);
        }
    }

    #endregion //OnClick

    #region PopupOK

    private void OnMessageItemGradeCheck()
    {
        // Grade 5 or higher asks for a further confirmation. After the enhancement prompt, the
        // player can therefore see two prompts in a row, and each one enters an OkMessageButton
        // state.
        if ((int)m_ItemInfo.ItemGrade >= 5)
        {
            string text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(107), (int)m_ItemInfo.ItemGrade);
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OKCancel, text, OnMessageDecompositionOK, OnMessageDecompositionCancel, null);
        }
        else
        {
            OnMessageDecompositionOK();
        }
    }

    private void OnMessageDecompositionOK()
    {
        SendNetworkDecomposeItem();
    }

    private void OnMessageDecompositionCancel()
    {

    }

    #endregion //PopupOK

    #region EssenceItem

    /// <summary>
    /// Predicts the essence reward by walking from the item row to its decomposition row and then
    /// to the essence item row. All three table rows are dereferenced directly, so they must exist.
    /// </summary>
    private void MakeEssenceItem()
    {
        //아이템의 분해 코드 얻어옴.

        PelveBex.EvilOfDarkness.GameDatascript.Item item = EodGameDatascriptManager.Get.ItemTable.GetData((int)m_ItemInfo.GeneralTypeCode);
        PelveBex.EvilOfDarkness.GameDatascript.ItemDecompose decompose = EodGameDatascriptManager.Get.ItemDecomposeTable.GetData(item.decompositionCode);
        PelveBex.EvilOfDarkness.GameDatascript.Item essenceItem = EodGameDatascriptManager.Get.ItemTable.GetData(decompose.decompositionItemCode);

        // The bonus is EnhanceLevel^1.7 × 1.25, truncated by the int cast. For example, level 3
        // gives 3^1.7 ≈ 6.47, × 1.25 ≈ 8.09, so 8 is added to the row's base itemCount; level 1
        // adds 1 and level 0 adds nothing.
        int itemCount = (int)((Mathf.Pow(m_ItemInfo.EnhanceLevel, 1.7f) * 1.25f));
        int result = itemCount + decompose.itemCount;

        ItemInfo information = new ItemInfo();
        information.GeneralTypeCode = essenceItem.generalTypeCode;
        information.EquipType = essenceItem.equipType;
        information.Count = result;

        m_EssenceItemInfo = information;

    }

    #endregion //EssenceItem

    #region SetText

    private void SetItemName()
    {
        PelveBex.EvilOfDarkness.GameDatascript.Item item = EodGameDatascriptManager.Get.ItemTable.GetData((int)m_ItemInfo.GeneralTypeCode);
        if (item != null)
        {
            // Newlines in the table name are removed so the name shows on one line; SetEssenceName
            // keeps them.
            string no_Nback = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(item.nameTextKey).Replace("\n", string.Empty);
            m_LabelDestItem.text = no_Nback;
        }
        else
        {
        }
    }

    private void SetEssenceName()
    {
        PelveBex.EvilOfDarkness.GameDatascript.Item item = EodGameDatascriptManager.Get.ItemTable.GetData((int)m_EssenceItemInfo.GeneralTypeCode);
        if (item != null)
        {
            m_LabelEssenceItem.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(item.nameTextKey);
        }
        else
        {
        }
    }

    #endregion //SetText

    #region Decomposition

    /// <summary>
    /// Runs only after a successful server reply. The result popup receives the client-side
    /// prediction in m_EssenceItemInfo, not the server's essenceAmount.
    /// </summary>
    private void SuccessDecomposition()
    {
        m_Parent.m_Parent.CreateResultPopup(m_EssenceItemInfo, EodUIInvenSelectItemInfo.eItemProccessType.eDecomposition, m_EffectDuration);
        
        m_Animator.SetTrigger("SingleDecomposition_01");
        // Invoke finds EffectAnimationEnd by its name string, so renaming that method breaks the
        // hand-off to the result popup.
        Invoke("EffectAnimationEnd", m_EffectDuration);

        // Holds the state manager stopped for the effect's length; EffectAnimationEnd releases it
        // by passing 0.
        EodStateManager.Get.SetStopState(m_EffectDuration);
    }

    private void EffectAnimationEnd()
    {
        EodStateManager.Get.SetStopState(0f);
        // Two states are left before the result-popup state is entered, so the number of OutState
        // calls must match the states open at this point.
        EodStateManager.Get.OutState();
        EodStateManager.Get.OutState();
        EodStateManager.Get.InState(eStatePosition.InvenWorkResultPopup);
    }
 
    #endregion //Decomposition

    #region Send & Receive Netwrok


    private void SendNetworkDecomposeItem()
    {
        // The waiting overlay stays until OnCompleteDecomposeItem removes it, whatever the result.
        EodUIManager.Get.CreateWaitingUI(true,true,true);

        decomposeItemEvent = EodNetworkManager.Get.GetEventHandlerTest<DecomposeItemEvent>(eProtocolCode.DECOMPOSE_ITEM_REQUEST);
        decomposeItemEvent.OnTransfer = OnTransferDecomposeItem;
        decomposeItemEvent.OnComplete = OnCompleteDecomposeItem;
        decomposeItemEvent.Transfer();
    }

    private void OnTransferDecomposeItem(PelveBex.EvilOfDarkness.Protocol.Game.DecomposeItem.Request request)
    {
        CAutoLoginAccount aDATA = new CAutoLoginAccount();

        // Fields are filled only when the saved auto-login account loads; otherwise the request
        // goes out as the handler created it. ulong.Parse throws if the stored number is not
        // numeric.
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, aDATA))
        {
            request.authenticationNumber = ulong.Parse(aDATA.strAutoLoginNumber);

            // Either way, items ends up as a fresh one-element array, so exactly one item ID is
            // sent.
            if (request.items == null)
            {
                request.items = new ulong[1];
            }
            else
            {
                request.items = null;
                request.items = new ulong[1];
            }

            CharacterInfo character = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            request.characterId = character.CharacterID;
            request.items[0] = m_ItemInfo.ID; //분해할 아이템의 아이디

        }
        else
        {
        }
    }

    private void OnCompleteDecomposeItem(int result, PelveBex.EvilOfDarkness.Protocol.Game.DecomposeItem.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();
        // Only result 0, with a non-null response and non-null decomposedItems, changes anything;
        // every other outcome just removes the waiting UI.
        switch (result)
        {
            case 0:
                if (response != null)
                {
                    if (response.decomposedItems != null)
                    {
                        CharacterInfo Character = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
                        ItemDecompose decompose = EodGameDatascriptManager.Get.ItemDecomposeTable.GetData(m_ItemInfo.ItemData.decompositionCode);
                        if (decompose != null)
                        {
                            // The essence added to the character is the server's essenceAmount,
                            // which can differ from the count shown in this popup.
                            Character.AddWorthesItemCount(decompose.decompositionItemCode, response.essenceAmount, false);
                        }
                        // Only the first returned ID is looked up and removed, matching the single
                        // ID that was sent.
                        ItemInfo item = Character.FindItem(response.decomposedItems[0]);
                        Character.ItemRack.Remove(item);

                        // Runs before the quest update, so the effect and the result popup start
                        // first.
                        SuccessDecomposition();

                        //분해 장비 획득 퀘스트            
                        EodQuestManager.Get.SetState(eQuestKindType.ItemDecompose, EodQuestEvent.eQuestState.Completed);
                    }
                    else
                    {
                    }
                }
                else
                {

                }
                break;
        }
        if (PelveBex.EvilOfDarkness.Result.Common.IsValid(result))
        {
        }
    }

    #endregion //Send & Receive Netwrok
}
