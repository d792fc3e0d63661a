/*
 * Drives a popup that combines two inventory items into one through a server request. The caller
 * opens it with SetEodUIInvenCompositionPopup for the main item. That call fills the labels,
 * places the main item's icon and derives a gold cost from the item's grade. SetReosurceItemInfo
 * then supplies the material item and fades in the compose button. Pressing the button checks gold
 * against the cost, after any discount event, and asks for confirmation; on OK a ComposeItemEvent
 * is sent with both item IDs. A successful reply removes both items, charges the gold, opens the
 * parent's result popup and leaves this popup's state once the effect duration has passed.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PelveBex;
using PelveBex.EvilOfDarkness.Data;
using static PelveBex.EvilOfDarkness.Define.Character;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using static PelveBex.EvilOfDarkness.Protocol.Game.ComposeItem;
using PelveBex.EvilOfDarkness.Result;

public sealed class EodUIInvenCompositionPopup : MonoBehaviour
{
	/// <summary>
	/// Spawn points that receive the main and material item icons as children.
	/// </summary>
	public GameObject	m_SourceItemIconSpawn;
	public GameObject	m_DestItemIconSpawn;
	/// <summary>
	/// Shown only while a gold discount event applies; it holds m_LabelEventValue.
	/// </summary>
	public GameObject	m_ServiceEventObject;
	
	/// <summary>
	/// Hidden by Initialize and shown by ButtonActive; OnClickComposition reads its active state to
	/// tell whether a material item has been chosen.
	/// </summary>
	public GameObject	m_BtnComposition;
	public UILabel		m_LabelTitleName;
	public UILabel		m_LabelCompositionItemSelect;
	public UILabel		m_LabelItemCompositionTip;
	public UILabel		m_LabelMainItem;
	public UILabel		m_LabelResourceItem;
	public UILabel		m_LabelCompositionDesc1;
	public UILabel		m_LabelCompositionDesc2;
	public UILabel		m_LabelCompositionDesc3;
	public UILabel		m_LabelBtnItemComposition;
	public UILabel		m_LabelBtnCompositionCostValue;	
	public UILabel		m_LabelEventValue;

	// 합성 연출 Duration
	public float m_EffectDuration = 2f;

	private EodUIInvenItemIcon	m_InvenSourceItemIcon;
	private EodUIInvenItemIcon	m_InvenDestItemIcon;
	private Animator			m_Animator;

    /// <summary>
    /// Undiscounted cost from SetCompositionCost; each place that shows or charges the price
    /// applies the discount event to this value itself.
    /// </summary>
    private int                 m_CompositionCost;

	// parent
	private EodUIItemInventory m_Parent;

	// ItemInfo
	private ItemInfo m_ItemInfo;
	/// <summary>
	/// Set by SetReosurceItemInfo; with m_ItemInfo it supplies the compositee and compositor IDs of
	/// the request, and both are removed from the item rack on success.
	/// </summary>
	private ItemInfo m_ResourceItemInfo;

	private ComposeItemEvent	composeItemEvent = null;


	private void Awake()
	{
		// Animator on the same GameObject; SuccessComposition fires the composition trigger on it.
		m_Animator = GetComponent<Animator>();
	}

	// Use this for initialization
	private void Start () 
	{
	
	}
	
	// Update is called once per frame
    private void Update () 
	{
	
	}

	/// <summary>
	/// Hiding the button means a reopened popup needs a new material item before composing.
	/// </summary>
	public void Initialize()
	{
		InitializeText();
		m_BtnComposition.SetActive(false);
	}

	/// <summary>
	/// Labels are cleared, then filled from the text table by numeric ID in the current language.
	/// </summary>
	private void InitializeText()
	{
		m_LabelTitleName.text = string.Empty;
		m_LabelCompositionItemSelect.text = string.Empty;
		m_LabelItemCompositionTip.text = string.Empty;
		m_LabelMainItem.text = string.Empty;
		m_LabelResourceItem.text = string.Empty;
		m_LabelBtnItemComposition.text = string.Empty;

		m_LabelTitleName.text						= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5109);
		m_LabelCompositionItemSelect.text			= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5110);
		m_LabelItemCompositionTip.text				= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5111);
		m_LabelMainItem.text						= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5112);
		m_LabelResourceItem.text					= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5113);
		m_LabelCompositionDesc1.text				= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(124);
		m_LabelCompositionDesc2.text				= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(125);
		m_LabelCompositionDesc3.text				= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(126);
		m_LabelBtnItemComposition.text				= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5109);
	}

	/// <summary>
	/// The cost is computed before SetSerivceEvent because the event label shows the discounted
	/// m_CompositionCost. With a null item only the texts are reset and the button hidden.
	/// </summary>
	public void SetEodUIInvenCompositionPopup( EodUIItemInventory parent, ItemInfo itemInfo )
	{
		m_ItemInfo = itemInfo;
		m_Parent = parent;

		Initialize();

		if ( itemInfo != null )
		{
			SetSourceItemIcon(itemInfo);
			SetCompositionCost();
			SetSerivceEvent();
		}
	}

	/// <summary>
	/// A null material is ignored, so the stored material and the button state stay as they were.
	/// </summary>
	public void SetReosurceItemInfo(ItemInfo resourceItemInfo)
	{
		if (resourceItemInfo == null) {
			return;
		}

		SetDestItemIcon(resourceItemInfo);

		m_ResourceItemInfo = resourceItemInfo;

		// Fades the button in over 0.2 seconds.
		StartCoroutine(ButtonActive(0.2f));
	}

	// 이벤트
	private void SetSerivceEvent()
	{
		CharacterInfo charInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		GameServiceData ev = charInfo.gameServiceInfo.FindEvent(eGameServiceEventType.ItemCompositeGoldDiscount);
		if ( ev != null )
		{
			m_ServiceEventObject.SetActive(true);

			// If PercentToRatio returns 0.2, the factor is 0.8 and a base cost of 900 becomes 720;
			// the int cast drops any fraction.
			double cost = 1.0d - MathUtility.PercentToRatio(ev.parameter);
			int sale = (int)(m_CompositionCost * cost);

			// Shows the event percentage and the discounted price with thousands separators.
			m_LabelEventValue.text = string.Format("이벤트 DC {0}%\n{1:#,##0}", ev.parameter, sale);
		}
		else
		{
			m_ServiceEventObject.SetActive(false);
		}
	}

	public void OnClickClose()
	{
        // Input with more than one finger touching is ignored, here and in the other click
        // handlers.
        if (UnityEngine.Input.touchCount > 1) return;

		EodStateManager.Get.OutState();
	}

	public void OnClickGuide()
	{
        if (UnityEngine.Input.touchCount > 1) return;

		EodUIGuidebook guideBook = EodUIManager.Get.GenerateUIUnit("Guidebook", null) as EodUIGuidebook;
		if(null != guideBook)
		{
			// The state is pushed only when the unit was created as an EodUIGuidebook, and before
			// it is shown.
			EodStateManager.Get.InState(eStatePosition.Guidebook);

			guideBook.SetVisible(true);
			guideBook.LinkGuideCatagory(1004004);
		}
	}

	private IEnumerator ButtonActive(float duration)
	{
		// With 0.2 seconds the alpha grows by 5 per second of frame time.
		float			alphaSpeed = 1 / duration;

		m_BtnComposition.SetActive(true);
		m_BtnComposition.GetComponent<UISprite>().alpha = 0;

		while (m_BtnComposition.GetComponent<UISprite>().alpha < 1) {
			m_BtnComposition.GetComponent<UISprite>().alpha += Time.deltaTime * alphaSpeed;

			yield return null;
		}

		// The last step can pass 1, so the alpha is set to exactly 1 at the end.
		m_BtnComposition.GetComponent<UISprite>().alpha = 1;
	}

	public void OnClickComposition()
	{
		if (UnityEngine.Input.touchCount > 1) return;

		// An inactive button means no material has been chosen, so a message is shown and nothing
		// is sent.
		if (m_BtnComposition.activeSelf==false ) {
			string strMessage = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(267); //합성할 재료를\n선택해주세요.
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, strMessage, null, null, null);
			return;
		}

		CharacterInfo						charInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		GameServiceData						gameServiceData = charInfo.gameServiceInfo.FindEvent(eGameServiceEventType.ItemCompositeGoldDiscount);

		// The discount is applied as in SetSerivceEvent, so the gold check uses the price the
		// event label shows.
		int cost = m_CompositionCost;

		// 합성 이벤트가 있을 경우
		if(gameServiceData != null) {
			double discountRate		= 1.0d - MathUtility.PercentToRatio(gameServiceData.parameter);
			cost					= (int)(m_CompositionCost * discountRate);
		}

        // 합성 비용 부족
        if (charInfo.GetWorthesItemCount(eEquipType.Gold) < cost)
        {
			string strMessage = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(123); //"게임 머니가 부족하여 합성을\n진행할 수 없습니다.\n상점으로 이동하시겠습니까?"
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			// With too little gold, OK opens the gold shop instead of composing.
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OKCancel, strMessage, OnMessageGoGoodsShop, OnMessageCompositionCancel, null);
			return;
        }

		string strConfirmMessage = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(266);
		EodStateManager.Get.InState(eStatePosition.OkMessageButton);
		// Only the OK callback sends the compose request; cancel does nothing.
		EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OKCancel, strConfirmMessage, OnMessageCompositionOK, OnMessageCompositionCancel, null);
	}

	private void OnMessageGoGoodsShop()
	{
		EodStateManager.Get.InState(eStatePosition.GoodsShop);
		EodUIGoodsShop goodsShop = EodUIManager.Get.GenerateUIUnit("GoodsShop", null) as EodUIGoodsShop;
		if(null != goodsShop) {
			goodsShop.SetVisible(true);
            goodsShop.SetGoodsType(EodUIGoodsShop.eGoodsType.Gold);
		}
	}

	private void OnMessageCompositionOK()
	{
		SendNetworkComposeItem();
	}

	private void SuccessComposition(ItemInfo itemInfo)
	{
		CharacterInfo charInfo				= EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		// Both consumed items leave the rack before gold is charged and the inventory notice mark
		// is refreshed.
		charInfo.ItemRack.Remove(m_ItemInfo);
		charInfo.ItemRack.Remove(m_ResourceItemInfo);

		GameServiceData gameServiceData		= charInfo.gameServiceInfo.FindEvent(eGameServiceEventType.ItemCompositeGoldDiscount);

		int cost							= m_CompositionCost;
		if(gameServiceData != null) {
			double discountRate				= 1.0d - MathUtility.PercentToRatio(gameServiceData.parameter);
			cost							= (int)(m_CompositionCost * discountRate);
		}

		// Gold is deducted by passing the negative cost, recomputed with the same discount rule as
		// the check in OnClickComposition.
		charInfo.AddWorthesItemCount( eEquipType.Gold, -cost, false );
		charInfo.SetGroupItemEffect();

		EodUIItemInventory invenItem		= EodUIManager.Get.GetUIUnit("ItemInventory") as EodUIItemInventory;
		if(null != invenItem) {
			invenItem.RefreshNoticeMark();
		}

		// LogEvent
		AnalyticsManager.Instance.LogGoldToItemSynthesize(cost, (int)charInfo.Level, (int)charInfo.GuardianLevel);

		EodUILobby lobby					= EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
		lobby.UpdateGoodsTween();

		// The result popup receives the effect duration as well, while this popup plays its own
		// animation.
		m_Parent.CreateResultPopup( itemInfo, EodUIInvenSelectItemInfo.eItemProccessType.eComposition, m_EffectDuration );
		m_Animator.SetTrigger( "CompositionPopup_01" );

		// EffectAnimationEnd runs after m_EffectDuration seconds, matching the stop-state hold set
		// below.
		Invoke("EffectAnimationEnd", m_EffectDuration);

		//삭제 대기 상태로 놓는다. 이펙트 길이 동안...
		EodStateManager.Get.SetStopState(m_EffectDuration);

		// An equipped result makes the parent recompute battle power for equipment.
		if(itemInfo.IsEquipCheck) {
			m_Parent.SetBattlePowerChanged(eCombatPowerChangeType.Equipment);
		}
	}

	private void EffectAnimationEnd()
	{
		// 삭제 보류를 해제하고...
		EodStateManager.Get.SetStopState( 0 );
		// 자신을 삭제하고..
		EodStateManager.Get.OutState();

		// Entered after this popup's state is left, so the result popup becomes the current state.
		EodStateManager.Get.InState(eStatePosition.InvenWorkResultPopup);
	}

	private void OnMessageCompositionCancel()
	{

	}
	
	private void SetCompositionCost()
	{
		// Cost is the table value times the grade squared: a value of 100 with grade 3 gives 100 ×
		// 9 = 900.
		float cost = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1003001).value;

		float pow = cost * Mathf.Pow((float)m_ItemInfo.Grade, 2f); 

		m_CompositionCost = (int)pow;

		// This label shows the undiscounted price; the event label carries the discounted one.
		m_LabelBtnCompositionCostValue.text = pow.ToString("#,##0");
	}



	private void SetSourceItemIcon(ItemInfo itemInfo)
	{
        GameObject iconObj = EodUIManager.Get.CreateSubUI("InvenItemIcon");
		if ( iconObj == null)
		{
			return;
		}
		
		// The placeholder textures on both spawn points are hidden once the main icon is created;
		// SetDestItemIcon does not touch them.
		m_SourceItemIconSpawn.GetComponent<UITexture>().enabled = false;
		m_DestItemIconSpawn.GetComponent<UITexture>().enabled = false;

		// The icon prefab is instantiated under the spawn point and bound to the item.
		GameObject itemIconObj = NGUITools.AddChild(m_SourceItemIconSpawn, iconObj);
		m_InvenSourceItemIcon = itemIconObj.GetComponent<EodUIInvenItemIcon>();

		m_InvenSourceItemIcon.SetEodUIInvenItemIcon(itemInfo);
	}
	
	private void SetDestItemIcon(ItemInfo itemInfo)
	{
        GameObject iconObj = EodUIManager.Get.CreateSubUI("InvenItemIcon");
		if ( iconObj == null)
		{
			return;
		}

		GameObject itemIconObj = NGUITools.AddChild(m_DestItemIconSpawn, iconObj);
		m_InvenDestItemIcon = itemIconObj.GetComponent<EodUIInvenItemIcon>();
		
		m_InvenDestItemIcon.SetEodUIInvenItemIcon(itemInfo);
	}

	// 합성 패킷 보내기
	private void SendNetworkComposeItem()
	{
		// The waiting UI stays up until OnCompleteComposeItem removes it.
		EodUIManager.Get.CreateWaitingUI(true,true,true);

		// Callbacks are set before Transfer, so OnTransferComposeItem fills the request and
		// OnCompleteComposeItem handles the reply.
		composeItemEvent = EodNetworkManager.Get.GetEventHandlerTest<ComposeItemEvent>(eProtocolCode.ProtocolCodeComposeItem);
		composeItemEvent.OnTransfer	= OnTransferComposeItem;
		composeItemEvent.OnComplete	= OnCompleteComposeItem;

		composeItemEvent.Transfer();
	}

	private void OnTransferComposeItem(Request request)
	{
		CAutoLoginAccount loginAccount = new CAutoLoginAccount();
		// The request fields are filled only when the auto-login account loads from the registry;
		// otherwise they are left unset.
		if ( EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, loginAccount, eClass.None) )
		{
			request.authenticationNumber = UInt64.Parse(loginAccount.strAutoLoginNumber);

			CharacterInfo charInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
			request.characterId				= charInfo.CharacterID;
			request.compositor				= m_ItemInfo.ID;
			request.compositee				= m_ResourceItemInfo.ID;
		}
	}
	
	private void OnCompleteComposeItem(int result, Response response)
	{
		// The waiting UI is removed for every result, then a failed result returns without a
		// message.
		EodUIManager.Get.RemoveWaitingUI();
		
		if ( result != Common.Success )
		{
			return;
		}

		// 합성 성공시 실행
		if ( response != null && response.composedItem != null )
		{
			// The server's composed item is wrapped as a new ItemInfo, flagged as new, and passed
			// to SuccessComposition.
			ItemInfo itemInfo = new ItemInfo(response.composedItem, null, true);
			itemInfo.IsNewItem = true;

			SuccessComposition(itemInfo);
			
			AnalyticsManager.Instance.LogGetItemInSynthesis((int)itemInfo.Grade, itemInfo.ItemData.lorvitorItem, itemInfo.EquipType == eEquipType.Helmet);

			// 퀘스트 설정
			EodQuestManager.Get.SetState(eQuestKindType.ItemCombine, EodQuestEvent.eQuestState.Completed, -1);

			// Items of grade 4 or higher also post a chat notice built from a text-table message.
			if ((int)itemInfo.Grade >= 4) {
				string strMessage = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21368); //"[%s]님이 [AF6A34]특별한 아이템[FFFFFF] [%s]을(를) 합성했습니다.");
				EodChatServerManager.Get.SetNoticeMessageInfo(itemInfo, strMessage);
			}
		}
	}
}
