/*
 * Runs a rune stone promotion panel. It shows the selected stone's required-stone slots and the
 * promoted result, checks the owned count against a cost read from the default-value table, and
 * sends a promotion request to the server. A caller first binds the panel to a jewelry box window,
 * or to an item list popup through the three-argument overload, and the stored PopupForm decides
 * which of the two is refreshed afterwards. A click stores promotionCount, which is copied into
 * the request when it is built. On a successful response the owned counts are adjusted locally,
 * and a coroutine plays the upgrade effect before refreshing the views and opening a result popup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Client.Define;
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Result;
using UnityEngine;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using static PelveBex.EvilOfDarkness.Protocol.Game.PromoteRunestone;

public sealed class EodUISelectRuneStoneInfoPopup : EodUIBase
{
	/// <summary>
	/// Turned on only while SetPromoteResult plays the upgrade effect, and turned off again at its
	/// end and in Initialize.
	/// </summary>
	public GameObject ColliderAnimating;

	public List<UITexture> 							m_NeedRuneStoneIcons = new List<UITexture>();
	public List<UITexture> 							m_NeedRuneStoneBackgroundIcons = new List<UITexture>();
	public UILabel									m_LabelTitleName;
	public UILabel									m_LabelBtnRuneStonePromote;
	public UILabel									m_LabelRuneStonePromoteTip;
	public UITexture								m_ResultRuneStoneIcon;
	public UITexture								m_ResultRuneStoneBackgroundIcon;

	/// <summary>
	/// Set only by the single-argument overload. SetPromoteResult calls into it for the JewelryBox
	/// form, so that overload must run before a promotion in that form.
	/// </summary>
	EodUIJewelryBoxWindow							m_Parent;
	/// <summary>
	/// Set only by the three-argument overload and left unchanged by the two-argument one, so the
	/// Inventory refresh in SetPromoteResult still reaches it.
	/// </summary>
	EodUIRuneStoneItemListPopup 					m_RuneStoneItemListPopup;
	PelveBex.EvilOfDarkness.GameDatascript.Item	m_ItemData;
	EodUIRuneStoneItemListPopup.PopupForm			m_PopupForm;
	Animator										m_Animator;
	bool											isAnimating;
	/// <summary>
	/// Set by a click handler just before SendNetworkEventEquipRuneStone and copied into the
	/// request in OnTransferPromoteRuneStone.
	/// </summary>
	int												promotionCount;
	PromoteRuneStoneEvent							promoteRuneStoneEvent;

	void Awake()
	{
		// The Animator on this object runs the upgrade effect states that SetPromoteResult waits
		// on.
		m_Animator = GetComponent<Animator>();
	}

	void Start()
	{
	}

	/// <summary>
	/// Resets the panel to empty slots with NORMAL grade backgrounds.
	/// </summary>
	public void Initialize()
	{
		InitializeText();

		ColliderAnimating.SetActive(false);

		foreach (UITexture texture in m_NeedRuneStoneIcons)
		{
			texture.mainTexture = null;
		}

		foreach (UITexture texture in m_NeedRuneStoneBackgroundIcons)
		{
			texture.mainTexture = FindTexture(PelveBex.EvilOfDarkness.Define.Item.eGrade.NORMAL);
		}

		m_ResultRuneStoneIcon.mainTexture = null;
		m_ResultRuneStoneBackgroundIcon.mainTexture = FindTexture(PelveBex.EvilOfDarkness.Define.Item.eGrade.NORMAL);

		// Clearing the item makes both promote handlers show the no-selection message until a
		// setter supplies a new item.
		m_ItemData = null;
	}

	void InitializeText()
	{
		// The labels are blanked first and then filled from the text table. The title and the
		// button share one text key.
		m_LabelTitleName.text					= string.Empty;
		m_LabelBtnRuneStonePromote.text			= string.Empty;
		m_LabelRuneStonePromoteTip.text			= string.Empty;

		m_LabelTitleName.text					= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(0000000 + 21194);
		m_LabelBtnRuneStonePromote.text			= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(0000000 + 21194);
		m_LabelRuneStonePromoteTip.text			= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(0000000 + 166);
	}

	public void SetEodUISelectRuneStoneInfoPopup(EodUIJewelryBoxWindow parent)
	{
		m_Parent = parent;

		Initialize();
	}

	public void SetEodUISelectRuneStoneInfoPopup(EodUIRuneStoneItemListPopup runeStoneItemListPopup, EodUIRuneStoneItemListPopup.PopupForm popupType, PelveBex.EvilOfDarkness.GameDatascript.Item itemData)
	{
		m_ItemData = itemData;

		m_RuneStoneItemListPopup = runeStoneItemListPopup;

		m_PopupForm = popupType;

		// With a null item the slots are not redrawn and keep whatever they showed before.
		if (itemData != null)
		{
			SetNeedRuneStoneIcons();
			SetResultRuneStoneIcon();

		}
		else
		{

		}
	}

	/// <summary>
	/// Used after a promotion to redraw with the stored item. Unlike the overload above, it leaves
	/// m_RuneStoneItemListPopup as it is.
	/// </summary>
	public void SetEodUISelectRuneStoneInfoPopup(EodUIRuneStoneItemListPopup.PopupForm popupType, PelveBex.EvilOfDarkness.GameDatascript.Item itemData)
	{
		m_ItemData = itemData;

		m_PopupForm = popupType;

		if (itemData != null)
		{
			SetNeedRuneStoneIcons();
			SetResultRuneStoneIcon();
		}
		else
		{

		}
	}

	public void OnClickItemPromote()
	{
		// The tap is ignored when more than one finger is down.
		if (Input.touchCount > 1)
			return;

		// This default-value entry holds the per-promotion cost. OnCompletePromoteRuneStone reads
		// the same entry to deduct stones.
		DefaultValue defaultValue = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1004001);

		if (m_ItemData == null)
		{
			string message = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(340);
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, message);
			return;
		}

		PelveBex.EvilOfDarkness.Data.CharacterInfo	character        = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		ItemInfo										originRuneStone  = character.FindWorthes(m_ItemData.generalTypeCode);
		// Owning too few stones opens an OK/Cancel message, and confirming it opens the rune stone
		// shop through OnConnectStore.
		if(null == originRuneStone || originRuneStone.Count < defaultValue.value)
		{
			string message = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(338);
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OKCancel, message, OnConnectStore);
			return;
		}

		// An owned stone of ETERNAL grade stops here with a message, and no request is sent.
		if (originRuneStone.ItemGrade == PelveBex.EvilOfDarkness.Define.Item.eGrade.ETERNAL)
		{
			string message = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(339);
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, message);
			return;
		}

		// A single promotion is sent at once, without a confirmation step.
		promotionCount		= 1;
		SendNetworkEventEquipRuneStone();

	}

	public void OnClickBatchPromote()
	{
		if (Input.touchCount > 1)
			return;

		DefaultValue defaultValue = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1004001);

		if (m_ItemData == null)
		{
			string message = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(340);
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, message);
			return;
		}

		PelveBex.EvilOfDarkness.Data.CharacterInfo	character        = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		ItemInfo										originRuneStone  = character.FindWorthes(m_ItemData.generalTypeCode);
		if(null == originRuneStone || originRuneStone.Count < (int)defaultValue.value)
		{
			string message = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(338);
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OKCancel, message, OnConnectStore);
			return;
		}

		if (originRuneStone.ItemGrade == PelveBex.EvilOfDarkness.Define.Item.eGrade.ETERNAL)
		{
			string message = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(339);
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, message);
			return;
		}

		// Integer division gives the largest whole number of promotions. With a cost of 5 and 23
		// stones owned, promotionCount is 4 and 3 stones are left over.
		promotionCount = originRuneStone.Count / (int)defaultValue.value;
		EodStateManager.Get.InState(eStatePosition.OkMessageButton);
		// The request is sent only if the player confirms this message, which shows
		// promotionCount.
		EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OKCancel, string.Format("룬스톤 승급을 {0}회 진행합니다.\n룬스톤 일괄 승급을 진행하시겠습니까?", promotionCount), SendNetworkEventEquipRuneStone);
	}

	void OnConnectStore()
	{
		// The shop opens on its rune stone tab only when the UI manager returns a shop unit.
		EodUIGoodsShop					Goods	= EodUIManager.Get.GenerateUIUnit("GoodsShop") as EodUIGoodsShop;

		if (Goods != null)
		{
			EodStateManager.Get.InState(eStatePosition.GoodsShop);
			Goods.SetVisible(true);
			Goods.SetGoodsType(EodUIGoodsShop.eGoodsType.Runestone);
		}
	}

	public void OnClickGuide()
	{
		if (Input.touchCount > 1)
			return;

		EodUIGuidebook		Guidebook = EodUIManager.Get.GenerateUIUnit("Guidebook") as EodUIGuidebook;

		if (Guidebook != null)
		{
			EodStateManager.Get.InState(eStatePosition.Guidebook);
			Guidebook.SetVisible(true);
			Guidebook.LinkGuideCatagory(1012001);
		}
	}

	/// <summary>
	/// Plays the upgrade effect and then refreshes the views. ColliderAnimating stays active for
	/// the whole effect.
	/// </summary>
	IEnumerator SetPromoteResult(ItemInfo promoteItem, int count)
	{
		ColliderAnimating.SetActive(true);

		m_Animator.SetTrigger("RuneStoneUpgradeFX");

		// Waits frame by frame until the trigger has moved layer 0 into the effect state, because
		// the Animator changes state on a later update.
		while(!m_Animator.GetCurrentAnimatorStateInfo(0).IsName("RuneStoneUpgradeFX"))
		{
			yield return null;
		}

		// The state manager is told to hold for the clip's length in seconds.
		EodStateManager.Get.SetStopState(m_Animator.GetCurrentAnimatorStateInfo(0).length * 1.0f);

		// normalizedTime reaches 1 once one full pass of the clip has played.
		while (m_Animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1)
		{
			yield return null;
		}

		m_Animator.SetTrigger("Idle");

		ColliderAnimating.SetActive(false);

		// Only the view that opened the panel is refreshed. Each branch then redraws this panel
		// with the stored item, so the slots reflect the deducted counts.
		if (m_PopupForm == EodUIRuneStoneItemListPopup.PopupForm.JewelryBox)
		{
			m_Parent.SetRefreshRuneStoneItemSlot();
			SetEodUISelectRuneStoneInfoPopup(m_PopupForm, m_ItemData);
		}
		else if (m_PopupForm == EodUIRuneStoneItemListPopup.PopupForm.Inventory)
		{
			m_RuneStoneItemListPopup.SetRefreshItemSlot();
			SetEodUISelectRuneStoneInfoPopup(m_PopupForm, m_ItemData);

			string				uikey							= "RuneStoneDetailInfoPopup";
			// The detail popup is updated only when this lookup returns it.
			EodUIRuneStoneDetailInfoPopup	detailUI = EodUIManager.Get.GetUIUnit(uikey) as EodUIRuneStoneDetailInfoPopup;

			if (detailUI != null)
			{
				detailUI.SetEodUIRuneStoneDetailInfoPopup(m_RuneStoneItemListPopup, m_PopupForm, m_ItemData);
			}
		}

		// The result popup opens for every form, including forms with no refresh branch above.
		CreateResultPopup(m_PopupForm, promoteItem, count);
	}

	void CreateResultPopup(EodUIRuneStoneItemListPopup.PopupForm popupType, ItemInfo itemInfo, int count)
	{
		// The state is entered before the popup is generated, so it is entered even when
		// generation returns null.
		EodStateManager.Get.InState(eStatePosition.RuneStonePromotionResultPopup);
		EodUIRuneStonePromotionResultPopup		resultPopup  = EodUIManager.Get.GenerateUIUnit("RuneStonePromotionResultPopup") as EodUIRuneStonePromotionResultPopup;

		if (resultPopup != null)
		{
			resultPopup.SetEodUIRuneStonePromotionResultPopup(itemInfo, count);
		}
		else
		{

		}
	}

	void SetResultRuneStoneIcon()
	{
		PelveBex.EvilOfDarkness.Data.CharacterInfo	character	= EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		ItemInfo										origin		= character.FindWorthes(m_ItemData.generalTypeCode);

		// The result slot shows the promoted stone only when at least 5 source stones are owned
		// and the item table has an entry for promotionItemCode. Otherwise the icon is blank over
		// the background for the item's grade + 1.
		if(null == origin || origin.Count < 5)
		{
			m_ResultRuneStoneIcon.mainTexture			= null;
			m_ResultRuneStoneBackgroundIcon.mainTexture	= FindTexture(m_ItemData.grade + 1);
			return;
		}

		PelveBex.EvilOfDarkness.GameDatascript.Item	promote		= EodGameDatascriptManager.Get.ItemTable.GetData(m_ItemData.promotionItemCode);

		if(promote != null)
		{
			m_ResultRuneStoneIcon.mainTexture			= FindTexture(promote.iconImageCode);
			m_ResultRuneStoneBackgroundIcon.mainTexture	= FindTexture(promote.grade);
		}
		else
		{
			m_ResultRuneStoneIcon.mainTexture			= null;
			m_ResultRuneStoneBackgroundIcon.mainTexture	= FindTexture(m_ItemData.grade + 1);
		}
	}

	/// <summary>
	/// Fills the slots in list order. With 2 stones owned and 5 slots, slots 0 and 1 show the stone
	/// icon and slots 2 to 4 are blank. m_NeedRuneStoneBackgroundIcons is indexed in step with
	/// m_NeedRuneStoneIcons, so it needs at least as many entries.
	/// </summary>
	void SetNeedRuneStoneIcons()
	{
		PelveBex.EvilOfDarkness.Data.CharacterInfo	character	= EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		ItemInfo										origin		= character.FindWorthes(m_ItemData.generalTypeCode);

		if (origin != null)
		{
			Texture tex = FindTexture(m_ItemData.iconImageCode);
			// If the icon texture is not found, no slot is touched and every slot keeps its
			// previous image.
			if (tex != null)
			{
				for (int ii = 0; ii < m_NeedRuneStoneIcons.Count; ++ii)
				{
					if (origin.Count > ii)
						m_NeedRuneStoneIcons[ii].mainTexture = tex;
					else
						m_NeedRuneStoneIcons[ii].mainTexture = null;

					m_NeedRuneStoneBackgroundIcons[ii].mainTexture = FindTexture(m_ItemData.grade);
				}
			}
		}
		else
		{
			//아이콘을 다보이지 않도록 한다.
			foreach (UITexture icon in m_NeedRuneStoneIcons)
			{
				icon.mainTexture = null;
			}

			// With no owned stone, every slot is blanked and given the background for the item's
			// grade.
			for (int i = 0; i < m_NeedRuneStoneIcons.Count; i++)
			{
				m_NeedRuneStoneIcons[i].mainTexture				= null;
				m_NeedRuneStoneBackgroundIcons[i].mainTexture	= FindTexture(m_ItemData.grade);
			}
		}
	}

	/// <summary>
	/// Returns null when the image table has no entry. Otherwise it loads from "GameData/" plus the
	/// entry's file path and file name.
	/// </summary>
	Texture FindTexture(int iconImageCode)
	{
		Image						origin					= EodGameDatascriptManager.Get.ImageTable.GetData(iconImageCode);
		Texture						tex						= null;

		if (origin != null)
		{
			string path = "GameData/" + origin.filePath + origin.fileName;
			tex = EodResourceManager.Get.LoadTexture(path);
		}

		return tex;
	}

	/// <summary>
	/// The background is loaded from GameData/Image/ under the name that BackgroundGradeName gives
	/// for the grade.
	/// </summary>
	Texture FindTexture(PelveBex.EvilOfDarkness.Define.Item.eGrade grade)
	{
		string gradeName	=  PelveBex.EvilOfDarkness.Client.Define.BackgroundGradeName.GetBackgroundGradeName(grade);
		string path			=  "GameData/Image/" + gradeName;
		Texture tex			= EodResourceManager.Get.LoadTexture(path);

		return tex;
	}

	/// <summary>
	/// Switches a texture slot over to an atlas sprite for the selected item's image.
	/// </summary>
	void SetSpriteImage(UITexture uiTexture)
	{
		Image image = EodGameDatascriptManager.Get.ImageTable.GetData(m_ItemData.iconImageCode);
		if (image != null)
		{
			// The sprite copies the texture's depth before the texture is hidden, so the draw
			// order stays the same. The texture is kept, so later icon sets still reach it.
			UISprite			uiSprite		= uiTexture.GetComponent<UISprite>();
			if (uiSprite == null)
				uiSprite						= uiTexture.gameObject.AddComponent<UISprite>();
			uiSprite.enabled					= true;
			uiSprite.depth						= uiTexture.depth;
			uiTexture.enabled					= false;

			// The atlas prefab is loaded from Resources by the image entry's atlas name. If the
			// load fails, the sprite stays enabled with its previous atlas and name while the
			// texture is hidden.
			GameObject prefab = Resources.Load(image.atlasName) as GameObject;
			if (prefab != null)
			{
				uiSprite.atlas = prefab.GetComponent<UIAtlas>();
				uiSprite.spriteName = image.fileName;
			}
		}
		else
		{

		}
	}

	public void OnClose()
	{
	}

    #region NETWORK
    /// <summary>
    /// A waiting UI stays up until OnCompletePromoteRuneStone removes it. The handler is fetched
    /// and its callbacks are rebound on every send, so they always point at this panel.
    /// </summary>
    void SendNetworkEventEquipRuneStone()
    {
		EodUIManager.Get.CreateWaitingUI();

		promoteRuneStoneEvent					= EodNetworkManager.Get.GetEventHandlerTest<PromoteRuneStoneEvent>(eProtocolCode.PromoteRuneStone);
		promoteRuneStoneEvent.OnTransfer		= OnTransferPromoteRuneStone;
		promoteRuneStoneEvent.OnComplete		= OnCompletePromoteRuneStone;

		promoteRuneStoneEvent.Transfer();
    }

    /// <summary>
    /// Fills the outgoing request only when the auto-login record loads; otherwise the request is
    /// left untouched. UInt64.Parse throws if the stored number is not numeric.
    /// </summary>
    private void OnTransferPromoteRuneStone(PelveBex.EvilOfDarkness.Protocol.Game.PromoteRunestone.Request tRequest)
    {
        CAutoLoginAccount tempAccount = new CAutoLoginAccount();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, tempAccount))
        {
			tRequest.authenticationNumber = UInt64.Parse(tempAccount.strAutoLoginNumber);
			
            PelveBex.EvilOfDarkness.Data.CharacterInfo character = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if (character != null)
            {
				tRequest.characterId	= character.CharacterID;
            }

			// promotionCount was set by whichever click handler started this send.
			tRequest.targetRunestoneCode	= m_ItemData.generalTypeCode;
			tRequest.promotionCount			= promotionCount;
        }
        else
        {

        }
    }

	/// <summary>
	/// Only a result of 0 with a non-null response does anything beyond removing the waiting UI.
	/// </summary>
	private void OnCompletePromoteRuneStone(int result, PelveBex.EvilOfDarkness.Protocol.Game.PromoteRunestone.Response tResponse)
	{
        EodUIManager.Get.RemoveWaitingUI();

        switch (result)
        {
            case 0:
                {
                    if (tResponse != null)
                    {
						EodQuestManager.Get.SetState(eQuestKindType.RuneStonePromote, PelveBex.EvilOfDarkness.Data.EodQuestEvent.eQuestState.Completed);

						PelveBex.EvilOfDarkness.Data.CharacterInfo	character		= EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

						DefaultValue					itemCostvalue	= EodGameDatascriptManager.Get.DefaultValueTable.GetData(1004001);
						int								nUseRuneCount	= (int)itemCostvalue.value;

						// Local counts are updated without a refetch, using the server's
						// promotedCount rather than the requested count. With a cost of 5 and
						// promotedCount 4, 20 source stones are deducted and 4 of
						// promotedRunestoneCode are added.
						ItemInfo						useItem			= character.AddWorthesItemCount(m_ItemData.generalTypeCode, -(nUseRuneCount * tResponse.promotedCount), false);
						useItem.IsNewItem = false;
						ItemInfo						make			= character.AddWorthesItemCount(tResponse.promotedRunestoneCode, tResponse.promotedCount, false);
						
						// The result popup opens only after the effect finishes, and it receives
						// the added stack and the promoted count.
						StartCoroutine(SetPromoteResult(make, tResponse.promotedCount));
                    }
                }
                break;
            default:
                break;
        }
	}

    #endregion
}
