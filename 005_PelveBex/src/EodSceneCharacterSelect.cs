/*
 * Sets up the character select scene. Create instantiates the scene prefab under a parent and
 * returns its scene component. Start hides the loading UI, opens the character selection UI wired
 * to load the lobby, clears the chat server connection and ping flags, and records the scene type
 * on the game manager.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Client;
using static PelveBex.EvilOfDarkness.TableEnum;

public sealed class EodSceneCharacterSelect : EodSceneBase
{
    public static EodSceneCharacterSelect Create(Transform parent)
    {
        GameObject resource
            = EodGameManager.Get.ResourceManager.GetResData("GameData/Scene/EodCharacterSelectScene", eResFileType.Prefab) as GameObject;

        GameObject go = Instantiate(resource);

        go.name = GameObjectName.SceneCharacterSelect;
        go.transform.parent = parent;
        // Assigning parent keeps the world position, so localPosition is reset to place the scene
        // at the parent's origin.
        go.transform.localPosition = Vector3.zero;

        EodSceneCharacterSelect sceneCharacterSelect = go.GetComponent<EodSceneCharacterSelect>();

        // Returns null when the prefab has no EodSceneCharacterSelect component. The instantiated
        // object stays in the scene.
        if (sceneCharacterSelect == null)
        {
            return null;
        }

        return sceneCharacterSelect;
    }

    void Start()
    {
        EodUIManager.Get.SetVisible("Loading", false);
        EodUICharacterSelect gui = EodUIManager.Get.GenerateUIUnit("SelectCharacter") as EodUICharacterSelect;
        gui.OnClickCharacterSelect = OnGameLobby;

        gui.SetVisible(true);

        // 로딩 시작에서 다시 MMM 을 연결해주고 상태를 체크 하기 위해 체크 조건을 false 로 유지한다.
        EodChatServerManager.Get.m_checkUpdateChannelServerJoin = false;
        
        // 유저가 채팅 중인지 현재 체크 한 상태로 바꿔둔다.
        EodChatServerManager.Get.m_checkUserStateConnect = false;

        // 채팅 서버 핑 체크 시작 안한 상태로 바꿔둔다.
        EodChatServerManager.Get.m_chattingMasterPingScript.m_checkSendChattingMasterPing = false;
        EodChatServerManager.Get.m_chattingMasterPingScript.m_nowSendChattingMasterPingTime = 0f;

        EodGameManager.Get.m_nowSceneType = SceneType;
    }

    void OnGameLobby()
    {
        // Clicking select in the character UI loads the lobby scene in lobby mode.
        EodSceneManager.Get.LoadScene(Type.Lobby, eInGameMode.LobbyMode);
    }

    void OnIntro()
    {
        EodSceneManager.Get.LoadScene(Type.Intro, eInGameMode.LobbyMode);
    }
}
