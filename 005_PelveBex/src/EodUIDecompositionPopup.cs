/*
 * Runs the smithy's decomposition popup: it shows the items picked for decomposition as slots in a
 * scrolling table, a row of six material slots, and a detail panel when a single item is picked.
 * The parent smithy calls SetDecompositionPopup to reset it, then AddDecompositionItem and
 * DeleteDecompositionItem as items are picked and unpicked. Each change asks for the material row
 * to be rebuilt, and Update builds it on a later frame. Pressing decompose opens the parent's
 * confirm popup. The completion path removes the waiting UI and plays a success effect that is
 * destroyed after a delay.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.GameDatascript;

using Item = PelveBex.EvilOfDarkness.Define.Item;

public sealed class EodUIDecompositionPopup : MonoBehaviour
{
    #region UIData

    public EodUISmithy m_Parent;

    public GameObject m_DecompositionMaterialMng;
    public GameObject m_SelectItemDetailInfoRoot;
    public GameObject m_ButtonManager;
    public GameObject m_DecompositionSuccesFx;

    public UILabel m_LabelMainTitle;
    public UILabel m_LabelDecompositionResultTitle;
    public UILabel m_LabelDecompositionSelectDesc;
    public UILabel m_LabelDecompositionResultDesc;
    public UILabel m_LabelSelectItemName;
    public UILabel m_LabelSelectItemWarPowerDesc;
    public UILabel m_LabelSelectItemUpgradeDesc;
    public UILabel m_LabelSelectItemWarPowerValue;
    public UILabel m_LabelSelectItemUpgradeValue;

    public UITable m_UItable;
    public UIPanel m_DecompositionScrollPanel;

    public UITable m_MaterialTable;

    /// <summary>
    /// Picked-item slots in pick order; index 0 is the one read by the single-item equip check in
    /// OnClickDecomposition.
    /// </summary>
    public List< EodUIDecompositionItemSlot > m_DecompositionSlotList = new List< EodUIDecompositionItemSlot >();
    public List< EodUIDecompositionMaterialSlot > m_DecompositionMaterialList = new List< EodUIDecompositionMaterialSlot >();

    /// <summary>
    /// Scroll position and clip offset captured in Awake, so that CreateSmithyItemSlot can scroll
    /// the list back to its first view each time an item is added.
    /// </summary>
    public Vector3 m_ItemScrollPos;
    public Vector2 m_vecScrollPos;
    #endregion

    /// <summary>
    /// Handshake for the deferred material rebuild. A request sets First. The next Update clears
    /// it, sets Second and builds. The Update after that clears Second.
    /// </summary>
    private bool m_CheckCreateDecompositionItemSlotFirst = false;
    private bool m_CheckCreateDecompositionItemSlotSecond = false;

    /// <summary>
    /// While true, the item table is asked to reposition on every frame, not just once.
    /// </summary>
    public bool m_UpdateReposition = false;

    private void Awake()
    {
        m_ItemScrollPos = m_DecompositionScrollPanel.transform.localPosition;

        m_vecScrollPos.x = m_DecompositionScrollPanel.clipOffset.x;
        m_vecScrollPos.y = m_DecompositionScrollPanel.clipOffset.y;
    }

    private void Start()
    {

    }

    /// <summary>
    /// Second is tested before First, so a Second set on this frame is only cleared on the next
    /// frame. Many rebuild requests made in one frame collapse into a single build.
    /// </summary>
    private void Update()
    {
        if( m_UpdateReposition == true )
        {
            m_UItable.repositionNow = true;
        }

        if( m_CheckCreateDecompositionItemSlotSecond == true )
        {
            m_CheckCreateDecompositionItemSlotSecond = false;
        }

        if( m_CheckCreateDecompositionItemSlotFirst == true )
        {
            m_CheckCreateDecompositionItemSlotFirst = false;
            m_CheckCreateDecompositionItemSlotSecond = true;

            // Building on a later frame than the request lets the old material slots finish being
            // destroyed first, because Object.Destroy only takes effect at the end of the frame.
            CreateCreateDecompositionItemSlotList();
        }
    }

    /// <summary>
    /// Buttons start hidden; SetDecompositionPopup turns them back on when it is given an item.
    /// </summary>
    public void Initialize()
    {
        InitializeText();

        ActiveButtonManager(false);
    }


    /// <summary>
    /// All nine labels are blanked, but only six are refilled from the text table. The item name,
    /// war power value and upgrade value stay empty until SetSelectItemDetailInfo runs.
    /// </summary>
    private void InitializeText()
    {
        m_LabelMainTitle.text = string.Empty;
        m_LabelDecompositionResultTitle.text = string.Empty;
        m_LabelDecompositionSelectDesc.text = string.Empty;
        m_LabelDecompositionResultDesc.text = string.Empty;
        m_LabelSelectItemName.text = string.Empty;
        m_LabelSelectItemWarPowerDesc.text = string.Empty;
        m_LabelSelectItemUpgradeDesc.text = string.Empty;
        m_LabelSelectItemWarPowerValue.text = string.Empty;
        m_LabelSelectItemUpgradeValue.text = string.Empty;

        m_LabelMainTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21079);
        m_LabelDecompositionResultTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21083);
        m_LabelDecompositionSelectDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(44);
        m_LabelDecompositionResultDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(45);
        m_LabelSelectItemWarPowerDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21094);
        m_LabelSelectItemUpgradeDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21080);
    }

    private void DeleteItemSlot()
    {
        for( int i = 0; i < m_DecompositionSlotList.Count; ++i )
        {
            Object.Destroy( m_DecompositionSlotList[i].gameObject );
        }
        m_DecompositionSlotList.Clear();
    }

    /// <summary>
    /// Invoke looks up DestroyEffect by its string name, so renaming that method stops the effect
    /// from being removed, with no compile error.
    /// </summary>
    public void DeleteDecompositionSuccessFx( float fAddDelay )
    {
        Invoke( "DestroyEffect", fAddDelay );
    }

    /// <summary>
    /// Destroys and forgets every material slot; CreateCreateDecompositionItemSlotListFirst calls
    /// it before asking for a new set of six.
    /// </summary>
    public void DeleteDecompositionItemSlotList()
    {
        for( int i = 0; i < m_DecompositionMaterialList.Count; ++i )
        {
            Object.Destroy( m_DecompositionMaterialList[i].gameObject );
        }
        m_DecompositionMaterialList.Clear();
    }

    void DestroyEffect()
    {
        Object.Destroy( m_DecompositionSuccesFx );
        m_DecompositionSuccesFx = null;
    }

    /// <summary>
    /// Loads the effect prefab from Resources and adds it as a child at the popup's origin. It
    /// gives the animator this popup and a 0.5 second delay, so the animator can later call
    /// DeleteDecompositionSuccessFx. If the prefab does not load, no effect is created and the
    /// field keeps its old value.
    /// </summary>
    public void CreateDecompositionSuccessFx()
    {
        GameObject eodIncoResource = null;

        string ResourcePath = "GameData/UI/Smithy/EodUIDecomposition_FX";
        eodIncoResource = Resources.Load(ResourcePath) as GameObject;

        if (null != eodIncoResource)
        {
            m_DecompositionSuccesFx = NGUITools.AddChild(gameObject, eodIncoResource);
            m_DecompositionSuccesFx.GetComponentInChildren<ItemDecompositionEffectAnimator>().SetParentObject(this);
            m_DecompositionSuccesFx.GetComponentInChildren<ItemDecompositionEffectAnimator>().AddDelay(0.5f);
            m_DecompositionSuccesFx.transform.localPosition = Vector3.zero;
            m_DecompositionSuccesFx.transform.localRotation = Quaternion.identity;
            m_DecompositionSuccesFx.transform.localScale = Vector3.one;
        }
    }

    public void CreateCreateDecompositionItemSlotListFirst()
    {
        DeleteDecompositionItemSlotList();

        m_CheckCreateDecompositionItemSlotFirst = true;
    }

    /// <summary>
    /// Builds six material slots from the template that CreateSubUI returns, which
    /// NGUITools.AddChild copies under the material table. If there is no template, nothing is
    /// built. Called on its own, without the clearing step, it appends six more slots to the list.
    /// </summary>
    public void CreateCreateDecompositionItemSlotList()
    {
        GameObject decompositionMaterialSlot = EodUIManager.Get.CreateSubUI("DecompositionMaterialSlot");
        if (decompositionMaterialSlot == null)
        {
            return;
        }

        for (int i = 0; i < 6; ++i)
        {
            GameObject decompositionMaterialSlotObject = NGUITools.AddChild(m_MaterialTable.gameObject, decompositionMaterialSlot);
            EodUIDecompositionMaterialSlot decompositionMaterialSlotComponent = decompositionMaterialSlotObject.GetComponent<EodUIDecompositionMaterialSlot>();
            decompositionMaterialSlotComponent.transform.localPosition = Vector3.zero;
            decompositionMaterialSlotComponent.transform.localRotation = Quaternion.identity;
            decompositionMaterialSlotComponent.transform.localScale = Vector3.one;

            m_DecompositionMaterialList.Add( decompositionMaterialSlotComponent);
            m_MaterialTable.repositionNow = true;
        }

        m_MaterialTable.repositionNow = true;
    }

    public void ActiveButtonManager(bool bCheck)
    {
        NGUITools.SetActive(m_ButtonManager, bCheck);
    }

    public void ActiveDecompositionDescription(bool bCheck)
    {
        NGUITools.SetActive(m_LabelDecompositionSelectDesc.gameObject, bCheck);
        NGUITools.SetActive(m_LabelDecompositionResultDesc.gameObject, bCheck);
    }

    public void ActiveSelectItemDetailInfoRoot(bool bCheck)
    {
        NGUITools.SetActive(m_SelectItemDetailInfoRoot, bCheck);
    }

    private void ActiveDecompositionMaterialMngObject(bool bCheck)
    {
        NGUITools.SetActive(m_DecompositionMaterialMng, bCheck);
    }

    /// <summary>
    /// With an item, enters the picked state and adds that item's slot. Without one, it goes back
    /// to the empty state: the description is shown, and the buttons, material row and detail panel
    /// are hidden. In both cases the old item slots are destroyed first.
    /// </summary>
    public void SetDecompositionPopup(EodUISmithy pParent, ItemInfo pItem = null)
    {
        m_Parent = pParent;

        Initialize();

        DeleteItemSlot();

        if (pItem != null)
        {
            ActiveButtonManager(true);
            ActiveDecompositionMaterialMngObject(true);

            CreateSmithyItemSlot(pItem);
        }
        else
        {
            ActiveButtonManager(false);
            ActiveDecompositionMaterialMngObject(false);

            ActiveDecompositionDescription(true);
            ActiveSelectItemDetailInfoRoot(false);
        }
    }

    /// <summary>
    /// Fills the detail panel's three values. The name comes from nGeneralCode, the war power text
    /// from the parent's m_ItemInfo grade, and the upgrade text from nUpgradeLv.
    /// </summary>
    public void SetSelectItemDetailInfo(int nGeneralCode, int nUpgradeLv)
    {
        SetSelectItemName(nGeneralCode);
        SetSelectItemWarPower();
        SetSelectItemUpgrade(nUpgradeLv);
    }

    public void SetSelectItemName(int nGeneralCode)
    {
        m_LabelSelectItemName.text = string.Empty;

        // When the item table has no row for the code, the name label is left blank.
        PelveBex.EvilOfDarkness.GameDatascript.Item ItemData = EodGameDatascriptManager.Get.ItemTable.GetData(nGeneralCode);
        if (ItemData != null)
        {
            m_LabelSelectItemName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(ItemData.nameTextKey);
        }
        else
        {

        }
    }


    public void SetSelectItemWarPower()
    {
        m_LabelSelectItemWarPowerValue.text = string.Empty;

        // The grade shown comes from the parent smithy's current item, not from a code passed in.
        // A null item, or a grade outside the six cases, leaves the label blank.
        if (m_Parent.m_ItemInfo != null)
        {
            switch (m_Parent.m_ItemInfo.ItemGrade)
            {
                //잡동품
                case Item.eGrade.Junk:
                    m_LabelSelectItemWarPowerValue.text = string.Format("{0}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21065));
                    break;
                //평범
                case Item.eGrade.Normal:
                    m_LabelSelectItemWarPowerValue.text = string.Format("{0}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21066));
                    break;
                //고급
                case Item.eGrade.Magic:
                    m_LabelSelectItemWarPowerValue.text = string.Format("{0}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21067));
                    break;
                //희귀
                case Item.eGrade.Rare:
                    m_LabelSelectItemWarPowerValue.text = string.Format("{0}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21068));
                    break;
                //전설
                case Item.eGrade.Unique:
                    m_LabelSelectItemWarPowerValue.text = string.Format("{0}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21069));
                    break;
                //영웅
                case Item.eGrade.Legend:
                    m_LabelSelectItemWarPowerValue.text = string.Format("{0}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21070));
                    break;
            }
        }
    }

    public void SetSelectItemUpgrade(int nUpgradeLv)
    {
        m_LabelSelectItemUpgradeValue.text = string.Empty;

        // Prefixes the level with a plus sign, so 3 becomes "+3" and 0 becomes "+0".
        m_LabelSelectItemUpgradeValue.text = string.Format("+{0}", nUpgradeLv);
    }

    /// <summary>
    /// Resets the scroll view, then adds one slot for pItem to the item table. If the slot template
    /// cannot be created, the method returns before anything is added.
    /// </summary>
    public void CreateSmithyItemSlot(ItemInfo pItem)
    {
        m_DecompositionScrollPanel.transform.localPosition = m_ItemScrollPos;
        m_DecompositionScrollPanel.clipOffset = m_vecScrollPos;

        GameObject smithyItemSlot = EodUIManager.Get.CreateSubUI("DecompositionItemSlot");
        if (smithyItemSlot == null)
        {
            return;
        }

        if ( pItem != null)
        {
            ActiveButtonManager(true);
            ActiveDecompositionDescription(false);

            GameObject smithyItemSlotObject = NGUITools.AddChild( m_UItable.gameObject, smithyItemSlot );
            EodUIDecompositionItemSlot smithyItemSlotComponent = smithyItemSlotObject.GetComponent<EodUIDecompositionItemSlot>();

            smithyItemSlotComponent.SetDecompositionItem( this, pItem );
            smithyItemSlotComponent.transform.localRotation = Quaternion.identity;
            smithyItemSlotComponent.transform.localScale = Vector3.one;

            m_DecompositionSlotList.Add( smithyItemSlotComponent );

            // The detail panel only opens for the first picked item, and only while the parent's
            // m_ChecboxItemSelectDecomposition is unchecked. Later items leave it as it is.
            if( m_DecompositionSlotList.Count == 1 && m_Parent.m_ChecboxItemSelectDecomposition.value == false )
            {
                ActiveSelectItemDetailInfoRoot( true );
                SetSelectItemDetailInfo( (int) smithyItemSlotComponent.m_itemInfo.GeneralTypeCode, (int) smithyItemSlotComponent.m_itemInfo.EnhanceLevel );
            }

            // Each added item triggers a new material row on a later frame.
            CreateCreateDecompositionItemSlotListFirst();

            m_UItable.repositionNow = true;
        }

        m_UItable.repositionNow = true;
    }

    public void AddDecompositionItem(ItemInfo pItem)
    {
        CreateSmithyItemSlot(pItem);

        ActiveDecompositionMaterialMngObject(true);
    }

    /// <summary>
    /// Finds the slot whose m_InstanceID equals pItem.ID, removes it, and stops at the first match.
    /// If nothing matches, the list stays unchanged, but the material row is still rebuilt.
    /// </summary>
    public void DeleteDecompositionItem(ItemInfo pItem)
    {
        foreach(EodUIDecompositionItemSlot slot in m_DecompositionSlotList)
        {
            if( slot.m_InstanceID == pItem.ID )
            {
                slot.DeleteDecompositionItemSlot();
                m_DecompositionSlotList.Remove( slot );
                // Leaving the loop right after Remove is needed: continuing a foreach over a List
                // that was just changed throws InvalidOperationException.
                break;
            }
        }

        // Once the last item is removed, the buttons and both description labels are hidden.
        if( m_DecompositionSlotList.Count == 0 )
        {
            ActiveButtonManager( false );
            ActiveDecompositionDescription( false );
        }

        CreateCreateDecompositionItemSlotListFirst();
    }

    public void DeleteSelectDecompositionItemSlot()
    {
        CreateDecompositionSuccessFx();

        ActiveButtonManager( true );
    }
    #region UIButton

    public void OnClose()
    {

    }

    public void OnClickDecomposition()
    {
        // The equip check only applies when exactly one item is picked and the parent's checkbox
        // is unchecked. In that case an equipped item shows an OK message from the text table and
        // stops, before the confirm popup can open.
        if (m_DecompositionSlotList.Count == 1 && m_Parent.m_ChecboxItemSelectDecomposition.isChecked == false)
        {
            if(true == m_DecompositionSlotList[0].m_itemInfo.IsEquipCheck) //장착 여부 체크
            {
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);

                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK,
                EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(43));
                return;
            }
        }

        // With no picked items the button does nothing.
        if(m_DecompositionSlotList.Count > 0)
        {
            m_Parent.CreateEodUIDecompositionConfirmPopup();
        }
    }

    /// <summary>
    /// Calls SetDecompositionPopup without an item to return to the empty state, then clears the
    /// selection marks on the parent smithy's item slots.
    /// </summary>
    public void OnClickDecompositionCancel()
    {
        SetDecompositionPopup(m_Parent);

        m_Parent.ActiveAllSmithyItemSlotSelectState(false);
    }

    #endregion


    /// <summary>
    /// Shows the waiting UI before the transfer; OnCompleteItemDecomposition removes it again.
    /// </summary>
    public void SendNetworkItemDecompositionTest()
    {
        EodUIManager.Get.CreateWaitingUI( true, true, true );

        OnTransferItemDecomposition();
    }

    /// <summary>
    /// Gathers the instance ID of every picked slot's item into a list, then starts the completion
    /// coroutine.
    /// </summary>
    private void OnTransferItemDecomposition()
    {
        List< ulong > listTargetItem = new List<ulong>();

        foreach( EodUIDecompositionItemSlot item in m_DecompositionSlotList )
        {
            listTargetItem.Add( item.m_itemInfo.ID );
        }

        StartCoroutine( OnCompleteItemDecomposition() );
    }

    /// <summary>
    /// Yields once through a zero-second wait, removes the waiting UI, then plays the success
    /// effect and shows the buttons again.
    /// </summary>
    private IEnumerator OnCompleteItemDecomposition()
    {
        yield return new WaitForSeconds(0.0f);

        EodUIManager.Get.RemoveWaitingUI();

        DeleteSelectDecompositionItemSlot();

        yield return null;
    }

}
