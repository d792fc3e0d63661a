// The start: does Unity's part for the client. It builds the objects that the first scene holds (the
// GameManager object with the child managers that EodGameManager.Initialize looks up by name), selects the
// local service setting so that every server address is on this machine, then runs the engine stand-in's
// player loop until the game quits or the frame count given as the first argument is reached.
using System;
using System.Threading;
using UnityEngine;

public static class Program
{
    // Child object name and its manager component, as the GameManager prefab held them.
    static readonly string[,] managers =
    {
        { "GameDatascriptManager", "EodGameDatascriptManager" }, { "SceneManager", "EodSceneManager" },
        { "UIManager", "EodUIManager" }, { "SoundManager", "EodSoundManager" }, { "DataManager", "EodDataManager" },
        { "ChatServerManager", "EodChatServerManager" }, { "RankServerManager", "EodRankServerManager" },
        { "NetworkCommon", "EodNetworkCommon" }, { "ResourceManager", "EodResourceManager" },
        { "BundleDownloadManager", "EodBundleDownloadManager" }, { "CdnDownManager", "EodCdnDownManager" },
        { "DeepLinkManager", "EodDeepLinkManager" }, { "GameSettings", "EodGameSettings" },
        { "InputManager", "EodInputManager" }, { "EntityManager", "EodEntityManager" },
        { "EffectManager", "EodEffectManager" }, { "ProjectileManager", "EodProjectileManager" },
        { "PhysicsManager", "EodPhysicsManager" }, { "StateManager", "EodStateManager" },
        { "PathManager", "EodPathManager" }, { "NetworkManager", "EodNetworkManager" },
        { "NetReceveManager", "EodNetReceveManager" }, { "PartyClientManager", "EodPartyClientManager" },
        { "OccupationManager", "EodOccupationManager" }, { "RegistManager", "EodRegistManager" },
        { "LogManager", "EodLogManager" }, { "CameraEffectManager", "EodCameraEffectManager" },
        { "TutorialManager", "EodTutorialManager" }, { "QuestManager", "EodQuestManager" },
        { "ContinuousBattleManager", "EodContinuousBattleManager" }, { "AntiHack", "EodAntiHack" },
        { "FPSCounter", "FPSCounter" },
    };

    static int Main(string[] args)
    {
        int frameLimit = args.Length > 0 ? int.Parse(args[0]) : -1;
        CheatEditor = Array.IndexOf(args, "cheat") > 0;
        Android = Array.IndexOf(args, "android") > 0;
        Start(Array.IndexOf(args, "download") > 0);
        TestScenes.Build(args);

        int frame = 0;
        for (; frame != frameLimit && !PlayerLoop.QuitRequested; frame++)
        {
            PlayerLoop.RunFrame();
            Thread.Sleep(16);
        }
        Console.WriteLine("host: stopped after {0} frames in scene {1}", frame, EodSceneManager.Get.CurrentScene);
        PlayerLoop.Quit();
        return 0;
    }

    // The developer's cheat panels in the lobby (EodGameManager.useCheatEditor): the option "cheat" after the frame count.
    public static bool CheatEditor;

    // The Android device (the option "android" after the frame count): the engine stand-in's platform, whose login screen is
    // the Android one, with its guest login offered (EodGameManager.IsGuestLogin).
    public static bool Android;

    // The first scene's objects, awake; the player loop runs them from the next frame. download (the option "download"
    // after the frame count): the store build's data download from the CDN (NetBundleDown) in place of the data built
    // with the client.
    public static EodGameManager Start(bool download = false)
    {
        var gameManager = new GameObject(EodGameManager.GameObjectName.Owner);
        gameManager.SetActive(false);
        for (int i = 0; i < managers.GetLength(0); i++)
        {
            var child = new GameObject(managers[i, 0]);
            child.transform.SetParent(gameManager.transform, false);
            PlayerLoop.FillReferences(child.AddComponent(typeof(EodGameManager).Assembly.GetType(managers[i, 1], true)));
        }
        gameManager.transform.Find("SoundManager").gameObject.AddComponent<AudioSource>();
        gameManager.transform.Find("TutorialManager").GetComponent<EodTutorialManager>().m_checkTutorialStart = true; // as the prefab held it: a new character's tutorial starts
        LobbyScenes.FillDataManager(gameManager.transform.Find("DataManager").GetComponent<EodDataManager>());
        UnityEngine.SceneManagement.SceneManager.sceneLoaded -= LobbyScenes.BuildMap; // once, however often the world is started
        UnityEngine.SceneManagement.SceneManager.sceneLoaded += LobbyScenes.BuildMap;
        var mainCamera = new GameObject("Main Camera", typeof(Camera)) { tag = "MainCamera" };
        mainCamera.SetActive(false);
        PlayerLoop.FillReferences(mainCamera.AddComponent<EodCamera>());
        new GameObject("IapManager", typeof(IapManager));
        new GameObject("AnalyticsManager", typeof(GoogleAnalyticsV4), typeof(AnalyticsManager));

        var game = gameManager.AddComponent<EodGameManager>();
        PlayerLoop.FillReferences(game);
        game.developerTestOption.connectToServerType = eServiceRelease.LocalMachine;
        game.LogBuildMode = true;
        game.useCheatEditor = CheatEditor;
        if (Android) Application.platform = RuntimePlatform.Android;
        game.IsGuestLogin = Android;
        game.NetworkConnectionState = true;
        game.FacebookTestMod = true; // Facebook as on the Android device, though the platform here is not Android
        game.MarketType = eMarketType.Playstore; // the store build: purchases go through the store's stand-in, which answers unpaid
        // Bundles as built with the client (the info steps pass), or downloaded; the CDN's files from the servers' stand-in,
        // the bundle data under the folder and file names of the project's update tool (UpdateToolMain).
        game.DataDownLoadType = download ? eDataDownLoadType.NetBundleDown : eDataDownLoadType.LocalBundleDown;
        var cdn = gameManager.transform.Find("CdnDownManager").GetComponent<EodCdnDownManager>();
        cdn.CdnAddress = "http://localhost:24514";
        cdn.CdnDownLoadPath = new[] { "cdn/" };
        var bundles = gameManager.transform.Find("BundleDownloadManager").GetComponent<EodBundleDownloadManager>();
        bundles.BundleCDNAdress = cdn.CdnAddress;
        bundles.BundleDownLoadAccessName = new[] { "cdn" };
        bundles.BundleDataFolderName = "bundledata";
        bundles.BundleInfoFileName = new[] { "BundleUpdateInfo.txt", "BuldleListInfo.txt", "RegistryBundleListInfo.txt" };
        bundles.BundleInfoSaveStatekey = "BundleInfoSaveState";
        // The state server that the login screen asks for the servers' load: the chat server's stand-in.
        gameManager.transform.Find("ChatServerManager").GetComponent<EodChatServerManager>().m_mainServerInfoList =
            new[] { new CMainServerInfo { m_serServerIP = "127.0.0.1", m_ServerPort = 24600 } };
        gameManager.SetActive(true);
        mainCamera.SetActive(true);
        return game;
    }
}
