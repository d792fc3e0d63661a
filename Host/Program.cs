// The start: does Unity's part for the client. It builds the objects that the first scene holds (the
// GameManager object with the child managers that EodGameManager.Initialize looks up by name), selects the
// local service setting so that every server address is on this machine, then runs the engine stand-in's
// player loop until the game quits or the frame count given as the first argument is reached.
using System;
using System.Threading;
using UnityEngine;

static class Program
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

        var gameManager = new GameObject(EodGameManager.GameObjectName.Owner);
        gameManager.SetActive(false);
        for (int i = 0; i < managers.GetLength(0); i++)
        {
            var child = new GameObject(managers[i, 0]);
            child.transform.SetParent(gameManager.transform, false);
            PlayerLoop.FillReferences(child.AddComponent(typeof(EodGameManager).Assembly.GetType(managers[i, 1], true)));
        }
        gameManager.transform.Find("SoundManager").gameObject.AddComponent<AudioSource>();
        BuildUIManager(gameManager.transform.Find("UIManager").GetComponent<EodUIManager>());
        var mainCamera = new GameObject("Main Camera", typeof(Camera));
        mainCamera.SetActive(false);
        PlayerLoop.FillReferences(mainCamera.AddComponent<EodCamera>());
        new GameObject("IapManager", typeof(IapManager));
        new GameObject("AnalyticsManager", typeof(GoogleAnalyticsV4), typeof(AnalyticsManager));

        var game = gameManager.AddComponent<EodGameManager>();
        game.developerTestOption.connectToServerType = eServiceRelease.LocalMachine;
        game.LogBuildMode = true;
        game.NetworkConnectionState = true;
        gameManager.SetActive(true);
        mainCamera.SetActive(true);

        for (int frame = 0; frame != frameLimit && !PlayerLoop.QuitRequested; frame++)
        {
            PlayerLoop.RunFrame();
            Thread.Sleep(16);
        }
        PlayerLoop.Quit();
        return 0;
    }

    // The UI Root under the UI manager, with the camera, panels and HUD managers its fields point at.
    static void BuildUIManager(EodUIManager ui)
    {
        var root = new GameObject(EodUIManager.GameObjectName.UIRoot, typeof(UIRoot));
        root.transform.SetParent(ui.transform, false);
        ui.uiRoot = root.GetComponent<UIRoot>();
        ui.uiCamera = Child<Camera>(root, "Camera");
        ui.mainUIs = Child<UIPanel>(root, "MainUIs").gameObject;
        ui.panelComboEffects = Child<UIPanel>(root, "ComboEffects");
        ui.hudDamageManager = Child<EodHUDDamageManager>(root, "HUDDamageManager");
        ui.hudLifeGaugeManager = Child<EodHUDHPGaugeManager>(root, "HUDHPGaugeManager");
        ui.hud2dNavyManager = Child<EodHUDHP2dNavyManager>(root, "HUD2dNavyManager");
        ui.userNameManager = Child<EodUserNameManager>(root, "UserNameManager");
        ui.speechBubbleManager = Child<EodSpeechBubbleManager>(root, "SpeechBubbleManager");
    }

    static T Child<T>(GameObject parent, string name) where T : Component
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform, false);
        return child.AddComponent<T>();
    }
}
