/*
 * Runs the popup that sells a servant's pieces for in-game income. Setup shows the piece icon,
 * name and held count. The slider, through SetSliderControll, turns its position into a sell count
 * and price, and the plus and minus buttons move it one step. Selling sends a SellItemWorth
 * request behind a waiting screen. A successful response subtracts the sold amount from the
 * character's holdings, adds the income, refreshes the lobby goods display and servant window, and
 * leaves the popup state.
 */
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Game;
using UnityEngine;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;

public sealed class EodUIServantPieceSellPopup : MonoBehaviour
{
	public UnityEngine.GameObject servantIconRoot;

	private EodUIServantIcon servantPieceIcon;

	public UILabel labelTitleName;

	public UILabel labelSellCountDesc;

	public UILabel labelServantPieceName;

	public UILabel labelServantPieceCount;

	public UILabel labelSellCountValue;

	public UILabel labelSellPriceValue;

	public UILabel labelBtnPieceSell;

	public UISlider sliderSellController;

	/// <summary>
	/// Set only by CalculateSellCount, and also used as the amount placed in the sell request.
	/// </summary>
	private int sellCountValue;

	private int sellPriceValue;

	private ServantInfo servantInfo;

	private SellItemWorthEvent sellItemWorthEvent;

	private void Awake()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void Initialize()
	{
		InitializeText();
	}

	private void InitializeText()
	{
	}

	public void SetEodUIServantPieceSellPopup(ServantInfo servantInfo)
	{
		// Initialize is not called here; setup only stores the servant and fills in the icon and
		// name.
		this.servantInfo = servantInfo;
		if (this.servantInfo != null)
		{
			SetServantPieceIcon();
			SetServantPieceName();
		}
		else
		{
		}
	}

	public void OnClickSellButton()
	{
		if (Input.touchCount > 1)
		{
			return;
		}
		// With zero pieces selected, a prompt is shown instead of sending a request.
		if (sellCountValue <= 0)
		{
			string empty = string.Empty;
			empty = "판매 수량을 선택하세요.";
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, empty);
		}
		else
		{
			SendNetworkSellItemWorth();
		}
	}

	public void OnClickClose()
	{
		EodStateManager.Get.OutState();
	}

	public void OnClose()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}

	public void SetSliderControll()
	{
		CalculateSellCount();
	}

	public void OnClickSellCountPlus()
	{
		if (Input.touchCount <= 1)
		{
			// One step is 1/(steps - 1) of the slider range: with 5 steps, each press moves the
			// slider by 0.25.
			sliderSellController.value += 1f / (sliderSellController.numberOfSteps - 1f);
		}
	}

	public void OnClickSellCountMinus()
	{
		if (Input.touchCount <= 1)
		{
			sliderSellController.value -= 1f / (sliderSellController.numberOfSteps - 1f);
		}
	}

	private void CalculateSellCount()
	{
		// Steps run from 0 to PieceCount, so 4 pieces give 5 steps; with 0 or 1 piece there are 2
		// steps, allowing 0 or 1.
		if (servantInfo.PieceCount <= 1)
		{
			sliderSellController.numberOfSteps = 2;
		}
		else
		{
			sliderSellController.numberOfSteps = servantInfo.PieceCount + 1;
		}
		// The slider position maps to a whole count: with 5 steps and value 0.5, round(0.5 × 4)
		// gives 2.
		labelSellCountValue.text = Mathf.RoundToInt(sliderSellController.value * (sliderSellController.numberOfSteps - 1)).ToString();
		sellCountValue = Mathf.RoundToInt(sliderSellController.value * (sliderSellController.numberOfSteps - 1));
		// The price is the piece's store sale price times the count, shown with thousands
		// separators.
		labelSellPriceValue.text = (servantInfo.ServantPiece.ItemData.storeSalePrice * sellCountValue).ToString("#,##0");
		sellPriceValue = servantInfo.ServantPiece.ItemData.storeSalePrice * sellCountValue;
	}

	private void SetServantPieceIcon()
	{
		if (servantPieceIcon == null)
		{
			GameObject gameObject = EodUIManager.Get.CreateSubUI("ServantIcon");
			if (gameObject == null)
			{
				return;
			}
			GameObject iconObject = NGUITools.AddChild(servantIconRoot.transform.parent.gameObject, gameObject);
			iconObject.transform.localPosition = servantIconRoot.transform.localPosition;
			iconObject.transform.localScale = servantIconRoot.transform.localScale;
			servantIconRoot.SetActive(false);
			servantPieceIcon = iconObject.GetComponent<EodUIServantIcon>();
			servantPieceIcon.SetEodUIServantIcon(servantInfo, EodUIServantIcon.eIconType.PieceItem);
		}
		else
		{
			servantPieceIcon.SetEodUIServantIcon(servantInfo, EodUIServantIcon.eIconType.PieceItem);
		}
	}

	private void SetServantPieceName()
	{
		labelServantPieceCount.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5103), servantInfo.PieceCount);
		if (servantInfo.ServantPiece != null)
		{
			labelServantPieceName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(servantInfo.ServantPiece.ItemData.nameTextKey);
		}
		else
		{
		}
	}

	private void RefreshWindow()
	{
		EodUIServant eodUIServant = EodUIManager.Get.GenerateUIUnit("Servant") as EodUIServant;
		// Re-toggles the servant info only when that window is active, so it redraws with the new
		// counts.
		if (eodUIServant != null && eodUIServant.servantInfoWindow.isActiveAndEnabled)
		{
			eodUIServant.OnToggleServantInfo();
		}
	}

	private void SendNetworkSellItemWorth()
	{
		// The waiting UI is removed in OnCompleteSellItemWorth.
		EodUIManager.Get.CreateWaitingUI(true, true, true);
		sellItemWorthEvent = EodNetworkManager.Get.GetEventHandlerTest<SellItemWorthEvent>(eProtocolCode.SellItemWorth);
		// Both callbacks are attached before Transfer starts the exchange.
		sellItemWorthEvent.OnTransfer = OnTransferSellItemWorth;
		sellItemWorthEvent.OnComplete = OnCompleteSellItemWorth;
		sellItemWorthEvent.Transfer();
	}

	private void OnTransferSellItemWorth(SellItemWorth.Request request)
	{
		CAutoLoginAccount cAutoLoginAccount = new CAutoLoginAccount();
		// The request is filled only when the auto-login record loads; otherwise it is left as
		// given.
		if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, cAutoLoginAccount))
		{
			// ulong.Parse throws if the stored number is not numeric.
			request.authenticationNumber = ulong.Parse(cAutoLoginAccount.strAutoLoginNumber);
			CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
			if (request.sellItem == null)
			{
				request.sellItem = new PelveBex.EvilOfDarkness.Protocol.Common.Data.Worth();
			}
			request.characterId = characterInfo.CharacterID;
			// The piece's general type code identifies what is sold, and the slider count sets how
			// many.
			request.sellItem.worthCode = (int)servantInfo.ServantPiece.GeneralTypeCode;
			request.sellItem.amount = sellCountValue;
		}
		else
		{
		}
	}

	private void OnCompleteSellItemWorth(int result, SellItemWorth.Response response)
	{
		// Removed before the result is checked, so the waiting screen also clears on failure.
		EodUIManager.Get.RemoveWaitingUI();
		if (result == 0)
		{
			if (response != null)
			{
				CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
				// Local data changes only for result 0 with a sold item and positive income; any
				// other outcome leaves the popup open.
				if (response.sellItem != null && response.income > 0)
				{
					ItemInfo itemInfo = characterInfo.Worthes.Find((ItemInfo target) => (int)target.GeneralTypeCode == response.sellItem.worthCode);
					if (itemInfo != null)
					{
						// Subtracts the amount reported by the server, not the slider value.
						itemInfo.Count -= response.sellItem.amount;
					}
					if (response.income > 0)
					{
						// The income is added as gold (GrowthEquip is a name of Gold).
						characterInfo.AddWorthesItemCount(eEquipType.GrowthEquip, response.income, false);
					}
					EodUILobby eodUILobby = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
					if (eodUILobby != null)
					{
						eodUILobby.UpdateGoodsTween();
					}
					// Refreshes the servant window before leaving the popup state.
					RefreshWindow();
					EodStateManager.Get.OutState();
				}
			}
			else
			{
			}
		}
	}
}
