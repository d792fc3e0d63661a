/*
 * Fills one store row for an item bundle and handles buying it. SetEodUIServantPieceStoreProduct
 * looks up the product by code and keeps it, together with the slot type. It then fills the name,
 * icon, background, bundle size, price and sold-out mark from the game data tables.
 * OnClickPurchase opens a confirmation message whose confirm action sends the BuyServantPiece
 * request. OnTransferBuyServantPiece fills that request, and OnCompleteBuyServantPiece applies a
 * successful reply to local character data. productData and shopSlotType must be set before a
 * click, because every later step reads them.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using static PelveBex.EvilOfDarkness.Protocol.Game.BuyServantPiece;
using BuyServantPiece = PelveBex.EvilOfDarkness.Protocol.Game.BuyServantPiece;
using PelveBex.EvilOfDarkness.Result;
using PelveBex.EvilOfDarkness.Client.Define;

//------------------------------------------------------------------------------
// 2017.06.26.
// 서번트 조각 행 단위 UI
// "store" ui를 구성하는 내용 중 특정 열(서번트 조각/강화석)을 g구현
//------------------------------------------------------------------------------
public sealed class EodUIServantPieceStoreProduct : MonoBehaviour
{
    /// <summary>
    /// Widgets wired in the Unity inspector; soldOutMark is set from the bought flags during setup
    /// and switched on directly after a successful purchase.
    /// </summary>
    public GameObject soldOutMark;
    public UILabel labelServantPieceName;
    public UILabel labelServantPieceAmount;
    public UILabel labelBtnServantPiecePrice;
    public UITexture textureServantPieceIcon;
    public UITexture textureServantPieceIconBack;
    public UITexture textureBtnWorthIcon;

    /// <summary>
    /// Product row found during setup; the setters, the click handler and both network callbacks
    /// all read it, and it stays null until a lookup succeeds.
    /// </summary>
    private ServantPieceStoreProduct productData;
    /// <summary>
    /// Slot this row stands for; it is tested as a bit against the bought flags and sent as the
    /// request's slotType.
    /// </summary>
    private eShopSlotType shopSlotType;
    /// <summary>
    /// Handler for the most recent purchase request, replaced on each send.
    /// </summary>
    private BuyServantPieceEvent buyServantPieceEvent;

    
    //------------------------------------------------------------------------------
    // 2017.06.26.
    // 루틴처리.
    //------------------------------------------------------------------------------
    private void Awake()
    {
    }


    private void Start()
    {
    }


    private void Update()
    {
    }



    //------------------------------------------------------------------------------
    // 2017.06.26.
    // 초기화.
    //------------------------------------------------------------------------------
    private void Initialize()
    {
        InitializeText();
    }



    //------------------------------------------------------------------------------
    // 2017.06.26.
    // 다국어 처리 초기화.
    //------------------------------------------------------------------------------
    private void InitializeText()
    {
    }
    


    //------------------------------------------------------------------------------
    // 2017.05.18.
    // 샵 상품 정보 세팅.
    //------------------------------------------------------------------------------
    public void SetEodUIServantPieceStoreProduct(int generalTypeCode, eShopSlotType shopSlotType, int isBought)
    {
        // Stored before the lookup, so it changes even when no product is found for the code.
        this.shopSlotType = shopSlotType;
        productData = EodGameDatascriptManager.Get.ServantPieceStoreProductTable.GetData(generalTypeCode); // 상품 코드를 통해 얻어온 데이터.
        // With an unknown code nothing on the row is touched, so the widgets keep whatever they
        // showed before.
        if (productData != null)
        {
            SetServantPieceName();
            SetServantPieceImage();
            SetServantPieceAmount();
            SetButtonState(isBought);
        }
    }


    //------------------------------------------------------------------------------
    // 2017.05.
    // 서번트 조각 이름 세팅.
    //------------------------------------------------------------------------------
    private void SetServantPieceName()
    {
        // The product's itemTypeCode names the item being sold, and its name text key gives the
        // label in the current language; a missing item leaves the label as it was.
        Item servantPiece = EodGameDatascriptManager.Get.ItemTable.GetData(productData.itemTypeCode);
        if (servantPiece != null)
        {
            labelServantPieceName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(servantPiece.nameTextKey);
        }
    }


    //------------------------------------------------------------------------------
    // 2017.05.
    // 서번트 조각 아이콘 이미지 세팅.
    //------------------------------------------------------------------------------
    private void SetServantPieceImage()
    {
        Item servantPiece = EodGameDatascriptManager.Get.ItemTable.GetData(productData.itemTypeCode);
        if (servantPiece != null)
        {
            // The icon always comes from the item itself; only the background depends on whether
            // the item belongs to a servant.
            textureServantPieceIcon.mainTexture = EodUIBase.GetTexture(servantPiece);

            // An item that is some servant's piece gets a background chosen by that servant's
            // summon grade; any other item falls back to its own item grade.
            Servant servant = EodGameDatascriptManager.Get.ServantTable.GetDataByServantPieceCode(servantPiece.generalTypeCode);
            if (servant != null)
            {
                // Background textures are loaded by resource path, made of the folder prefix plus
                // the grade-specific name.
                string prefix = "Image/";
                string postFix = BackgroundGradeName.GetServantPieceBackgroundGradeName(servant.summonGrade);
                textureServantPieceIconBack.mainTexture = EodUIBase.GetTexture(prefix + postFix);
            }
            else
            {
                string prefix = "Image/";
                string postFix = BackgroundGradeName.GetBackgroundGradeName(servantPiece.grade);
                textureServantPieceIconBack.mainTexture = EodUIBase.GetTexture(prefix + postFix);
                
                // 서번트 조각이 아닌 친구들은 아이템이나 무기같이 회색으로 나와야함... ㅠ
                textureServantPieceIconBack.material = null;
                textureServantPieceIcon.material = null;
            }
        }
    }


    //------------------------------------------------------------------------------
    // 2017.05.
    // 오브젝트 보유량 세팅.
    //------------------------------------------------------------------------------
    private void SetServantPieceAmount()
    {
        // Shows how many items one purchase grants, not how many the player owns.
        labelServantPieceAmount.text = productData.itemCount.ToString();
    }


    //------------------------------------------------------------------------------
    // 2017.05.
    // 버튼 상태 세팅.
    //------------------------------------------------------------------------------
    private void SetButtonState(int isBought)
    {
        // The "#,##0" format adds group separators and drops decimals, so 12500 shows as 12,500.
        labelBtnServantPiecePrice.text = productData.price.ToString("#,##0");
        // buyType is the currency paid with; its item entry supplies the coin icon on the button.
        Item product = EodGameDatascriptManager.Get.ItemTable.GetItemType(productData.buyType);
        if (product != null)
        {
            textureBtnWorthIcon.mainTexture = EodUIBase.GetTexture(product);
        }

        // isBought is a bit set of bought slots, and the row counts as sold out when its own slot
        // bit is set. For isBought 5 (binary 101), a slot value of 4 gives 5 & 4 = 4, so the mark
        // shows; a slot value of 2 gives 0, so it stays hidden.
        soldOutMark.SetActive( ( isBought & (int)shopSlotType) > 0 ? true : false);
    }

    //------------------------------------------------------------------------------
    // 2017.06.26.
    // 구입버튼 클릭.
    //------------------------------------------------------------------------------
    public void OnClickPurchase()
    {
        // Ignores the tap while more than one finger touches the screen.
        if (Input.touchCount > 1)
        {
            return;
        }

        Item servantPiece = EodGameDatascriptManager.Get.ItemTable.GetData(productData.itemTypeCode);
        if (servantPiece != null)
        {
            // Enters the confirmation state before the message window is filled.
            EodStateManager.Get.InState(eStatePosition.ConsnumMessage);

            // The item name is wrapped in an NGUI color tag so it renders in orange, followed by a
            // shared confirmation text.
            string consnumMessage = string.Format("[FF8C00]{0}[-]{1}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(servantPiece.nameTextKey),
                                                                       EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(208));
            
            // The window shows the currency and price; SendNetworkEventBuyServantPiece runs only
            // if the player confirms, and no action is given for the other choice.
            EodUIConsumeMessage.Get.SetText(productData.buyType, productData.price, consnumMessage, SendNetworkEventBuyServantPiece, null);
        }
    }


    //------------------------------------------------------------------------------
    // 2017.06.26.
    // BuyServantPiece request 만들기.
    //------------------------------------------------------------------------------
    private void SendNetworkEventBuyServantPiece()
    {
        // Blocks input with a waiting overlay that OnCompleteBuyServantPiece removes.
        EodUIManager.Get.CreateWaitingUI(true, true, true);
        
        buyServantPieceEvent = EodNetworkManager.Get.GetEventHandlerTest<BuyServantPieceEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.BuyServantPiece);
        // Both callbacks are attached before Transfer, so the request gets filled and the reply
        // gets handled.
        buyServantPieceEvent.OnTransfer = OnTransferBuyServantPiece;
        buyServantPieceEvent.OnComplete = OnCompleteBuyServantPiece;
        buyServantPieceEvent.Transfer();
    }


    //------------------------------------------------------------------------------
    // 2017.06.26.
    // request 채우기.
    //------------------------------------------------------------------------------
    private void OnTransferBuyServantPiece(BuyServantPiece.Request request)
    {
        CAutoLoginAccount AccountClass = new CAutoLoginAccount();
        // If the saved auto-login account cannot be loaded, the request goes out without any of
        // the fields set here.
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, AccountClass))
        {
            // The saved login number is stored as text and parsed into the numeric form the
            // request expects.
            request.authenticationNumber = ulong.Parse(AccountClass.strAutoLoginNumber);

            //서버에서 correctCheck를 해준다.
            CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if (characterInfo != null)
            {
                request.characterId = characterInfo.CharacterID;
                // Slot and product code identify the row to the server; both come from the values
                // kept during setup.
                request.slotType = shopSlotType;
                request.productCode = productData.generalTypeCode;
            }
        }
    }


    //------------------------------------------------------------------------------
    // 2017.06.26.
    // completion packet 처리.
    //------------------------------------------------------------------------------
    private void OnCompleteBuyServantPiece(int result, BuyServantPiece.Response response)
    {
        // The overlay is removed before the result is checked, so it also goes away on failure.
        EodUIManager.Get.RemoveWaitingUI();

        // A result of 0 counts as success; any other value leaves local data and the row
        // unchanged.
        if (result == 0)
        {
            if (response != null)
            {
                CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

                // 가치있는 아이템(소비)를 감소.
                characterInfo.AddWorthesItemCount(productData.buyType, -productData.price, false);
                // Refreshes the lobby's currency display after the price is subtracted, if the
                // lobby UI exists.
                EodUILobby lobby = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
                if (lobby != null)
                {
                    lobby.UpdateGoodsTween();
                }
                
                // 아이템 추가
                ItemInfo item = characterInfo.FindWorthes(productData.itemTypeCode);
                // Adds the bundle to the character's existing stack of the item, or creates a new
                // entry from the item table when there is none; if the item table lacks it too,
                // nothing is added.
                if (item != null)
                {
                    item.Count += productData.itemCount;
                }
                else
                {
                    Item item_data = EodGameDatascriptManager.Get.ItemTable.GetData(productData.itemTypeCode);
                    if (item_data != null)
                    {
                        item = new ItemInfo();
                        item.GeneralTypeCode = item_data.generalTypeCode;
                        item.EquipType = item_data.equipType;
                        item.Grade = item_data.itemGrade;
                        item.ItemGrade = item_data.grade;

                        item.Count = productData.itemCount;
                        characterInfo.Worthes.Add(item);
                    }
                }

                // Marks the row sold out locally, without waiting for new bought flags.
                soldOutMark.SetActive(true);


                // 로그.
                int consumValue = productData.price;
                int rewardValue = productData.price;
                int level = characterInfo.Level;
                int conduct_level = characterInfo.GuardianLevel;
                // Both logged values equal the price: gem purchases use one analytics call, gold
                // purchases another, and other currencies are not logged.
                if (productData.buyType == eEquipType.Gem)
                {
                    AnalyticsManager.Instance.LogGemToHelper(rewardValue, level, conduct_level);
                }
                else if (productData.buyType == eEquipType.Gold)
                {
                    AnalyticsManager.Instance.LogGoldToHelper(consumValue, level, conduct_level);
                }
            }
        }
    }
    
}
