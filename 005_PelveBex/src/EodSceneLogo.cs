/*
 * Runs the startup loading sequence as ordered coroutine tasks given to the base scene's loading
 * controller: CDN config, information and server-list downloads, network setup, bundle info and
 * bundle file downloads, data script loading, store product registration, speed-hack detection and
 * start-object activation. Download steps wait on flags, either on the CDN manager or on the
 * shared IsBundleInfoDownloadEnd field that the OnBIResult and OnBFResult callbacks set. A failure
 * shows an OK/Cancel message. OK restarts the same download while the waiting task keeps polling,
 * and Cancel quits the app. When loading completes, the Login scene is loaded.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using PelveBex;
using PelveBex.EvilOfDarkness.Client;
using static PelveBex.EvilOfDarkness.TableEnum;
using System;
using PelveBex.EvilOfDarkness.GameDatascript;

public sealed class EodSceneLogo : EodSceneBase
{
    /// <summary>
    /// Shared completion flag for the bundle steps. Each step clears it before starting and then
    /// polls it until a result callback sets it true.
    /// </summary>
    bool IsBundleInfoDownloadEnd = false;
    /// <summary>
    /// Bundle files that have given a final result, success or failure, in the current pass.
    /// Start_BundleFilesLoad resets it to 0, so a retry pass counts from scratch.
    /// </summary>
    int m_iDownloadCount = 0;
    private List<DataTable> listScriptAllData = new List<DataTable>();
    private List<BundleSceneData> listSceneAllData = new List<BundleSceneData>();

    public static EodSceneLogo Create(Transform parent)
    {
    	// Same construction as the login scene: the prefab is instantiated under parent at local
    	// origin. The method returns null when the component is absent.
    	GameObject loginScenePrefab = EodGameManager.Get.ResourceManager.GetResData("GameData/Scene/EodLogoScene", eResFileType.Prefab) as GameObject;
    	GameObject loginSceneObject = GameObject.Instantiate(loginScenePrefab);
    	loginSceneObject.name = "SceneLogo";
    	loginSceneObject.transform.parent = parent;
    	loginSceneObject.transform.localPosition = Vector3.zero;

    	EodSceneLogo script = loginSceneObject.GetComponent<EodSceneLogo>();
		if( script == null )
			return null;
			
		return script;
    }
    
	private void Start()
	{
		// The "Loading" UI stays hidden until Start_BundleFilesLoad finds files to download.
		EodUIManager.Get.SetVisible("Loading", false);

		// Set before StartLoad so the base loading sees it from the start.
		AutoHide = false;
		StartLoad();
	}


	#region overrides

    protected override void CreateLoadingUI()
    {
        loadingGUI = EodUIManager.Get.GenerateUIUnit("IntroLoading", null ) as EodUIBaseLoading;
        loadingGUI.SetVisible( true );
    }



  	/// <summary>
  	/// The order is relied on. InitAntiHack reads the information table fetched by
  	/// Infomation_CheckProcess. InitializePurchasing runs after InitDataScript has loaded the shop
  	/// tables. The bundle file steps read DownLoadBundleFileCount after both info steps have run.
  	/// </summary>
  	protected override void BuildTasks()
  	{
        // With CdnCheckIgnore set, the CDN config step is never queued.
        if(!EodCdnDownManager.Get.CdnCheckIgnore) {
             loadingTaskController.Add( CDN_CheckProcess() );
        }
        loadingTaskController.Add( Infomation_CheckProcess() );
        loadingTaskController.Add( ServerListInspect_CheckProcess() );
        loadingTaskController.Add( ServerList_SettingProcess() );
        loadingTaskController.Add( Bundle_UpdateInfoLoad() );
        loadingTaskController.Add( Bundle_ListInfoLoad() );
        // Launching and waiting are split into two tasks, so the start task returns at once and
        // the check task does the waiting.
        loadingTaskController.Add( Bundle_DataFilesLoad_Start() );
        loadingTaskController.Add( Bundle_DataFilesLoad_Check() );

        loadingTaskController.Add( InitDataScript() );

        loadingTaskController.Add( InitializePurchasing() );
        loadingTaskController.Add( InitAntiHack() );
        loadingTaskController.Add( InitActiveObject() );
    }

    protected IEnumerator CDN_CheckProcess()
    {
        if(EodGameManager.Get.DataDownLoadType == eDataDownLoadType.LocalResourceLoad) {
            EodCdnDownManager.Get.CndDownLoadStart = true;
            yield return true;
        }

        yield return null;

        if(!EodCdnDownManager.Get.CdnCheckIgnore) {
            // Both flags are cleared so that the loop below requests the download itself and waits
            // for a new completion.
            EodCdnDownManager.Get.CdnConfigDownLoaded = false;
            EodCdnDownManager.Get.CndDownLoadStart = false;
            // Polls once per frame. The start flag makes sure the download is requested only once
            // per pass. The loop ends only when CdnConfigDownLoaded is set outside this method, so
            // if no completion is reported, loading stays on this step.
            while(!EodCdnDownManager.Get.CdnConfigDownLoaded) {
                if(!EodCdnDownManager.Get.CndDownLoadStart) {
                    EodCdnDownManager.Get.CndDownLoadStart = true;
                    EodCdnDownManager.Get.CDN_FileConfigDownLoadProcess();
                }
                yield return false;
            }
        }
    }

    protected IEnumerator Infomation_CheckProcess()
    {
        if(EodGameManager.Get.DataDownLoadType == eDataDownLoadType.LocalResourceLoad) {
            EodCdnDownManager.Get.InfomationDownLoadStart = true;
            yield return true;
        }

        yield return null;

        // Same request-once-then-poll pattern as CDN_CheckProcess, waiting for
        // InfomationDownLoaded.
        EodCdnDownManager.Get.InfomationDownLoaded = false;
        EodCdnDownManager.Get.InfomationDownLoadStart = false;
        while(!EodCdnDownManager.Get.InfomationDownLoaded) {
            if(!EodCdnDownManager.Get.InfomationDownLoadStart) {
                EodCdnDownManager.Get.InfomationDownLoadStart = true;
                EodCdnDownManager.Get.CDN_FileInfomationDownLoadProcess();
            }
            yield return false;
        }
    }
    
    protected IEnumerator ServerListInspect_CheckProcess()
    {
        // Same pattern for the server list. Unlike the two earlier steps, it has no local-resource
        // branch.
        EodCdnDownManager.Get.ServerListDownLoaded = false;
        EodCdnDownManager.Get.ServerListDownLoadStart = false;
        while(!EodCdnDownManager.Get.ServerListDownLoaded) {
            if(!EodCdnDownManager.Get.ServerListDownLoadStart) {
                EodCdnDownManager.Get.ServerListDownLoadStart = true;
                EodCdnDownManager.Get.CDN_FileServerListDownLoadProcess();
            }
            yield return false;
        }
    }

    protected IEnumerator ServerList_SettingProcess()
    {
        // Runs only after the server list loop above has finished, because tasks run in order.
        EodNetworkManager.Get.Initialize();
        yield return true;
    }

    protected IEnumerator Bundle_UpdateInfoLoad()
    {
        // The waiting UI shown here covers both info steps and is removed at the end of
        // Bundle_ListInfoLoad.
        EodUIManager.Get.CreateWaitingUI( true, true, true );
        IsBundleInfoDownloadEnd = false;

        // Returning from the manager coroutine is not enough. The step ends only when OnBIResult
        // sets the flag, polled every 0.2 seconds. This lets a retry started from the error
        // message complete this same step.
        yield return StartCoroutine(EodBundleDownloadManager.Get.Bundle_UpdateInfoLoad(OnBIResult));

        while(!IsBundleInfoDownloadEnd)
            yield return new WaitForSeconds(0.2f);
    }

    protected IEnumerator Bundle_ListInfoLoad()
    {
        // Cleared again because the update-info step left the flag true.
        IsBundleInfoDownloadEnd = false;
        
        yield return StartCoroutine(EodBundleDownloadManager.Get.Bundle_ListInfoLoad(OnBIResult));

        while(!IsBundleInfoDownloadEnd)
            yield return new WaitForSeconds(0.2f);

        // Reached only once the list info loop exits. In the no-storage case the flag is never
        // set, so the waiting UI stays until the app quits.
        EodUIManager.Get.RemoveWaitingUI();
    }

    protected IEnumerator Bundle_DataFilesLoad_Start()
    {
        IsBundleInfoDownloadEnd = false;

        // With nothing to download, the flag is set here, so Bundle_DataFilesLoad_Check returns on
        // its first check.
        if (EodBundleDownloadManager.Get.DownLoadBundleFileCount > 0) {
            Start_BundleFilesLoad();
        }
        else {
            IsBundleInfoDownloadEnd = true;
        }
        yield return true;
    }

    protected IEnumerator Bundle_DataFilesLoad_Check()
    {
        // Ends when OnBFResult sets the flag, either after every file in a pass succeeded or on a
        // Pass result.
        while(!IsBundleInfoDownloadEnd)
            yield return new WaitForSeconds(0.5f);
    }

    /// <summary>
    /// Routes a bundle info result by which file it concerns. Progress results are ignored.
    /// Complete or Pass releases the waiting task, and Error, Fail or TimeOut show text 301 with a
    /// retry or quit choice.
    /// </summary>
    private void OnBIResult ( BundleInfoResult result )
    {
        if(result.m_eBundleInfoFileType == eBundleInfoFileType.BundleUpdateInfo) {

            switch(result.m_eResultState) {
                case eBundleDownResultState.Complete:
                    IsBundleInfoDownloadEnd = true;
                    break;
                case eBundleDownResultState.Pass:
                    IsBundleInfoDownloadEnd = true;
                    break;
                case eBundleDownResultState.Progress:
                    break;
                case eBundleDownResultState.Error:
                case eBundleDownResultState.Fail:
                case eBundleDownResultState.TimeOut:
                    EodStateManager.Get.InState( eStatePosition.OkMessageButton );
                    EodUISystemMessage.Get.SetText( EodUISystemMessage.eState.OKCancel, 
                                                    EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(301),
                                                    OnOk_DownloadAgain_BundleUpdateInfo,
                                                    OnCancel_DownloadAgain_BundleUpdateInfo );
                    break;
            }
        }
        else if(result.m_eBundleInfoFileType == eBundleInfoFileType.BundleListInfo) {

            switch(result.m_eResultState) 
            {
                case eBundleDownResultState.Complete:
                    long navailablemMemory = 0;
                    // The out value receives the available memory. It fills text 302 when there is
                    // not enough cache space.
                    if(EodBundleDownloadManager.Get.IsCacheSaveSpace(out navailablemMemory)) {
                        EodBundleDownloadManager.Get.Check_BundleListInfoFromResistry();
                        IsBundleInfoDownloadEnd = true;
                        // The movie check runs only after the list info is accepted, when
                        // DownLoadBundleFileCount is known.
                        LoadMovie();
                    }
                    else {
                        EodStateManager.Get.InState( eStatePosition.OkMessageButton );
                        EodUISystemMessage.Get.SetText( EodUISystemMessage.eState.OK, 
                                                        string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(302), navailablemMemory),
                                                        OnOk_NoStorage );
                    }
                    break;
                // Pass is treated like Complete but skips the storage check.
                case eBundleDownResultState.Pass:
                    IsBundleInfoDownloadEnd = true;
                    LoadMovie();
                    break;
                case eBundleDownResultState.Progress:
                    break;
                case eBundleDownResultState.Error:
                case eBundleDownResultState.Fail:
                case eBundleDownResultState.TimeOut:
                    EodStateManager.Get.InState( eStatePosition.OkMessageButton );
                    EodUISystemMessage.Get.SetText( EodUISystemMessage.eState.OKCancel, 
                                                    EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(301),
                                                    OnOk_DownloadAgain_BundleListInfo, 
                                                    OnCancel_DownloadAgain_BundleListInfo );
                    break;
            }
        }
    }

    /// <summary>
    /// Handles a per-file bundle result. Success and failure both advance the pass, so the pass
    /// ends once every file has reported exactly once. The end result depends on how many
    /// succeeded.
    /// </summary>
    private void OnBFResult (BundleDownDataResult result )
    {
        float nProgress = 0f;
        EodUILoading pUiLoading = (EodUILoading)EodUIManager.Get.GetUIUnit("Loading");

        switch(result.bundleDownState) {
            case eBundleDownResultState.Complete:
                // The counter goes up and the manager's concurrent download count goes down for
                // every final result, whether success or failure.
                m_iDownloadCount++;
                EodBundleDownloadManager.Get.m_NowMultiDownCount--;

                // Progress counts the files finished before this one, plus this file's own
                // progress, as a fraction of maxCount.
                nProgress = (m_iDownloadCount-1+result.progress)/result.maxCount;
                if (pUiLoading) {
                    pUiLoading.SetProgress(nProgress);
                    pUiLoading.SetDownloadProgress(nProgress);
                }

                EodBundleDownloadManager.Get.SingleBundleListFileDownloadComplete(result.bundleListInfo);
                // This was the last report of the pass.
                if(m_iDownloadCount == result.maxCount) {
                    if (pUiLoading) {
                        pUiLoading.SetVisible( false );
                    }

                    // The pass counts as done only when every file succeeded. Otherwise the retry
                    // prompt appears and the waiting task keeps polling.
                    if(result.maxCount ==EodBundleDownloadManager.Get.BundleDownSuccessCount) {
                        EodBundleDownloadManager.Get.SetBundleListFilesDownloadAllSuccess();
                        AnalyticsManager.Instance.LogResourceLoaded();
                        IsBundleInfoDownloadEnd=true;
                    }
                    else {
                        EodStateManager.Get.InState( eStatePosition.OkMessageButton );
                        EodUISystemMessage.Get.SetText( EodUISystemMessage.eState.OKCancel, 
                                                        EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(301),
                                                        OnOk_DownloadAgain_BundleFiles, 
                                                        OnCancel_DownloadAgain_BundleFiles );
                    }
                }
                break;
            // Pass ends the step without touching the counter or hiding the loading UI.
            case eBundleDownResultState.Pass:
                IsBundleInfoDownloadEnd = true;
                break;
            case eBundleDownResultState.Progress:
                break;
            case eBundleDownResultState.Error:
            case eBundleDownResultState.Fail:
            case eBundleDownResultState.TimeOut:
                m_iDownloadCount++;
                EodBundleDownloadManager.Get.m_NowMultiDownCount--;

                nProgress = (m_iDownloadCount-1+result.progress)/result.maxCount;
                if (pUiLoading) {
                    pUiLoading.SetProgress(nProgress);
                    pUiLoading.SetDownloadProgress(nProgress);
                }

                // The failed file is recorded so that the OK handler's
                // Check_FailDownLoadBundleListInfo can prepare it for the next pass.
                EodBundleDownloadManager.Get.Add_FailDownloadBundleListInfo(result.bundleListInfo);
                if(m_iDownloadCount == result.maxCount) {

                    // The final report may be a failure even though earlier counts matched, so the
                    // same success comparison decides the outcome here.
                    if(result.maxCount ==EodBundleDownloadManager.Get.BundleDownSuccessCount) {
                        IsBundleInfoDownloadEnd=true;
                    }
                    else {
                        EodStateManager.Get.InState( eStatePosition.OkMessageButton );
                        EodUISystemMessage.Get.SetText( EodUISystemMessage.eState.OKCancel, 
                                                        EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(301),
                                                        OnOk_DownloadAgain_BundleFiles, 
                                                        OnCancel_DownloadAgain_BundleFiles );
                    }
                }
                break;

        }
    }

    private void OnOk_DownloadAgain_BundleUpdateInfo()
    {
        // Restarts the manager coroutine with the same callback. The Bundle_UpdateInfoLoad task is
        // still polling, so it finishes when the retry succeeds.
        StartCoroutine(EodBundleDownloadManager.Get.Bundle_UpdateInfoLoad(OnBIResult));
    }

    private void OnCancel_DownloadAgain_BundleUpdateInfo()
    {
        EodBundleDownloadManager.Get.AppQuit();
    }

    private void OnOk_DownloadAgain_BundleListInfo()
    {
        // Same retry pattern for the list info step.
        StartCoroutine(EodBundleDownloadManager.Get.Bundle_ListInfoLoad(OnBIResult));
    }

    private void OnCancel_DownloadAgain_BundleListInfo()
    {
        EodBundleDownloadManager.Get.AppQuit();
    }

    private void OnOk_NoStorage()
    {
        EodBundleDownloadManager.Get.AppQuit();
    }
    
    private void OnOk_DownloadAgain_BundleFiles()
    {
        // Hides the message, hands the failed files to the manager, then starts a new pass with
        // the counter reset.
        EodUISystemMessage.Get.OnHide();
        EodBundleDownloadManager.Get.Check_FailDownLoadBundleListInfo();
        Start_BundleFilesLoad();
    }

    private void OnCancel_DownloadAgain_BundleFiles()
    {
        EodBundleDownloadManager.Get.AppQuit();
    }

    /// <summary>
    /// Shows the loading UI at progress 0 and hides its background in movie mode. It turns the
    /// loading progress use state off, and InitActiveObject turns it back on.
    /// </summary>
    private void Start_BundleFilesLoad()
    {
        EodUILoading pUiLoading = (EodUILoading)EodUIManager.Get.GetUIUnit("Loading");
        if(pUiLoading) {
            pUiLoading.SetVisible( true );
            pUiLoading.SetProgress(0);
            if(EodGameManager.Get.MovieMode)
                pUiLoading.SetBackground( false );

            SetLoadingProgressUseState(false);
        }
        m_iDownloadCount = 0;       
        // Results arrive through OnBFResult, which alone decides when the step ends.
        StartCoroutine(EodBundleDownloadManager.Get.Bundle_FilesLoad(OnBFResult));
    }

    #region Init Data Script
    private IEnumerator InitDataScript()
    {
        // PlayerDataGenerator.SetupItemTable runs only after the data script load coroutine has
        // finished.
        yield return StartCoroutine(EodGameManager.Get.GameDatascriptManager.Load());
        PlayerDataGenerator.SetupItemTable();

        yield return true;
    }
    #endregion

    private IEnumerator InitAntiHack()
    {
        // Detection is skipped when speed-hack checking is off, or when the ANTI_CHECK information
        // row has ParamData1 equal to "1". A missing row leaves detection on.
        if (!EodGameManager.Get.IsCheckSpeedHack)
            yield break;

        CInfomationData pInfomationData = EodCdnDownManager.Get.Get_InfomationDataTable(xls.eInfomation.ANTI_CHECK);
        if (pInfomationData != null && pInfomationData.ParamData1 == "1")
            yield break;
        
        EodGameManager.Get.AntiHack.StartDetect();
        yield return true;
    }

    private IEnumerator InitActiveObject()
    {
        EodGameManager.Get.SetActiveStartObject(true);
        SetLoadingProgressUseState(true);
        yield return true;
    }

    private IEnumerator InitializePurchasing() 
    {
        // The callback registers store products: every entry of four shop list tables plus only
        // the first level-up package. A null builder registers nothing, and a null table is
        // skipped.
        IapManager.Instance.InitializePurchasing(
            delegate (UnityEngine.Purchasing.ConfigurationBuilder builder, UnityEngine.Purchasing.ProductType type, string name) {
                if (null == builder)
                    return;
            
                var packagePremiumData = EodGameDatascriptManager.Get.ShopPremiumPackageTable.GetDataList();
                if (null != packagePremiumData) {
                    packagePremiumData.ForEach ( delegate (ShopPremiumPackage data) {
                        // Each product is added under its productId, with the same id also given
                        // as its store-specific id under name.
                        builder.AddProduct(data.productId, type, new UnityEngine.Purchasing.IDs() {
                            { data.productId, name }
                        });
                   });
               }

                var packageData = EodGameDatascriptManager.Get.ShopPackageTable.GetDataList();
                if (null != packageData) {
                    packageData.ForEach ( delegate (ShopPackage data) {
                        builder.AddProduct(data.productId, type, new UnityEngine.Purchasing.IDs() {
                            { data.productId, name }
                        });
                    });
                }

                var packageEventData = EodGameDatascriptManager.Get.ShopEventPackageTable.GetDataList();
                if (null != packageEventData) {
                    packageEventData.ForEach ( delegate (ShopEventPackage data) {
                        builder.AddProduct(data.productId, type, new UnityEngine.Purchasing.IDs() {
                            { data.productId, name }
                        });
                    });
                }
                     
                var packageGemData = EodGameDatascriptManager.Get.ShopGemChargeTable.GetDataList();
                if (null != packageGemData) {
                    packageGemData.ForEach ( delegate (ShopGemCharge data) {
                        builder.AddProduct(data.productId, type, new UnityEngine.Purchasing.IDs() {
                            { data.productId, name }
                        });
                    });
                }
                     
                var packageFirstLevelupData = EodGameDatascriptManager.Get.ShopLevelupPackageTable.GetDataFirst();
                if (null != packageFirstLevelupData) {
                    builder.AddProduct(packageFirstLevelupData.productId, type, new UnityEngine.Purchasing.IDs() {
                        { packageFirstLevelupData.productId, name }
                    });
                }

            }
        );

        yield return true;
    }

	#endregion

    #region implementations

    protected override void OnLoadingComplete ()
    {
		// The start objects are activated again here, after InitActiveObject. Every platform
		// branch below loads the Login scene.
		EodGameManager.Get.SetActiveStartObject(true);

		switch (Application.platform) {
			case RuntimePlatform.Android:
				EodSceneManager.Get.LoadScene( PelveBex.EvilOfDarkness.TableEnum.Type.Login, eInGameMode.Normal );
				break;
			case RuntimePlatform.IPhonePlayer:
				EodSceneManager.Get.LoadScene( PelveBex.EvilOfDarkness.TableEnum.Type.Login, eInGameMode.Normal );
				break;
			default:
				EodSceneManager.Get.LoadScene( PelveBex.EvilOfDarkness.TableEnum.Type.Login, eInGameMode.Normal );
				break;
		}
	}

	/// <summary>
	/// Called from OnBIResult once the bundle list info is accepted.
	/// </summary>
	private void LoadMovie()
	{
		if(EodGameManager.Get.MovieMode && EodBundleDownloadManager.Get.DownLoadBundleFileCount >0 ) { //다운로드 하는 경우에만 보여줌
			EodMovieUI pMovieUI = EodUIManager.Get.GenerateUIUnit( "Movie", null ) as EodMovieUI;
			pMovieUI.SetVisible(true);        
		}
	}
    #endregion

}
