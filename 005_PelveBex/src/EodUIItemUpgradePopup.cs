/*
 * Drives the smithy's item-upgrade panel. SetItemUpgradePopup takes the owning smithy and an
 * optional item, resets every caption from the text table, and then shows either the upgrade
 * controls or the select-an-item hint. Selecting an item also raises a flag that Update acts on in
 * a later frame, destroying the material slot objects. SendNetworkItemUpgradeTest shows a waiting
 * overlay that a coroutine removes again. The success effect and the result popup are spawned as
 * children of this panel, and the result popup pushes the ItemUpgradingPopup UI state. Button
 * handlers forward confirm, cancel and close to the parent smithy or the result popup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Client.Define;
using PelveBex.EvilOfDarkness.GameDatascript;

//---------------------------------------------------------------------//
//	class	: EodUIItemUpgradePopup.
//---------------------------------------------------------------------//
public sealed class EodUIItemUpgradePopup : MonoBehaviour
{
    //---------------------------------------------------------------------//
    //	Variables.
    //---------------------------------------------------------------------//
    public EodUISmithy                                  m_Parent = null;
    public UITable                                      m_UItable = null;

    public GameObject                                   m_DetailInfoBtnObject = null;
    /// <summary>
    /// Slot that shows the item being upgraded; its m_itemInfo, not this class's m_itemInfo, gates
    /// the OK button and supplies the instance ID for the upgrade request.
    /// </summary>
    public EodUIUpgradeItemSlot                         m_UpgradeItemSlot = null;
    /// <summary>
    /// Child panel toggled by ActiveUpgradeItemAddOptionPopup; it must carry an
    /// EodUIUpgradeItemAddOptionPopup component, which is refreshed each time the panel is shown.
    /// </summary>
    public GameObject                                   m_UpgradeItemAddOptionPopup = null;
    public GameObject                                   m_ItemUpgradeMaterialMng = null;
    public GameObject                                   m_BtnItemUpgradeSuccessRateRevision = null;
    public GameObject                                   m_ButtonRoot = null;
    /// <summary>
    /// Instance of the success-effect prefab created by CreateUpgradeSuccessFx; DestroyEffect
    /// destroys it and sets this field back to null.
    /// </summary>
    public GameObject                                   m_UpgradeSuccesFx = null;

    //-----------------------------------------
    public PelveBex.EvilOfDarkness.Data.ItemInfo      m_itemInfo = null;

    //-----------------------------------------
    public UILabel                                      m_LabelMainTitle = null;
    public UILabel                                      m_LabelItemUpgradeResultTitle = null;
    public UILabel                                      m_LabelUpgradeItemSelectDesc = null;
    public UILabel                                      m_LabelUpgradeItemAbilityDesc = null;
    public UILabel                                      m_LabelUpgradeSuccessRateDesc = null;
    public UILabel                                      m_LabelItemUpgradePriceDesc = null;
    public UILabel                                      m_LabelUpgradeSuccessRateValue = null;
    public UILabel                                      m_LabelItemUpgradePriceValue = null;
    public UILabel                                      m_LabelAddBasicOptionAbility = null;
    public UILabel                                      m_LabelAddRandomOptionAbility = null;
    public UILabel                                      m_LabelAddSocketOptionAbility = null;
    public UILabel                                      m_LabelItemUpgradeMax = null;
    public UILabel                                      m_LabelItemUpgradeOK = null;
    public UILabel                                      m_LabelItemUpgradeCancel = null;

    /// <summary>
    /// Instance ID of the item being upgraded: set to 0 by Initialize and copied from the upgrade
    /// slot's item in SendNetworkItemUpgradeTest.
    /// </summary>
    public ulong                                        m_UptradeItemInstanceID = 0;

    /// <summary>
    /// Result popup created by CreateItemUpgradeSuccessFinalFX, kept so
    /// OnClickItemUpgradePopupClose can forward the close to it.
    /// </summary>
    EodUIItemUpgradeResult                              m_itemUpgradPopup = null;

    /// <summary>
    /// Two-stage request flags for the material slot list: CreateItemUpgradeMaterialSlotListFirst
    /// sets the first one, and Update turns it into the second one a frame later.
    /// </summary>
    bool m_CheckCreateItemUpgradeMaterialSlotFirst      = false;
    bool m_CheckCreateItemUpgradeMaterialSlotSecond     = false;

    /// <summary>
    /// Material slot components whose GameObjects this panel destroys in
    /// DeleteItemUpgradeMaterialSlotList; the list is emptied afterwards so no destroyed slot stays
    /// referenced.
    /// </summary>
    public List<EodUIItemUpgradeMaterialSlot>           m_ItemUpgradeMaterialSlotList = new List<EodUIItemUpgradeMaterialSlot>();

    //---------------------------------------------------------------------//
    //	Unity function.
    //---------------------------------------------------------------------//
    //  Awake.
    //---------------------------------------------------------------------//
    void Awake( )
    {

    } // Awake( )


    //---------------------------------------------------------------------//
    //  Start.
    //---------------------------------------------------------------------//
    void Start( )
    {

    } // Start( )


    //---------------------------------------------------------------------//
    //  Update.
    //---------------------------------------------------------------------//
    void Update( )
    {
        // The second flag is checked before the first, so a second flag raised by the block below
        // survives the current frame and is cleared on the next Update. Trace: a request in frame
        // N, slots deleted and second flag set in frame N+1, second flag cleared in frame N+2.
        if( m_CheckCreateItemUpgradeMaterialSlotSecond )
        {
            m_CheckCreateItemUpgradeMaterialSlotSecond = false;
        }

        if( m_CheckCreateItemUpgradeMaterialSlotFirst )
        {
            m_CheckCreateItemUpgradeMaterialSlotFirst = false;

            // The slots are destroyed on the Update after the request rather than inside
            // SetItemUpgradePopup, and Destroy itself only takes effect at the end of that frame.
            DeleteItemUpgradeMaterialSlotList();

            m_CheckCreateItemUpgradeMaterialSlotSecond = true;
        }
    } // Update( )
    //---------------------------------------------------------------------//
    //  Function.
    //---------------------------------------------------------------------//
    //  Initialize.
    //---------------------------------------------------------------------//
    public void Initialize( )
    {
        // Resets every caption and the instance ID but leaves m_itemInfo and m_Parent alone;
        // SetItemUpgradePopup sets those around this call.
        InitializeText( );

        m_UptradeItemInstanceID = 0;
    } // Initialize( )


    //---------------------------------------------------------------------//
    //  InitializeText.
    //---------------------------------------------------------------------//
    void InitializeText( )
    {
        // All labels are blanked first, so any label not reassigned below ends up empty rather
        // than keeping older text. This covers the success-rate and price values, the add-option
        // ability lines and the max label.
        m_LabelMainTitle.text                   = String.Empty;
        m_LabelItemUpgradeResultTitle.text      = String.Empty;
        m_LabelUpgradeItemSelectDesc.text       = String.Empty;
        m_LabelUpgradeItemAbilityDesc.text      = String.Empty;
        m_LabelUpgradeSuccessRateDesc.text      = String.Empty;
        m_LabelItemUpgradePriceDesc.text        = String.Empty;
        m_LabelUpgradeSuccessRateValue.text     = String.Empty;
        m_LabelItemUpgradePriceValue.text       = String.Empty;
        m_LabelAddBasicOptionAbility.text       = String.Empty;
        m_LabelAddRandomOptionAbility.text      = String.Empty;
        m_LabelAddSocketOptionAbility.text      = String.Empty;
        m_LabelItemUpgradeMax.text              = String.Empty;
        m_LabelItemUpgradeOK.text               = String.Empty;
        m_LabelItemUpgradeCancel.text           = String.Empty;

        // Captions come from the text table in the current language; the same key fills both the
        // main title and the OK button.
        m_LabelMainTitle.text                   = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21080 );               // 업 그 레 이 드.
        m_LabelItemUpgradeResultTitle.text      = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21087 );               // [010e4d] 업그레이드 결과.

        m_LabelUpgradeItemSelectDesc.text       = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 44 );                  // [010e4d] 업그레이드 할 장비를 선택 해 주세요.
        m_LabelUpgradeItemAbilityDesc.text      = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 47 );                  // [010e4d] 장비를 선택하면 어빌리티 정보가 표시됩니다.

        m_LabelUpgradeSuccessRateDesc.text      = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21088 );               // [010e4d] 업그레이드 성공 확률
        m_LabelItemUpgradePriceDesc.text        = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21089 );               // [010e4d] 장비 업그레이드 비용
        m_LabelItemUpgradeOK.text               = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21080 );               // 업 그 레 이 드.
        m_LabelItemUpgradeCancel.text           = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21086 );               // 취소.
    } // InitializeText( )


    //---------------------------------------------------------------------//
    //  DeleteItemUpgradeMaterialSlotList.
    //---------------------------------------------------------------------//
    public void DeleteItemUpgradeMaterialSlotList()
    {
        foreach( EodUIItemUpgradeMaterialSlot _Item in m_ItemUpgradeMaterialSlotList )
        {
            Destroy( _Item.gameObject );
        }

        // Clearing happens after the loop, not inside it, because a list cannot be modified while
        // foreach enumerates it.
        m_ItemUpgradeMaterialSlotList.Clear();
    } // DeleteItemUpgradeMaterialSlotList( )



    //---------------------------------------------------------------------//
    //  DeleteUpgradeSucessFx.
    //---------------------------------------------------------------------//
    public void DeleteUpgradeSuccessFx( float fAddDelay )
    {
        // Spawns the result popup at once and schedules DestroyEffect after fAddDelay seconds.
        // Invoke finds the method by its name string, so renaming DestroyEffect stops the effect
        // from being removed, with no compile error.
        CreateItemUpgradeSuccessFinalFX( );
        Invoke( "DestroyEffect", fAddDelay );
    } // DeleteUpgradeSucessFx( )
    //---------------------------------------------------------------------//
    //  DestroyEffect.
    //---------------------------------------------------------------------//
    void DestroyEffect( )
    {
        Destroy( m_UpgradeSuccesFx );
        m_UpgradeSuccesFx = null;
    } // DestroyEffect( )
    //---------------------------------------------------------------------//
    //  ActiveDetailInfoBtnObject.
    //---------------------------------------------------------------------//
    public void ActiveDetailInfoBtnObject( bool bCheck )
    {
        NGUITools.SetActive( m_DetailInfoBtnObject, bCheck );
    } // ActiveDetailInfoBtnObject( )


    //---------------------------------------------------------------------//
    //  CreateItemUpgradeSucessFinalFX.
    //---------------------------------------------------------------------//
    public void CreateItemUpgradeSuccessFinalFX()
    {
        // Prepare the result event popup.
        GameObject pGameObject = EodUIManager.Get.CreateSubUI( "ItemUpgradeResult" );
        // CreateSubUI may return null; then no popup is made and the UI state is not entered.
        if( null == pGameObject )
            return;

        // NGUITools.AddChild instantiates the returned object under this panel and returns the new
        // copy, which is the object configured below.
        GameObject pParentObject = NGUITools.AddChild( gameObject, pGameObject );

        // The instance must carry EodUIItemUpgradeResult; the component is remembered for the
        // close handler.
        m_itemUpgradPopup = pParentObject.GetComponent<EodUIItemUpgradeResult>( );

        // Passes the currently selected item, so the result popup shows whatever m_itemInfo holds
        // at this moment.
        m_itemUpgradPopup.SetSelectRegistrationPopup( m_itemInfo);

        // Enters the ItemUpgradingPopup state; EodUIItemUpgradeResult.OnClose calls OutState to
        // leave it.
        EodStateManager.Get.InState( eStatePosition.ItemUpgradingPopup );

        // Resetting the local transform after AddChild places the popup at the panel's origin,
        // with no rotation and unit scale.
        pParentObject.transform.localPosition = Vector3.zero;
        pParentObject.transform.localRotation = Quaternion.identity;
        pParentObject.transform.localScale = Vector3.one;
    } // CreateItemUpgradeSucessFinalFX( )
    //---------------------------------------------------------------------//
    //  CreateUpgradeSucessFx.
    //---------------------------------------------------------------------//
    public void CreateUpgradeSuccessFx( )
    {
        GameObject pEffect = null;
        // Path is relative to a Resources folder and has no file extension, as Resources.Load
        // expects.
        string filePath = "GameData/UI/Smithy/EodUIItemUpgrade_Succes_FX";

        pEffect = Resources.Load( filePath ) as GameObject;

        // If the prefab fails to load, nothing is created and m_UpgradeSuccesFx keeps its previous
        // value.
        if( pEffect != null )
        {
            m_UpgradeSuccesFx = NGUITools.AddChild( gameObject, pEffect );
            // The effect's animator gets a back reference to this panel and an extra 0.5 second
            // delay. The prefab must have an ItemUpgradeEffectAnimator on itself or on a child.
            m_UpgradeSuccesFx.GetComponentInChildren<ItemUpgradeEffectAnimator>( ).SetParentObject( this );
            m_UpgradeSuccesFx.GetComponentInChildren<ItemUpgradeEffectAnimator>( ).AddDelay( 0.5f );

            m_UpgradeSuccesFx.transform.localPosition = Vector3.zero;
            m_UpgradeSuccesFx.transform.localRotation = Quaternion.identity;
            m_UpgradeSuccesFx.transform.localScale = Vector3.one;
        }
    } // CreateUpgradeSuccessFx( )
    //---------------------------------------------------------------------//
    //  CreateItemUpgradeMaterialSlotListFirst.
    //---------------------------------------------------------------------//
    public void CreateItemUpgradeMaterialSlotListFirst( )
    {
        // Only raises the flag; Update clears the slot list on the next frame.
        m_CheckCreateItemUpgradeMaterialSlotFirst = true;
    } // CreateItemUpgradeMaterialSlotListFirst( )


    //---------------------------------------------------------------------//
    //  ActiveItemUpgradeMaterialMngObject.
    //---------------------------------------------------------------------//
    void ActiveItemUpgradeMaterialMngObject( bool bCheck )
    {
        NGUITools.SetActive( m_ItemUpgradeMaterialMng, bCheck );
    } // ActiveItemUpgradeMaterialMngObject( )


    //---------------------------------------------------------------------//
    //  ActiveUpgradeItemSlotObject.
    //---------------------------------------------------------------------//
    void ActiveUpgradeItemSlotObject( bool bCheck )
    {
        // Needs m_UpgradeItemSlot assigned, since its gameObject is read here.
        NGUITools.SetActive( m_UpgradeItemSlot.gameObject, bCheck );
    } // ActiveUpgradeItemSlotObject( )


    //---------------------------------------------------------------------//
    //  ActiveItemUpgradeDescription.
    //---------------------------------------------------------------------//
    public void ActiveItemUpgradeDescription( bool bCheck )
    {
        // Both hint labels are shown and hidden together; SetItemUpgradePopup shows them only when
        // no item is selected.
        NGUITools.SetActive( m_LabelUpgradeItemSelectDesc.gameObject, bCheck );
        NGUITools.SetActive( m_LabelUpgradeItemAbilityDesc.gameObject, bCheck );
    } // ActiveItemUpgradeDescription( )


    //---------------------------------------------------------------------//
    //  ActiveButtonItemUpgradeSuccessRateRevision.
    //---------------------------------------------------------------------//
    public void ActiveButtonItemUpgradeSuccessRateRevision( bool bCheck )
    {
        NGUITools.SetActive( m_BtnItemUpgradeSuccessRateRevision, bCheck );
    } // ActiveButtonItemUpgradeSuccessRateRevision( )


    //---------------------------------------------------------------------//
    //  ActiveUpgradeItemAddOptionPopup.
    //---------------------------------------------------------------------//
    public void ActiveUpgradeItemAddOptionPopup( bool bCheck )
    {
        NGUITools.SetActive( m_UpgradeItemAddOptionPopup, bCheck );

        // The add-option popup is refreshed only when shown, so hiding it leaves its contents
        // untouched.
        if( bCheck )
        {
            m_UpgradeItemAddOptionPopup.GetComponent<EodUIUpgradeItemAddOptionPopup>( ).SetUpgradeItemAddOptionPopup( );
        }
    } // ActiveUpgradeItemAddOptionPopup( )


    //---------------------------------------------------------------------//
    //  ActiveButtonRoot.
    //---------------------------------------------------------------------//
    public void ActiveButtonRoot( bool bCheck )
    {
        NGUITools.SetActive( m_ButtonRoot, bCheck );
    } // ActiveButtonRoot( )


    //---------------------------------------------------------------------//
    //  SetItemUpgradePopup.
    //---------------------------------------------------------------------//
    public void SetItemUpgradePopup( EodUISmithy pParent = null, PelveBex.EvilOfDarkness.Data.ItemInfo pItem = null )
    {
        // The parent is stored first because cancel, confirm and slot refresh all reach the smithy
        // through m_Parent.
        m_Parent = pParent;

        Initialize( );

        m_itemInfo = pItem;

        // These two are hidden in both branches; the add-option popup comes back only through
        // OnClickUpgradeResultDetail.
        ActiveButtonItemUpgradeSuccessRateRevision( false );
        ActiveUpgradeItemAddOptionPopup( false );

        // A non-null item switches to upgrade mode: controls visible, hints hidden, material slots
        // cleared on the next frame and the upgrade slot filled. A null item reverses every
        // toggle, so only the select hint remains.
        if( pItem != null )
        {
            ActiveButtonRoot( true );
            ActiveDetailInfoBtnObject( true );
            ActiveItemUpgradeMaterialMngObject( true );
            ActiveUpgradeItemSlotObject( true );
            ActiveItemUpgradeDescription( false );
            CreateItemUpgradeMaterialSlotListFirst( );
            SetItemUpgradeInfo( pItem );
        }
        else
        {
            ActiveButtonRoot( false );
            ActiveDetailInfoBtnObject( false );
            ActiveItemUpgradeMaterialMngObject( false );
            ActiveUpgradeItemSlotObject( false );
            ActiveItemUpgradeDescription( true );
        }
    } // SetItemUpgradePopup( )


    //---------------------------------------------------------------------//
    //  SetItemUpgradeInfo.
    //---------------------------------------------------------------------//
    public void SetItemUpgradeInfo( PelveBex.EvilOfDarkness.Data.ItemInfo pItem )
    {
        // Hands this panel and the item to the upgrade slot; OK and the upgrade request later read
        // the slot's m_itemInfo rather than this panel's.
        m_UpgradeItemSlot.SetUpgradeItemSlot( this, pItem );
    } // SetItemUpgradeInfo( )


    //---------------------------------------------------------------------//
    //  ResetSmithyItemSlotInfo.
    //---------------------------------------------------------------------//
    public void ResetSmithyItemSlotInfo( ulong nID )
    {
        // Every slot whose item ID equals nID is refreshed, not only the first match; this needs
        // m_Parent set and an m_itemInfo on each slot in the list.
        foreach( EodUISmithyItemSlot _Item in m_Parent.m_SmithyItemSlotList )
        {
            if( _Item.m_itemInfo.ID == nID )
            {
                _Item.SetSmithyItemSlot( );
            }
        }
    } // ResetSmithyItemSlotInfo( )


    //---------------------------------------------------------------------//
    //  OnClose.
    //---------------------------------------------------------------------//
    public void OnClose()
    {
    } // OnClose( )
    //---------------------------------------------------------------------//
    //  OnClickItemUpgradeSucessRateRevision
    //---------------------------------------------------------------------//
    public void OnClickItemUpgradeSuccessRateRevision()
    {
    } // OnClickItemUpgradeSucessRateRevision( )


    //---------------------------------------------------------------------//
    //  OnClickItemUpgradeOK.
    //---------------------------------------------------------------------//
    public void OnClickItemUpgradeOK()
    {
        // Confirm does nothing until the upgrade slot holds an item; the parent smithy creates the
        // confirmation popup itself.
        if( m_UpgradeItemSlot.m_itemInfo != null )
        {
            m_Parent.CreateItemUpgradeConfirmPopup();
        }
    } // OnClickItemUpgradeOK( )


    //---------------------------------------------------------------------//
    //  OnClickItemUpgradeCancel.
    //---------------------------------------------------------------------//
    public void OnClickItemUpgradeCancel()
    {
        // Clearing m_itemInfo and then passing it makes SetItemUpgradePopup take its null branch
        // while keeping the same parent.
        m_itemInfo = null;
        SetItemUpgradePopup( m_Parent, m_itemInfo );
        // Also clears the selection state on every slot in the smithy list, so no item appears
        // chosen.
        m_Parent.ActiveAllSmithyItemSlotSelectState( false );
    } // OnClickItemUpgradeCancel( )


    //---------------------------------------------------------------------//
    //  OnClickItemUpgradePopupClose.
    //---------------------------------------------------------------------//
    public void OnClickItemUpgradePopupClose()
    {
        // Forwards to the result popup, which destroys its own GameObject; once that destruction
        // has happened, Unity's overloaded null check makes this field compare equal to null.
        if( m_itemUpgradPopup != null )
            m_itemUpgradPopup.OnClickItemUpgradePopupClose();
    } // OnClickItemUpgradePopupClose( )


    //---------------------------------------------------------------------//
    //  OnClickUpgradeResultDetail.
    //---------------------------------------------------------------------//
    public void OnClickUpgradeResultDetail()
    {
        // Showing the add-option popup also refreshes its contents through
        // ActiveUpgradeItemAddOptionPopup.
        ActiveUpgradeItemAddOptionPopup( true );
    } // OnClickUpgradeResultDetail( )


    //---------------------------------------------------------------------//
    //	SendNetworkItemUpgradeTest.
    //---------------------------------------------------------------------//
    public void SendNetworkItemUpgradeTest()
    {
        // Puts up the waiting overlay first; OnCompleteItemUpgrade is what removes it.
        EodUIManager.Get.CreateWaitingUI( true, true, true );

		// Reads the ID from the upgrade slot's item, so this must run only while that slot holds
		// an item.
		m_UptradeItemInstanceID = m_UpgradeItemSlot.m_itemInfo.ID;
		OnTransferItemUpgrade();
    } // SendNetworkItemUpgradeTest( )


    //---------------------------------------------------------------------//
    //  OnTransferItemUpgrade.
    //---------------------------------------------------------------------//
    void OnTransferItemUpgrade()
    {
        // The coroutine runs on this MonoBehaviour, so it stops if this object is destroyed or
        // deactivated before it finishes, and the overlay would then stay up.
        StartCoroutine(OnCompleteItemUpgrade());
    } // OnTransferItemUpgrade( )


    //---------------------------------------------------------------------//
    //	OnCompleteItemUpgrade.
    //---------------------------------------------------------------------//
    IEnumerator OnCompleteItemUpgrade( )
    {
        // A zero-second wait still suspends the coroutine, so the overlay is removed on a later
        // frame rather than inside the call that created it.
        yield return new WaitForSeconds(0f);

        EodUIManager.Get.RemoveWaitingUI( );
        yield return null;
    } // OnCompleteItemUpgrade( ) 


    
} // EodUIItemUpgradePopup
