/*
 * Shows one companion's piece details (name, held count, two descriptions and an icon) with
 * buttons for the gain route, donation and selling. The name and piece description come from the
 * servant table's pieceTypeCode looked up in the item table; the servant description comes
 * straight from the servant row. The bool overload sets the fixed labels and toggles visibility.
 * The ServantInfo overload fills the per-companion fields and stores the info that the gain-route
 * and Sell taps pass to their popups. Popups are created as children of this object and closed
 * through the two OnClose methods.
 */
using UnityEngine;

using static PelveBex.EvilOfDarkness.Define.Item;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;

using PelveBex.EvilOfDarkness.Protocol.Common.Define;

public sealed class EodUIServantRootWindowPiece : MonoBehaviour
{
    public GameObject           servantIconRoot;
    /// <summary>
    /// Created on the first SetServantIcon call and reused afterwards.
    /// </summary>
    private EodUIServantIcon    servantIcon;
    
    public UILabel              labelServantName;
    public UILabel              labelServantPieceCount;
    public UILabel              labelServantDescription;
    public UILabel              labelServantPieceDescription;
    public UILabel              labelServantPieceHold;
    public UILabel              labelServantAttribute;
    public UILabel              labelBtnGainRoute;
    public UILabel              labelBtnDonation;
    public UILabel              labelBtnSell;

    private EodUIServantPieceGainRoutePopup servantPieceGainRoutePopup;
    private EodUIServantPieceSellPopup      servantPieceSellPopup;

    /// <summary>
    /// Null until the ServantInfo overload receives a non-null value. OnClickSell reads its
    /// PieceCount, so that overload is expected to have run before Sell is tapped.
    /// </summary>
    private ServantInfo servantInfo;

    private void Awake() {
    }

    private void Start() {
    }

    private void Update() {
    }

    private void Initialize() {
        InitializeText();
    }

    /// <summary>
    /// Each label is cleared and then set from text keys 57052 to 57056.
    /// </summary>
    private void InitializeText() {
        // labelServantPieceHold
        labelServantPieceHold.text = string.Empty;
        // labelServantAttribute
        labelServantAttribute.text = string.Empty;
        // labelBtnGainRoute
        labelBtnGainRoute.text = string.Empty;
        // labelBtnDonation
        labelBtnDonation.text = string.Empty;
        // labelBtnSell
        labelBtnSell.text = string.Empty;


        labelServantPieceHold.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(57052);
        labelServantAttribute.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(57053);
        labelBtnGainRoute.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(57054);
        labelBtnDonation.text  = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(57055);
        labelBtnSell.text      = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(57056);
    }

    /// <summary>
    /// Initialize runs before SetActive, so the labels are refreshed even on a call that hides the
    /// piece.
    /// </summary>
    public void SetEodUIServantRootWindowPiece(bool activeValue) {
        Initialize();
        SetActive(activeValue);
    }

    public void SetEodUIServantRootWindowPiece(ServantInfo servantInfo) {
        // A null info keeps the previous companion: its name, count and icon stay on screen and
        // the stored info stays with them for the gain-route and Sell taps.
        if (servantInfo != null) {
            this.servantInfo = servantInfo;
            SetServantName();
            SetServantPieceCount();
            SetServantDescription();
            SetServantPieceDescriptioin();
            SetServantIcon();
        }
        else {
        }
    }

    /// <summary>
    /// The popup state is entered before the prefab is fetched. A null prefab therefore returns
    /// with that state already entered.
    /// </summary>
    public void OnClickTakeRoute() {
        if (Input.touchCount > 1) {
            return;
        }

        EodStateManager.Get.InState(eStatePosition.ServantPieceGainRoutePopup);

        GameObject rootWindow = EodUIManager.Get.CreateSubUI("ServantPieceGainRoutePopup");
        if (rootWindow == null) {
            return;
        }

        // AddChild instantiates the popup under this object. The component is kept so that
        // OnClosePieceGainRoutePopup can close it.
        GameObject ui = NGUITools.AddChild(gameObject, rootWindow);
        servantPieceGainRoutePopup = ui.GetComponent<EodUIServantPieceGainRoutePopup>();
        servantPieceGainRoutePopup.SetEodUIServantPieceGainRootPopup(servantInfo);
    }

    /// <summary>
    /// Shows fixed text in the OK message box instead of a text-table entry.
    /// </summary>
    public void OnClickDonation() {
        string message = "준비중입니다.";
        EodStateManager.Get.InState(eStatePosition.OkMessageButton);
        EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, message, null, null, null);
    }

    /// <summary>
    /// When PieceCount is zero or less (for example 0), a fixed message is shown and the sell popup
    /// is not opened.
    /// </summary>
    public void OnClickSell() {
        if (servantInfo.PieceCount <= 0) {
            string message = "조각이 부족합니다.";
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, message, null, null, null);
            return;
        }


        EodStateManager.Get.InState(eStatePosition.ServantPieceSellPopup);

        GameObject rootWindow = EodUIManager.Get.CreateSubUI("ServantPieceSellPopup");
        if (rootWindow == null) {
            return;
        }

        GameObject ui = NGUITools.AddChild(gameObject, rootWindow);
        servantPieceSellPopup = ui.GetComponent<EodUIServantPieceSellPopup>();
        servantPieceSellPopup.SetEodUIServantPieceSellPopup(servantInfo);
    }

    /// <summary>
    /// Does nothing if no gain-route popup has been opened yet.
    /// </summary>
    public void OnClosePieceGainRoutePopup() {
        if (servantPieceGainRoutePopup != null) {
            servantPieceGainRoutePopup.OnClose();
        }
    }

    public void OnClosePieceSellPopup() {
        if (servantPieceSellPopup != null) {
            servantPieceSellPopup.OnClose();
        }
    }

    private void SetActive(bool value) {
        gameObject.SetActive(value);
    }

    /// <summary>
    /// The first call instantiates the icon as a sibling of servantIconRoot, copies its local
    /// position and scale, and hides the placeholder. Later calls only pass the new info to the
    /// existing icon.
    /// </summary>
    private void SetServantIcon() {
        if (servantIcon == null) {
            GameObject rootWindow = EodUIManager.Get.CreateSubUI("ServantIcon");
            if (rootWindow == null) {
                return;
            }

            GameObject ui = NGUITools.AddChild(servantIconRoot.transform.parent.gameObject, rootWindow);
            ui.transform.localPosition = servantIconRoot.transform.localPosition;
            ui.transform.localScale = servantIconRoot.transform.localScale;

            servantIconRoot.SetActive(false);

            servantIcon = ui.GetComponent<EodUIServantIcon>();
            servantIcon.SetEodUIServantIcon(servantInfo, EodUIServantIcon.eIconType.Normal, null);
        }
        else {
            servantIcon.SetEodUIServantIcon(servantInfo, EodUIServantIcon.eIconType.Normal, null);
        }
    }

    /// <summary>
    /// The name shown is the piece item's name, not a servant-row text. It stays empty if either
    /// table lookup fails.
    /// </summary>
    private void SetServantName() {
        labelServantName.text = string.Empty;

        Servant servantData = EodGameDatascriptManager.Get.ServantTable.GetData(servantInfo.GeneralTypeCode);
        if (servantData != null) {
            Item itemData = EodGameDatascriptManager.Get.ItemTable.GetData(servantData.pieceTypeCode);
            if (itemData != null) {
                labelServantName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(itemData.nameTextKey);
            }
        }
    }


    private void SetServantPieceCount() {
        // Appends a Korean counter word to the count: 5 becomes "5개".
        labelServantPieceCount.text = string.Format("{0}개", servantInfo.PieceCount);
    }

    /// <summary>
    /// Unlike the other setters it does not clear the label first, so a failed lookup leaves the
    /// previous companion's description on screen.
    /// </summary>
    private void SetServantDescription() {
        Servant servantData = EodGameDatascriptManager.Get.ServantTable.GetData(servantInfo.GeneralTypeCode);
        if (servantData != null) {
            labelServantDescription.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(servantData.servantDescriptionKey);
        }
    }

    private void SetServantPieceDescriptioin() {
        labelServantPieceDescription.text = string.Empty;

        Servant servantData = EodGameDatascriptManager.Get.ServantTable.GetData(servantInfo.GeneralTypeCode);
        if (servantData != null) {
            Item itemData = EodGameDatascriptManager.Get.ItemTable.GetData(servantData.pieceTypeCode);
            if (itemData != null) {
                // descriptionTextCode goes through Convert.ToInt32 before it is used as a text
                // key.
                labelServantPieceDescription.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(System.Convert.ToInt32(itemData.descriptionTextCode));
            }
        }
    }
}
