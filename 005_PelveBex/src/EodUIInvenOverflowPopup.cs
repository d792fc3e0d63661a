/*
 * Popup for an inventory overflow message, with an OK button and a button that takes the player to
 * the item inventory. The static instance is created on demand through Get, and callers pass the
 * message and an optional callback to SetText, which shows the popup. OK leaves the popup's state
 * and then runs the callback. The inventory button opens the inventory at once when in the main
 * menu, and otherwise loads the main menu scene first.
 */
using static PelveBex.EvilOfDarkness.TableEnum;
using System.Collections;
using UnityEngine;

public sealed class EodUIInvenOverflowPopup : EodUIBase
{
    public UILabel labelTitleName;
    public UILabel labelContent;
    public UILabel labelOK;
    public UILabel labelGotoInventory; 

    private System.Action okCallBack;

    private static EodUIInvenOverflowPopup instance = null;

    public static EodUIInvenOverflowPopup Get
    {
        get
        {
            // When no instance exists the UI manager is asked to generate the unit; the returned
            // value is non-null only if that generation runs Awake, which assigns instance.
            if (instance == null)
            {
                EodUIManager.Get.GenerateUIUnit("InvenOverflowPopup");
            }

            return instance;
        }
    }

    private void Awake()
    {
        instance = this;
        InitializeText();
    }

    /// <summary>
    /// 초기화
    /// </summary>
    public void InitializeText()
    {
        labelOK.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5059);
    }

    private void OnDestroy()
    {
        // Clearing the reference lets the next Get generate a new popup instead of returning a
        // destroyed one.
        instance = null;
    }

    /// <summary>
    /// With a null callback, OK only closes the popup.
    /// </summary>
    public void SetText(string message, System.Action okCallBack = null)
    {
        EodStateManager.Get.Delay = false;

        // 초기화
        this.InitializeText();

        this.okCallBack = okCallBack;
        labelContent.text = message;
        SetVisible(true);
    }

    public void OnClick()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        if (okCallBack != null)
        {
            // The state is left before the callback, so the callback runs after the popup's state
            // has already exited.
            EodStateManager.Get.OutState();
            okCallBack();
        }
        else
        {
            EodStateManager.Get.OutState();
        }
    }

    public void OnClickGotoInventory()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        // In the main menu the stop state is set, the popup state is left and name tags and speech
        // bubbles are hidden before the inventory state is entered. Elsewhere, the lobby's
        // inventory handler is queued and the main menu scene is loaded.
        if (EodSceneManager.Get.m_eInGameMode == eInGameMode.InGame_MainMenu)
        {
            EodStateManager.Get.SetStopState(0f);
            EodStateManager.Get.OutState();

            EodUserNameManager.Get.AllVisible(false);
            EodSpeechBubbleManager.Get.AllVisibleSpeechBubble(false);

            EodStateManager.Get.InState(eStatePosition.InventoryWindow);
            EodUIManager.Get.SetVisible("ItemInventory", true);
        }
        else
        {
            EodSceneManager.Get.additionalTasks.Add(LoadItemInventory());
            EodSceneManager.Get.LoadScene(Type.Open, eInGameMode.InGame_MainMenu);
        }
    }

    // 아이템 인벤으로 이동
    private IEnumerator LoadItemInventory()
    {
        // If the Lobby unit is missing or is not an EodUILobby, nothing is opened.
        EodUILobby lobbyUI = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;

        if (lobbyUI != null)
        {
            lobbyUI.OnClickItemInventory();
        }

        yield return null;
    }
}
