/*
 * Shows one post as a mailbox list entry (sender, message, reward icon and amount, time left) and
 * lets the player claim it. SetEodUIMailBoxItem clears earlier state, stores the parent list and
 * the post, and fills each widget from the post and the item table. OnClickReceiveMail checks the
 * item limits and, when they pass, SendNetworkEventReceivePost sends a RECEIVE_POST request whose
 * fields OnTransferReceivePost fills. OnCompleteReceivePost applies the response (tutorial step,
 * notices, item or worth count, gacha popup for lotto posts, refreshes of open windows) and then
 * removes this slot from the parent. The parent and post stored by SetEodUIMailBoxItem are read by
 * every later step, so it must run before any click.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using static PelveBex.EvilOfDarkness.Protocol.Game.ReceivePost;

public sealed class EodUIMailBoxItem : MonoBehaviour
{
	public UILabel		labelSenderName;		
	public UILabel		labelItemContent;		
	public UILabel		labelRemainingTime;		
	public UILabel		labelRemainingTimeValue;	
	/// <summary>
	/// Shows the amount as "x1,500", or the item name for Worthes items.
	/// </summary>
	public UILabel		labelRewardItemCount;	
	public UILabel		labelBtnReceive;		

	public UISprite		spriteThumbnailIcon;	

	public UITexture	textureRewardItemIcon;	
	public UITexture	textureRewardItemBackIcon;	

	/// <summary>
	/// Tutorial highlight objects toggled by ActiveTutorialSelect and ActiveTutorialFront.
	/// </summary>
	public GameObject	m_spriteTutorialSelect;
	public GameObject	m_spriteTutorialFront;

	/// <summary>
	/// Post shown by this entry; read again by GetPostType and by the claim callbacks.
	/// </summary>
	public PelveBex.EvilOfDarkness.Protocol.Common.Data.Post	post;

	/// <summary>
	/// Owning list; used to reposition its table, drive its tutorial panels and delete this slot
	/// after a successful claim.
	/// </summary>
	private EodUIMailBox	parent;

	public bool m_tutorialSelecCheck;
	/// <summary>
	/// Localized item name from SetRewardText, reused as the chat notice text when the post is a
	/// Worthes reward.
	/// </summary>
	public string m_strItemName;
	/// <summary>
	/// Becomes Worthes only when the post's item is Worthes; otherwise it keeps the 0 set by
	/// Initialize.
	/// </summary>
	public eEquipType m_eEquipType;


	/// <summary>
	/// Handler fetched for each claim; its callbacks point back to this entry.
	/// </summary>
	ReceivePostEvent receivePostEvent;
	public int m_itemCode;

    private void Awake()
    {

    }

    void Start ()
	{

	}

	void Update ()
	{

	}

	public void ActiveTutorialSelect(bool bCheck)
	{
		m_tutorialSelecCheck = bCheck;
		NGUITools.SetActive(m_spriteTutorialSelect, bCheck);
	}

	public void ActiveTutorialFront(bool bCheck)
	{
		NGUITools.SetActive(m_spriteTutorialFront, bCheck);
	}

	/// <summary>
	/// Resets per-entry state so an entry that is filled again keeps no equip type, item name or
	/// tutorial highlight from its previous post.
	/// </summary>
	private void Initialize()
	{
		m_itemCode = -1;

		m_tutorialSelecCheck = false;
		m_eEquipType = 0;
		m_strItemName = string.Empty;
		ActiveTutorialSelect(false);
		ActiveTutorialFront(false);
		InitailizeText();
	}

	private void InitailizeText() 
	{
		labelRemainingTime.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21247);
		labelBtnReceive.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21051);
	}

	/// <summary>
	/// Initialize runs first, then parent and post are stored; the two flags turn on the tutorial
	/// highlights.
	/// </summary>
	public void SetEodUIMailBoxItem(EodUIMailBox parent, PelveBex.EvilOfDarkness.Protocol.Common.Data.Post post, bool bTutorialCheck = false, bool bTutorialFrondCheck = false)
	{
		Initialize();

		this.parent = parent;
		this.post = post;

		m_itemCode = post.itemCode;

		// The setters below each look up the item again by post.itemCode; a setter that finds no
		// item leaves its widgets unchanged.
		if(null != this.post)
		{
			ActiveTutorialSelect(bTutorialCheck);
			ActiveTutorialFront(bTutorialFrondCheck);
			SetMailContentText(post);
			SetRewardText(post);
			SetRewardItemImage(post);
			SetSendName(post);
			SetThumbnailImage(post);
			SetRemainTime(post);
		}
	}

	private void SetMailContentText(PelveBex.EvilOfDarkness.Protocol.Common.Data.Post post)
	{
		PelveBex.EvilOfDarkness.GameDatascript.Item	item	= EodGameDatascriptManager.Get.ItemTable.GetData(post.itemCode);
		if(null != item)
		{
			string	itemName	= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(item.nameTextKey);

			// The post's text key gives a format string whose {0} receives the localized item name
			// and {1} the amount.
			labelItemContent.text	= string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(post.textKey), itemName, post.amount);
		}
	}

	private void SetRewardText(PelveBex.EvilOfDarkness.Protocol.Common.Data.Post post)
	{
		PelveBex.EvilOfDarkness.GameDatascript.Item	item	= EodGameDatascriptManager.Get.ItemTable.GetData(post.itemCode);
		if(null != item)
		{
			// The pattern groups thousands with the current culture's separator and keeps at least
			// one digit: 1500 gives "x1,500", 0 gives "x0".
			labelRewardItemCount.text	= string.Format("x{0:#,##0}", post.amount);

			// Worthes items show their name instead of a count and set m_eEquipType, which makes
			// OnCompleteReceivePost use m_strItemName in the chat notice.
			if(item.equipType == eEquipType.Worthes)
			{
				m_eEquipType = item.equipType;

				string itemName = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(item.nameTextKey);
				labelRewardItemCount.text = itemName;
			}

			m_strItemName = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(item.nameTextKey);
			
		}
	}

	private void SetRewardItemImage(PelveBex.EvilOfDarkness.Protocol.Common.Data.Post post)
	{
		PelveBex.EvilOfDarkness.GameDatascript.Item	item	= EodGameDatascriptManager.Get.ItemTable.GetData(post.itemCode);
		if(null != item)
		{
			EodUIBase.SetImage(item.generalTypeCode, textureRewardItemIcon, textureRewardItemBackIcon);
			
		}
	}

	private void SetSendName(PelveBex.EvilOfDarkness.Protocol.Common.Data.Post post)
	{
		// A sender id of 0 gets a fixed localized sender text; a playerCache nickname, when
		// present, overrides it; with neither the label keeps its previous text.
		if(0 == post.senderId)
		{
			labelSenderName.text	= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21242);
		}

		if(null != post.playerCache)
		{
			labelSenderName.text	= post.playerCache.nickname;
		}
	}

	private void SetRemainTime(PelveBex.EvilOfDarkness.Protocol.Common.Data.Post post)
	{
		// A received time equal to the MySQL minimum gets a fixed text instead of a countdown.
		if(PelveBex.TimeUtility.MySQL.DateTimeMinimum == post.receivedDatetime)
		{
			labelRemainingTimeValue.text	= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21271);
		}
		else
		{
			// The deadline is three days after receivedDatetime: received on day 1 at 10:00 with
			// server time day 2 at 16:30 leaves 1 day 17 h 30 min.
			System.DateTime	deadline		= post.receivedDatetime.AddDays(3);
			// Days, Hours and Minutes are the components of the TimeSpan, not totals, so 1 day 17
			// h 30 min gives 1, 17 and 30.
			int				remainDays		= deadline.Subtract(EodGameManager.Get.ServerdateTime).Days;
			int				remainHours		= deadline.Subtract(EodGameManager.Get.ServerdateTime).Hours;
			int				remainMinutes	= deadline.Subtract(EodGameManager.Get.ServerdateTime).Minutes;

			string			dayString		= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21233);
			string			hourString		= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21234);
			string			minuteString	= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21231);

			labelRemainingTimeValue.text	= string.Format("{0}{1} {2}{3}", remainDays, dayString, remainHours, hourString);

			// Under one day the text switches to hours and minutes (17 h 30 min); under one hour
			// only the minutes remain.
			if(0 == remainDays)
			{
				labelRemainingTimeValue.text	= string.Format("{0}{1} {2}{3}", remainHours, hourString, remainMinutes, minuteString);

				if(0 == remainHours)
				{
					labelRemainingTimeValue.text = string.Format("{0}{1}", remainMinutes, minuteString);
				}
			}
		}
	}

	private void SetThumbnailImage(PelveBex.EvilOfDarkness.Protocol.Common.Data.Post post)
	{
		// Without playerCache the sprite keeps its current name; otherwise the cached class is
		// cast to eClass to find the character icon.
		if(null == post.playerCache)
		{
			return;
		}

		PelveBex.EvilOfDarkness.GameDatascript.Character	character	= EodGameDatascriptManager.Get.CharacterTable.GetDataByClass((PelveBex.EvilOfDarkness.Define.Character.eClass)post.playerCache.characterClass);
		if(null != character && false == string.IsNullOrEmpty(character.iconImageName))
		{
			spriteThumbnailIcon.spriteName	= character.iconImageName;
		}
	}

	public EodUIMailBox.ePostType GetPostType()
	{
		// Key, Trophy and Worthes items map to the Key, Trophy and Lotto tabs, any other type to
		// GiftBox; an unknown itemCode hides this entry and returns None.
		PelveBex.EvilOfDarkness.GameDatascript.Item	item	= EodGameDatascriptManager.Get.ItemTable.GetData(post.itemCode);
		if(null == item)
		{
			gameObject.SetActive(false);
			return EodUIMailBox.ePostType.None;
		}

		switch(item.equipType)
		{
		case eEquipType.Key:		return EodUIMailBox.ePostType.Key;
		case eEquipType.Trophy:		return EodUIMailBox.ePostType.Trophy;
		case eEquipType.Worthes:	return EodUIMailBox.ePostType.Lotto;
		}

		return EodUIMailBox.ePostType.GiftBox;
	}

	public void OnClickReceiveMail()
	{
		// Taps made with more than one finger are ignored.
		if(Input.touchCount > 1)
		{
			return;
		}

		PelveBex.EvilOfDarkness.Data.CharacterInfo	characterInfo	= EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

		PelveBex.EvilOfDarkness.GameDatascript.Item	item			= EodGameDatascriptManager.Get.ItemTable.GetData(post.itemCode);
		if(null != item)
		{
			// If adding post.amount would exceed the stack limit, an OK message naming the item is
			// shown and no request is sent.
			bool	isOverflow	= characterInfo.CheckItemStackOverFlow(item, post.amount);
			if(true == isOverflow)
			{
				EodStateManager.Get.InState(eStatePosition.OkMessageButton);
				string	message	= string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(362), EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(item.nameTextKey));
				EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, message);
			}
			else
			{
				// The result of CheckVaildItemCount becomes a slot count of 1 or 0 for the
				// inventory check.
				int vaildCount = characterInfo.CheckVaildItemCount(item) ? 1 : 0;

				bool	isInvenFull	= characterInfo.CheckInventoryOverflow(vaildCount, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(230));

				// The request is sent only when CheckInventoryOverflow returns true; the parent
				// table is then flagged to reposition.
				if(true == isInvenFull)
				{
					SendNetworkEventReceivePost();

					parent.uiTable.repositionNow = true;
				}
			}
		}
	}

	private void SendNetworkEventReceivePost()
	{
		// The waiting UI shown here is removed first thing in OnCompleteReceivePost.
		EodUIManager.Get.CreateWaitingUI(true, true, true);

		receivePostEvent				= EodNetworkManager.Get.GetEventHandlerTest<ReceivePostEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.RECEIVE_POST);
		receivePostEvent.OnTransfer		= new ReceivePostEvent.CallbackTransfer(OnTransferReceivePost);
		receivePostEvent.OnComplete		= new ReceivePostEvent.CallbackComplete(OnCompleteReceivePost);
		receivePostEvent.Transfer();
	}

	private void OnTransferReceivePost(PelveBex.EvilOfDarkness.Protocol.Game.ReceivePost.Request request)
	{
		// The request is filled from the stored auto-login account; if it can't be loaded or no
		// character is found, the matching fields stay unset.
		CAutoLoginAccount acc = new CAutoLoginAccount();

		if(true == EodRegistManager.Get.LoadReg_Class( EodRegistManager.ERegID.eAutoLoginAccount, acc, PelveBex.EvilOfDarkness.Define.Character.eClass.None ))
		{
			// ulong.Parse throws a FormatException when strAutoLoginNumber is not a number.
			request.authenticationNumber	= ulong.Parse(acc.strAutoLoginNumber);

			PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo	= EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
			if(null != characterInfo)
			{
				request.characterId	= characterInfo.CharacterID;
				request.no			= post.no;
			}
		}
	}

	private void OnCompleteReceivePost(int result, PelveBex.EvilOfDarkness.Protocol.Game.ReceivePost.Response response)
	{
		EodUIManager.Get.RemoveWaitingUI();

		// 0 applies the claim, 2061 clears the tutorial while one runs or else shows an OK
		// message, and any other code goes to Result.Common.IsValid.
		switch(result)
		{
		case 0:
			if(null != response)
			{
				// When the running tutorial step matches the parent's, the parent's tutorial
				// panels close and the step is reported complete.
				if(null != EodTutorialManager.Get.m_nowProgressTutorialData
					&& EodTutorialManager.Get.GetNowTutorialGeneralCode() == parent.m_progressTutorialCode)
				{
					parent.ActiveTutorialPanel(false);
					parent.ActiveTutorialLotto(false);
					parent.ActiveTutorialClose(false);
					parent.ActiveTutorialMailListPanel(false);
					
					EodTutorialManager.Get.SendCompleteTutorialCode();
				}

				PelveBex.EvilOfDarkness.Data.CharacterInfo	characterInfo	= EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
				characterInfo.noticeStateInfo.SetNotice(response.playerNotice, response.playerCharacterNotice);

				if(null != response.item)
				{
					// The received item is wrapped as an ItemInfo, marked new and logged to
					// analytics with its grade, lorvitorItem flag and costume flag.
					PelveBex.EvilOfDarkness.Data.ItemInfo oItemInfo = new PelveBex.EvilOfDarkness.Data.ItemInfo(response.item,null,true);
					

					oItemInfo.IsNewItem = true;

					AnalyticsManager.Instance.LogGetItemInMail( (int)oItemInfo.Grade , oItemInfo.ItemData.lorvitorItem , oItemInfo.EquipType == eEquipType.Costume);

					// Lotto posts open the gacha popup with the item and pass the parent's
					// tutorial code to it; the parent's code then becomes -1.
					if(this.GetPostType() == EodUIMailBox.ePostType.Lotto)
						{
						EodStateManager.Get.InState(eStatePosition.GachaResultPopup);

						EodUIGachaResultPopup eodUIGachaResultPopup = EodUIManager.Get.GenerateUIUnit("GachaResultPopup") as EodUIGachaResultPopup;
						if(null != eodUIGachaResultPopup)
						{
							eodUIGachaResultPopup.SetVisible(true);
							eodUIGachaResultPopup.SetEodUIGachaResultPopup(oItemInfo, response.item.amount);

							eodUIGachaResultPopup.m_progressTutorialCode = parent.m_progressTutorialCode;

							parent.m_progressTutorialCode = -1;
						}
	}
						
						if ( null != oItemInfo )
						{
						  // For equipment-like types the notice text is m_strItemName on a Worthes
						  // post, or else a fixed localized reward text.
						  switch ( oItemInfo.EquipType )
						  {
						  case eEquipType.Weapon:
						  case eEquipType.Armor:
						  case eEquipType.Shirt:
						  case eEquipType.Shoes:
						  case eEquipType.Gloves:
						  case eEquipType.Costume:
						  case eEquipType.RuneStone:
						  case eEquipType.RuneChip:
						  case eEquipType.PetEquip:
						    // 유니크 등급이거나
						    // 녹스 아이템이면
						    if ( (int)oItemInfo.Grade >= 5 || oItemInfo.ItemData.lorvitorItem )
						    {
								if(m_eEquipType == eEquipType.Worthes)
								{
									EodChatServerManager.Get.SetNoticeMessageInfo(oItemInfo, m_strItemName);
								}
								else
								{
						      		string rewardString = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21023);

						      		EodChatServerManager.Get.SetNoticeMessageInfo(oItemInfo, rewardString);
								}
						    }
						    break;
						  }
						}
				}

				if(null != response.worth)
				{
					PelveBex.EvilOfDarkness.GameDatascript.Item itemData 
									= EodGameDatascriptManager.Get.ItemTable.GetData(response.worth.worthCode);

					// The existing entry is looked up before the count is added.
					PelveBex.EvilOfDarkness.Data.ItemInfo itemInfo
									= characterInfo.FindWorthes(response.worth.worthCode);

					characterInfo.AddWorthesItemCount(response.worth.worthCode, response.worth.amount);

					if(this.GetPostType() == EodUIMailBox.ePostType.Lotto)
					{
						// For lotto posts with no existing entry, an ItemInfo is built from the
						// item table so the popup has an item to show.
						if(null == itemInfo)
						{
							itemData = EodGameDatascriptManager.Get.ItemTable.GetData(response.worth.worthCode);
							if(null != itemData)
							{
								itemInfo = new PelveBex.EvilOfDarkness.Data.ItemInfo();
								itemInfo.GeneralTypeCode	= itemData.generalTypeCode;
								itemInfo.EquipType			= itemData.equipType;
								itemInfo.ItemGrade			= itemData.grade;
								itemInfo.Grade				= itemData.itemGrade;
								itemInfo.Count				= response.worth.amount;

							}

						}

						EodStateManager.Get.InState(eStatePosition.GachaResultPopup);

						EodUIGachaResultPopup eodUIGachaResultPopup = EodUIManager.Get.GenerateUIUnit("GachaResultPopup") as EodUIGachaResultPopup;
						if(null != eodUIGachaResultPopup)
						{
							eodUIGachaResultPopup.SetVisible(true);
							eodUIGachaResultPopup.SetEodUIGachaResultPopup(itemInfo, response.worth.amount);
						}
					}

					// Rune-division rewards advance the RuneStoneGain quest by the received
					// amount.
					if(null != itemInfo && itemInfo.Division == PelveBex.EvilOfDarkness.TableEnum.eItemDivision.Rune)
					{
						EodQuestManager.Get.SetState(eQuestKindType.RuneStoneGain, PelveBex.EvilOfDarkness.Data.EodQuestEvent.eQuestState.Completed, response.worth.amount);
					}


					
					EodDataManager.Get.UpdateWorthesTween();

				}

				// itemCode로 item데이터를 뽑아서 소모품 목록에 리프레쉬 해줘야 한다.
				EodUIItemInventory uiItemInventory	= EodUIManager.Get.GetUIUnit("ItemInventory") as EodUIItemInventory;
				// Open inventory, jewelry box and visible servant windows are refreshed so they
				// show the new counts.
				if(null != uiItemInventory)
				{
					uiItemInventory.SetItemInventory();
					uiItemInventory.InventorySlotRefresh();
				}

				// 골드가 변경되면 젬화 깨짐. 물약통 상점에 있는 젬화 리프레싱
				EodUIJewelryBoxWindow eodUIJewelryBoxWindow		= EodUIManager.Get.GetUIUnit("JewelryBoxWindow") as EodUIJewelryBoxWindow;
				if(null != eodUIJewelryBoxWindow)
				{
					eodUIJewelryBoxWindow.SetRefreshRuneStoneItemSlot();
				}

				// 1.0.9 펫 장비
				EodUIServant eodUIServant = EodUIManager.Get.GetUIUnit("Servant") as EodUIServant;
				if( null != eodUIServant && eodUIServant.Visible )
				{
					eodUIServant.RefreshActivatedWindow();
				}

				// Runs last, after every use of this entry's post and parent: the slot leaves the
				// list and the notice mark is updated.
				parent.DeleteMailSlot(this);
				parent.RefreshNoticeMark();

			}

			break;

		case 2061:

			if(null != EodTutorialManager.Get.m_nowProgressTutorialData)
			{
				parent.SetTutorialClear();
			}
			else
			{
				EodStateManager.Get.InState(eStatePosition.OkMessageButton);
				EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(86));
			}

			break;

		default:
			PelveBex.EvilOfDarkness.Result.Common.IsValid(result);
			break;
		}
	}
}
