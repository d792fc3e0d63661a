/*
 * Keeps a stack of screen and popup states in m_lstState, with the last entry as the active one,
 * and drives windows, map culling, movement input, quest UI, tooltips and analytics from changes
 * to it. InState pushes a state and hides the window underneath through SetHideVisibleOldState.
 * When the requested state is the one just below the top, InState pops instead. OutState handles
 * one back press: it closes the window on top, pops its entry and reveals the layer below. Update
 * turns the Escape key into OutState and times out the m_bDelay and m_bStopState locks that make
 * OutState ignore presses. The Init methods seed the stack for lobby entry and for rejoining a
 * running party.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The manager every static call reaches through Get, which reads it from EodGameManager. Because
/// the stack is shared state, the order in which callers use InState, OutState and the Remove
/// methods decides what is on screen. Every window-closing path relies on the entry beneath the top
/// still naming the window that should come back.
/// </summary>
public sealed class EodStateManager : MonoBehaviour
{
    public static class GameObjectName
    {
        public const string Owner = "StateManager";
    }

    #region Member Field
    /// <summary>
    /// Seconds summed by Update while m_bDelay is set; at 0.2 it is zeroed and the delay lifted.
    /// InState does not zero it, so a second push inside the window does not restart the count.
    /// Example: a push 0.15 s after another leaves about 0.05 s of delay, not 0.2 s.
    /// </summary>
    private float m_fDelayTick = 0.0f;
    /// <summary>
    /// Set by InState and read by OutState, which returns without doing anything while it is true.
    /// Update lifts it after 0.2 s of frame time. An Escape pressed on the frame after a window
    /// opens is therefore ignored instead of closing that window.
    /// </summary>
    private bool m_bDelay = false;  //중첩으로 눌릴경우 막기위해

    /// <summary>
    /// Lock set by SetStopState for a caller-chosen number of seconds; OutState checks it first and
    /// returns at once while it holds, whatever m_bDelay says.
    /// </summary>
    private bool m_bStopState = false;
    /// <summary>
    /// Length of the current stop lock in seconds, copied from the SetStopState argument and zeroed
    /// by Update when the lock ends.
    /// </summary>
    private float m_fStopCheckTime = 0.0f;
    /// <summary>
    /// Seconds elapsed since the stop lock began. Update adds Time.deltaTime each frame and ends
    /// the lock once this reaches m_fStopCheckTime.
    /// </summary>
    private float m_fStopStateMaxTime = 0.0f;

    /// <summary>
    /// When true, Update no longer turns the Escape key into OutState. Direct calls to OutState
    /// from other code still run, because OutState itself never reads this flag.
    /// </summary>
    private bool m_bOutStateStop = false;
    /// <summary>
    /// Last state written as a screen by AnalyticsScreenLog. AnalyticsPopupLog reports each popup
    /// as opened from this screen, so it keeps its value across popups and changes only when a
    /// listed screen becomes the top.
    /// </summary>
    private eStatePosition analyticsLastScreen;

    public string m_strClickButtonName = string.Empty;
    /// <summary>
    /// The state stack: index 0 is the bottom, the last element is the active screen or popup.
    /// GetNowState, GetOneTimeOldState and GetTowTimeOldState read the top three entries, and
    /// InState and OutState grow and shrink it from the end. The list is public, so other code can
    /// also modify it directly.
    /// </summary>
    public List<eStatePosition> m_lstState = new List<eStatePosition>();

    /// <summary>
    /// Written only by SetVisibleState. It holds the entry under the top at the moment a window was
    /// hidden, and returns to None when a window is shown again. OutState's SmithyWindow case
    /// reveals the layer below only when this is not None.
    /// </summary>
    public eStatePosition visibleState = eStatePosition.None; // 원본 스테이츠 
    /// <summary>
    /// The entry just below the top, as recorded by the last InState push or OutState call. The
    /// Init methods seed it to match the stacks they build.
    /// </summary>
    public eStatePosition visiblOldState = eStatePosition.None; // 오리지날 이전스테이트
    //------------------------------------ 튜토리얼용
    public bool testTooltip = false;
    #endregion

    #region Property
    /// <summary>
    /// Every Get in this class, including calls written as Get.InState or
    /// EodStateManager.Get.GetNowState inside its own methods, goes through
    /// EodGameManager.Get.StateManager. That object must therefore exist before any of these calls
    /// run.
    /// </summary>
    public static EodStateManager Get { get { return EodGameManager.Get.StateManager; } }

    public bool OutStateStop
    {
        get { return m_bOutStateStop; }
        set { m_bOutStateStop = value; }
    }

    public bool Delay
    {
        get { return m_bDelay; }
        set { m_bDelay = value; }
    }

    /// <summary>
    /// Setting this directly bypasses SetStopState, so the timers keep their old values. After a
    /// lock has ended both timers are zero, and Update then clears a directly set true on the very
    /// next frame.
    /// </summary>
    public bool StopState { get { return m_bStopState; } set { m_bStopState = value; } }
    public string ClickButtonName { get { return m_strClickButtonName; } set { m_strClickButtonName = value; } }   //UiController에서 사용
    #endregion

    #region Func

    /// <summary>
    /// Empties and drops the stack when the component is destroyed. Any later call that touches
    /// m_lstState finds it null.
    /// </summary>
    private void OnDestroy()
    {
        m_lstState.Clear();
        m_lstState = null;
    }

    #region InitState
    //  초월 난이도 파티 중간 접속 상태설정
    public void InitTranscendenceMultyRejoin()
    {
        // Rebuilds the stack as CharacterSel, Lobby, InGamePlay, with InGamePlay on top. A later
        // InState(Lobby) then matches the Lobby-over-InGamePlay rule and pops the game.
        // visibleState is cleared because no window is hidden, and visiblOldState names Lobby, the
        // entry directly under the game.
        m_lstState.Clear();
        m_lstState.Add(eStatePosition.CharacterSel);
        m_lstState.Add(eStatePosition.Lobby);
        m_lstState.Add(eStatePosition.InGamePlay);

        visibleState = eStatePosition.None;
        visiblOldState = eStatePosition.Lobby;
    }

    //  결전 중간 접속제한 없어짐
    public void InitOccupationRejoin()
    {
        // Builds the same three entries and the same visible-state values as
        // InitTranscendenceMultyRejoin, so both rejoin paths leave the stack in an identical
        // shape.
        m_lstState.Clear();
        m_lstState.Add(eStatePosition.CharacterSel);
        m_lstState.Add(eStatePosition.Lobby);
        m_lstState.Add(eStatePosition.InGamePlay);

        visibleState = eStatePosition.None;
        visiblOldState = eStatePosition.Lobby;
    }

    // 결전 로비 입장
    public void InitLobbyJoin()
    {
        // Seeds a two-entry stack with Lobby on top. A back press in the lobby then reaches
        // OutState's Lobby case, and an InGamePlay push lands directly above Lobby. visiblOldState
        // names CharacterSel, the entry under Lobby.
        m_lstState.Clear();
        m_lstState.Add(eStatePosition.CharacterSel);
        m_lstState.Add(eStatePosition.Lobby);

        visibleState = eStatePosition.None;
        visiblOldState = eStatePosition.CharacterSel;
    }
    #endregion

    #region GetOldState And RemoveOldState

    // 최상위 state 얻어옴
    public eStatePosition GetNowState()
    {
        // An empty stack yields None instead of throwing, which is also what the other two readers
        // return when the stack is too short.
        if (m_lstState.Count <= 0)
        {
            return eStatePosition.None;
        }

        return m_lstState[m_lstState.Count - 1];
    }

    //최상위에서 한단계 하위인 state 얻어옴
    public eStatePosition GetOneTimeOldState()
    {
        // Needs at least two entries. With [CharacterSel, Lobby, InventoryWindow] it returns
        // Lobby; with a single entry it returns None.
        if (m_lstState.Count <= 1)
        {
            return eStatePosition.None;
        }

        return m_lstState[m_lstState.Count - 2];
    }

    public bool ContainState(eStatePosition state)
    {
        // Linear scan of the whole stack, not just the top. It is true when the state sits at any
        // depth, for example Lobby in [CharacterSel, Lobby, InventoryWindow].
        return m_lstState.Exists(delegate (eStatePosition target)
        {
            return target == state;
        });
    }

    //최상위에서 두단계 하위인 state 얻어옴
    public eStatePosition GetTowTimeOldState()
    {
        // Needs at least three entries. With [CharacterSel, Lobby, NormalStageWindow,
        // InventoryWindow] it returns Lobby; with two entries it returns None.
        if (m_lstState.Count <= 2)
        {
            return eStatePosition.None;
        }

        return m_lstState[m_lstState.Count - 3];
    }

    //최상위 state 제거
    public void RemoveLastState()
    {
        // On an empty stack there is nothing to pop, so the call returns without error. This is
        // what lets RemoveTwoState and the double pops in OutState run safely on short stacks.
        if (m_lstState.Count <= 0)
        {
            return;
        }

        eStatePosition eLastBeforeState = eStatePosition.None;

        eLastBeforeState = m_lstState[m_lstState.Count - 1];

        m_lstState.Remove(eLastBeforeState);
    }

    //최상위 state, 최상위에서 한 단계 하위 state 제거
    public void RemoveTwoState()
    {
        // Each inner call checks for an empty stack. With one entry, only that entry is removed;
        // with none, nothing happens.
        RemoveLastState();
        RemoveLastState();
    }

    //특정 state 제거
    private void RemoveLastBeforeState(eStatePosition eLastBeforeState)
    {
        // List.Remove deletes the first entry equal to the argument, searching from the bottom,
        // wherever that entry sits in the stack.
        m_lstState.Remove(eLastBeforeState);
    }

    //로비 아래에 있는 것 모두 제거
    private void RemoveLobbyAfter()
    {
        // Keeps the entries from the bottom up to and including the first Lobby, and drops
        // everything above it. For example, [CharacterSel, Lobby, NormalStageWindow,
        // BaseStageInfoPopupState] becomes [CharacterSel, Lobby]. With no Lobby in the stack,
        // every entry is copied back and the stack is unchanged.
        List<eStatePosition> lstState = new List<eStatePosition>();

        foreach (eStatePosition eTarget in m_lstState)
        {
            if (eTarget == eStatePosition.Lobby)
            {
                lstState.Add(eTarget);
                break;
            }

            lstState.Add(eTarget);
        }

        // Clearing and refilling keeps the same list object, so code that holds a reference to the
        // public m_lstState sees the trimmed stack.
        m_lstState.Clear();

        foreach (eStatePosition eTarget in lstState)
        {
            m_lstState.Add(eTarget);
        }
    }
    #endregion

    #region Set and Get 특정 State 풀거나 설정

    /// <summary>
    /// Zero unlocks both OutState guards at once: the stop lock and the 0.2 s delay. Any other
    /// value starts a stop lock of that many seconds. For example, SetStopState(1.5f) makes
    /// OutState ignore calls until Update has summed 1.5 s of frame time. A negative value still
    /// sets the lock, but the first Update already meets the limit and lifts it.
    /// </summary>
    public void SetStopState(float fTime)
    {
        if (fTime == 0.0f)
        {
            m_bStopState = false;
            m_bDelay = false;
        }
        else
        {
            m_bStopState = true;
        }

        // Elapsed time restarts on every call. Calling again while a lock holds therefore replaces
        // the remaining time with the new length, measured from now.
        m_fStopStateMaxTime = 0.0f;
        m_fStopCheckTime = fTime;
    }

    /// <summary>
    /// Pushes a state, or pops when the request is a return to a lower layer. Only a real push runs
    /// the side effects further down: hiding the window underneath, map culling, movement input,
    /// currency counters, quest window, tooltip state and the two analytics logs.
    /// </summary>
    public void InState(eStatePosition eInState)
    {
        // Every call opens the 0.2 s window in which OutState ignores back presses, including
        // calls that end in a pop or in no change at all.
        m_bDelay = true;

        // These three popups clear the delay so they can be dismissed at once. Because the flag is
        // cleared rather than left alone, this also cancels a delay still pending from an earlier
        // push.
        if (eInState == eStatePosition.OkMessageButton ||
            eInState == eStatePosition.SelectItemInfo ||
            eInState == eStatePosition.InvenWorkResultPopup)
        {
            m_bDelay = false;
        }

        // Entering the game trims the stack back to the first Lobby and restores full map culling.
        // This runs before the duplicate check. With InGamePlay already on top, it is first
        // removed by the trim and then pushed again. Example: [CharacterSel, Lobby,
        // NormalStageWindow] is trimmed to [CharacterSel, Lobby], and the push below gives
        // [CharacterSel, Lobby, InGamePlay].
        if (eInState == eStatePosition.InGamePlay)
        {
            RemoveLobbyAfter();
            EodCamera.Get.SetMapCullingMask(EodCamera.eCulMode.Orginal);
        }

        // The checks run in order. A repeat of the top is ignored, so the same state never sits
        // twice in a row. Lobby requested over InGamePlay pops the game. A request equal to the
        // entry under the top pops the top: for [CharacterSel, Lobby, InventoryWindow],
        // InState(Lobby) leaves [CharacterSel, Lobby]. All three paths return before any UI, quest
        // or analytics update.
        if (GetNowState() == eInState)
        {
            return;
        }
        else if (eInState == eStatePosition.Lobby && GetNowState() == eStatePosition.InGamePlay)
        {
            RemoveLastState();
            return;
        }
        else if (eInState == GetOneTimeOldState())
        {
            RemoveLastState();
            return;
        }

        // Past the checks the state is pushed. Every later step reads the new top through
        // GetNowState and the window it covers through GetOneTimeOldState.
        m_lstState.Add(eInState);

        SetMouseInputState(eInState);
        // Must follow the push: SetChallengeStateUI compares the new top with the entry under it
        // to decide whether to hide the challenge or occupation window.
        SetChallengeStateUI();
        switch(eInState)
        {
            // Arriving at the lobby restores map rendering, sets the network mode back to single
            // normal play and resets the party rejoin state. Party logic afterwards starts from
            // first-join, with rejoin position and ping turned off.
            case eStatePosition.Lobby:
                {
                    EodCamera.Get.SetMapCullingMask(EodCamera.eCulMode.Orginal);

                    EodSceneManager.Get.NetworkGameMode = ENetworkGameMode.eSingle_Normal;
                    EodPartyClientManager.Get.NetReJoinState = ENetReJoinState.eFirst_Join;
                    EodPartyClientManager.Get.RejoinPositionGet = false;
                    EodPartyClientManager.Get.PingStart = false;
                }
                break;
            // The inventory hides two layers beneath it. For [Lobby, NormalStageWindow,
            // BaseStageInfoPopupState, InventoryWindow], both the stage info popup and the stage
            // list are hidden. States that SetHideVisibleOldState has no case for, such as Lobby,
            // are skipped. visibleState ends as BaseStageInfoPopupState, because SetVisibleState
            // always records the entry directly under the top.
            case eStatePosition.InventoryWindow:
                {
                    SetHideVisibleOldState(GetTowTimeOldState(), false);
                    SetHideVisibleOldState(GetOneTimeOldState(), false);

                    // The dungeon entrance window is hidden if it is showing. No back path in
                    // OutState shows it again.
                    EodUIDungeonEntrance eodUIDungeonEntrance = EodUIManager.Get.GenerateUIUnit("DungeonEntrance") as EodUIDungeonEntrance;
                    if (eodUIDungeonEntrance.Visible == true)
                    {
                        eodUIDungeonEntrance.SetVisible(false);
                    }

                    EodCamera.Get.SetMapCullingMask(EodCamera.eCulMode.Nothing);
                }
                break;
            // Windows that cover one layer hide only the entry directly under them, then take the
            // same dungeon-entrance and culling steps as the inventory.
            case eStatePosition.JewelryBox:
            case eStatePosition.FriendViewWindow:
            case eStatePosition.QuestAtlasWindow:
            case eStatePosition.RankingInfoWindowToGuild:
            case eStatePosition.ServantWindow:
            case eStatePosition.Skillwindow:
            case eStatePosition.GoodsShop:
            case eStatePosition.StorySelectWindow:
                {
                    Get.SetHideVisibleOldState(GetOneTimeOldState(), false);

                    EodUIDungeonEntrance eodUIDungeonEntrance = EodUIManager.Get.GenerateUIUnit("DungeonEntrance") as EodUIDungeonEntrance;
                    if (eodUIDungeonEntrance.Visible == true)
                    {
                        eodUIDungeonEntrance.SetVisible(false);
                    }

                    EodCamera.Get.SetMapCullingMask(EodCamera.eCulMode.Nothing);
                }
                break;
            // Opened over the inventory, the popup leaves the inventory visible. This matches
            // OutState, which for AvatarItemPopup calls AvatarItemPopupBack instead of revealing
            // the layer below when InventoryWindow is underneath.
            case eStatePosition.AvatarItemPopup:
                {
                    if (GetOneTimeOldState() != eStatePosition.InventoryWindow)
                    {
                        Get.SetHideVisibleOldState(GetOneTimeOldState(), false);
                    }

                    EodUIDungeonEntrance eodUIDungeonEntrance = EodUIManager.Get.GenerateUIUnit("DungeonEntrance") as EodUIDungeonEntrance;
                    if (eodUIDungeonEntrance.Visible == true)
                    {
                        eodUIDungeonEntrance.SetVisible(false);
                    }

                    EodCamera.Get.SetMapCullingMask(EodCamera.eCulMode.Nothing);
                }
                break;
            // Stage and mode selection windows hide the layer under them and cull the map. When
            // the scene is the lobby and the player's entity exists, its current position is
            // stored in LastLobbyPositon. The position is therefore captured at the moment a stage
            // window opens from the lobby.
            case eStatePosition.NormalStageWindow:
            case eStatePosition.EliteStageWindow:
            case eStatePosition.WeeklyStageWindow:
            case eStatePosition.RiftStageWindow:
            case eStatePosition.TranscendentStageWindow:
            case eStatePosition.PvP:
            case eStatePosition.Rank:
            case eStatePosition.DayOfWeekStageWindow:
            case eStatePosition.ChallengeWindow:
            case eStatePosition.TranscendenceMatching:
            case eStatePosition.GuardianRaidStageWindow:
                {
                    Get.SetHideVisibleOldState(GetOneTimeOldState(), false);

                    EodCamera.Get.SetMapCullingMask(EodCamera.eCulMode.Nothing);

                    if (EodSceneManager.Get.m_eInGameMode == PelveBex.EvilOfDarkness.TableEnum.eInGameMode.Lobby
                        && EodEntityManager.Get.MyEntity != null)
                    {
                        EodSceneManager.Get.LastLobbyPositon = EodEntityManager.Get.MyEntity.transform.position;
                    }
                }
                break;
            // These only cull the map; no window beneath them is hidden.
            case eStatePosition.FriendMode:
            case eStatePosition.RankingInfoWindowToLobby:
                {
                    EodCamera.Get.SetMapCullingMask(EodCamera.eCulMode.Nothing);
                }
                break;
            // User view windows hide the lobby currency UI. The RankUserViewWindow and
            // PvPRankingUserViewWindow cases in OutState turn it back on.
            case eStatePosition.RankUserViewWindow:
            case eStatePosition.PvPRankingUserViewWindow:
                {
                    EodUILobby eodUILobby = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
                    if (eodUILobby != null)
                    {
                        eodUILobby.SetVisibleLobbyWorthesUI(false);
                    }
                }
                break;
        }

        // Shows the ruby and guild coin counters for the states listed in SetVisibleRubyWorth.
        // OutState calls it with false for the state being closed.
        SetVisibleRubyWorth(eInState, true);

        // After the push this is the covered window. Pushing InventoryWindow onto [CharacterSel,
        // Lobby] sets it to Lobby.
        visiblOldState = GetOneTimeOldState();

        SetVisibleMainQuest();

        SetTooltipState(eInState);

        //Analytics
        AnalyticsScreenLog();
        // Both logs inspect the new top, and their state lists share no entry. A push therefore
        // writes at most one screen or one popup event, and a screen push first updates
        // analyticsLastScreen for later popups.
        AnalyticsPopupLog();
    }

    /// <summary>
    /// Lobby turns movement input on, and the listed full windows turn it off. Any other state
    /// leaves EnableMoveInput as it was, so a popup opened over one of these windows keeps movement
    /// off.
    /// </summary>
    private void SetMouseInputState(eStatePosition eState)
    {
        switch(eState)
        {
            case eStatePosition.Lobby:
                {
                    EodInputManager.Get.EnableMoveInput = true;
                }
                break;
            case eStatePosition.SmithyWindow:
            case eStatePosition.Skillwindow:
            case eStatePosition.RiftStageWindow:
            case eStatePosition.TranscendentStageWindow:
            case eStatePosition.PvP:
            case eStatePosition.Rank:
            case eStatePosition.InventoryWindow:
            case eStatePosition.ServantWindow:
            case eStatePosition.AvatarItemPopup:
            case eStatePosition.NormalStageWindow:
            case eStatePosition.DayOfWeekStageWindow:
            case eStatePosition.GuildWindow:
                {
                    EodInputManager.Get.EnableMoveInput = false;
                }
                break;
        }
    }

    /// <summary>
    /// Rebuilds the lobby view in one call. It restores full map culling and movement input, shows
    /// the lobby buttons and character mini info, and shows chat unless m_chectChattingState is
    /// set. It also shows all user names and speech bubbles. OutState calls it before closing any
    /// window whose underlying layer is Lobby.
    /// </summary>
    public void LobbySet()
    {
        EodCamera.Get.SetMapCullingMask(EodCamera.eCulMode.Orginal);

        SetMouseInputState(eStatePosition.Lobby);

        EodUILobby eodUILobby = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
        eodUILobby.SetVisible(true);
        eodUILobby.SetVisibleLobbyButtonUI(true);
        EodUICharMiniInfo charMiniInfo = EodUIManager.Get.GetUIUnit("CharacterMiniInfo") as EodUICharMiniInfo;
        charMiniInfo.SetVisible(true);
        charMiniInfo.SetVisibleSceneUI(true);
        charMiniInfo.SetVisibleCharacterInfo(true);

        EodUIChatting chatting = EodUIManager.Get.GetUIUnit("Chatting") as EodUIChatting;
        if(chatting.m_chectChattingState == false)
        {
            chatting.SetVisible(true);
        }

        EodUserNameManager.Get.AllVisible(true);
        EodSpeechBubbleManager.Get.AllVisibleSpeechBubble(true);
    }

    /// <summary>
    /// Runs after a push. When one of the listed windows opens directly over ChallengeWindow or
    /// OccupationWarWindow, that window is hidden so only the new one shows. SetBackStateLobbyUI
    /// shows it again on the way back.
    /// </summary>
    public void SetChallengeStateUI()
    {
        eStatePosition nowState = GetNowState();
        eStatePosition oldState = GetOneTimeOldState();

        switch(nowState)
        {
            case eStatePosition.FriendMode:
            case eStatePosition.InventoryWindow:
            case eStatePosition.GoodsShopEventPackage:
            case eStatePosition.GoodsShopLimitedPackage:
            case eStatePosition.ServantWindow:
            case eStatePosition.Skillwindow:
            case eStatePosition.GoodsShop:
            case eStatePosition.AvatarItemPopup:
            case eStatePosition.GuildWindow:
            case eStatePosition.JewelryBox:
            case eStatePosition.ItemCraftWindow:
            case eStatePosition.AlchemyWindow:
                {
                    if(oldState == eStatePosition.ChallengeWindow)
                    {
                        EodUIChallengeWindow eodUIChallengeWindow = EodUIManager.Get.GetUIUnit("ChallengeWindow") as EodUIChallengeWindow;
                        if (eodUIChallengeWindow != null)
                        {
                            eodUIChallengeWindow.SetVisible(false);
                        }
                    }
                    else if(oldState == eStatePosition.OccupationWarWindow)
                    {
                        EodUIOccupationWarWindow eodUIOccupationWarWindow = EodUIManager.Get.GetUIUnit("OccupationWarWindow") as EodUIOccupationWarWindow;
                        if (eodUIOccupationWarWindow != null)
                        {
                            eodUIOccupationWarWindow.SetVisible(false);
                        }
                    }
                } break;
        }
    }

    /// <summary>
    /// OutState calls this before the top is popped, so the entry read here is the layer that
    /// becomes the top. A challenge window is shown again with the lobby state UI on and scene UI
    /// off. An occupation war window is shown with the lobby buttons on.
    /// </summary>
    public void SetBackStateLobbyUI()
    {
        eStatePosition oldState = GetOneTimeOldState();

        switch (oldState)
        {
            case eStatePosition.ChallengeWindow:
                {
                    EodUIChallengeWindow eodUIChallengeWindow = EodUIManager.Get.GetUIUnit("ChallengeWindow") as EodUIChallengeWindow;
                    if(eodUIChallengeWindow != null)
                    {
                        eodUIChallengeWindow.SetVisible(true);
                    }

                    EodUILobby eodUILobby = EodUIManager.Get.GenerateUIUnit("Lobby") as EodUILobby;
                    if (eodUILobby != null)
                    {
                        eodUILobby.VisibleStateLobbyUI(true);
                        eodUILobby.SetVisibleSceneUI(false);
                    }
                }
                break;
            case eStatePosition.OccupationWarWindow:
                {
                    EodUIOccupationWarWindow eodUIOccupationWarWindow = EodUIManager.Get.GetUIUnit("OccupationWarWindow") as EodUIOccupationWarWindow;
                    if (eodUIOccupationWarWindow != null)
                    {
                        eodUIOccupationWarWindow.SetVisible(true);
                    }

                    EodUILobby eodUILobby = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
                    if(eodUILobby != null)
                    {
                        eodUILobby.SetVisibleLobbyButtonUI(true);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Handles one back press by closing the top window and popping its entry, as chosen by the
    /// switch on the old top. The stop and delay locks make it return with no change. Cases that
    /// look up a window pop only when that window is found, so a missing window leaves the stack as
    /// it was. SetVisibleMainQuest runs at the end for every path that does not return early.
    /// </summary>
    public void OutState()
    {
        if (m_bStopState == true)
        {
            return;
        }
        else if (m_bDelay == true)
        {
            return;
        }

        // Both values are read before anything is popped. Most cases below rely on eOldState still
        // naming the layer that was under the closing window.
        eStatePosition eOldState = GetOneTimeOldState();
        eStatePosition eNowState = GetNowState();

        // 우선순위주의..안되면 말고
        // 던전 입장창 열려있는 상태에서 초월 파밍별 뜰때
        if (eNowState == eStatePosition.TranscendentStageWindow &&
            eOldState == eStatePosition.JewelryBox)
        {
            // Only the top is popped here, but eNowState still holds TranscendentStageWindow. Its
            // case below then runs against a stack with JewelryBox on top: it shows the jewelry
            // box through SetHideVisibleOldState and, when the dungeon UI is found, pops
            // JewelryBox as well.
            RemoveLastState();
        }

        // Recorded before any pop, so it names the layer below the window being closed.
        visiblOldState = eOldState;

        // During play, a back press only toggles pause while the pause UI is visible, and
        // otherwise does nothing. Both branches return, so the stack is never popped from
        // InGamePlay here.
        if (eNowState == eStatePosition.InGamePlay)
        {
            EodUIGamePause eodUIGamePause = EodUIManager.Get.GetUIUnit("GamePause") as EodUIGamePause;

            if ((eodUIGamePause != null) && (eodUIGamePause.Visible == true))
            {
                if (eodUIGamePause.IsOnPuase() == false)
                {
                    eodUIGamePause.OnPause();
                }
                else 
                {
                    eodUIGamePause.OnResume();
                }
                return;
            }
            return;
        }
        else if (eOldState == eStatePosition.Lobby)
        {
            // When the closing window sits directly on Lobby, the lobby view is rebuilt before the
            // case below closes the window.
            LobbySet();
        }

        // A fail message is dropped first and both values are read again, so the switch handles
        // whatever was under it. With [Lobby, InGamePlay, InGameFailMsg], the pop leaves
        // InGamePlay on top and the InGamePlay case returns.
        if(eNowState == eStatePosition.InGameFailMsg)
        {
            RemoveLastState();
            eOldState = GetOneTimeOldState();
            eNowState = GetNowState();
        }

        // Hides the currency counters that InState showed for the state now closing.
        SetVisibleRubyWorth(eNowState, false);
        SetBackStateLobbyUI();
        switch (eNowState)
        {
            // Reached only after an InGameFailMsg pop. It returns before SetVisibleMainQuest, so
            // the quest window is not updated on this path.
            case eStatePosition.InGamePlay:
                {
                    return;
                }
            // At the intro, the bottom screen, a back press asks whether to quit instead of
            // popping.
            case eStatePosition.Intro:
                {
                    EodGameManager.Get.QuitApplicationQuestion();
                } break;
            case eStatePosition.CharacterSel:
                {
                    // Pushing OkMessageButton, which clears the delay, makes the next back press
                    // hit the OkMessageButton case; that case pops the entry and hides the
                    // message. The OK callback leaves the party, occupation, chat and rank
                    // servers, resets culling and fog, and loads the common scene in lobby mode.
                    Get.InState(eStatePosition.OkMessageButton);
                    EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OKCancel, "서버 선택 화면으로 이동하시겠습니까?", () =>
                    {
                        EodPartyClientManager.Get.OutStatePartyServer();
                        EodOccupationManager.Get.OutStateOccupationServer();
                        EodChatServerManager.Get.OutStateChatServer();
                        EodRankServerManager.Get.OutStateRankServer();
                        EodChatServerManager.Get.SetApplicationQuit();

                        EodCamera.Get.SetMapCullingMask(EodCamera.eCulMode.Orginal);

                        RenderSettings.fogColor = Color.black;
                        EodSceneManager.Get.LoadScene(PelveBex.EvilOfDarkness.TableEnum.Type.Common, PelveBex.EvilOfDarkness.TableEnum.eInGameMode.Lobby);
                    });
                } break;
            // Same confirmation pattern as CharacterSel, with the lobby's OnClose as the OK
            // action. Without a lobby UI, nothing is pushed and nothing is shown.
            case eStatePosition.Lobby:
                {
                    EodUILobby eodUILobby = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
                    if (eodUILobby != null)
                    {
                        Get.InState(eStatePosition.OkMessageButton);
                        EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OKCancel, "캐릭터 선택 화면으로 이동하시겠습니까?",
                            eodUILobby.OnClose);
                    }
                } break;
            // Message boxes pop their entry and hide the shared system message window. This also
            // closes the confirmations pushed by the CharacterSel and Lobby cases.
            case eStatePosition.OkMessageButton:
                {
                    EodUISystemMessage eodUISystemMessage = EodUIManager.Get.GetUIUnit("SystemMessage") as EodUISystemMessage;
                    if (eodUISystemMessage != null)
                    {
                        RemoveLastState();
                        eodUISystemMessage.OnHide();
                    }
                } break;
            case eStatePosition.OKMessageQuestRefresh:
                {
                    EodUISystemMessage eodUISystemMessage = EodUIManager.Get.GetUIUnit("SystemMessage") as EodUISystemMessage;
                    if (eodUISystemMessage != null)
                    {
                        RemoveLastState();
                        eodUISystemMessage.OnHide();
                    }
                } break;
            // Popups closed by name through the UI manager pop their entry whatever the UI state,
            // because no window lookup guards them.
            case eStatePosition.ConsnumMessage:
                {
                    RemoveLastState();
                    EodUIManager.Get.SetVisible("ConsumeMessage", false);
                } break;
            case eStatePosition.InvenOverflowPopup:
                {
                    RemoveLastState();
                    EodUIManager.Get.RemoveUI("InvenOverflowPopup");
                }
                break;
            case eStatePosition.ChatFullMode:
                {
                    EodUIChat eodUIChat = EodUIManager.Get.GetUIUnit("Chat") as EodUIChat;
                    if (eodUIChat != null)
                    {
                        RemoveLastState();
                        eodUIChat.ChatModeBack();
                    }
                } break;
            // Besides closing the window, this marks the attendance data as exited.
            // AttendanceSpecialEvent does the same for the special attendance data.
            case eStatePosition.AttendanceBookMode:
                {
                    EodUIAttendanceBook eodUIAttendanceBook = EodUIManager.Get.GetUIUnit("AttendanceBook") as EodUIAttendanceBook;
                    if (eodUIAttendanceBook != null)
                    {
                        RemoveLastState();
                        eodUIAttendanceBook.AttendanceBookModeBack();
                        EodDataManager.Get.attendanceInfo.isExitAttendance = true;
                    }
                }
                break;
            case eStatePosition.AttendanceSpecialEvent:
                RemoveLastState();
                EodUIManager.Get.RemoveUI("AttendanceSpecialEvent");
                EodDataManager.Get.specialAttendanceInfo.isExitAttendance = true;
                break;
            case eStatePosition.AchievementMode:
                {
                    EodUIAchievement eodUIAchievement = EodUIManager.Get.GetUIUnit("Achievement") as EodUIAchievement;
                    if (eodUIAchievement != null)
                    {
                        RemoveLastState();
                        eodUIAchievement.AchievementModeBack();
                    }
                } break;
            case eStatePosition.MailBoxMode:
                {
                    EodUIMailBox eodUIMailBox = EodUIManager.Get.GetUIUnit("MailBox") as EodUIMailBox;
                    if (eodUIMailBox != null)
                    {
                        RemoveLastState();
                        eodUIMailBox.OnClose();
                    }
                } break;
            case eStatePosition.FriendMode:
                {
                    EodUIFriendWindow eodUIFriendWindow = EodUIManager.Get.GetUIUnit("FriendWindow") as EodUIFriendWindow;
                    if (eodUIFriendWindow != null)
                    {
                        RemoveLastState();
                        eodUIFriendWindow.OnClose();
                    }

                } break;
            // The entry is popped before the lookup, so the stack shrinks even when the friend
            // window is missing. Both the add-friend and the social-friend result popups are
            // closed.
            case eStatePosition.FriendFindFaile:
                {
                    RemoveLastState();
                    EodUIFriendWindow eodUIFriendWindow = EodUIManager.Get.GetUIUnit("FriendWindow") as EodUIFriendWindow;
                    if (eodUIFriendWindow != null)
                    {
                        eodUIFriendWindow.m_addFriendManager.ActiveFindFriendResultPopup(false);
                        eodUIFriendWindow.m_facebookFriendManager.findFriendResultPopup.SetActive(false);
                    }
                }
                break;
            case eStatePosition.FriendViewWindow:
                {
                    EodUIFriendViewWindow eodUIFriendViewWindow = EodUIManager.Get.GetUIUnit("FriendViewWindow") as EodUIFriendViewWindow;
                    if (eodUIFriendViewWindow != null)
                    {
                        // Reveals the window under the friend view before popping, while eOldState
                        // still matches the second entry from the top.
                        SetHideVisibleOldState(eOldState, true);

                        RemoveLastState();
                        eodUIFriendViewWindow.OnClose();
                    }
                } break;
            case eStatePosition.FriendViewSelectItemInfo:
                {
                    RemoveLastState();
                    EodUIManager.Get.SetVisible("FriendViewSelectItemInfo", false);
                }
                break;
            case eStatePosition.RankUserViewSelectItemInfo:
                {
                    RemoveLastState();
                    EodUIManager.Get.SetVisible("RankUserViewSelectItemInfo", false);
                }
                break;
            case eStatePosition.TownMapWindow:
                {
                    EodUITownmap eodTownmap = EodUIManager.Get.GetUIUnit("Townmap") as EodUITownmap;
                    if (eodTownmap != null)
                    {
                        RemoveLastState();
                        eodTownmap.TownMapWindowBack();
                    }
                }
                break;
            // The inventory reveals the same two layers that InState hid when it opened. Speech
            // bubbles are turned off. When the layer below is BaseStageInfoPopupState, the entry
            // stays on the stack, but InventoryWindowBack still runs.
            case eStatePosition.InventoryWindow:
                {
                    EodSpeechBubbleManager.Get.AllVisibleSpeechBubble(false);
                    SetHideVisibleOldState(GetTowTimeOldState(), true);
                    SetHideVisibleOldState(eOldState, true);

                    EodUIItemInventory eodUIItemInventory = EodUIManager.Get.GetUIUnit("ItemInventory") as EodUIItemInventory;
                    if (eodUIItemInventory != null)
                    {
                        if (eOldState != eStatePosition.BaseStageInfoPopupState)
                        {
                            RemoveLastState();
                        }

                        eodUIItemInventory.InventoryWindowBack();
                    }
                } break;
            case eStatePosition.AvatarItemPopup:
                {
                    EodUIItemInventory eodUIItemInventory = EodUIManager.Get.GetUIUnit("ItemInventory") as EodUIItemInventory;
                    if (eodUIItemInventory != null)
                    {
                        // After the pop, the new top decides how to go back. Over the inventory,
                        // only the avatar popup closes. Otherwise the whole inventory view closes
                        // and the layer that was under the popup is revealed.
                        RemoveLastState();
                        if (GetNowState() == eStatePosition.InventoryWindow)
                        {
                            eodUIItemInventory.AvatarItemPopupBack();
                        }
                        else
                        {
                            eodUIItemInventory.InventoryWindowBack();
                            SetHideVisibleOldState(eOldState, true);
                        }
                    }
                } break;
            case eStatePosition.ServantWindow:
               {
                    // The servant window reveals the layer below and pops whether or not the
                    // servant UI is found; only OnClose depends on the lookup.
                    SetHideVisibleOldState(eOldState, true);

                    RemoveLastState();
                    EodUIServant eodUIServant = EodUIManager.Get.GetUIUnit("Servant") as EodUIServant;
                    if (eodUIServant != null)
                    {
                        eodUIServant.OnClose();
                    }
                } break;
            // Servant sub-popups pop their entry and then tell the servant info window, and for
            // piece popups also the piece window, to close their part.
            case eStatePosition.ServantDetailInfo:
                {
                    RemoveLastState();
                    EodUIManager.Get.RemoveUI("ServantDetailInfo");
                    EodUIServant eodUIServant = EodUIManager.Get.GenerateUIUnit("Servant") as EodUIServant;
                    if (eodUIServant != null)
                    {
                        eodUIServant.servantInfoWindow.OnCloseDetailInfo();
                    }
                } break;
            case eStatePosition.ServantAchievementRewardPopup:
                {
                    RemoveLastState();
                    EodUIManager.Get.RemoveUI("ServantAchievementRewardPopup");
                } break;
            case eStatePosition.ServantLevelupPopup:
                {
                    RemoveLastState();
                    EodUIServant eodUIServant = EodUIManager.Get.GenerateUIUnit("Servant") as EodUIServant;
                    if (eodUIServant != null)
                    {
                        eodUIServant.servantInfoWindow.OnCloseLevelpupPopup();
                    }
                } break;
            case eStatePosition.ServantPromotionPopup:
                {
                    RemoveLastState();
                    EodUIServant eodUIServant = EodUIManager.Get.GenerateUIUnit("Servant") as EodUIServant;
                    if (eodUIServant != null)
                    {
                        eodUIServant.servantInfoWindow.OnClosePromotionPopup();
                    }
                } break;
            case eStatePosition.ServantResultPopup:
                {
                    RemoveLastState();
                    EodUIServant eodUIServant = EodUIManager.Get.GenerateUIUnit("Servant") as EodUIServant;
                    if (eodUIServant != null)
                    {
                        eodUIServant.servantInfoWindow.OnCloseResultPopup();
                    }
                } break;
            case eStatePosition.ServantPieceGainRoutePopup:
                {
                    RemoveLastState();
                    EodUIServant eodUIServant = EodUIManager.Get.GenerateUIUnit("Servant") as EodUIServant;
                    if (eodUIServant != null)
                    {
                        eodUIServant.servantInfoWindow.OnClosePieceGainRoutePopup();
                        eodUIServant.servantPieceWindow.OnClosePieceGainRoutePopup();
                    }
                } break;
            case eStatePosition.ServantPieceSellPopup:
                {
                    RemoveLastState();
                    EodUIServant eodUIServant = EodUIManager.Get.GenerateUIUnit("Servant") as EodUIServant;
                    if (eodUIServant != null)
                    {
                        eodUIServant.servantInfoWindow.OnClosePieceSellPopup();
                        eodUIServant.servantPieceWindow.OnClosePieceSellPopup();
                    }
                } break;
            case eStatePosition.SmithyWindow:
                {
                    // visibleState is not None only when SetVisibleState last hid a window. The
                    // smithy reveals the layer below only in that case.
                    if (visibleState != eStatePosition.None)
                    {
                        SetHideVisibleOldState(eOldState, true);
                    }

                    EodUISmithy eodUISmithy = EodUIManager.Get.GetUIUnit("Smithy") as EodUISmithy;
                    if (eodUISmithy != null)
                    {
                        RemoveLastState();
                        eodUISmithy.CloseSmithyWindowBack();

                        // After the smithy closes, the lobby scene UI is hidden unless the smithy
                        // was opened straight from the lobby. PvP uses the same rule.
                        if (eOldState != eStatePosition.Lobby)
                        {
                            EodUILobby eodUILobby = EodUIManager.Get.GenerateUIUnit("Lobby") as EodUILobby;

                            if (eodUILobby != null)
                            {
                                eodUILobby.SetVisibleSceneUI(false);
                            }
                        }
                    }
                } break;
            case eStatePosition.Skillwindow:
                {
                    SetHideVisibleOldState(eOldState, true);

                    EodUISkill eodUISkill = EodUIManager.Get.GetUIUnit("Skill") as EodUISkill;
                    if (eodUISkill != null)
                    {
                        RemoveLastState();
                        eodUISkill.OnClickBackStateClose();
                    }
                } break;
            case eStatePosition.SkillEnhancePopup:
                {

                    RemoveLastState();                    
                    EodUIManager.Get.RemoveUI("SkillEnhancePopup");
                }
                break;
            case eStatePosition.GoodsShop:
                {
                    SetHideVisibleOldState(eOldState, true);

                    EodUIGoodsShop eodUIGoodsShop = EodUIManager.Get.GetUIUnit("GoodsShop") as EodUIGoodsShop;
                    if (eodUIGoodsShop != null)
                    {
                        RemoveLastState();
                        eodUIGoodsShop.GoodsShopBack();
                    }

                } break;
            // Leaving a package popup back to the shop itself also closes all open popups in
            // analytics.
            case eStatePosition.GoodsShopEventPackage:
                {
                    RemoveLastState();
                    EodUIManager.Get.RemoveUI("GoodsShopEventPackage");

                    if(EodStateManager.Get.GetNowState() == eStatePosition.GoodsShop)
                    {
                        AnalyticsManager.Instance.CloseAllPopup();
                    }
                }
                break;
            case eStatePosition.GoodsShopLimitedPackage:
                {
                    RemoveLastState();
                    EodUIManager.Get.RemoveUI("GoodsShopLimitedPackage");

                    if (EodStateManager.Get.GetNowState() == eStatePosition.GoodsShop)
                    {
                        AnalyticsManager.Instance.CloseAllPopup();
                    }
                }
                break;
            case eStatePosition.GoodsShopLevelupPackage:
                {
                    RemoveLastState();
                    EodUIManager.Get.RemoveUI("GoodsShopLevelupPackage");
                } break;
            case eStatePosition.GoodsShopPremiumPackage:
                {
                    RemoveLastState();
                    EodUIManager.Get.RemoveUI("GoodsShopPremiumPackage");
                }
                break;
            case eStatePosition.GoodsShopGachaResultPopup:
                {
                    RemoveLastState();
                    EodUIManager.Get.RemoveUI("GoodsShopGachaResultPopup");
                }
                break;
            case eStatePosition.GoodsShopReceivePopup:
                {
                    RemoveLastState();
                    EodUIManager.Get.RemoveUI("GoodsShopReceivePopup");
                }
                break;
            case eStatePosition.GachaResultPopup:
                {
                    RemoveLastState();
                    EodUIManager.Get.RemoveUI("GachaResultPopup");
                }
                break;
            case eStatePosition.RemainMonthlyPopup:
                {
                    RemoveLastState();
                    EodUIRemainMonthlyPopup eodUIRemainMonthlyPopup = EodUIManager.Get.GetUIUnit("RemainMonthlyPopup") as EodUIRemainMonthlyPopup;
                    if (eodUIRemainMonthlyPopup != null)
                    {
                        eodUIRemainMonthlyPopup.OnClose();
                    }
                }
                break;
            case eStatePosition.SelectItemInfo:
                {
                    // Item info and sale or decomposition popups pop their entry only when the
                    // inventory UI is found, then call the matching close method on it.
                    EodUIItemInventory eodUIItemInventory = EodUIManager.Get.GetUIUnit("ItemInventory") as EodUIItemInventory;
                    if (eodUIItemInventory != null)
                    {
                        RemoveLastState();
                        eodUIItemInventory.OnCloseSelectItemInfo();
                    }
                } break;
            case eStatePosition.SelectOthersItemInfo:
                {
                    EodUIItemInventory eodUIItemInventory = EodUIManager.Get.GetUIUnit("ItemInventory") as EodUIItemInventory;
                    if (eodUIItemInventory != null)
                    {
                        RemoveLastState();
                        eodUIItemInventory.OnCloseSelectOthersItemInfo();
                    }
                }  break;
            case eStatePosition.SelectTitleRegistration:
                {
                    EodUIItemInventory eodUIItemInventory = EodUIManager.Get.GetUIUnit("ItemInventory") as EodUIItemInventory;
                    if (eodUIItemInventory != null)
                    {
                        RemoveLastState();
                        eodUIItemInventory.OnCloseOthersItemAndOpenTitleRegistraion();
                    }
                } break;
            case eStatePosition.InvenSingleDecompositionPopup:
                {
                    EodUIItemInventory eodUIItemInventory = EodUIManager.Get.GetUIUnit("ItemInventory") as EodUIItemInventory;
                    if (eodUIItemInventory.m_InvenSelectItemInfo != null)
                    {
                        RemoveLastState();
                        eodUIItemInventory.m_InvenSelectItemInfo.OnCloseDecomposition();
                    }
                } break;
            case eStatePosition.InvenMultiDecompositionPopup:
                {
                    EodUIItemInventory eodUIItemInventory = EodUIManager.Get.GetUIUnit("ItemInventory") as EodUIItemInventory;
                    if (eodUIItemInventory != null)
                    {
                        RemoveLastState();
                        eodUIItemInventory.OnCloseMultiDecomposition();
                    }
                } break;
            case eStatePosition.InvenSingleSalesPopup:
                {
                    EodUIItemInventory eodUIItemInventory = EodUIManager.Get.GetUIUnit("ItemInventory") as EodUIItemInventory;
                    if (eodUIItemInventory != null)
                    {
                        RemoveLastState();
                        eodUIItemInventory.OnCloseSingleSales();
                    }
                } break;
            case eStatePosition.InvenMultiSalesPopup:
                {
                    EodUIItemInventory eodUIItemInventory = EodUIManager.Get.GetUIUnit("ItemInventory") as EodUIItemInventory;
                    if (eodUIItemInventory != null)
                    {
                        RemoveLastState();
                        eodUIItemInventory.OnCloseMultiSales();
                    }
                } break;
            // Closes the upgrade view on whichever item info panels exist, selected and equipped,
            // since the popup can belong to either. Promotion below follows the same rule.
            case eStatePosition.InvenItemUpgradePopup:
                {
                    EodUIItemInventory eodUIItemInventory = EodUIManager.Get.GetUIUnit("ItemInventory") as EodUIItemInventory;
                    if (eodUIItemInventory != null)
                    {
                        RemoveLastState();
                        if(eodUIItemInventory.m_InvenSelectItemInfo != null)
                        {
                            eodUIItemInventory.m_InvenSelectItemInfo.OnCloseItemUpgrade();
                        }

                        if(eodUIItemInventory.m_InvenEquipItemInfo != null)
                        {
                            eodUIItemInventory.m_InvenEquipItemInfo.OnCloseItemUpgrade();
                        }
                    }
                }
                break;
            case eStatePosition.InvenPromotionPopup:
                {
                    EodUIItemInventory eodUIItemInventory = EodUIManager.Get.GetUIUnit("ItemInventory") as EodUIItemInventory;
                    if (eodUIItemInventory != null)
                    {
                        RemoveLastState();
                        if (eodUIItemInventory.m_InvenSelectItemInfo != null)
                        {
                            eodUIItemInventory.m_InvenSelectItemInfo.OnCloseItemPromotion();
                        }

                        if (eodUIItemInventory.m_InvenEquipItemInfo != null)
                        {
                            eodUIItemInventory.m_InvenEquipItemInfo.OnCloseItemPromotion();
                        }
                    }
                }
                break;
            case eStatePosition.InvenCompositionPopup:
                {
                    EodUIItemInventory eodUIItemInventory = EodUIManager.Get.GetUIUnit("ItemInventory") as EodUIItemInventory;
                    if (eodUIItemInventory != null)
                    {
                        RemoveLastState();
                        eodUIItemInventory.OnCloseComposition();
                    }
                } break;

            case eStatePosition.LorvitorItemAbiliityChangePopup:
                {
                    EodUILorvitorItemAbiliityChangePopup lorvitorItemAbilityChangePopup = EodUIManager.Get.GetUIUnit("LorvitorItemAbiliityChangePopup") as EodUILorvitorItemAbiliityChangePopup;
                    if(lorvitorItemAbilityChangePopup != null)
                    {
                        RemoveLastState();
                        lorvitorItemAbilityChangePopup.OnClickClosePopup();
                    }
                }
                break;
            case eStatePosition.InvenWorkResultPopup:
                {
                    EodUIItemInventory eodUIItemInventory = EodUIManager.Get.GetUIUnit("ItemInventory") as EodUIItemInventory;
                    if (eodUIItemInventory != null)
                    {
                        RemoveLastState();
                        eodUIItemInventory.OnCloseWorkResult();
                    }
                } break;
            case eStatePosition.ItemUpgradingPopup:
                {
                    EodUISmithy eodUISmithy = EodUIManager.Get.GetUIUnit("Smithy") as EodUISmithy;
                    if (eodUISmithy != null)
                    {
                        RemoveLastState();
                        eodUISmithy.OnClickItemUpgradePopupClose();
                    }
                } break;
            case eStatePosition.ItemSaleMessage:
                {
                    EodUISystemMessage eodUISystemMessage = EodUIManager.Get.GetUIUnit("SystemMessage") as EodUISystemMessage;
                    if (eodUISystemMessage != null)
                    {
                        RemoveLastState();
                        eodUISystemMessage.OnHide();
                    }
                } break;
            case eStatePosition.ItemUpgradeMessage:
                {
                    EodUISmithy eodUISmithy = EodUIManager.Get.GetUIUnit("Smithy") as EodUISmithy;
                    if (eodUISmithy != null)
                    {
                        RemoveLastState();
                        eodUISmithy.DeleteItemUpgradeConfirmPopup();
                    }
                }
                break;
            case eStatePosition.ItemDevideMessage:
                {
                    EodUISmithy eodUISmithy = EodUIManager.Get.GetUIUnit("Smithy") as EodUISmithy;
                    if (eodUISmithy != null)
                    {
                        RemoveLastState();
                        eodUISmithy.DeleteItemDecompositionConfirmPopup();
                    }
                } break;
            case eStatePosition.RuneStoneMixMessage:
                {
                    EodUISystemMessage eodUISystemMessage = EodUIManager.Get.GetUIUnit("SystemMessage") as EodUISystemMessage;
                    if (eodUISystemMessage != null)
                    {
                        RemoveLastState();
                        eodUISystemMessage.OnHide();
                    }
                } break;
            case eStatePosition.MaterialSaleMessage:
                {
                    EodUISmithy eodUISmithy = EodUIManager.Get.GetUIUnit("Smithy") as EodUISmithy;
                    if (eodUISmithy != null)
                    {
                        RemoveLastState();
                        eodUISmithy.DeleteMaterialItemSaleConfirmPopup();
                    }
                } break;
            case eStatePosition.AvataInfoPopup:
                {
                    EodUIItemInventory eodUIItemInventory = EodUIManager.Get.GetUIUnit("ItemInventory") as EodUIItemInventory;
                    if (eodUIItemInventory != null)
                    {
                        RemoveLastState();
                        eodUIItemInventory.AvatarInfoPopupBack();
                    }
                } break;
            case eStatePosition.AvatarEnchantPopup:
                {
                    EodUIItemInventory eodUIItemInventory = EodUIManager.Get.GetUIUnit("ItemInventory") as EodUIItemInventory;
                    if (eodUIItemInventory != null)
                    {
                        RemoveLastState();
                        eodUIItemInventory.AvatarEnchantPopupBack();
                    }
                } break;
            // Unlike the other message cases, this confirms the message with OnOK rather than
            // hiding it.
            case eStatePosition.WhealthDeficiencyMessage:
                {
                    EodUISystemMessage eodUISystemMessage = EodUIManager.Get.GetUIUnit("SystemMessage") as EodUISystemMessage;
                    if (eodUISystemMessage != null)
                    {
                        RemoveLastState();
                        eodUISystemMessage.OnOK();
                    }
                } break;
            case eStatePosition.NormalStageWindow:
                {
                    // Stage windows reveal the layer below first, while eOldState still names the
                    // entry under the window, then pop and close their own UI.
                    SetHideVisibleOldState(eOldState, true);

                    EodUIStageSelect eodUIStageSelect = EodUIManager.Get.GetUIUnit("StageSelect") as EodUIStageSelect;
                    if (eodUIStageSelect != null)
                    {
                        RemoveLastState();
                        eodUIStageSelect.StageUIBack();
                    }
                } break;
            // Stage info popups are reached through GenerateUIUnit, unlike the window lookups
            // above, and pop their entry before going back.
            case eStatePosition.BaseStageInfoPopupState:
                {
                    EodUIStageInformationPopup eodUIStageInformationPopup = EodUIManager.Get.GenerateUIUnit("StageInformationPopup") as EodUIStageInformationPopup;
                    if (eodUIStageInformationPopup != null)
                    {
                        RemoveLastState();
                        eodUIStageInformationPopup.BaseStageInfoPopupUIBack();
                    }
                } break;
            case eStatePosition.EliteStageWindow:
                {
                    // Revealing ServantPieceGainRoutePopup makes SetHideVisibleOldState call
                    // OutState again while this call is still running, so that reveal is skipped
                    // here.
                    if (eOldState != eStatePosition.ServantPieceGainRoutePopup)
                    {
                        SetHideVisibleOldState(eOldState, true);
                    }

                    EodUIEliteStageSelect eodUIEliteStageSelect = EodUIManager.Get.GetUIUnit("EliteStageSelect") as EodUIEliteStageSelect;
                    if (eodUIEliteStageSelect != null)
                    {
                        RemoveLastState();
                        eodUIEliteStageSelect.EliteStageSeletBack();
                    }
                } break;
            case eStatePosition.EliteBaseStageInfoPopupState:
                {
                    EodUIStageInformationPopup eodUIStageInformationPopup = EodUIManager.Get.GenerateUIUnit("StageInformationPopup") as EodUIStageInformationPopup;
                    if (eodUIStageInformationPopup != null)
                    {
                        RemoveLastState();
                        eodUIStageInformationPopup.BaseStageInfoPopupUIBack();
                        // When the elite stage window now sits on ServantPieceGainRoutePopup,
                        // revealing that popup goes through SetHideVisibleOldState. There, with
                        // the elite stage list visible, OutState closes the elite stage window as
                        // well and the servant UI is shown again.
                        if(GetOneTimeOldState() == eStatePosition.ServantPieceGainRoutePopup)
                        {
                            SetHideVisibleOldState(GetOneTimeOldState(), true);
                        }
                    }
                } break;
            case eStatePosition.RiftStageWindow:
                {
                    SetHideVisibleOldState(eOldState, true);

                    EodUIRiftStageSelect eodUIRiftStageSelect = EodUIManager.Get.GetUIUnit("RiftDungeon") as EodUIRiftStageSelect;
                    if (eodUIRiftStageSelect != null)
                    {
                        RemoveLastState();
                        eodUIRiftStageSelect.RiftStageUIBack();
                    }
                } break;
            case eStatePosition.RandomBaseStageInfoPopupState:
                {
                    EodUIStageInformationPopup eodUIStageInformationPopup = EodUIManager.Get.GenerateUIUnit("StageInformationPopup") as EodUIStageInformationPopup;
                    if (eodUIStageInformationPopup != null)
                    {
                        RemoveLastState();
                        eodUIStageInformationPopup.BaseStageInfoPopupUIBack();
                    }
                } break;
            case eStatePosition.TranscendentStageWindow:
                {
                    SetHideVisibleOldState(eOldState, true);

                    EodUITranscendentStageSelect eodUITranscendentStageSelect = EodUIManager.Get.GetUIUnit("TranscendentDungeon") as EodUITranscendentStageSelect;
                    if (eodUITranscendentStageSelect != null)
                    {
                        RemoveLastState();
                        eodUITranscendentStageSelect.TransendentStageUIBack();
                    }
                } break;
            case eStatePosition.TranscendentBaseStageInfoPopupState:
                {
                    EodUIStageInformationPopup eodUIStageInformationPopup = EodUIManager.Get.GenerateUIUnit("StageInformationPopup") as EodUIStageInformationPopup;
                    if (eodUIStageInformationPopup != null)
                    {
                        RemoveLastState();
                        eodUIStageInformationPopup.BaseStageInfoPopupUIBack();
                    }
                } break;
            case eStatePosition.WeeklyStageWindow:
                {
                    SetHideVisibleOldState(eOldState, true);

                    EodUIWeeklyStageSelect eodUIWeeklyStageSelect = EodUIManager.Get.GetUIUnit("WeeklyStageSelect") as EodUIWeeklyStageSelect;
                    if (eodUIWeeklyStageSelect != null)
                    {
                        RemoveLastState();
                        eodUIWeeklyStageSelect.WeeklyStageUIBack();
                    }
                } break;
            case eStatePosition.WeeklyBaseStageinfoPopupState:
                {
                    EodUIStageInformationPopup eodUIStageInformationPopup = EodUIManager.Get.GenerateUIUnit("StageInformationPopup") as EodUIStageInformationPopup;
                    if (eodUIStageInformationPopup != null)
                    {
                        RemoveLastState();
                        eodUIStageInformationPopup.BaseStageInfoPopupUIBack();
                    }
                } break;
            case eStatePosition.GuardianRaidStageWindow:
                {
                    SetHideVisibleOldState(eOldState, true);

                    EodUIGuardianRaidStageSelect eodUIGuardianRaidStageSelect = EodUIManager.Get.GetUIUnit("GuardianRaidStageSelect") as EodUIGuardianRaidStageSelect;
                    if (eodUIGuardianRaidStageSelect != null)
                    {
                        RemoveLastState();
                        eodUIGuardianRaidStageSelect.OnCloseGuardianRaitStageUIBack();
                    }
                }break;
            case eStatePosition.GuardianRaidTeamSelectPopup:
                {
                    EodUIGuardianRaidTeamSelectPopup eodUIGuardianRaidTeamSelectPopup = EodUIManager.Get.GetUIUnit("GuardianRaidTeamSelectPopup") as EodUIGuardianRaidTeamSelectPopup;
                    if (eodUIGuardianRaidTeamSelectPopup != null)
                    {
                        RemoveLastState();
                        eodUIGuardianRaidTeamSelectPopup.OnClickClose();
                    }
                }break;
            case eStatePosition.DayOfWeekBaseStageInfoPopupGoldParming:
                {
                    EodUIStageInformationPopup eodUIStageInformationPopup = EodUIManager.Get.GenerateUIUnit("StageInformationPopup") as EodUIStageInformationPopup;
                    if (eodUIStageInformationPopup != null)
                    {
                        RemoveLastState();
                        eodUIStageInformationPopup.BaseStageInfoPopupUIBack();
                    }
                } break;
            case eStatePosition.DayOfWeekBaseStageInfoPopupPotionParming:
                {
                    EodUIStageInformationPopup eodUIStageInformationPopup = EodUIManager.Get.GenerateUIUnit("StageInformationPopup") as EodUIStageInformationPopup;
                    if (eodUIStageInformationPopup != null)
                    {
                        RemoveLastState();
                        eodUIStageInformationPopup.BaseStageInfoPopupUIBack();
                    }
                } break;
            // Guild windows pop their entry only when their own UI is found. Guild popups closed
            // by name pop without any lookup.
            case eStatePosition.GuildWindow:
                {
                    SetHideVisibleOldState(eOldState, true);

                    EodUIGuild eodUIGuild = EodUIManager.Get.GetUIUnit("Guild") as EodUIGuild;
                    if (eodUIGuild != null)
                    {
                        RemoveLastState();
                        eodUIGuild.OnClose();
                    }
                }
                break;
            case eStatePosition.GuildRankingWindow:
                {
                    EodUIGuild eodUIGuild = EodUIManager.Get.GetUIUnit("Guild") as EodUIGuild;
                    if (eodUIGuild != null)
                    {
                        RemoveLastState();
                        eodUIGuild.guildRankingWindow.OnClose();
                    }
                }
                break;
            case eStatePosition.GuildCreateWindow:
                {
                    EodUIGuildCreateWindow guildCreateWindow = EodUIManager.Get.GetUIUnit("GuildCreateWindow") as EodUIGuildCreateWindow;
                    if (guildCreateWindow != null)
                    {
                        RemoveLastState();
                        guildCreateWindow.OnClose();
                    }
                }
                break;
            case eStatePosition.GuildManagementWindow:
                {
                    EodUIGuildManagementWindow guildManagementWindow = EodUIManager.Get.GetUIUnit("GuildManagementWindow") as EodUIGuildManagementWindow;
                    if (guildManagementWindow != null)
                    {
                        RemoveLastState();
                        guildManagementWindow.OnClose();
                    }
                }
                break;
            case eStatePosition.GuildSkillWindow:
                {
                    EodUIGuildSkillWindow guildSkillWindow = EodUIManager.Get.GetUIUnit("GuildSkillWindow") as EodUIGuildSkillWindow;
                    if (guildSkillWindow != null)
                    {
                        RemoveLastState();
                        guildSkillWindow.OnClose();
                    }
                }
                break;
            // All three guild battle states are closed through the one battle window.
            case eStatePosition.GuildBattleWindow:
            case eStatePosition.GuildBattleRank:
            case eStatePosition.GuildBattleDeck:
                {
                    EodUIGuildBattleWindow eodUIGuildBootWindow = EodUIManager.Get.GetUIUnit("GuildBattleWindow") as EodUIGuildBattleWindow;
                    if (eodUIGuildBootWindow != null)
                    {
                        RemoveLastState();
                        eodUIGuildBootWindow.OnClose();
                    }
                }
                break;
            case eStatePosition.GuildRaidWindow:
                {
                    EodUIGuildRaidWindow guildRaidWindow = EodUIManager.Get.GetUIUnit("GuildRaidWindow") as EodUIGuildRaidWindow;
                    if (guildRaidWindow != null)
                    {
                        RemoveLastState();
                        guildRaidWindow.OnClose();
                    }
                }
                break;
            case eStatePosition.GuildChangeNamePopup:
                {
                    RemoveLastState();
                    EodUIManager.Get.RemoveUI("GuildChangeNamePopup");
                }
                break;
            case eStatePosition.GuildMarkChangePopup:
                {
                    RemoveLastState();
                    EodUIManager.Get.RemoveUI("GuildMarkChangePopup");
                }
                break;
            case eStatePosition.GuildChangeMembershipPopup:
                {
                    RemoveLastState();
                    EodUIManager.Get.RemoveUI("GuildChangeMembershipPopup");
                }
                break;
            case eStatePosition.PvP:
                {
                    SetHideVisibleOldState(eOldState, true);

                    EodUIPvP eodUIPvP = EodUIManager.Get.GetUIUnit("PvP") as EodUIPvP;
                    if (eodUIPvP != null)
                    {
                        RemoveLastState();
                        eodUIPvP.OnPvPUIBack();

                        if (eOldState != eStatePosition.Lobby)
                        {
                            EodUILobby eodUILobby = EodUIManager.Get.GenerateUIUnit("Lobby") as EodUILobby;

                            if (eodUILobby != null)
                            {
                                eodUILobby.SetVisibleSceneUI(false);
                            }
                        }
                    }
                } break;
            // No action: the entry stays, so back presses leave PvPMatchUI and Rank on the stack
            // until other code removes them.
            case eStatePosition.PvPMatchUI:
                {
                } break;
            case eStatePosition.Rank:
                {
                } break;
            case eStatePosition.JewelryBox:
                {
                    SetHideVisibleOldState(eOldState, true);

                    // The jewelry box is closed if found, but its entry is popped whether or not
                    // the lookup succeeds.
                    EodUIJewelryBoxWindow eodUIRuneStoneWindow = EodUIManager.Get.GetUIUnit("JewelryBoxWindow") as EodUIJewelryBoxWindow;
                    if (eodUIRuneStoneWindow != null)
                    {
                        eodUIRuneStoneWindow.OnClose();
                    }

                    RemoveLastState();
                } break;
            case eStatePosition.RuneStoneDetailInfoInJewelryBoxPopup:
                {
                    RemoveLastState();
                    EodUIManager.Get.RemoveUI("RuneStoneDetailInfoPopup");

                } break;
            case eStatePosition.RuneStoneDetailInfoPopup:
                {
                    RemoveLastState();
                    EodUIManager.Get.RemoveUI("RuneStoneDetailInfoPopup");
                } break;
            case eStatePosition.RuneStoneEquipPopup:
                {
                    RemoveLastState();
                    EodUIManager.Get.RemoveUI("RuneStoneEquipPopup");
                } break;
            case eStatePosition.RuneStonePromotionResultPopup:
                {
                    RemoveLastState();
                    EodUIManager.Get.RemoveUI("RuneStonePromotionResultPopup");
                } break;
            case eStatePosition.StorySelectWindow:
                {
                    SetHideVisibleOldState(eOldState, true);

                    RemoveLastState();
                    EodUIManager.Get.RemoveUI("StorySelectWindow");
                    // When returning to the lobby, the story notice is refreshed before the lobby
                    // state UI is shown.
                    EodUILobby eodUILobby = EodUIManager.Get.GenerateUIUnit("Lobby") as EodUILobby;
                    if (eodUILobby != null && eOldState == eStatePosition.Lobby)
                    {
                        EodUILobbyNoticeStates lobbyNoticeStates = eodUILobby.GetComponent<EodUILobbyNoticeStates>();
                        if (lobbyNoticeStates != null)
                        {
                            lobbyNoticeStates.UpdateStoryNotice();
                        }

                        eodUILobby.VisibleStateLobbyUI(true);
                    }
                } break;
            case eStatePosition.StoryDialogueWindow:
                {
                    RemoveLastState();
                    EodUIManager.Get.RemoveUI("StoryDialogueWindow");
                } break;
            case eStatePosition.InvenOptionChangePopup:
                {
                    RemoveLastState();
                    EodUIManager.Get.RemoveUI("InvenOptionChangePopup");
                }
                break;
            case eStatePosition.InvenOptionDescriptionPopup:
                {
                    RemoveLastState();
                    EodUIManager.Get.RemoveUI("InvenOptionDescriptionPopup");
                }
                break;
            case eStatePosition.ContinueAttendancePopup:
                {
                    RemoveLastState();
                    EodUIManager.Get.RemoveUI("ContinueAttendancePopup");
                } break;
            case eStatePosition.AttendanceDescriptionPopup:
                {
                    RemoveLastState();
                    EodUIManager.Get.RemoveUI("AttendanceDescriptionPopup");
                } break;
            case eStatePosition.MailAllReceivePopup:
                {
                    RemoveLastState();
                    EodUIManager.Get.RemoveUI("MailAllReceivePopup");
                } break;
            case eStatePosition.ChattingWindow:
                {
                    RemoveLastState();
                    EodUIChatting eodUIChatting = EodUIManager.Get.GenerateUIUnit("Chatting") as EodUIChatting;
                    if(eodUIChatting != null)
                    {
                        eodUIChatting.OnClickCloseChatting();
                    }
                } break;
            case eStatePosition.QuestRewardItem:
                {
                    RemoveLastState();
                    EodUIManager.Get.RemoveUI("QuestRewardItem");
                } break;
            case eStatePosition.QuestAtlasWindow:
                {
                    RemoveLastState();
                    EodUIManager.Get.SetVisible("QuestAtlasWindow", false);
                }
                break;
            case eStatePosition.SettingWindow:
                {
                    RemoveLastState();
                    EodUIManager.Get.SetVisible("SettingWindow", false);
                }
                break;

            case eStatePosition.CouponInputWindow:
                {
                    RemoveLastState();
                    EodUIManager.Get.RemoveUI("CouponInputWindow");
                }
                break;
            case eStatePosition.ItemAutoEquipmentPopup:
                {
                    // The entry is popped only when OnClose reports that the popup actually
                    // closed. Otherwise the popup and its entry both remain.
                    EodUIItemAutoEquipmentPopup itemAutoEquipmentPopup = EodUIManager.Get.GetUIUnit("ItemAutoEquipmentPopup") as EodUIItemAutoEquipmentPopup;
                    if (itemAutoEquipmentPopup != null)
                    {
                        if (itemAutoEquipmentPopup.OnClose() == true)
                        {
                            RemoveLastState();
                        }
                    }
                }
                break;
            case eStatePosition.TranscendenceMatching:
                {
                    EodUITranscendenceMatching eodUITranscendenceMatching = EodUIManager.Get.GetUIUnit("TranscendenceMatching") as EodUITranscendenceMatching;
                    if (eodUITranscendenceMatching != null)
                    {
                        //  초월 난이도 파티일 경우 싱글로 전환
                        EodSceneManager.Get.NetworkGameMode = ENetworkGameMode.eSingle_Normal;

                        RemoveLastState();
                        eodUITranscendenceMatching.OnClickClose();
                    }

                    EodUILobby eodUILobby = EodUIManager.Get.GenerateUIUnit("Lobby") as EodUILobby;
                    if (eodUILobby != null && eOldState == eStatePosition.Lobby)
                    {
                        eodUILobby.VisibleStateLobbyUI(true);
                    }
                }
                break;
            case eStatePosition.TranscendencePartyInvitePopup:
                {
                    EodUITranscendencePartyInvitePopup eodUITranscendencePartyInvitePopup = EodUIManager.Get.GetUIUnit("TranscendencePartyInvitePopup") as EodUITranscendencePartyInvitePopup;
                    if (eodUITranscendencePartyInvitePopup != null)
                    {
                        RemoveLastState();
                        eodUITranscendencePartyInvitePopup.OnClickClose();
                    }
                }
                break;
            case eStatePosition.ImmediatelyClearRewardPopup:
                {
                    RemoveLastState();
                    EodUIManager.Get.RemoveUI("ImmediatelyClearRewardPopup");
                } break;
            case eStatePosition.RankingInfoWindowToLobby:
                {
                    // Ranking and user view windows turn speech bubbles off. The user view cases
                    // also bring back the ranking or PvP window and the lobby currency UI.
                    EodSpeechBubbleManager.Get.AllVisibleSpeechBubble(false);
                    EodUIRankingInfoWindow eodUIRankingInfoWindow = EodUIManager.Get.GetUIUnit("RankingInfoWindow") as EodUIRankingInfoWindow;
                    if (eodUIRankingInfoWindow != null)
                    {
                        RemoveLastState();
                        eodUIRankingInfoWindow.OnClickGoToeBack();
                    }
                }
                break;
            case eStatePosition.RankingInfoWindowToGuild:
                {
                    SetHideVisibleOldState(eOldState, true);
                    EodUIRankingInfoWindow eodUIRankingInfoWindow = EodUIManager.Get.GetUIUnit("RankingInfoWindow") as EodUIRankingInfoWindow;
                    if (eodUIRankingInfoWindow != null)
                    {
                        RemoveLastState();
                        eodUIRankingInfoWindow.OnClickGoToeBack();
                    }
                }
                break;
            case eStatePosition.RankingInfoWindowToTranscendence:
                {
                    EodUIRankingInfoWindow eodUIRankingInfoWindow = EodUIManager.Get.GetUIUnit("RankingInfoWindow") as EodUIRankingInfoWindow;
                    if (eodUIRankingInfoWindow != null)
                    {
                        RemoveLastState();
                        eodUIRankingInfoWindow.OnClickGoToeBack();
                    }

                    // Going back from rankings opened in the transcendence flow shows the
                    // transcendent dungeon window again, with the lobby state UI on and scene UI
                    // off.
                    EodUITranscendentStageSelect eodUITranscendentStageSelect = EodUIManager.Get.GenerateUIUnit("TranscendentDungeon") as EodUITranscendentStageSelect;
                    if (eodUITranscendentStageSelect.Visible == false)
                    {
                        eodUITranscendentStageSelect.SetVisible(true);
                    }

                    EodUILobby eodUILobby = EodUIManager.Get.GenerateUIUnit("Lobby") as EodUILobby;
                    if (eodUILobby != null)
                    {
                        eodUILobby.VisibleStateLobbyUI(true);
                        eodUILobby.SetVisibleSceneUI(false);
                    }
                }
                break;
            case eStatePosition.RankUserViewWindow:
                {
                    EodSpeechBubbleManager.Get.AllVisibleSpeechBubble(false);
                    EodUIRankUserViewWindow rankUserViewWindow = EodUIManager.Get.GetUIUnit("RankUserViewWindow") as EodUIRankUserViewWindow;
                    if (rankUserViewWindow != null)
                    {
                        RemoveLastState();
                        rankUserViewWindow.OnClickGoToeBack();
                    }
                    EodUIRankingInfoWindow eodUIRankingInfoWindow = EodUIManager.Get.GetUIUnit("RankingInfoWindow") as EodUIRankingInfoWindow;
                    if (eodUIRankingInfoWindow != null)
                    {
                        eodUIRankingInfoWindow.SetVisible(true);
                    }

                    EodUILobby eodUILobby = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
                    if (eodUILobby != null)
                    {
                        eodUILobby.SetVisibleLobbyWorthesUI(true);
                    }
                }
                break;
            case eStatePosition.PvPRankingUserViewWindow:
                {
                    EodSpeechBubbleManager.Get.AllVisibleSpeechBubble(false);
                    EodUIRankUserViewWindow rankUserViewWindow = EodUIManager.Get.GetUIUnit("RankUserViewWindow") as EodUIRankUserViewWindow;
                    if (rankUserViewWindow != null)
                    {
                        RemoveLastState();
                        rankUserViewWindow.OnClickGoToeBack();
                    }

                    EodUIPvP eodUIPvP= EodUIManager.Get.GetUIUnit("PvP") as EodUIPvP;
                    if (eodUIPvP != null)
                    {
                        eodUIPvP.SetVisible(true);
                    }

                    EodUILobby eodUILobby = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
                    if (eodUILobby != null)
                    {
                        eodUILobby.SetVisibleLobbyWorthesUI(true);
                    }
                }
                break;
            case eStatePosition.Guidebook:
                {
                    RemoveLastState();
                    EodUIManager.Get.SetVisible("Guidebook", false);
                }
                break;
            case eStatePosition.ToolTip:
                {
                    EodUIToolTip eodUIToolTip = EodUIManager.Get.GetUIUnit("ToolTip") as EodUIToolTip;
                    if (eodUIToolTip != null)
                    {
                        // The tooltip closes only when OnClose agrees. On close, the quest manager
                        // is told which tooltip state has been cleared.
                        if (eodUIToolTip.OnClose() == true)
                        {
                            RemoveLastState();
                            EodUIManager.Get.SetVisible("ToolTip", false);

                            EodQuestManager.Get.SetTooltipQuestClear(eodUIToolTip.statePosition);
                        }
                    }
                } break;

            case eStatePosition.AccessTerms:
                {
                    EodUIAccessTerms eodUIAccessTerms = EodUIManager.Get.GetUIUnit("AccessTerms") as EodUIAccessTerms;
                    if (eodUIAccessTerms != null)
                    {
                        // A first back press closes an open detail popup. Once terms are accepted,
                        // as stored in the registry, the window closes. Otherwise a back press
                        // asks whether to quit.
                        if (eodUIAccessTerms.accessDetailPopup.activeSelf == true)
                        {
                            eodUIAccessTerms.accessDetailPopup.SetActive(false);
                        }
                        else
                        {
                            if (EodRegistManager.Get.LoadReg_Bool(EodRegistManager.ERegID.eAccessTermsCheck) == true)
                            {
                                RemoveLastState();
                                EodUIManager.Get.RemoveUI("AccessTerms");
                            }
                            else
                            {
                                EodGameManager.Get.QuitApplicationQuestion();
                            }
                        }
                    }
                } break;
            case eStatePosition.ChallengeWindow:
                {
                    SetHideVisibleOldState(eOldState, true);
                    EodUIChallengeWindow eodUIChallengeWindow = EodUIManager.Get.GetUIUnit("ChallengeWindow") as EodUIChallengeWindow;
                    if(eodUIChallengeWindow != null)
                    {
                        RemoveLastState();
                        eodUIChallengeWindow.OnClickClose();
                    }
                } break;
            case eStatePosition.OccupationWarWindow:
                {
                    EodUIOccupationWarWindow eodUIOccupationWarWindow = EodUIManager.Get.GetUIUnit("OccupationWarWindow") as EodUIOccupationWarWindow;
                    if(eodUIOccupationWarWindow != null)
                    {
                        RemoveLastState();
                        eodUIOccupationWarWindow.OnClickClose();
                    }
                } break;
            case eStatePosition.OccupationBattleMatching:
                {
                    EodUIOccupationBattleMatching eodUIOccupationBattleMatching = EodUIManager.Get.GetUIUnit("OccupationBattleMatching") as EodUIOccupationBattleMatching;
                    if (eodUIOccupationBattleMatching != null)
                    {
                        // Automatic matching cannot be left by a back press; only the other
                        // matching types pop and close.
                        if (eodUIOccupationBattleMatching.m_eMatchingReaderType != eMatchingType.eAuto)
                        {
                            RemoveLastState();
                            eodUIOccupationBattleMatching.OnClickClose();
                        }
                    }
                } break;
            case eStatePosition.OccupationPartyInvitePopup:
                {
                    EodUIOccupationPartyInvitePopup eodUIOccupationPartyInvitePopup = EodUIManager.Get.GetUIUnit("OccupationPartyInvitePopup") as EodUIOccupationPartyInvitePopup;
                    if (eodUIOccupationPartyInvitePopup != null)
                    {
                        RemoveLastState();
                        eodUIOccupationPartyInvitePopup.OnClickClose();
                    }
                } break;
            case eStatePosition.ItemCraftWindow:
                {
                    EodUIItemCraftWindow eodUIItemCraftWindow = EodUIManager.Get.GetUIUnit("ItemCraftWindow") as EodUIItemCraftWindow;
                    if (eodUIItemCraftWindow != null)
                    {
                        RemoveLastState();
                        eodUIItemCraftWindow.OnClickClose();
                    }
                } break;
            case eStatePosition.AlchemyWindow:
                {
                    EodUIAlchemyWindow eodUIAlchemyWindow = EodUIManager.Get.GetUIUnit("AlchemyWindow") as EodUIAlchemyWindow;
                    if (eodUIAlchemyWindow != null)
                    {
                        RemoveLastState();
                        eodUIAlchemyWindow.OnClickClose();
                    }
                } break;
            case eStatePosition.CraftItemWaitPopup:
                {
                    EodUICraftItemWaitPopup eodUICraftItemWaitPopup = EodUIManager.Get.GetUIUnit("CraftItemWaitPopup") as EodUICraftItemWaitPopup;
                    if (eodUICraftItemWaitPopup != null)
                    {
                        RemoveLastState();
                        eodUICraftItemWaitPopup.OnClickClose();
                    }
                } break;
            case eStatePosition.CraftMaterialPopup:
                {
                    EodUIItemCraftWindow eodUIItemCraftWindow = EodUIManager.Get.GetUIUnit("ItemCraftWindow") as EodUIItemCraftWindow;
                    if (eodUIItemCraftWindow != null)
                    {
                        RemoveLastState();
                        // The material popup clears the craft window's show-material flag before
                        // hiding it.
                        eodUIItemCraftWindow.m_checkShowMateriialItem = false;
                        eodUIItemCraftWindow.ActivePossesionMaterialPopup(false);
                    }
                }
                break;
            case eStatePosition.AcquisitionRoutePopup:
                {
                    EodUIItemCraftWindow eodUIItemCraftWindow = EodUIManager.Get.GetUIUnit("ItemCraftWindow") as EodUIItemCraftWindow;
                    if (eodUIItemCraftWindow != null)
                    {
                        RemoveLastState();
                        eodUIItemCraftWindow.ActiveAcquisitionRoutePopup(false);
                    }
                }
                break;
            case eStatePosition.CraftItemResultPopup:
                {
                    EodUICraftItemResultPopup eodUICraftItemResultPopup = EodUIManager.Get.GetUIUnit("CraftItemResultPopup") as EodUICraftItemResultPopup;
                    if (eodUICraftItemResultPopup != null)
                    {
                        RemoveLastState();
                        eodUICraftItemResultPopup.OnClickClose();
                    }
                } break;
            case eStatePosition.CraftMaterialAcquisitionStageMove:
                {
                    EodUICraftItemWaitPopup eodUICraftItemWaitPopup = EodUIManager.Get.GetUIUnit("CraftItemWaitPopup") as EodUICraftItemWaitPopup;
                    if(eodUICraftItemWaitPopup != null)
                    {
                        // Two entries are popped, this stage-move state and the wait popup under
                        // it, then the wait popup closes.
                        RemoveLastState();
                        RemoveLastState();
                        eodUICraftItemWaitPopup.OnClickClose();
                    }
                } break;
            case eStatePosition.AvatarEnchantResult:
                {
                    EodUIAvatarEnchantResult eodUIAvatarEnchantResult = EodUIManager.Get.GetUIUnit("AvatarEnchantResult") as EodUIAvatarEnchantResult;
                    if(eodUIAvatarEnchantResult != null)
                    {
                        RemoveLastState();
                        eodUIAvatarEnchantResult.OnClickClose();
                    }
                } break;
            case eStatePosition.LorvitorItemAbilityChangeResult:
                {
                    EodUILorvitorItemAbilityChangeResult eodUILorvitorItemAbilityChangeResult = EodUIManager.Get.GetUIUnit("LorvitorItemAbilityChangeResult") as EodUILorvitorItemAbilityChangeResult;
                    if(eodUILorvitorItemAbilityChangeResult != null)
                    {
                        RemoveLastState();
                        eodUILorvitorItemAbilityChangeResult.OnClickClose();
                    }
                } break;
            case eStatePosition.TitleRegistrationTicket:
                {
                    EodUITitleRegistration eodUITitleRegistration = EodUIManager.Get.GetUIUnit("TitleRegistration") as EodUITitleRegistration;
                    if(eodUITitleRegistration != null)
                    {
                        RemoveLastState();
                        eodUITitleRegistration.OnClickClose();
                    }
                } break;
            case eStatePosition.TranscendenceContinuousBattle:
                {
                    RemoveLastState();
                    EodUIManager.Get.RemoveUI("TranscendenceContinuousBattle");
                }
                break;

        }

        // Runs after every case that does not return, so the quest window follows the new top.
        SetVisibleMainQuest();
    }

    /// <summary>
    /// Shows or hides the window belonging to a stack entry. InState calls it with false to hide
    /// the layer a new window covers; OutState calls it with true to reveal that layer again.
    /// States with no case are ignored.
    /// </summary>
    public void SetHideVisibleOldState(eStatePosition oldState, bool bVisible)
    {
        if (oldState == eStatePosition.Lobby)
        {
            // Lobby is never toggled here; LobbySet restores the lobby view instead.
            return;
        }
        else
        {
            switch (oldState)
            {
                case eStatePosition.NormalStageWindow:
                    {
                        EodUIStageSelect eodUIStageSelect = EodUIManager.Get.GetUIUnit("StageSelect") as EodUIStageSelect;
                        if (eodUIStageSelect != null)
                        {
                            eodUIStageSelect.SetVisible(bVisible);

                            // Each shown or hidden window also updates visibleState through
                            // SetVisibleState, which OutState's smithy case reads.
                            SetVisibleState(bVisible);

                            // Stage lists shown again bring back the lobby buttons and turn off
                            // the notice button.
                            if(bVisible)
                            {
                                EodUILobby lobby = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
                                if (lobby != null)
                                {
                                    lobby.SetVisibleLobbyButtonUI(true);
                                    lobby.SetActiveBtnNotice(false);
                                }
                            }
                        }
                    } break;
                case eStatePosition.EliteStageWindow:
                    {
                        EodUIEliteStageSelect eodUIEliteStageSelect = EodUIManager.Get.GetUIUnit("EliteStageSelect") as EodUIEliteStageSelect;
                        if (eodUIEliteStageSelect != null)
                        {
                            eodUIEliteStageSelect.SetVisible(bVisible);

                            SetVisibleState(bVisible);

                            if (bVisible)
                            {
                                EodUILobby lobby = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
                                if (lobby != null)
                                {
                                    lobby.SetVisibleLobbyButtonUI(true);
                                    lobby.SetActiveBtnNotice(false);
                                }
                            }
                        }
                    } break;
                case eStatePosition.RiftStageWindow:
                    {
                        EodUIRiftStageSelect eodUIRiftStageSelect = EodUIManager.Get.GetUIUnit("RiftDungeon") as EodUIRiftStageSelect;

                        if(eodUIRiftStageSelect != null)
                        {
                            eodUIRiftStageSelect.SetVisible(bVisible);

                            SetVisibleState(bVisible);

                            if (bVisible)
                            {
                                EodUILobby lobby = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
                                if (lobby != null)
                                {
                                    lobby.SetVisibleLobbyButtonUI(true);
                                    lobby.SetActiveBtnNotice(false);
                                }
                            }
                        }
                    }break;
                case eStatePosition.TranscendentStageWindow:
                    {
                        EodUITranscendentStageSelect eodUITranscendentStageSelect = EodUIManager.Get.GetUIUnit("TranscendentDungeon") as EodUITranscendentStageSelect;

                        if (eodUITranscendentStageSelect != null)
                        {
                            eodUITranscendentStageSelect.SetVisible(bVisible);


                            SetVisibleState(bVisible);

                            if (bVisible)
                            {
                                EodUILobby lobby = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
                                if (lobby != null)
                                {
                                    lobby.SetVisibleLobbyButtonUI(true);
                                    lobby.SetActiveBtnNotice(false);
                                }
                            }
                        }
                    } break;
                case eStatePosition.WeeklyStageWindow:
                    {
                        EodUIWeeklyStageSelect eodUIWeeklyStageSelect = EodUIManager.Get.GetUIUnit("WeeklyStageSelect") as EodUIWeeklyStageSelect;

                        if (eodUIWeeklyStageSelect != null)
                        {
                            eodUIWeeklyStageSelect.SetVisible(bVisible);

                            SetVisibleState(bVisible);
                           
                            if (bVisible)
                            {

                                EodUILobby lobby = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
                                if (lobby != null)
                                {
                                    lobby.SetVisibleLobbyButtonUI(true);
                                    lobby.SetActiveBtnNotice(false);
                                }
                            }
                        }
                    }break;
                case eStatePosition.GuildWindow:
                case eStatePosition.GuildManagementWindow:
                case eStatePosition.GuildSkillWindow:
                case eStatePosition.GuildBattleWindow:
                case eStatePosition.GuildBattleRank:
                case eStatePosition.GuildBattleDeck:
                case eStatePosition.GuildChangeNamePopup:
                case eStatePosition.GuildMarkChangePopup:
                    {
                        EodUIGuild eodUIGuild = EodUIManager.Get.GetUIUnit("Guild") as EodUIGuild;
                        // With the guild UI present, only it is toggled. Otherwise the guild
                        // battle window and its clear screens are toggled, and showing them
                        // restores full map culling.
                        if (eodUIGuild != null)
                        {
                            eodUIGuild.gameObject.SetActive(bVisible);

                            SetVisibleState(bVisible);
                        }
                        else
                        {
                            EodUIGuildBattleWindow eodUIGuildBattleWindow = EodUIManager.Get.GenerateUIUnit("GuildBattleWindow") as EodUIGuildBattleWindow;
                            if(eodUIGuildBattleWindow != null)
                            {
                                eodUIGuildBattleWindow.gameObject.SetActive(bVisible);
                            }

                            EodUIBase guildBattleClear = EodUIManager.Get.GenerateUIUnit("GuildBattleClear");
                            if (guildBattleClear != null)
                            {
                                guildBattleClear.gameObject.SetActive(bVisible);
                            }

                            EodUIBase guildBattleClearFX = EodUIManager.Get.GenerateUIUnit("GuildBattleClearFX");
                            if (guildBattleClearFX != null)
                            {
                                guildBattleClearFX.gameObject.SetActive(bVisible);
                            }

                            if (bVisible == true)
                            {
                                EodCamera.Get.SetMapCullingMask(EodCamera.eCulMode.Orginal);
                            }
                        }
                    }
                    break;
                case eStatePosition.PvP:
                    {
                        EodUIPvP eodUIPvP = EodUIManager.Get.GetUIUnit("PvP") as EodUIPvP;
                        if (eodUIPvP != null)
                        {
                            eodUIPvP.SetVisible(bVisible);

                            SetVisibleState(bVisible);

                            // Unlike the stage lists, showing PvP again hides the lobby buttons.
                            if(bVisible)
                            {
                                EodUILobby eodUILobby = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
                                if (eodUILobby != null)
                                {
                                    eodUILobby.SetVisibleLobbyButtonUI(false);
                                }
                            }
                        }
                    } break;
                case eStatePosition.Rank:
                    {
                    } break;
                case eStatePosition.GuardianRaidStageWindow:
                    {
                        EodUIGuardianRaidStageSelect eodUIGuardianRaidStageSelect = EodUIManager.Get.GetUIUnit("GuardianRaidStageSelect") as EodUIGuardianRaidStageSelect;
                        if (eodUIGuardianRaidStageSelect != null)
                        {
                            eodUIGuardianRaidStageSelect.SetVisible(bVisible);
                            
                            SetVisibleState(bVisible);

                            if (bVisible)
                            {
                                EodUILobby lobby = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
                                if (lobby != null)
                                {
                                    lobby.SetVisibleLobbyButtonUI(true);
                                    lobby.SetActiveBtnNotice(false);
                                }
                            }
                        }
                    }break;
                case eStatePosition.GuardianRaidTeamSelectPopup:
                    {
                        EodUIGuardianRaidTeamSelectPopup eodUIGuardianRaidTeamSelectPopup = EodUIManager.Get.GetUIUnit("GuardianRaidTeamSelectPopup") as EodUIGuardianRaidTeamSelectPopup;
                        if (eodUIGuardianRaidTeamSelectPopup != null)
                        {
                            eodUIGuardianRaidTeamSelectPopup.SetVisible(bVisible);

                            SetVisibleState(bVisible);
                        }
                    } break;
                case eStatePosition.InvenItemUpgradePopup:
                case eStatePosition.InvenPromotionPopup:
                case eStatePosition.InvenCompositionPopup:
                case eStatePosition.InventoryWindow:
                case eStatePosition.InvenOptionChangePopup:
                    {
                        EodUIItemInventory eodUIItemInventory = EodUIManager.Get.GetUIUnit("ItemInventory") as EodUIItemInventory;
                        if (eodUIItemInventory != null)
                        {
                            eodUIItemInventory.SetVisible(bVisible);
                            SetVisibleState(bVisible);
                        }

                        // After an upgrade or promotion window is revealed, its popup is
                        // refreshed. The selected item's popup is preferred; the equipped item's
                        // is used when the selected one has none. The option change popup is
                        // refreshed the same way.
                        if (bVisible == true && oldState == eStatePosition.InvenItemUpgradePopup)
                        {
                            if(eodUIItemInventory.m_InvenSelectItemInfo != null && eodUIItemInventory.m_InvenSelectItemInfo.m_InvenItemUpgradePopup != null)
                            {
                                eodUIItemInventory.m_InvenSelectItemInfo.m_InvenItemUpgradePopup.Refresh();
                            }
                            else if(eodUIItemInventory.m_InvenEquipItemInfo.m_InvenItemUpgradePopup != null)
                            {
                                eodUIItemInventory.m_InvenEquipItemInfo.m_InvenItemUpgradePopup.Refresh();
                            }
                        }

                        if (bVisible == true && oldState == eStatePosition.InvenPromotionPopup)
                        {
                            if (eodUIItemInventory.m_InvenSelectItemInfo != null && eodUIItemInventory.m_InvenSelectItemInfo.m_InvenPromotionPopup != null)
                            {
                                eodUIItemInventory.m_InvenSelectItemInfo.m_InvenPromotionPopup.Refresh();
                            }
                            else if (eodUIItemInventory.m_InvenEquipItemInfo.m_InvenPromotionPopup != null)
                            {
                                eodUIItemInventory.m_InvenEquipItemInfo.m_InvenPromotionPopup.Refresh();
                            }
                        }

                        if(bVisible == true && oldState == eStatePosition.InvenOptionChangePopup)
                        {
                            EodUIInvenOptionChangePopup eodUIInvenOptionChangePopup = EodUIManager.Get.GetUIUnit("InvenOptionChangePopup") as EodUIInvenOptionChangePopup;
                            if (eodUIInvenOptionChangePopup != null)
                            {
                                eodUIInvenOptionChangePopup.Refresh();
                            }
                        }

                    } break;
                case eStatePosition.Skillwindow:
                    {
                        EodUISkill eodUISkill = EodUIManager.Get.GetUIUnit("Skill") as EodUISkill;
                        if (eodUISkill != null)
                        {
                            eodUISkill.SetVisible(bVisible);
                            SetVisibleState(bVisible);
                        }
                    } break;
                case eStatePosition.ServantWindow:
                case eStatePosition.ServantPromotionPopup:
                    {
                        EodUIServant eodUIServant = EodUIManager.Get.GetUIUnit("Servant") as EodUIServant;
                        if (eodUIServant != null)
                        {
                            eodUIServant.SetVisible(bVisible);
                            SetVisibleState(bVisible);
                        }
                    } break;
                case eStatePosition.JewelryBox:
                    {
                        EodUIJewelryBoxWindow eodUIJewelryBoxWindow = EodUIManager.Get.GetUIUnit("JewelryBoxWindow") as EodUIJewelryBoxWindow;
                        if (eodUIJewelryBoxWindow != null)
                        {
                            eodUIJewelryBoxWindow.SetVisible(bVisible);
                            // Every toggle also resets the jewelry box to its rune stone view.
                            eodUIJewelryBoxWindow.SetEodUIJewelryBoxWindow(eJewelryBoxType.eRuneStone);
                            SetVisibleState(bVisible);
                        }
                    } break;
                case eStatePosition.AvatarItemPopup:
                case eStatePosition.AvataInfoPopup:
                    {
                        EodUIItemInventory eodUIItemInventory = EodUIManager.Get.GetUIUnit("ItemInventory") as EodUIItemInventory;
                        if (eodUIItemInventory != null)
                        {
                            eodUIItemInventory.SetVisible(bVisible);
                            SetVisibleState(bVisible);

                            // Showing the inventory again for an avatar state also shows the
                            // avatar.
                            if(bVisible == true)
                            {
                                eodUIItemInventory.VisibleAvatar();
                            }
                        }
                        
                    } break;
                case eStatePosition.MailBoxMode:
                    {
                        EodUIMailBox eodUIMailBox = EodUIManager.Get.GetUIUnit("MailBox") as EodUIMailBox;
                        if (eodUIMailBox != null)
                        {
                            eodUIMailBox.gameObject.SetActive(bVisible);
                            SetVisibleState(bVisible);
                        }

                        // Showing the mailbox again restores full map culling.
                        if(bVisible == true)
                        {
                            EodCamera.Get.SetMapCullingMask(EodCamera.eCulMode.Orginal);
                        }
                    } break;
                case eStatePosition.GoodsShop:
                    {
                        EodUIGoodsShop eodUIGoodsShop = EodUIManager.Get.GetUIUnit("GoodsShop") as EodUIGoodsShop;
                        if(eodUIGoodsShop != null)
                        {
                            eodUIGoodsShop.gameObject.SetActive(bVisible);
                            SetVisibleState(bVisible);
                        }
                    } break;
                case eStatePosition.BaseStageInfoPopupState:
                    {
                        EodUIStageInformationPopup eodUIStageInformationPopup = EodUIManager.Get.GetUIUnit("StageInformationPopup") as EodUIStageInformationPopup;
                        if (eodUIStageInformationPopup != null)
                        {
                            eodUIStageInformationPopup.gameObject.SetActive(bVisible);
                            SetVisibleState(bVisible);

                            EodUIStageSelect eodUIStageSelect = EodUIManager.Get.GetUIUnit("StageSelect") as EodUIStageSelect;
                            if (eodUIStageSelect != null)
                            {
                                // The stage list is told to show its info popup before it is
                                // reactivated, so both return together. The elite variant also
                                // brings back the lobby buttons.
                                if(bVisible)
                                {
                                    eodUIStageSelect.ShowInfomationPopup(true);
                                }
                                eodUIStageSelect.gameObject.SetActive(bVisible);
                            }
                        }
                    }
                    break;
                case eStatePosition.EliteBaseStageInfoPopupState:
                    {
                        EodUIStageInformationPopup eodUIStageInformationPopup = EodUIManager.Get.GetUIUnit("StageInformationPopup") as EodUIStageInformationPopup;
                        if (eodUIStageInformationPopup != null)
                        {
                            eodUIStageInformationPopup.gameObject.SetActive(bVisible);
                            SetVisibleState(bVisible);

                            EodUIEliteStageSelect eodUIEliteStageSelect = EodUIManager.Get.GetUIUnit("EliteStageSelect") as EodUIEliteStageSelect;
                            if (eodUIEliteStageSelect != null)
                            {
                                if(bVisible)
                                {
                                    eodUIEliteStageSelect.ShowInfomationPopup(true);

                                    EodUILobby eodUILobby = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
                                    if (eodUILobby != null)
                                    {
                                        eodUILobby.SetVisibleLobbyButtonUI(bVisible);
                                    }
                                }
                                eodUIEliteStageSelect.gameObject.SetActive(bVisible);
                            }

                            
                        }
                    } break;
                case eStatePosition.WeeklyBaseStageinfoPopupState:
                    {
                        EodUIStageInformationPopup eodUIStageInformationPopup = EodUIManager.Get.GetUIUnit("StageInformationPopup") as EodUIStageInformationPopup;
                        if (eodUIStageInformationPopup != null)
                        {
                            eodUIStageInformationPopup.gameObject.SetActive(bVisible);
                            SetVisibleState(bVisible);

                            EodUIWeeklyStageSelect eodUIWeeklyStageSelect = EodUIManager.Get.GetUIUnit("WeeklyStageSelect") as EodUIWeeklyStageSelect;
                            if (eodUIWeeklyStageSelect != null)
                            {
                                eodUIWeeklyStageSelect.gameObject.SetActive(bVisible);
                            }
                        }
                    } break;
                case eStatePosition.ImmediatelyClearRewardPopup:
                    {
                        EodUIStageInformationPopup eodUIStageInformationPopup = EodUIManager.Get.GetUIUnit("StageInformationPopup") as EodUIStageInformationPopup;
                        if (eodUIStageInformationPopup != null)
                        {
                            eodUIStageInformationPopup.gameObject.SetActive(bVisible);
                            SetVisibleState(bVisible);

                            // The stage list to toggle is chosen by the entry two below the top:
                            // the normal list for BaseStageInfoPopupState, the elite list for
                            // EliteBaseStageInfoPopupState.
                            if(GetTowTimeOldState() == eStatePosition.BaseStageInfoPopupState)
                            {
                                EodUIStageSelect eodUIStageSelect = EodUIManager.Get.GetUIUnit("StageSelect") as EodUIStageSelect;
                                if (eodUIStageSelect != null)
                                {
                                    eodUIStageSelect.gameObject.SetActive(bVisible);
                                }
                            }
                            else if(GetTowTimeOldState() == eStatePosition.EliteBaseStageInfoPopupState)
                            {
                                EodUIEliteStageSelect eodUIEliteStageSelect = EodUIManager.Get.GetUIUnit("EliteStageSelect") as EodUIEliteStageSelect;
                                if (eodUIEliteStageSelect != null)
                                {
                                    eodUIEliteStageSelect.gameObject.SetActive(bVisible);
                                }
                            }
                        }
                    }break;
                case eStatePosition.QuestAtlasWindow:
                    {
                        EodUIManager.Get.SetVisible("QuestAtlasWindow", bVisible);
                        SetVisibleState(bVisible);
                    }
                    break;
                case eStatePosition.ServantPieceGainRoutePopup:
                    {
                        // Revealing this popup while the elite stage list is visible calls
                        // OutState, which closes the window on top, and then shows the servant UI.
                        // OutState's elite cases avoid or use this on purpose.
                        if (EodUIManager.Get.GetVisible("EliteStageSelect") == true)
                        {
                            OutState();
                            EodUIServant eodUIServant = EodUIManager.Get.GetUIUnit("Servant") as EodUIServant;
                            if (eodUIServant != null)
                            {
                                eodUIServant.SetVisible(true);
                            }
                        }
                    }
                    break;
                case eStatePosition.InGamePlay:
                    {
                        // Toggles whichever result screens exist. Showing them restores full map
                        // culling. For PvP results, the guild battle clear effect is shown with
                        // its animator disabled.
                        if(EodUIManager.Get.ExistUIUnit("StageClearResult") == true)
                        {
                            EodUIManager.Get.SetVisible("StageClearResult", bVisible);

                            if(bVisible == true)
                            {
                                EodCamera.Get.SetMapCullingMask(EodCamera.eCulMode.Orginal);
                            }
                        }

                        if (EodUIManager.Get.ExistUIUnit("PvPClearResult") == true)
                        {
                            EodUIManager.Get.SetVisible("PvPClearResult", bVisible);

                            if(bVisible == true)
                            {
                                EodCamera.Get.SetMapCullingMask(EodCamera.eCulMode.Orginal);

                                EodUIBase uiBase = EodUIManager.Get.GetUIUnit("GuildBattleClearFX");
                                if(uiBase != null)
                                {
                                    Animator animator = uiBase.GetComponentInChildren<Animator>();
                                    if (animator != null)
                                    {
                                        animator.enabled = false;
                                    }

                                    uiBase.SetVisible(true);
                                }
                            }
                        }

                        // The worth display is hidden whenever the game results are shown again.
                        if(EodUIManager.Get.ExistUIUnit("DisplayWorthes") == true && bVisible == true)
                        {
                            EodUIManager.Get.SetVisible("DisplayWorthes", false);
                        }
                    } break;
            }
        }
    }

    /// <summary>
    /// Records the entry directly under the top, not the state passed to SetHideVisibleOldState.
    /// With [Lobby, NormalStageWindow, InventoryWindow], hiding gives NormalStageWindow. Showing
    /// any window resets it to None.
    /// </summary>
    private void SetVisibleState(bool bVisible)
    {
        if (bVisible == false)
        {
            visibleState = GetOneTimeOldState();
        }
        else
        {
            visibleState = eStatePosition.None;
        }
    }

    /// <summary>
    /// Calls OutState repeatedly until Lobby is on top. Each pass must pop an entry for the loop to
    /// move on, so the stop and delay locks and a missing window UI all keep the top unchanged.
    /// </summary>
    public void RemoveBeforeLobby()
    {
        bool bLobby = false;
        while (bLobby == false)
        {
            if (GetNowState() == eStatePosition.Lobby)
            {
                bLobby = true;
            }
            else
            {
                OutState();
            }
        }
    }

    public void PvPErrorRemoveOneTime()
    {
        // Drops the top entry without closing any window or running UI side effects.
        RemoveLastState();
    }
    #endregion
    #endregion

    #region Unity Func
    private void Update()
    {
        // Ends the stop lock once the summed frame time reaches the length from SetStopState, then
        // zeroes both timers for the next lock.
        if (m_bStopState == true)
        {
            m_fStopStateMaxTime += Time.deltaTime;

            if (m_fStopStateMaxTime >= m_fStopCheckTime)
            {
                m_fStopStateMaxTime = 0.0f;
                m_fStopCheckTime = 0.0f;
                m_bStopState = false;
            }
        }

        if(m_bDelay == true)
        {
            m_fDelayTick += Time.deltaTime;

            // After 0.2 s of summed frame time the delay ends and OutState accepts back presses
            // again.
            if(m_fDelayTick >= 0.2f)
            {
                m_fDelayTick = 0.0f;
                m_bDelay = false;
            }
        }

        // Escape on key release acts as the back button, unless m_bOutStateStop blocks it.
        if (Input.GetKeyUp(KeyCode.Escape) && m_bOutStateStop == false)
        {
            // Back presses are swallowed while any tutorial data is queued.
            if (EodTutorialManager.Get.m_tutorialDataList.Count > 0)
            {
                return;
            }

            OutState();
        }

    }

    /// <summary>
    /// Restores UI for a state the caller says was underneath. None shows the lobby state UI, and
    /// Lobby goes through SetHideVisibleOldState. For ChattingWindow, the lobby view is rebuilt
    /// when the entry two below the top is None or Lobby. InventoryWindow, ChallengeWindow and
    /// OccupationWarWindow are accepted and do nothing.
    /// </summary>
    public void SetBeforeState(eStatePosition eOldState)
    {
        switch (eOldState)
        {
            case eStatePosition.None:
                {
                    EodUILobby eodUILobby = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
                    if(eodUILobby != null)
                    {
                        eodUILobby.VisibleStateLobbyUI(true);
                    }
                } break;
            case eStatePosition.Lobby:
                {
                    SetHideVisibleOldState(eOldState, true);
                } break;
            case eStatePosition.ChattingWindow:
                {
                    eStatePosition eTowOldState = GetTowTimeOldState();
                    if (eTowOldState == eStatePosition.None)
                    {
                        EodCamera.Get.SetMapCullingMask(EodCamera.eCulMode.Orginal);

                        SetMouseInputState(eOldState);

                        EodUILobby eodUILobby = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
                        eodUILobby.SetVisible(true);
                        eodUILobby.SetVisibleLobbyButtonUI(true);

                        EodUICharMiniInfo charMiniInfo = EodUIManager.Get.GetUIUnit("CharacterMiniInfo") as EodUICharMiniInfo;
                        charMiniInfo.SetVisible(true);
                        charMiniInfo.SetVisibleSceneUI(true);
                    }
                    else if (eTowOldState == eStatePosition.Lobby)
                    {
                        EodCamera.Get.SetMapCullingMask(EodCamera.eCulMode.Orginal);

                        SetMouseInputState(eOldState);

                        EodUILobby eodUILobby = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
                        eodUILobby.SetVisible(true);
                        eodUILobby.SetVisibleLobbyButtonUI(true);

                        EodUICharMiniInfo charMiniInfo = EodUIManager.Get.GetUIUnit("CharacterMiniInfo") as EodUICharMiniInfo;
                        charMiniInfo.SetVisible(true);
                        charMiniInfo.SetVisibleSceneUI(true);
                    }
                } break;
            case eStatePosition.InventoryWindow:
                {
                }
                break;
            case eStatePosition.ChallengeWindow:
                {
                }
                break;
            case eStatePosition.OccupationWarWindow:
                {
                }
                break;
        }
    }

    #region Tooltip
    private void SetTooltipState(eStatePosition statePosition)
    {
        // These two states never set tooltip state; every other state is passed on.
        if (statePosition == eStatePosition.InvenOptionChangePopup ||
            statePosition == eStatePosition.GuildWindow) return;

        PelveBex.EvilOfDarkness.Data.ToolTipInfo.SetTooltipState(statePosition);
    }
    #endregion

    #region Analytics

    private void AnalyticsScreenLog()
    {
        string str = string.Empty;

        // Nothing is logged until a character is selected; a negative id means none is.
        if (EodDataManager.Get.SelectCharacterID < 0)
        {
            return;
        }

        var CharInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        eStatePosition currentState = GetNowState();
        switch (currentState)
        {
            case eStatePosition.NormalStageWindow:
            case eStatePosition.EliteStageWindow:
            case eStatePosition.WeeklyStageWindow:
            case eStatePosition.RiftStageWindow:
            case eStatePosition.TranscendentStageWindow:
            case eStatePosition.FriendMode:
            case eStatePosition.InventoryWindow:
            case eStatePosition.CharacterSel:
            case eStatePosition.Lobby:
            case eStatePosition.JewelryBox:
            case eStatePosition.ServantWindow:
            case eStatePosition.Skillwindow:
            case eStatePosition.GoodsShop:
            case eStatePosition.AvatarItemPopup:
            case eStatePosition.GuildWindow:
            case eStatePosition.GuardianRaidStageWindow:
                // Screens are logged by their enum name with the character and guardian levels,
                // using 0 when no character info is found. The screen is kept for later popup
                // logs.
                AnalyticsManager.Instance.LogScreen(currentState.ToString(), CharInfo == null ? 0 : (int)CharInfo.Level, CharInfo == null ? 0 : (int)CharInfo.GuardianLevel);
                analyticsLastScreen = currentState;
                break;
            case eStatePosition.InGamePlay:
                // In-game play is logged under a per-mode name. Modes not listed write no entry
                // and leave analyticsLastScreen unchanged.
                switch (EodSceneManager.Get.m_eInGameMode)
                {
                    case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.NormalStage:
                        AnalyticsManager.Instance.LogScreen("NormalStageInGame", CharInfo == null ? 0 : (int)CharInfo.Level, CharInfo == null ? 0 : (int)CharInfo.GuardianLevel);
                        break;
                    case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.EliteStage:
                        AnalyticsManager.Instance.LogScreen("EliteStageInGame", CharInfo == null ? 0 : (int)CharInfo.Level, CharInfo == null ? 0 : (int)CharInfo.GuardianLevel);
                        break;
                    case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.WeeklyStage:
                        AnalyticsManager.Instance.LogScreen("WeeklyStageInGame", CharInfo == null ? 0 : (int)CharInfo.Level, CharInfo == null ? 0 : (int)CharInfo.GuardianLevel);
                        break;
                    case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.RiftStage:
                        AnalyticsManager.Instance.LogScreen("RiftStageInGame", CharInfo == null ? 0 : (int)CharInfo.Level, CharInfo == null ? 0 : (int)CharInfo.GuardianLevel);
                        break;
                    case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.TranscendentStage:
                        AnalyticsManager.Instance.LogScreen("TranscendenceStageInGame", CharInfo == null ? 0 : (int)CharInfo.Level, CharInfo == null ? 0 : (int)CharInfo.GuardianLevel);
                        break;
                    case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.GuardianRaid:
                        AnalyticsManager.Instance.LogScreen("GuardianRaidInGame", CharInfo == null ? 0 : (int)CharInfo.Level, CharInfo == null ? 0 : (int)CharInfo.GuardianLevel);
                        break;
                }
                break;
        }
    }

    private void AnalyticsPopupLog()
    {
        // Popups are logged against the last logged screen. For example, RuneStoneEquipPopup
        // opened over JewelryBox is reported as coming from JewelryBox.
        eStatePosition currentState = GetNowState();

        switch (currentState)
        {
            case eStatePosition.RuneStoneDetailInfoPopup:
            case eStatePosition.RuneStoneEquipPopup:
            case eStatePosition.RuneStonePromotionResultPopup:
            case eStatePosition.InvenOptionChangePopup:
            case eStatePosition.InvenOptionDescriptionPopup:
            case eStatePosition.ContinueAttendancePopup:
            case eStatePosition.AttendanceDescriptionPopup:
            case eStatePosition.MailAllReceivePopup:
            case eStatePosition.ChattingChannelPopup:
            case eStatePosition.GoodsShopGachaResultPopup:
            case eStatePosition.GoodsShopReceivePopup:
            case eStatePosition.GachaResultPopup:
            case eStatePosition.RemainMonthlyPopup:
            case eStatePosition.ItemAutoEquipmentPopup:
            case eStatePosition.TranscendencePartyInvitePopup:
            case eStatePosition.ImmediatelyClearRewardPopup:
            case eStatePosition.InvenSingleDecompositionPopup:
            case eStatePosition.InvenMultiDecompositionPopup:
            case eStatePosition.InvenWorkResultPopup:
            case eStatePosition.InvenSingleSalesPopup:
            case eStatePosition.InvenMultiSalesPopup:
            case eStatePosition.InvenItemUpgradePopup:
            case eStatePosition.InvenPromotionPopup:
            case eStatePosition.InvenCompositionPopup:
            case eStatePosition.ServantLevelupPopup:
            case eStatePosition.ServantPromotionPopup:
            case eStatePosition.ServantPieceGainRoutePopup:
            case eStatePosition.ServantPieceSellPopup:
            case eStatePosition.ServantResultPopup:
            case eStatePosition.SkillPointPopup:
            case eStatePosition.SkillEnhancePopup:
            case eStatePosition.ItemUpgradingPopup:
            case eStatePosition.GuildChangeNamePopup:
            case eStatePosition.GuildMarkChangePopup:
            case eStatePosition.GuildChangeMembershipPopup:
            case eStatePosition.DayOfWeekBaseStageInfoPopupGoldParming:
            case eStatePosition.DayOfWeekBaseStageInfoPopupPotionParming:
            case eStatePosition.InvenOverflowPopup:
            case eStatePosition.AvataInfoPopup:
            case eStatePosition.BaseStageInfoPopupState:
                var CharInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
                AnalyticsManager.Instance.LogPopup(analyticsLastScreen.ToString(), currentState.ToString(), CharInfo == null ? 0 : (int)CharInfo.Level, CharInfo == null ? 0 : (int)CharInfo.GuardianLevel);
                break;
        }
    }

    #endregion

    private void SetVisibleMainQuest()
    {
        // The main quest window shows only while Lobby is on top, and only if it already exists.
        // The quest manager is told the current top in every case.
        if(EodUIManager.Get.ExistUIUnit("QuestMainWindow") == true)
        {
            EodUIManager.Get.SetVisible("QuestMainWindow", GetNowState() == eStatePosition.Lobby ? true : false);
        }

        EodQuestManager.Get.SetUIState(EodStateManager.Get.GetNowState());
    }

    private void SetVisibleRubyWorth(eStatePosition state, bool visible)
    {
        // GoodsShop toggles rubies and guild coins, the other two only rubies, and any other state
        // changes nothing.
        switch(state)
        {
            case eStatePosition.GoodsShop:
                {
                    EodUILobby lobby = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
                    if(lobby != null)
                    {
                        lobby.SetVisibleRuby(visible);
                        lobby.SetVisibleGuildCoin(visible);
                    }
                } break;
            case eStatePosition.AvatarItemPopup:
            case eStatePosition.GuardianRaidStageWindow:
                {
                    EodUILobby lobby = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
                    if (lobby != null)
                    {
                        lobby.SetVisibleRuby(visible);
                    }
                } break;
        }

        
    }

    private void SetLobbyUIInvisible()
    {
        // Hides the lobby scene UI, the same step the smithy and PvP back paths perform inline.
        EodUILobby eodUILobby = EodUIManager.Get.GenerateUIUnit("Lobby") as EodUILobby;
        if(eodUILobby != null)
        {
            eodUILobby.SetVisibleSceneUI(false);
        }
    }
    #endregion
}
