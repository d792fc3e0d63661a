using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

public sealed class IapManager : MonoBehaviour, IStoreListener
{
    //싱글톤
    public static IapManager Instance;

    //////////////////////////////////////////////////////////////

    //결제 초기화 
    private static IStoreController StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider StoreExtensionProvider; // The store-specific Purchasing subsystems.

    //리스트 받아오기 - 아이템 갯수확인
    private List<string> listProductNames;

    //////////////////////////////////////////////////////////////

    //인앱 프로시져 클래스 선언
    [SerializeField]
    public IapSample iapcore;

    //////////////////////////////////////////////////////////////

    //////////////스토어 간 결제 성공/실패시 함수 오버라이딩 타입을 정합니다.///////////////////

    //(결제 성공/실패) Result, (구매 프로세스 성공/실패 유저가 결제진행후 게임을 종료,강제종료 등으로 Receipt만 받고 다음 프로시져 진행을 못한 경우)) Purchase
    //이 두가지 Action이 발생하게 됩니다.

    //최초 단말기 결제요청시 Result 를 거처 Purchase Action 순서로 진행됩니다.
    //네이버 OneStore는 Result Action만 있기 때문에 해당 Result Action을 받으시면 Purchase Action #일부 함수 진행과 동일하게 해주시면됩니다.

    public delegate void PayResult<T>(T pid, T txid, T signdata);
    public delegate void PayPurchase<T>(T Result);
    private PayResult<string> OnPayResult;
    private PayPurchase<string> OnPayPurchase;

    //////////////

    //결제 Init 추가 델리게이트
    public delegate void AddProduct(ConfigurationBuilder builder, ProductType type, string name);

    //인앱 타입 ID는 IapID에서 정의 합니다.
    //네이버원스토어는 ID 파일을 다르게 사용합니다.
    public string OneStoreID;

    //디버그 모드는 개발자 스크립트에 따라 사용하실경우 설정해주시고 아니신 경우는 무시하시면됩니다.
    // 로그 표시여부 결정
    public bool DEBUG_MODE;

    /// <summary>
    /// 소멸자
    /// </summary>
    private void Destroy()
    {
        Instance = null;
    }

    ///////////////////////////////////////////////////////////////

    //오버라이딩 함수들 
    public void PurchaseComplete(string strParam)
    {
        Debug.Log("PurchaseComplete >> " + strParam);

        if (OnPayPurchase != null)
            OnPayPurchase(strParam);
    }
    public void ResultReceipt(string strParam)
    {
    }

    //////////////////////////////////////////////////////////////

    /// <summary>
    ///
    /// </summary>
    /// <param name="pid"></param>
    public void PurchaseComplete(string pid, string txid, string signdata)
    {
        Debug.Log("PurchaseComplete >> " + pid +" : "+ txid +" : "+ signdata);

        ResetOldPayment();

        //PID 및 결제 관련 Callback
        if (OnPayResult != null)
            OnPayResult(pid, txid, signdata);
    }

    public void PurchaseFailed(string message)
    {
#if UNITY_IOS
        Debug.Log("PurchaseFailed >> " + message);
#else
        return;
#endif

    }

    //////////////////////////////////////////////////////////////

    /// <summary>
    ///
    /// </summary>
    /// <param name="pid"></param>
    public void CallPaymentRequest(string pid)
    {
        BuyProductID(pid);
    }

    /// <summary>
    ///
    /// </summary>
    /// <param name="pid"></param>
    public void CallPaymentRequest(string pid, PayResult<string> callbackResult)
    {
        OnPayResult = callbackResult;
        BuyProductID(pid);

    }

    /// <summary>
    ///
    /// </summary>
    /// <returns></returns>
    public string CallOldPayment()
    {
        return string.Empty;
    }

    /// <summary>
    ///
    /// </summary>
    public void ResetOldPayment()
    {
    }


#region Uniy_InAppPurchase

    private void Start()
    {
        //시작시 싱글톤 객체 체크
        if (Instance == null)
        {
            Instance = this;
            //씬 연동성을 배제하게 만듭니다. 타 스크립트 연동성을 가져가고자 할 때 씬 Entry에서 초기화 해야줄 스크립트입니다.
            DontDestroyOnLoad(Instance.gameObject);
        }
    }

    /// <summary>
    /// Check Product
    /// </summary>
    private void Update()
    {
    }

////////////////////////////////////////////////////////////////

    /// <summary>
    /// Pur Init Check
    /// </summary>
    /// <returns></returns>
    private bool IsInitialized() {

        if (StoreController != null && StoreExtensionProvider != null)
            return true;

        return false;
    }

    /// <summary>
    /// 구글 인앱 초기화
    /// </summary>

    //결제 초기화
    public void InitializePurchasing()
    {

        // If we have already called Initialize(, and the Unity Purchasing has been initialized
        if (IsInitialized())
        {
            // ... we are done
            return;
        }

        //// Create a builder, first passing in a suite of Unity provided stores.
        var context = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        //결제 정보 요청
        ConfigurationBuilder builder = context;
        builder.AddProduct("prototype2", ProductType.Consumable, new IDs() {
            {"prototype2" , GooglePlay.Name },
        });

        // Kick off the remainder of the set-up with an asynchrounous call
        UnityPurchasing.Initialize(this, builder);

    }

    //결제 초기화
    public void InitializePurchasing(AddProduct OnAddProduct)
    {

        // If we have already called Initialize(, and the Unity Purchasing has been initialized
        if (IsInitialized())
        {
            // ... we are done
            return;
        }

        //// Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        if (OnAddProduct != null)
            OnAddProduct(builder, ProductType.Consumable, GooglePlay.Name);

        // Kick off the remainder of the set-up with an asynchrounous call
        UnityPurchasing.Initialize(this, builder);
    }

    //결제 실패시 콜벡
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {

        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
            product.definition.storeSpecificId, failureReason));
    }

    //구메 프로세스 성공 
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (args.purchasedProduct.hasReceipt)
        {
            //영수증 경유
            JsonData jdTmp1 = null;      //스토어에서 받아온 영수증 스트링 타입에서 Dictionary 형식으로 변경
            JsonData jdTmp2 = null;
            JsonData jdTmp3 = null;
            string pIdIn1 = string.Empty;
            string tranIdIn1 = string.Empty;
            string tranIdIn2 = string.Empty;
            string purchaseState = string.Empty;
            string signature = string.Empty;

            jdTmp1 = JsonMapper.ToObject<JsonData>(args.purchasedProduct.receipt);
            string PayloadString2 = string.Empty;
            string jsonString2 = string.Empty;

            if (jdTmp1.Keys.Contains("Payload"))
            {
                PayloadString2 = jdTmp1["Payload"].ToString();
                jdTmp2 = JsonMapper.ToObject<JsonData>(PayloadString2);

                if (jdTmp2.Keys.Contains("json"))
                {
                    jsonString2 = jdTmp2["json"].ToString();
                    jdTmp3 = JsonMapper.ToObject<JsonData>(jsonString2);

                    if (jdTmp3.Keys.Contains("orderId"))
                    {
                        tranIdIn1 = jdTmp3["orderId"].ToString();
                    }

                    if (jdTmp3.Keys.Contains("productId"))
                    {
                        pIdIn1 = jdTmp3["productId"].ToString();
                    }
                    if (jdTmp3.Keys.Contains("packageName"))
                    {
                        tranIdIn2 = jdTmp3["packageName"].ToString();
                    }

                    if (jdTmp3.Keys.Contains("purchaseState"))
                    {
                        purchaseState = jdTmp3["purchaseState"].ToString();
                    }

                    if (jdTmp3.Keys.Contains("purchaseToken"))
                    {
                        signature = jdTmp3["purchaseToken"].ToString();
                    }
                }
            }

            // You should unlock the content here.
            string pid = pIdIn1;
            string receipt = tranIdIn1;
            string signdata = signature;

            Debug.Log("PID : " + pid);
            Debug.Log("TID1 : " + receipt);
            Debug.Log("TID2 : " + args.purchasedProduct.transactionID);
            Debug.Log("Token : " + signdata);

            PurchaseComplete(pid, receipt, signdata);
        }

        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// Init Failed
    /// </summary>
    /// <param name="error"></param>
    public void OnInitializeFailed(InitializationFailureReason error) {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    /// <summary>
    /// Init Success
    /// </summary>
    /// <param name="controller"></param>
    /// <param name="extensions"></param>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");

        // Overall Purchasing system, configured with products for this application.
        StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        StoreExtensionProvider = extensions;
    }

    void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        try
        {

            if (IsInitialized())
            {
                //상점이 초기화 완료 하면 이쪽으로 패스
                // ... look up the Product reference with the general product identifier and the Purchasing system's products collection.
                Product product = StoreController.products.WithID(productId);

                // If the look up found a product for this device's store and that product is ready to be sold ... 
                if (product != null && product.availableToPurchase)
                {
                    // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
                    StoreController.InitiatePurchase(product);
                }
                else
                {
                    Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");

                }
            }
            // Otherwise ...
            else
            {
                Debug.Log("BuyProductID FAIL. Not initialized.");
            }
        }
        // Complete the unexpected exception handling ...
        catch (Exception e)
        {
            // ... by reporting any unexpected exception for later diagnosis.
            Debug.Log("BuyProductID: FAIL. Exception during purchase. " + e);
        }
    }
    #endregion
}
