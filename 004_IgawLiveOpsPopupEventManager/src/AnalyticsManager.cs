using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using com.adjust.sdk;
using IgaworksUnityAOS;




/// <summary>
/// Singleton hub that forwards game events to several analytics and ad SDKs. Nearly every Log
/// method returns at once when IapManager.Instance.DEBUG_MODE is set.
/// </summary>
public class AnalyticsManager : MonoBehaviour
{
    public delegate void DeepLinkResult(string strResult);
    /// <summary>
    /// Receives the URL that processDeeplink reads after a live-ops popup is clicked. It may be
    /// left null, and invocation is skipped then.
    /// </summary>
    public DeepLinkResult OnDeepLinkResul;


    private static AnalyticsManager _instance;

    //이니셜 완료후 enable
    bool EndInit = false;

    GoogleAnalyticsV4 GoogleAnalytics;
    int ServerNumber;
    string NickName;

    /// <summary>
    /// Indexed by server number in SetServerInfo, so the list order is the server numbering.
    /// </summary>
    List<string> trackingID = new List<string>();
    
    /// <summary>
    /// Rebuilds the list on every call, so repeated SetServerInfo calls never add duplicate
    /// entries.
    /// </summary>
    void InitTrackingID()
    {
        trackingID = new List<string>();
        trackingID.Add("UA-XXXXXXXX-6");
        trackingID.Add("UA-XXXXXXXX-6");
        trackingID.Add("UA-XXXXXXXX-1");
        trackingID.Add("UA-XXXXXXXX-7");
        trackingID.Add("UA-XXXXXXXX-8");
        trackingID.Add("UA-XXXXXXXX-9");
        trackingID.Add("UA-XXXXXXXX-10");
        trackingID.Add("UA-XXXXXXXX-11");
    }

    /// <summary>
    /// Finds the component in the scene on first access and pins it across scene loads. Init runs
    /// exactly once, here. This returns null while no AnalyticsManager exists, and the next access
    /// searches again.
    /// </summary>
    public static AnalyticsManager Instance
    {
        get
        {
            if (_instance == null)
            {
                // Object가 없는 경우 object를 찾는다.
                _instance = FindObjectOfType(typeof(AnalyticsManager)) as AnalyticsManager;

                if (_instance == null)
                {
                    // Nothing to initialize yet, so Init is not run and the null result reaches
                    // callers.
                    return _instance;
                }

                DontDestroyOnLoad(_instance.gameObject);

                 _instance.Init();
            }
            return _instance;
        }
    }

    

    void Awake()
    {
    }


    void Start()
    {
    }

    /// <summary>
    /// Must be called after login. It sets the per-server tracking code and user ids, and it is the
    /// only path to SetUserInfo, which sets EndInit.
    /// </summary>
    public void SetServerInfo(int servernumber, string nickname)
    {
        InitTrackingID();
        this.ServerNumber = servernumber;
        this.NickName = nickname;
        // ServerNumber must lie between 0 and trackingID.Count - 1 (0 to 7). Any other value
        // throws ArgumentOutOfRangeException before the component is enabled.
        GoogleAnalyticsV4.androidTrackingCode = trackingID[ServerNumber];
        // The tracking code is assigned before the component is enabled, so the component starts
        // with the code chosen for this server.
        GetComponent<GoogleAnalyticsV4>().enabled = true;

        
        if (!Application.isEditor)
        {
            CashslideWrapper.MissionCompleted("YOUR_CASHSLIDE_MISSION_KEY");
        }


        // SetUserInfo reads ServerNumber and NickName, so both fields must be set first.
        SetUserInfo();
        SetUserNickName(nickname);
    }


    /// <summary>
    /// Registered in SetUserInfo as the live-ops popup click handler.
    /// </summary>
    void mOnLiveOpsPopupClick()
    {
        // Popups are closed before polling starts, so the deep link is handled with no popup on
        // screen.
        CloseAllPopup();

        StartCoroutine(processDeeplink());

    }

    /// <summary>
    /// Checks once per frame until the deep-link plugin reports something other than the literal
    /// string "null". It fires OnDeepLinkResul once, clears the stored URL, then waits 2 s before
    /// it logs the URL again and stops. If no URL ever arrives, the coroutine keeps running for the
    /// life of the object.
    /// </summary>
    System.Collections.IEnumerator processDeeplink()
    {
        while (true)
        {
            yield return null;
            
            String result = GetDeepLinkURL();

            if (result != "null")
            {
                Debug.Log(result);

                if (OnDeepLinkResul != null)
                {
                    OnDeepLinkResul(result);
                }            

                // The URL is cleared right after dispatch, so a later popup click does not deliver
                // the same link again.
                ResetDeepLinkURL();

                yield return new WaitForSeconds(2f);

                result = GetDeepLinkURL();
                Debug.Log(result);


                break;
            }
            
        }

    }

    /// <summary>
    /// Starts Toast, Adjust, the widget, the ad trackers and IGAWorks, then waits for Facebook. The
    /// non-editor guards keep native-only plugins from being called in the Unity editor.
    /// </summary>
    void Init()
    {
        
        AdjustConfig config = null;
        AdjustEnvironment environment = AdjustEnvironment.Production;



        int result = Toast.Analytics.GameAnalytics.initializeSdk("YOUR_TOAST_APP_KEY",
              "YOUR_TOAST_COMPANY_ID",
              Application.version,
              true);

        // A non-zero result is only logged, and initialization of the other SDKs goes on.
        if (result != 0)
            Debug.Log("Error GameAnalytics.initializeSdk");





        // The third argument enables Adjust's own sandbox/production switch. The environment is
        // fixed to Production here.
        config = new AdjustConfig("YOUR_ADJUST_APP_TOKEN", environment, true);
        if (GLink.sharedInstance() != null)
        {
            GLink.sharedInstance().startWidget();
        }
 
        config.setLogLevel(AdjustLogLevel.Info);
        // Events are buffered and not sent while the app is in the background.
        config.setSendInBackground(false);
        config.setEventBufferingEnabled(true);
        // Adjust is told not to open deferred deep links itself. Deep links are taken from
        // Facebook and the live-ops popup path.
        config.setLaunchDeferredDeeplink(false);
        config.setLogDelegate(msg => Debug.Log(msg));

        Adjust.start(config);


        // Toast is keyed by device id at startup. The server_nickname id is set for IGAWorks and
        // the widget only once SetServerInfo runs.
        Toast.Analytics.GameAnalytics.setUserId(SystemInfo.deviceUniqueIdentifier, true);
        Toast.Analytics.GameAnalytics.traceActivation();

        if (!UnityEngine.Application.isEditor)
        {
            TnkAd.Plugin.Instance.applicationStarted();
            CashslideWrapper.AppFirstLaunched("YOUR_CASHSLIDE_APP_KEY");
            Nas.NASRunPlugin.Instance.run("YOUR_NAS_APP_START_KEY");
        }




        //---IgaworksInit---//
        if (!UnityEngine.Application.isEditor)
        {
            IgaworksUnityPluginAOS.InitPlugin();
            IgaworksUnityPluginAOS.Common.startApplication();
            IgaworksUnityPluginAOS.Common.startSession();

            IgaworksUnityPluginAOS.Adbrix.retention("AppStart");
        }
        
   



        // Facebook initializes elsewhere, so this waits for it and does not block Init.
        StartCoroutine(InitFB());

    }

    /// <summary>
    /// Checks FB.IsInitialized every 0.5 s with no timeout, then requests deferred app-link data
    /// once and ends.
    /// </summary>
    IEnumerator InitFB()
    {
        while (true)
        {
            if (FB.IsInitialized)
            {
                FB.Mobile.FetchDeferredAppLinkData(DeepLinkCallback);


                break;
            }

            yield return new WaitForSeconds(0.5f);

        }
    
    }

    /// <summary>
    /// The raw result is JSON whose "extras" value is itself a JSON string. The native URL sits
    /// inside that second level.
    /// </summary>
    void DeepLinkCallback(IAppLinkResult result)
    {
        if (!String.IsNullOrEmpty(result.Url))
        {
            Toast.Analytics.GameAnalytics.traceFacebookInstall(result.Url);
        }


        if (result != null && !string.IsNullOrEmpty(result.RawResult))
        {
            // A missing "extras" or native-URL key raises KeyNotFoundException, and a non-string
            // value raises InvalidCastException. Both are caught and logged, so a malformed link
            // never stops startup.
            try
            {
                var dictionary = MiniJson.Deserialize(result.RawResult) as Dictionary<string, object>;

                // Get the target url arguments from the dictionary 
                var extras = (string)dictionary["extras"];
                var arguments = MiniJson.Deserialize(extras) as Dictionary<string, object>;

                var targetUrl = (string)arguments["com.facebook.platform.APPLINK_NATIVE_URL"];
                IgaworksUnityPluginAOS.Common.setReferralUrlForFacebook(targetUrl);


            }
            catch (Exception e)
            {
                // An error has occurred in the deserialization.
                Debug.Log("Error: " + e.Message);
            }
        }
    }

    /// <summary>
    /// Sets the IGAWorks user id and registers live-ops, coupon and login tracking. It sets EndInit
    /// last, so pause and resume handling stays off until it has completed.
    /// </summary>
    void SetUserInfo()
    {

        IgaworksUnityPluginAOS.InitPlugin();
        IgaworksUnityPluginAOS.Common.startApplication();
        IgaworksUnityPluginAOS.Common.startSession();


        // The id is server number and nickname joined by "_" and URL-escaped. For example, server
        // 3 and nickname "A B" give "3_A+B". Non-ASCII nicknames become %XX sequences.
        string id = WWW.EscapeURL(ServerNumber.ToString() + "_" + NickName);
        IgaworksUnityPluginAOS.Common.setUserId(id);
        Debug.Log("setUserID : "+ id);

        if (!UnityEngine.Application.isEditor)
        {

            // Inside the non-editor block a second startSession follows the one above. The calls
            // above also run in the editor.
            IgaworksUnityPluginAOS.Common.startSession();

            IgaworksUnityPluginAOS.LiveOps.initialize();
            //팝업이벤트 리스너 등록
            IgaworksUnityPluginAOS.LiveOps.setLiveOpsPopupEventListener();
            //팝업이벤트 리스너
            IgaworksUnityPluginAOS.OnLiveOpsPopupClick = mOnLiveOpsPopupClick;

            //팝업 이미지 요청
            IgaworksUnityPluginAOS.LiveOps.requestPopupResource();

            //서비스 가용
            IgaworksUnityPluginAOS.LiveOps.enableService(true);


            IgaworksUnityPluginAOS.LiveOps.setNotificationIconStyle("ic_stat_white_icon_g", "ic_launcher_g", "ffa2a2a2");


            // These default coupon handlers are replaced whenever InputCouponNumber is called.
            IgaworksUnityPluginAOS.OnSendCouponSucceed = OnSendCouponSucceed;
            IgaworksUnityPluginAOS.OnSendCouponFailed = OnSendCouponFailed;



            TnkAd.Plugin.Instance.actionCompleted("Login");
            IgaworksUnityPluginAOS.Adbrix.retention("Login");


            Nas.NASRunPlugin.Instance.run("YOUR_NAS_LOGIN_KEY");
        }
        // Set only here. Before SetServerInfo, OnApplicationPause does nothing.
        EndInit = true;
    }

    public string GetDeepLinkURL()
    {
        return AndroidDeepLink.GetURL();
    }

    public void ResetDeepLinkURL()
    {
        AndroidDeepLink.ResetURL();
    }

    /// <summary>
    /// second is passed straight to the live-ops scheduler. eventID is the handle that
    /// CancelNormalClientPushEvent takes to remove this push.
    /// </summary>
    public void SetNormalClientPushEvent(long second, string contentText, int eventID)
    {
        IgaworksUnityPluginAOS.LiveOps.setNormalClientPushEvent(second, contentText, eventID, false);
    }

    public void CancelNormalClientPushEvent(int eventID)
    {
        IgaworksUnityPluginAOS.LiveOps.cancelClientPushEvent(eventID);
    }

    /// <summary>
    /// The stored deep link is cleared before the popup is shown, so a click handled by
    /// processDeeplink sees only a URL from this popup.
    /// </summary>
    public void OpenLobbyPopupWindow()
    {
        String screenName = "FirstScreen";

        ResetDeepLinkURL();
        IgaworksUnityPluginAOS.LiveOps.showPopUp(screenName);
    }

    public void OpenShopPopupWindow()
    {
        String screenName = "ShopScreen";
        ResetDeepLinkURL();
        IgaworksUnityPluginAOS.LiveOps.showPopUp(screenName);
    }

    public void ClosePopup()
    {
        IgaworksUnityPluginAOS.LiveOps.destroyPopup();
    }

    public void CloseAllPopup()
    {
        IgaworksUnityPluginAOS.LiveOps.destroyAllPopups();
    }

    /// <summary>
    /// Closes the same sessions that a pause closes, and also pauses live-ops.
    /// </summary>
    public void OnDestroy()
    {
        if (GoogleAnalyticsV4.instance != null)
            GoogleAnalyticsV4.instance.StopSession();

        IgaworksUnityPluginAOS.Common.endSession();
        Toast.Analytics.GameAnalytics.traceDeactivation();
        IgaworksUnityPluginAOS.LiveOps.pause();
    }

    

    /// <summary>
    /// Pause and resume are mirror images. Each stop or end call on pause has a matching start on
    /// resume. Keep both branches in step when adding an SDK.
    /// </summary>
    public void OnApplicationPause(bool pause)
    {
        if (!EndInit)
            return;

        if (pause)
        {
            if (GoogleAnalyticsV4.instance != null)
                GoogleAnalyticsV4.instance.StopSession();

            IgaworksUnityPluginAOS.Common.endSession();
            Toast.Analytics.GameAnalytics.traceDeactivation();
        }
        else
        {
            if (GoogleAnalyticsV4.instance != null)
                GoogleAnalyticsV4.instance.StartSession();

            IgaworksUnityPluginAOS.Common.startSession();
            Toast.Analytics.GameAnalytics.traceActivation();
            IgaworksUnityPluginAOS.LiveOps.resume();
        }
    }
    /// <summary>
    /// Reports one in-app purchase to Google Analytics, IGAWorks, Toast and Adjust, always in KRW
    /// with quantity 1.
    /// </summary>
    public void LogTransaction(String product_id, String item_name, String purchase_id, double price, int level, int guardianlevel)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        // Integer division drops units before scaling: guardianlevel 25 gives 2 * 100 = 200. Below
        // player level 50 the guardian part is forced to 0. So level 60 with guardianlevel 25
        // reports 260, and level 49 reports 49. Every method below that computes fianllevel uses
        // this same rule.
        int guardian = guardianlevel / 10  * 100;


        if (level < 50)
        {
            guardian = 0;
        }

        int fianllevel =level + guardian;




        if (GoogleAnalyticsV4.instance != null)
        {
            GoogleAnalyticsV4.instance.LogTransaction(product_id, "Example Games Inc.", price, 0, 0, "KRW");
            GoogleAnalyticsV4.instance.LogItem(product_id, item_name, purchase_id, "InappItem", price, 1, "KRW");

        }
        IgaworksUnityPluginAOS.Adbrix.buy(product_id);
        IgaworksUnityPluginAOS.Adbrix.purchase(purchase_id, product_id, item_name, price, 1, IgaworksUnityPluginAOS.Adbrix.Currency.KR_KRW, item_name);
      
        // Toast takes float amounts. Large KRW prices are narrowed from double with float
        // precision.
        Toast.Analytics.GameAnalytics.tracePurchase(product_id, (float)price, (float)price, "KRW", fianllevel);
        // COHORT_2 holds the last purchased product id. COHORT_1 is used for level in LogLevel.
        IgaworksUnityPluginAOS.Adbrix.setCustomCohort(IgaworksUnityPluginAOS.CohortVariable.COHORT_2, product_id);
        IgaworksUnityPluginAOS.LiveOps.setTargetingData("Purchase", product_id);

        com.adjust.sdk.AdjustEvent adjustEvent = new com.adjust.sdk.AdjustEvent("product_id");
        adjustEvent.setRevenue(price, "KRW");
        adjustEvent.setTransactionId(purchase_id);
        Adjust.trackEvent(adjustEvent);

    }
    public void SetFriendNumber(int number)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        Toast.Analytics.GameAnalytics.traceFriendCount(number);


    }

    /// <summary>
    /// Not gated by DEBUG_MODE. Every float stat is truncated toward zero by the int cast, for
    /// example 1.9 gives 1. The label is nickname_server, the reverse order of the ids set
    /// elsewhere.
    /// </summary>
    public void CheckCheatUser(string nickname, int power, int hitCount, int CrihitCount,float attackSpeed, float moveSpeed,float reduce,float evade,float avgDamage, float critical,int usedSkillCount)
    {
        if (GoogleAnalyticsV4.instance != null)
        {

            // Normal attacks are total hits minus critical hits.
            GoogleAnalyticsV4.instance.LogEvent("All_Users_Power", "NormalAttackCount", nickname + "_" + ServerNumber, (hitCount - CrihitCount));
            GoogleAnalyticsV4.instance.LogEvent("All_Users_Power", "AttackSpeed", nickname + "_" + ServerNumber, (int)(attackSpeed));
            GoogleAnalyticsV4.instance.LogEvent("All_Users_Power", "MoveSpeed", nickname + "_" + ServerNumber, (int)(moveSpeed));
            GoogleAnalyticsV4.instance.LogEvent("All_Users_Power", "Evade", nickname + "_" + ServerNumber, (int)(evade));
            GoogleAnalyticsV4.instance.LogEvent("All_Users_Power", "AvgDamage", nickname + "_" + ServerNumber, (int)(avgDamage));
            GoogleAnalyticsV4.instance.LogEvent("All_Users_Power", "Critical", nickname + "_" + ServerNumber, (int)(critical));
            GoogleAnalyticsV4.instance.LogEvent("All_Users_Power", "SkillCount", nickname + "_" + ServerNumber, (usedSkillCount));
            GoogleAnalyticsV4.instance.LogEvent("All_Users_Power", "All", nickname + "_" + ServerNumber, (power));
            // The thresholds are checked independently, not as else-if. Power 35000 logs
            // Over_10000, Over_20000 and Over_30000 as separate events.
            if (power < 0)
            {
                GoogleAnalyticsV4.instance.LogEvent("All_Users_Power", "Minus_Power", nickname + "_" + ServerNumber, (power));
            }
            if (power > 10000)
            {
                GoogleAnalyticsV4.instance.LogEvent("All_Users_Power", "Over_10000", nickname + "_" + ServerNumber, (power));
            }
            if (power > 20000)
            {
                GoogleAnalyticsV4.instance.LogEvent("All_Users_Power", "Over_20000", nickname + "_" + ServerNumber, (power));
            }
            if (power > 30000)
            {
                GoogleAnalyticsV4.instance.LogEvent("All_Users_Power", "Over_30000", nickname + "_" + ServerNumber, (power));
            }
            if (power > 40000)
            {
                GoogleAnalyticsV4.instance.LogEvent("All_Users_Power", "Over_40000", nickname + "_" + ServerNumber, (power));
            }
            if (power > 50000)
            {
                GoogleAnalyticsV4.instance.LogEvent("All_Users_Power", "Over_50000", nickname + "_" + ServerNumber, (power));
            }
            if (power > 60000)
            {
                GoogleAnalyticsV4.instance.LogEvent("All_Users_Power", "Over_60000", nickname + "_" + ServerNumber, (power));
            }
            if (power > 70000)
            {
                GoogleAnalyticsV4.instance.LogEvent("All_Users_Power", "Over_70000", nickname + "_" + ServerNumber, (power));
            }
            if (power > 80000)
            {
                GoogleAnalyticsV4.instance.LogEvent("All_Users_Power", "Over_80000", nickname + "_" + ServerNumber, (power));
            }
            if (power > 90000)
            {
                GoogleAnalyticsV4.instance.LogEvent("All_Users_Power", "Over_90000", nickname + "_" + ServerNumber, (power));
            }
            if (power > 100000)
            {
                GoogleAnalyticsV4.instance.LogEvent("All_Users_Power", "Over_100000", nickname + "_" + ServerNumber, (power));
            }
            if (power > 110000)
            {
                GoogleAnalyticsV4.instance.LogEvent("All_Users_Power", "Over_110000", nickname + "_" + ServerNumber, (power));
            }
            if (power > 120000)
            {
                GoogleAnalyticsV4.instance.LogEvent("All_Users_Power", "Over_120000", nickname + "_" + ServerNumber, (power));
            }
            if (power > 130000)
            {
                GoogleAnalyticsV4.instance.LogEvent("All_Users_Power", "Over_130000", nickname + "_" + ServerNumber, (power));
            }
        }
    }
    public void LogIAPGetGem(int gem_value, int level, int guardianlevel)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;
        int guardian = guardianlevel / 10 * 100;


        if(level < 50)
        {
            guardian = 0;
        }

        int fianllevel = level + guardian;

        
        // For Toast, the gem methods pass currency code "0" and the gold methods pass "1". The
        // first argument is the server number prefixed to a source tag, for example "3_IAP".
        Toast.Analytics.GameAnalytics.traceMoneyAcquisition(ServerNumber.ToString() + "_IAP", "0", (float)gem_value, fianllevel);
    }
    public void LogDayGetGem(int gem_value, int level, int guardianlevel)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        int guardian = guardianlevel / 10 * 100;


        if (level < 50)
        {
            guardian = 0;
        }

        int fianllevel = level + guardian;

        Toast.Analytics.GameAnalytics.traceMoneyAcquisition(ServerNumber.ToString() + "_ACHIEVEMENT_DAY", "0", gem_value, fianllevel);
    }
    public void LogWeekGetGem(int gem_value, int level, int guardianlevel)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        int guardian = guardianlevel / 10 * 100;


        if (level < 50)
        {
            guardian = 0;
        }

        int fianllevel = level + guardian;

        Toast.Analytics.GameAnalytics.traceMoneyAcquisition(ServerNumber.ToString() + "_ACHIEVEMENT_WEEK", "0", gem_value, fianllevel);
    }
    public void LogLevelGetGem(int gem_value, int level, int guardianlevel)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        int guardian = guardianlevel / 10 * 100;


        if (level < 50)
        {
            guardian = 0;
        }

        int fianllevel = level + guardian;

        Toast.Analytics.GameAnalytics.traceMoneyAcquisition(ServerNumber.ToString() + "_ACHIEVEMENT_LEVEL", "0", gem_value, fianllevel);
    }
    public void LogGuardianLevelGetGem(int gem_value, int level, int guardianlevel)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        int guardian = guardianlevel / 10 * 100;


        if (level < 50)
        {
            guardian = 0;
        }

        int fianllevel = level + guardian;

        Toast.Analytics.GameAnalytics.traceMoneyAcquisition(ServerNumber.ToString() + "_GUARDIAN_LEVEL", "0", gem_value, fianllevel);
    }
    public void LogHelperGetGem(int gem_value, int level, int guardianlevel)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        int guardian = guardianlevel / 10 * 100;


        if (level < 50)
        {
            guardian = 0;
        }

        int fianllevel = level + guardian;

        Toast.Analytics.GameAnalytics.traceMoneyAcquisition(ServerNumber.ToString() + "_HELPER", "0", gem_value, fianllevel);
    }
    public void LogCrackDungeonGetGem(int gem_value, int level, int guardianlevel)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        int guardian = guardianlevel / 10 * 100;


        if (level < 50)
        {
            guardian = 0;
        }

        int fianllevel = level + guardian;

        Toast.Analytics.GameAnalytics.traceMoneyAcquisition(ServerNumber.ToString() + "_CRACK_DUNGEON", "0", gem_value, fianllevel);
    }
    public void LogColosseumGetGem(int gem_value, int level, int guardianlevel)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        int guardian = guardianlevel / 10 * 100;


        if (level < 50)
        {
            guardian = 0;
        }

        int fianllevel = level + guardian;

        Toast.Analytics.GameAnalytics.traceMoneyAcquisition(ServerNumber.ToString() + "_COLOSSEUM", "0", gem_value, fianllevel);
    }
    public void LogGuardstoneGetGold(int gold_value, int level, int guardianlevel)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        int guardian = guardianlevel / 10 * 100;


        if (level < 50)
        {
            guardian = 0;
        }

        int fianllevel = level + guardian;

        Toast.Analytics.GameAnalytics.traceMoneyAcquisition(ServerNumber.ToString() + "_GUARDSTONE", "1", gold_value, fianllevel);

    }
    public void LogRunestoneGetGold(int gold_value, int level, int guardianlevel)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        int guardian = guardianlevel / 10 * 100;


        if (level < 50)
        {
            guardian = 0;
        }

        int fianllevel = level + guardian;

        Toast.Analytics.GameAnalytics.traceMoneyAcquisition(ServerNumber.ToString() + "_RUNESTONE", "1", gold_value, fianllevel);
    }
    public void LogItemUpgradeGetGold(int gold_value, int level, int guardianlevel)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        int guardian = guardianlevel / 10 * 100;


        if (level < 50)
        {
            guardian = 0;
        }

        int fianllevel = level + guardian;

        Toast.Analytics.GameAnalytics.traceMoneyAcquisition(ServerNumber.ToString() + "_ITEM_UPGRADE", "1", gold_value, fianllevel);
    }
    public void LogReadScenarioGetGold(int gold_value, int level, int guardianlevel)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        int guardian = guardianlevel / 10 * 100;


        if (level < 50)
        {
            guardian = 0;
        }

        int fianllevel = level + guardian;


        Toast.Analytics.GameAnalytics.traceMoneyAcquisition(ServerNumber.ToString() + "_READ_SCENARIO", "1", gold_value, fianllevel);
    }
    public void LogSellItemGetGold(int gold_value, int level, int guardianlevel)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        int guardian = guardianlevel / 10 * 100;


        if (level < 50)
        {
            guardian = 0;
        }

        int fianllevel = level + guardian;


        Toast.Analytics.GameAnalytics.traceMoneyAcquisition(ServerNumber.ToString() + "_ITEM_SELL", "1", gold_value, fianllevel);
    }
    public void LogDungeonGetGold(int gold_value, int level, int guardianlevel)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        int guardian = guardianlevel / 10 * 100;


        if (level < 50)
        {
            guardian = 0;
        }

        int fianllevel = level + guardian;


        Toast.Analytics.GameAnalytics.traceMoneyAcquisition(ServerNumber.ToString() + "_DUNGEON", "1", gold_value, fianllevel);
    }
    public void LogRepetDungeonGetGold(int gold_value, int level, int guardianlevel)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        int guardian = guardianlevel / 10 * 100;


        if (level < 50)
        {
            guardian = 0;
        }

        int fianllevel = level + guardian;


        Toast.Analytics.GameAnalytics.traceMoneyAcquisition(ServerNumber.ToString() + "_DUNGEON_REPET", "1", gold_value, fianllevel);
    }
    public void LogTrancendenceDungeonGetGold(int gold_value, int level, int guardianlevel)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        int guardian = guardianlevel / 10 * 100;


        if (level < 50)
        {
            guardian = 0;
        }

        int fianllevel = level + guardian;


        Toast.Analytics.GameAnalytics.traceMoneyAcquisition(ServerNumber.ToString() + "_TRANSCENDENCE", "1", gold_value, fianllevel);
    }
    public void LogCrackDungeonGetGold(int gold_value, int level, int guardianlevel)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        int guardian = guardianlevel / 10 * 100;


        if (level < 50)
        {
            guardian = 0;
        }

        int fianllevel = level + guardian;


        Toast.Analytics.GameAnalytics.traceMoneyAcquisition(ServerNumber.ToString() + "_CRACK", "1", gold_value, fianllevel);
    }
    /// <summary>
    /// Logs both sides of an exchange. The gem spend is tagged _GOLD (what it bought) and the gold
    /// gain is tagged _GEM (what paid for it).
    /// </summary>
    public void LogGemToGold(int gem_value, int gold_value, int level, int guardianlevel)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        int guardian = guardianlevel / 10 * 100;


        if (level < 50)
        {
            guardian = 0;
        }

        int fianllevel = level + guardian;

        Toast.Analytics.GameAnalytics.traceMoneyConsumption(ServerNumber.ToString() + "_GOLD", "0", gem_value, fianllevel);
        Toast.Analytics.GameAnalytics.traceMoneyAcquisition(ServerNumber.ToString() + "_GEM", "1", gold_value, fianllevel);
    }
    public void LogGemToItem(int gem_value, int level, int guardianlevel)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        int guardian = guardianlevel / 10 * 100;


        if (level < 50)
        {
            guardian = 0;
        }

        int fianllevel = level + guardian;

        Toast.Analytics.GameAnalytics.traceMoneyConsumption(ServerNumber.ToString() + "_ITEM", "0", gem_value, fianllevel);

    }
    public void LogGemToRune(int gem_value, int level, int guardianlevel)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        int guardian = guardianlevel / 10 * 100;


        if (level < 50)
        {
            guardian = 0;
        }

        int fianllevel = level + guardian;


        Toast.Analytics.GameAnalytics.traceMoneyConsumption(ServerNumber.ToString() + "_RUNE", "0", gem_value, fianllevel);

    }
    public void LogGemToItemOption(int gem_value, int level, int guardianlevel)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        int guardian = guardianlevel / 10 * 100;


        if (level < 50)
        {
            guardian = 0;
        }

        int fianllevel = level + guardian;


        Toast.Analytics.GameAnalytics.traceMoneyConsumption(ServerNumber.ToString() + "_ITEM_OPTION", "0", gem_value, fianllevel);

    }
    public void LogGemToKey(int gem_value, int level, int guardianlevel)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        int guardian = guardianlevel / 10 * 100;


        if (level < 50)
        {
            guardian = 0;
        }

        int fianllevel = level + guardian;


        Toast.Analytics.GameAnalytics.traceMoneyConsumption(ServerNumber.ToString() + "_KEY", "0", gem_value, fianllevel);

    }
    public void LogGemToHelper(int gem_value, int level, int guardianlevel)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        int guardian = guardianlevel / 10 * 100;


        if (level < 50)
        {
            guardian = 0;
        }

        int fianllevel = level + guardian;


        Toast.Analytics.GameAnalytics.traceMoneyConsumption(ServerNumber.ToString() + "_HELPER", "0", gem_value, fianllevel);

    }
    public void LogGemToSkillPoint(int gem_value, int level, int guardianlevel)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        int guardian = guardianlevel / 10 * 100;


        if (level < 50)
        {
            guardian = 0;
        }

        int fianllevel = level + guardian;

        Toast.Analytics.GameAnalytics.traceMoneyConsumption(ServerNumber.ToString() + "_SKILLPOINT", "0", gem_value, fianllevel);

    }
    public void LogGemToAvatar(int gem_value, int level, int guardianlevel)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        int guardian = guardianlevel / 10 * 100;


        if (level < 50)
        {
            guardian = 0;
        }

        int fianllevel = level + guardian;


        Toast.Analytics.GameAnalytics.traceMoneyConsumption(ServerNumber.ToString() + "_AVATAR", "0", gem_value, fianllevel);

    }
    public void LogGemToCrack(int gem_value, int level, int guardianlevel)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        int guardian = guardianlevel / 10 * 100;


        if (level < 50)
        {
            guardian = 0;
        }

        int fianllevel = level + guardian;


        Toast.Analytics.GameAnalytics.traceMoneyConsumption(ServerNumber.ToString() + "_CRACK", "0", gem_value, fianllevel);

    }
    public void LogGemToSubname(int gem_value, int level, int guardianlevel)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        int guardian = guardianlevel / 10 * 100;


        if (level < 50)
        {
            guardian = 0;
        }

        int fianllevel = level + guardian;

        Toast.Analytics.GameAnalytics.traceMoneyConsumption(ServerNumber.ToString() + "_SUBNAME", "0", gem_value, fianllevel);
    }
    public void LogGemToBag(int gem_value, int level, int guardianlevel)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        int guardian = guardianlevel / 10 * 100;


        if (level < 50)
        {
            guardian = 0;
        }

        int fianllevel = level + guardian;

        Toast.Analytics.GameAnalytics.traceMoneyConsumption(ServerNumber.ToString() + "_BAG", "0", gem_value, fianllevel);
    }
    public void LogGemToResetColosseum(int gem_value, int level, int guardianlevel)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        int guardian = guardianlevel / 10 * 100;


        if (level < 50)
        {
            guardian = 0;
        }

        int fianllevel = level + guardian;


        Toast.Analytics.GameAnalytics.traceMoneyConsumption(ServerNumber.ToString() + "_RESET_COLOSSEUM", "0", gem_value, fianllevel);
        // Google Analytics gets the gem amount as the label and a value of 1, so the event counts
        // resets and does not sum gems.
        if (GoogleAnalyticsV4.instance != null)
            GoogleAnalyticsV4.instance.LogEvent("RESET", "COLOSSEUM", gem_value.ToString(), 1);
    }
    public void LogGemToResetRaid(int gem_value, int level, int guardianlevel)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        int guardian = guardianlevel / 10 * 100;


        if (level < 50)
        {
            guardian = 0;
        }

        int fianllevel = level + guardian;

        Toast.Analytics.GameAnalytics.traceMoneyConsumption(ServerNumber.ToString() + "_RESET_RAID", "0", gem_value, fianllevel);
        if (GoogleAnalyticsV4.instance != null)
            GoogleAnalyticsV4.instance.LogEvent("RESET", "RAID", gem_value.ToString(), 1);

    }
    public void LogGemToResetCrack(int gem_value, int level, int guardianlevel)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        int guardian = guardianlevel / 10 * 100;


        if (level < 50)
        {
            guardian = 0;
        }

        int fianllevel = level + guardian;

        Toast.Analytics.GameAnalytics.traceMoneyConsumption(ServerNumber.ToString() + "_RESET_CRACK", "0", gem_value, fianllevel);
        if (GoogleAnalyticsV4.instance != null)
            GoogleAnalyticsV4.instance.LogEvent("RESET", "RIFT", gem_value.ToString(), 1);
    }
    public void LogGemToResetDay(int gem_value, int level, int guardianlevel)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        int guardian = guardianlevel / 10 * 100;


        if (level < 50)
        {
            guardian = 0;
        }

        int fianllevel = level + guardian;


        Toast.Analytics.GameAnalytics.traceMoneyConsumption(ServerNumber.ToString() + "_RESET_DAY", "0", gem_value, fianllevel);
        // The Toast tag is _RESET_DAY but the Google Analytics action is "WEEK". Reports must
        // match these names exactly as written.
        if (GoogleAnalyticsV4.instance != null)
            GoogleAnalyticsV4.instance.LogEvent("RESET", "WEEK", gem_value.ToString(), 1);
    }
    public void LogGemToResetHardDungeon(int gem_value, int level, int guardianlevel)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        int guardian = guardianlevel / 10 * 100;


        if (level < 50)
        {
            guardian = 0;
        }

        int fianllevel = level + guardian;


        Toast.Analytics.GameAnalytics.traceMoneyConsumption(ServerNumber.ToString() + "_RESET_HARD", "0", gem_value, fianllevel);
        if (GoogleAnalyticsV4.instance != null)
            GoogleAnalyticsV4.instance.LogEvent("RESET", "HARD", gem_value.ToString(), 1);
    }
    public void LogGemToResetGuildMark(int gem_value, int level, int guardianlevel)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        int guardian = guardianlevel / 10 * 100;


        if (level < 50)
        {
            guardian = 0;
        }

        int fianllevel = level + guardian;

        Toast.Analytics.GameAnalytics.traceMoneyConsumption(ServerNumber.ToString() + "_RESET_GUILDMARK", "0", gem_value, fianllevel);
    }
    public void LogGemToResetGuildName(int gem_value, int level, int guardianlevel)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        int guardian = guardianlevel / 10 * 100;


        if (level < 50)
        {
            guardian = 0;
        }

        int fianllevel = level + guardian;


        Toast.Analytics.GameAnalytics.traceMoneyConsumption(ServerNumber.ToString() + "_RESET_GUILDNAME", "0", gem_value, fianllevel);
    }
    public void LogGemToResetSuggestShop(int gem_value, int level, int guardianlevel)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        int guardian = guardianlevel / 10 * 100;


        if (level < 50)
        {
            guardian = 0;
        }

        int fianllevel = level + guardian;

        Toast.Analytics.GameAnalytics.traceMoneyConsumption(ServerNumber.ToString() + "_RESET_SUGGEST", "0", gem_value, fianllevel);
    }
    public void LogGoldToItem(int gold_value, int level, int guardianlevel)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        int guardian = guardianlevel / 10 * 100;


        if (level < 50)
        {
            guardian = 0;
        }

        int fianllevel = level + guardian;


        Toast.Analytics.GameAnalytics.traceMoneyConsumption(ServerNumber.ToString() + "_ITEM", "1", gold_value, fianllevel);

    }
    public void LogGoldToMake(int gold_value, int level, int guardianlevel)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        int guardian = guardianlevel / 10 * 100;


        if (level < 50)
        {
            guardian = 0;
        }

        int fianllevel = level + guardian;


        Toast.Analytics.GameAnalytics.traceMoneyConsumption(ServerNumber.ToString() + "_MAKE", "1", gold_value, fianllevel);

    }
    public void LogReinforceItem(int grade, bool weapon)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        string equipment = "EQUIPMENT";

        if (weapon)
        {
            equipment = "WEAPON";
        }

        if (GoogleAnalyticsV4.instance != null)
            GoogleAnalyticsV4.instance.LogEvent("ITEM_REINFORCE", equipment, grade.ToString(), 1);

    }
    public void LogGoldToRune(int gold_value, int level, int guardianlevel)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        int guardian = guardianlevel / 10 * 100;


        if (level < 50)
        {
            guardian = 0;
        }

        int fianllevel = level + guardian;


        Toast.Analytics.GameAnalytics.traceMoneyConsumption(ServerNumber.ToString() + "_RUNE", "1", gold_value, fianllevel);

    }
    public void LogGoldToItemUpgrade(int gold_value, int level, int guardianlevel)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        int guardian = guardianlevel / 10 * 100;


        if (level < 50)
        {
            guardian = 0;
        }

        int fianllevel = level + guardian;


        Toast.Analytics.GameAnalytics.traceMoneyConsumption(ServerNumber.ToString() + "_ITEM_UP", "1", gold_value, fianllevel);

    }
    public void LogGoldToItemSynthesize(int gold_value, int level, int guardianlevel)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        int guardian = guardianlevel / 10 * 100;


        if (level < 50)
        {
            guardian = 0;
        }

        int fianllevel = level + guardian;


        Toast.Analytics.GameAnalytics.traceMoneyConsumption(ServerNumber.ToString() + "_ITEM_SY", "1", gold_value, fianllevel);

    }
    public void LogGoldToItemPromotion(int gold_value, int level, int guardianlevel)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        int guardian = guardianlevel / 10 * 100;


        if (level < 50)
        {
            guardian = 0;
        }

        int fianllevel = level + guardian;


        Toast.Analytics.GameAnalytics.traceMoneyConsumption(ServerNumber.ToString() + "_ITEM_PM", "1", gold_value, fianllevel);

    }
    public void LogGoldToItemOption(int gold_value, int level, int guardianlevel)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        int guardian = guardianlevel / 10 * 100;


        if (level < 50)
        {
            guardian = 0;
        }

        int fianllevel = level + guardian;


        Toast.Analytics.GameAnalytics.traceMoneyConsumption(ServerNumber.ToString() + "_ITEM_OC", "1", gold_value, fianllevel);

    }
    public void LogGoldToBAG(int gold_value, int level, int guardianlevel)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        int guardian = guardianlevel / 10 * 100;


        if (level < 50)
        {
            guardian = 0;
        }

        int fianllevel = level + guardian;

        Toast.Analytics.GameAnalytics.traceMoneyConsumption(ServerNumber.ToString() + "_BAG", "1", gold_value, fianllevel);

    }
    public void LogGoldToHelper(int gold_value, int level, int guardianlevel)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        int guardian = guardianlevel / 10 * 100;


        if (level < 50)
        {
            guardian = 0;
        }

        int fianllevel = level + guardian;


        Toast.Analytics.GameAnalytics.traceMoneyConsumption(ServerNumber.ToString() + "_HELPER", "1", gold_value, fianllevel);

    }
    public void LogGoldToHelperUp(int gold_value, int level, int guardianlevel)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        int guardian = guardianlevel / 10 * 100;


        if (level < 50)
        {
            guardian = 0;
        }

        int fianllevel = level + guardian;


        Toast.Analytics.GameAnalytics.traceMoneyConsumption(ServerNumber.ToString() + "_HELPER_UP", "1", gold_value, fianllevel);

    }
    public void LogGoldToAvatar(int gold_value, int level, int guardianlevel)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        int guardian = guardianlevel / 10 * 100;


        if (level < 50)
        {
            guardian = 0;
        }

        int fianllevel = level + guardian;

        Toast.Analytics.GameAnalytics.traceMoneyConsumption(ServerNumber.ToString() + "_AVATAR", "1", gold_value, fianllevel);

    }
    /*
     *  추가된 메쏘드
     */
    public void LogScreen(String screen_name, int level, int guardianlevel)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        int guardian = guardianlevel / 10 * 100;


        if (level < 50)
        {
            guardian = 0;
        }

        int fianllevel = level + guardian;


        if (GoogleAnalyticsV4.instance != null)
            GoogleAnalyticsV4.instance.LogScreen(screen_name);

        // The Toast category is the server number directly followed by "Screen", with no
        // separator: "3Screen".
        Toast.Analytics.GameAnalytics.traceEvent(ServerNumber.ToString() + "Screen", screen_name, string.Empty, string.Empty, 1, fianllevel);

    }

    public void LogPopup(String screen_name, String Popup_name, int level, int guardianlevel)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        int guardian = guardianlevel / 10 * 100;


        if (level < 50)
        {
            guardian = 0;
        }

        int fianllevel = level + guardian;

        if (GoogleAnalyticsV4.instance != null)
            GoogleAnalyticsV4.instance.LogScreen(screen_name + " " + Popup_name);
        Toast.Analytics.GameAnalytics.traceEvent(ServerNumber.ToString() + "Screen", screen_name, Popup_name, string.Empty, 1, fianllevel);

    }

    /// <summary>
    /// Also fires TNK and NAS level milestones on device. NAS keys exist only for levels 5, 6 and
    /// 7.
    /// </summary>
    public void LogLevel(String job, int level, int guardianlevel)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;
        int guardian = guardianlevel / 10 * 100;

        if (level < 50)
        {
            guardian = 0;
        }

        if (!UnityEngine.Application.isEditor)
        {
            TnkAd.Plugin.Instance.actionCompleted("Level" + level.ToString());

            if (level == 5)
            {
                Nas.NASRunPlugin.Instance.run("YOUR_NAS_LEVEL5_KEY");
            }
            if (level == 6)
            {
                Nas.NASRunPlugin.Instance.run("YOUR_NAS_LEVEL6_KEY");
            }
            if (level == 7)
            {
                Nas.NASRunPlugin.Instance.run("YOUR_NAS_LEVEL7_KEY");
            }
        }


        int fianllevel = level + guardian;

        if (GoogleAnalyticsV4.instance != null)
        {
            // Level is zero-padded to three digits, so 7 becomes "007" and labels sort correctly.
            // Levels of 1000 and above print as-is.
            GoogleAnalyticsV4.instance.LogEvent("Level", job, level.ToString("000"), 1);
            GoogleAnalyticsV4.instance.LogEvent("Level", "Total", level.ToString("000"), 1);
        }

        // guardian is 0 below level 50 or below guardianlevel 10, so guardian events fire only
        // once both are reached. Five-digit padding turns 200 into "00200".
        if (guardian > 0)
        {
            if (GoogleAnalyticsV4.instance != null)
            {
                GoogleAnalyticsV4.instance.LogEvent("GuardianLevel", job, guardian.ToString("00000"), 1);
                GoogleAnalyticsV4.instance.LogEvent("GuardianLevel", "Total", guardian.ToString("00000"), 1);
            }
            IgaworksUnityPluginAOS.Adbrix.retention("GuardianLevel_" + guardian.ToString("00000"));

        }

       

        Toast.Analytics.GameAnalytics.traceLevelUp(fianllevel);
        // Retention and cohort use the combined level, for example 260 gives "Level_00260". The
        // cohort string is not padded: "Level_260".
        IgaworksUnityPluginAOS.Adbrix.retention("Level_" + fianllevel.ToString("00000"));
        IgaworksUnityPluginAOS.Adbrix.setCustomCohort(IgaworksUnityPluginAOS.CohortVariable.COHORT_1,"Level_" + fianllevel);
        IgaworksUnityPluginAOS.LiveOps.setTargetingData("Level", fianllevel);

    }

    public void LogUseRuby(String job, String giftBoxName, int ruby)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        if (GoogleAnalyticsV4.instance != null)
            GoogleAnalyticsV4.instance.LogEvent("Use_RUBY", job, giftBoxName, ruby);
    }

    public void LogUseSkillinDungeon(String skillname, int level, int guardianlevel)
    {
    }

    public void LogUseSkillinPVP(String skillname, int level, int guardianlevel)
    {
    }


    public void LogNewUserActivity(String code)
    {
    }

    public void ShowCouponDialog()
    {
        IgaworksUnityPluginAOS.Coupon.showCouponDialog(true);
    }

    /// <summary>
    /// Replaces the handlers set in SetUserInfo for this and every later coupon result, until
    /// another call replaces them.
    /// </summary>
    public void InputCouponNumber(string value, IgaworksUnityPluginAOS.onSendCouponSucceed onSendCouponSucceed, IgaworksUnityPluginAOS.onSendCouponFailed onSendCouponFailed)
    {
        IgaworksUnityPluginAOS.OnSendCouponSucceed = onSendCouponSucceed;
        IgaworksUnityPluginAOS.OnSendCouponFailed = onSendCouponFailed;

        IgaworksUnityPluginAOS.Coupon.checkCoupon(value);

    }

    void OnSendCouponSucceed(string msg, int itemKey, string itemName, long quantity)
    {

    }

    void OnSendCouponFailed(string msg)
    {

    }

    public void LogUseSkillinDungeon(String skillname, String job, int skillLevel, int level, int guardianlevel)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        int guardian = guardianlevel / 10 * 100;


        if (level < 50)
        {
            guardian = 0;
        }

        int fianllevel = level + guardian;

        if (GoogleAnalyticsV4.instance != null)
            GoogleAnalyticsV4.instance.LogEvent("UseSkill_Dungeon", job, skillname + skillLevel.ToString(), 1);
    }

    public void LogUseSkillinPVP(String skillname, String job, int skillLevel, int level, int guardianlevel)
    {

        if (IapManager.Instance.DEBUG_MODE)
            return;

        int guardian = guardianlevel / 10 * 100;


        if (level < 50)
        {
            guardian = 0;
        }

        int fianllevel = level + guardian;

        if (GoogleAnalyticsV4.instance != null)
            GoogleAnalyticsV4.instance.LogEvent("UseSkill_PVP", job, skillname + skillLevel.ToString(), 1);
    }
    public void LogUseSkillinOccupation(String skillname, String job, int skillLevel, int level, int guardianlevel)
    {

        if (IapManager.Instance.DEBUG_MODE)
            return;

        int guardian = guardianlevel / 10 * 100;


        if (level < 50)
        {
            guardian = 0;
        }

        int fianllevel = level + guardian;

        if (GoogleAnalyticsV4.instance != null)
            GoogleAnalyticsV4.instance.LogEvent("UseSkill_Occupation", job, skillname + skillLevel.ToString(), 1);
    }
    public void LogUseHelper(String helperName, int helpergrade, int helperlevel, int level, int guardianlevel)
    {

        if (IapManager.Instance.DEBUG_MODE)
            return;

        int guardian = guardianlevel / 10 * 100;


        if (level < 50)
        {
            guardian = 0;
        }

        int fianllevel = level + guardian;


        if (GoogleAnalyticsV4.instance != null)
            GoogleAnalyticsV4.instance.LogEvent("Use_Helper", helperName + helpergrade.ToString(), helperlevel.ToString(), 1);
    }

    public void LogUseBasicSP(String job, String skillname, int usesp, int level, int guardianlevel)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        int guardian = guardianlevel / 10 * 100;


        if (level < 50)
        {
            guardian = 0;
        }

        int fianllevel = level + guardian;

        if (GoogleAnalyticsV4.instance != null)
            GoogleAnalyticsV4.instance.LogEvent("Use_BasicSP", job, skillname, usesp);


    }

    public void LogUseGuardianSP(String job, String skillname, int usesp, int level, int guardianlevel)
    {

        if (IapManager.Instance.DEBUG_MODE)
            return;


        int guardian = guardianlevel / 10 * 100;


        if (level < 50)
        {
            guardian = 0;
        }

        int fianllevel = level + guardian;

        if (GoogleAnalyticsV4.instance != null)
            GoogleAnalyticsV4.instance.LogEvent("Use_GuardianSP", job, skillname, usesp);

    }

    public void LogUseGuardianStone(String stoneName, int stoneLevel, String job, int level, int guardianlevel)
    {

        if (IapManager.Instance.DEBUG_MODE)
            return;


        int guardian = guardianlevel / 10 * 100;


        if (level < 50)
        {
            guardian = 0;
        }

        int fianllevel = level + guardian;


        if (GoogleAnalyticsV4.instance != null)
            GoogleAnalyticsV4.instance.LogEvent("GuardianStone", job, stoneName + "_" + stoneLevel.ToString("000"), 1);
    }

    public void LogStartDungeon(String dungeonGroup, String dungeonNumber, String job, int level, int guardianlevel, int power, int attack, int defense, int life)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        int guardian = guardianlevel / 10 * 100;


        if (level < 50)
        {
            guardian = 0;
        }

        int fianllevel = level + guardian;


        if (GoogleAnalyticsV4.instance != null)
        {
            GoogleAnalyticsV4.instance.LogEvent("Dungeon_Start_Power", dungeonGroup + "_" + dungeonNumber, job, power);
            GoogleAnalyticsV4.instance.LogEvent("Dungeon_Start_Attack", dungeonGroup + "_" + dungeonNumber, job, attack);
            GoogleAnalyticsV4.instance.LogEvent("Dungeon_Start_Defense", dungeonGroup + "_" + dungeonNumber, job, defense);
            GoogleAnalyticsV4.instance.LogEvent("Dungeon_Start_Life", dungeonGroup + "_" + dungeonNumber, job, life);
        }
    }

    public void LogClearDungeon(String dungeonGroup, String dungeonNumber, float clearsecond, String job, int level, int guardianlevel, int power, int attack, int defense, int life)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        int guardian = guardianlevel / 10 * 100;


        if (level < 50)
        {
            guardian = 0;
        }

        int fianllevel = level + guardian;

        if (GoogleAnalyticsV4.instance != null)
        {
            GoogleAnalyticsV4.instance.LogEvent("Dungeon_Clear_Time", dungeonGroup + "_" + dungeonNumber, job, (int)clearsecond);
            GoogleAnalyticsV4.instance.LogEvent("Dungeon_Clear_Power", dungeonGroup + "_" + dungeonNumber, job, power);
            GoogleAnalyticsV4.instance.LogEvent("Dungeon_Clear_Attack", dungeonGroup + "_" + dungeonNumber, job, attack);
            GoogleAnalyticsV4.instance.LogEvent("Dungeon_Clear_Defense", dungeonGroup + "_" + dungeonNumber, job, defense);
            GoogleAnalyticsV4.instance.LogEvent("Dungeon_Clear_Life", dungeonGroup + "_" + dungeonNumber, job, life);
        }

        // First-time-experience is recorded only for players below level 25. Retention for the
        // same dungeon is recorded at every level.
        if(level < 25)
        {
            IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("Dungeon_Clear_" + dungeonGroup + "_" + dungeonNumber);
        }

      
        IgaworksUnityPluginAOS.Adbrix.retention("Dungeon_Clear_" + dungeonGroup + "_" + dungeonNumber);

    }

    public void LogFailedDungeon(String dungeonGroup, String dungeonNumber, float failedtime, String job, int level, int guardianlevel, int power, int attack, int defense, int life)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        int guardian = guardianlevel / 10 * 100;


        if (level < 50)
        {
            guardian = 0;
        }

        int fianllevel = level + guardian;

        if (GoogleAnalyticsV4.instance != null)
        {
            GoogleAnalyticsV4.instance.LogEvent("Dungeon_Failed_Time", dungeonGroup + "_" + dungeonNumber, job, (int)failedtime);
            GoogleAnalyticsV4.instance.LogEvent("Dungeon_Failed_Power", dungeonGroup + "_" + dungeonNumber, job, power);
            GoogleAnalyticsV4.instance.LogEvent("Dungeon_Failed_Attack", dungeonGroup + "_" + dungeonNumber, job, attack);
            GoogleAnalyticsV4.instance.LogEvent("Dungeon_Failed_Defense", dungeonGroup + "_" + dungeonNumber, job, defense);
            GoogleAnalyticsV4.instance.LogEvent("Dungeon_Failed_Life", dungeonGroup + "_" + dungeonNumber, job, life);
        }

    }

    public void LogMatchFailedOccupation(float lefttime)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        // Only waits longer than 5 s are reported. The time is truncated to whole seconds.
        if (lefttime > 5)
        {
            if (GoogleAnalyticsV4.instance != null)
            {
                GoogleAnalyticsV4.instance.LogEvent("MatchFailed", "Occupation", "Total", (int)lefttime);
            }
        }
    }

    public void LogMatchFailedTrancendence(float lefttime)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        if (lefttime > 5)
        {
            if (GoogleAnalyticsV4.instance != null)
            {
                GoogleAnalyticsV4.instance.LogEvent("MatchFailed", "Trancendence", "Total", (int)lefttime);
            }
        }
    }

    public void LogPVPWin(float fighttime)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        if (GoogleAnalyticsV4.instance != null)
        {
            GoogleAnalyticsV4.instance.LogEvent("Colosseum_Result", "Win", "Total", (int)fighttime);
        }
    }

    public void LogPVPLose(float fighttime)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        if (GoogleAnalyticsV4.instance != null)
        {
            GoogleAnalyticsV4.instance.LogEvent("Colosseum_Result", "Lose", "Total", (int)fighttime);
        }
    }

    public void LogGuildWin(float fighttime)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        if (GoogleAnalyticsV4.instance != null)
        {
            GoogleAnalyticsV4.instance.LogEvent("GuildFight_Result", "Win", "Total", (int)fighttime);
        }
    }

    public void LogGuildLose(float fighttime)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        if (GoogleAnalyticsV4.instance != null)
        {
            GoogleAnalyticsV4.instance.LogEvent("GuildFight_Result", "Lose", "Total", (int)fighttime);
        }
    }

    public void LogUseRuneOnWeapon(String runetype, int runegrade, String job)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        if (GoogleAnalyticsV4.instance != null)
        {
            GoogleAnalyticsV4.instance.LogEvent("Rune_Weapon", job, runetype + "_" + runegrade.ToString(), 1);
        }
    }
    public void LogUseRuneOnHead(String runetype, int runegrade, String job)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        if (GoogleAnalyticsV4.instance != null)
        {
            GoogleAnalyticsV4.instance.LogEvent("Rune_Head", job, runetype + "_" + runegrade.ToString(), 1);
        }
    }

    public void LogUseRuneOnBody(String runetype, int runegrade, String job)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        if (GoogleAnalyticsV4.instance != null)
        {
            GoogleAnalyticsV4.instance.LogEvent("Rune_Body", job, runetype + "_" + runegrade.ToString(), 1);
        }
    }
    public void LogUseRuneOnPant(String runetype, int runegrade, String job)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        if (GoogleAnalyticsV4.instance != null)
        {
            GoogleAnalyticsV4.instance.LogEvent("Rune_Pant", job, runetype + "_" + runegrade.ToString(), 1);
        }
    }

    public void LogUseRuneOnHand(String runetype, int runegrade, String job)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        if (GoogleAnalyticsV4.instance != null)
        {
            GoogleAnalyticsV4.instance.LogEvent("Rune_Hand", job, runetype + "_" + runegrade.ToString(), 1);
        }
    }

    public void LogUseRuneOnFoot(String runetype, int runegrade, String job)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        if (GoogleAnalyticsV4.instance != null)
        {
            GoogleAnalyticsV4.instance.LogEvent("Rune_Foot", job, runetype + "_" + runegrade.ToString(), 1);
        }
    }

    /// <summary>
    /// The action combines type, slot and grade, for example "LORVITOR_WEAPON_5". The label gives
    /// the source.
    /// </summary>
    public void LogGetItemInDungeon(int itemgrade, Boolean lorvitor, Boolean weapon)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        string grade = "BASIC";
        string equip = "EQUIPMENT";
        if (lorvitor)
        {
            grade = "LORVITOR";
        }
        if (weapon)
        {
            equip = "WEAPON";
        }
        if (GoogleAnalyticsV4.instance != null)
            GoogleAnalyticsV4.instance.LogEvent("Get_Item", grade + "_" + equip + "_" + itemgrade.ToString(), "DUNGEON", 1);
    }
    public void LogGetItemInMail(int itemgrade, Boolean lorvitor, Boolean weapon)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        string grade = "BASIC";
        string equip = "EQUIPMENT";
        if (lorvitor)
        {
            grade = "LORVITOR";
        }
        if (weapon)
        {
            equip = "WEAPON";
        }
        if (GoogleAnalyticsV4.instance != null)
            GoogleAnalyticsV4.instance.LogEvent("Get_Item", grade + "_" + equip + "_" + itemgrade.ToString(), "MAIL", 1);
    }
    public void LogGetItemInShop(int itemgrade, Boolean lorvitor, Boolean weapon)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        string grade = "BASIC";
        string equip = "EQUIPMENT";
        if (lorvitor)
        {
            grade = "LORVITOR";
        }
        if (weapon)
        {
            equip = "WEAPON";
        }
        if (GoogleAnalyticsV4.instance != null)
            GoogleAnalyticsV4.instance.LogEvent("Get_Item", grade + "_" + equip + "_" + itemgrade.ToString(), "SHOP", 1);
    }
    public void LogGetItemInSynthesis(int itemgrade, Boolean lorvitor, Boolean weapon)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        string grade = "BASIC";
        string equip = "EQUIPMENT";
        if (lorvitor)
        {
            grade = "LORVITOR";
        }
        if (weapon)
        {
            equip = "WEAPON";
        }
        if (GoogleAnalyticsV4.instance != null)
            GoogleAnalyticsV4.instance.LogEvent("Get_Item", grade + "_" + equip + "_" + itemgrade.ToString(), "SYNTHESIS", 1);
    }
    public void LogGetItemInUP(int itemgrade, Boolean lorvitor, Boolean weapon)
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;

        string grade = "BASIC";
        string equip = "EQUIPMENT";
        if (lorvitor)
        {
            grade = "LORVITOR";
        }
        if (weapon)
        {
            equip = "WEAPON";
        }
        if (GoogleAnalyticsV4.instance != null)
            GoogleAnalyticsV4.instance.LogEvent("Get_Item", grade + "_" + equip + "_" + itemgrade.ToString(), "UP", 1);
    }
    /// <summary>
    /// The widget's user id is "server_name" without URL escaping, unlike the IGAWorks id in
    /// SetUserInfo.
    /// </summary>
    public void SetUserNickName(string name)
    {
        IGLink link = GLink.sharedInstance();

        if (link != null)
        {
            link.syncGameUserId(ServerNumber.ToString() + "_" + name);
        }
    }

    public void LogResourceLoaded()
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;
    }

    public void LogResourceDownloaded()
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;
    }

    public void LogResourceUpdate()
    {
        if (IapManager.Instance.DEBUG_MODE)
            return;
    }

    public void SetPushService(bool value)
    {
         IgaworksUnityPluginAOS.LiveOps.enableService(value);
    }
}
