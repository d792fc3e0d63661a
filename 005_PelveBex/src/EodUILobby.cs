/*
 * Runs the lobby HUD of a Unity/NGUI scene. It shows and hides anchor groups and side panels,
 * animates currency counters from the selected character's item counts, and opens the lobby's
 * windows by pushing a state on EodStateManager and showing a named UI unit. SetVisible(true)
 * resets the screen through Initialize and refreshes the counters, while Start adds the optional
 * cheat UI and slides both side panels to their starting positions. Admission tickets are counted
 * against a per-level cap, and a self-restarting coroutine shows the recharge countdown and grants
 * tickets when it reaches zero. Server calls share one pattern: OnTransfer fills the request from
 * the saved auto-login account and the selected character, and OnComplete stores the reply in
 * EodDataManager; a successful lobby entry starts the attendance and deep-link popups and a
 * 60-second polling loop.
 */
using UnityEngine;
using System.Collections;

using static PelveBex.TimeUtility;
using static PelveBex.EvilOfDarkness.TableEnum;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Define;
using static PelveBex.EvilOfDarkness.Define.Character;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol;
using PelveBex.EvilOfDarkness.Protocol.Game;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;

using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;

/// <summary>
/// Most of the screen's state lives in the active flags of the referenced objects, plus a few
/// fields: the two panel-slide flags, the unread-chat flag, the pending tutorial code and the
/// running ticket coroutine.
/// </summary>
public sealed class EodUILobby : EodUIBase
{
    /// <summary>
    /// These anchor groups are switched as whole units: bottom-left by SetActiveBtnTownMap,
    /// top-left by SetActiveBtnNotice, bottom-right by SetVisibleLobbyButtonUI and mid-top by
    /// SetVisibleLobbyWorthesUI.
    /// </summary>
    public GameObject           m_AnchorBottomLeft;

    public GameObject           m_AnchorTopLeft;
    public GameObject           m_AnchorBottomRight;
    public GameObject           m_AnchorMidTop;

    /// <summary>
    /// Both button groups are shown and hidden together with the top-left anchor in
    /// SetActiveBtnNotice.
    /// </summary>
    public GameObject           m_PackageButtons;
    public GameObject           m_MunuButtons;

    public GameObject           m_chattingObject;

    /// <summary>
    /// ActiveNowTutorialButton indexes m_tutorialButton from 0 to 3, so the array needs at least
    /// four entries or it throws IndexOutOfRangeException.
    /// </summary>
    public GameObject           m_tutorialButtonRoot;
    public UIButton[]           m_tutorialButton;
    public GameObject           m_tutorialBackboard;

    /// <summary>
    /// InitPackageButtons sets each of these from a flag on the first row of its shop table.
    /// </summary>
    public GameObject m_LimitedPackageButton;
    public GameObject m_LevelupPackageButton;
    public GameObject m_PremiumPackageButton;

    /// <summary>
    /// UpdateChattingState shows this mark and InitChattingState hides it.
    /// </summary>
    public GameObject           m_chattingNewMark;

    /// <summary>
    /// The rift stone and guild coin roots are exclusive and are switched together by
    /// SetVisibleGuildCoin; the ruby root is independent.
    /// </summary>
    public GameObject           m_RubyDisplayRoot;
    public GameObject           m_RiftStoneDisplayRoot;
    public GameObject           m_GuildCoinDisplayRoot;

    #region CURRENCY COUNTER

    /// <summary>
    /// Each counter tweens to one eEquipType count of the selected character; the pairing of
    /// counter and type is set in UpdateGoodsTween.
    /// </summary>
    public TweenLabelCounter    labelRiftStone = null;
    public TweenLabelCounter    labelGuildCoin = null;

    public TweenLabelCounter    labelGamePlayMoney  = null;
    public TweenLabelCounter    labelGameCashMoney = null;
    public TweenLabelCounter    labelFriendshipPoint = null;
    public TweenLabelCounter    labelRuby = null;

    /// <summary>
    /// Shows "count/cap" for admission tickets and is written both by UpdateAdmissionTicketCounter
    /// and by the recharge coroutine.
    /// </summary>
    public UILabel              labelAdmissionTicket    = null;

    #endregion

    /// <summary>
    /// InitializeText fills these from the text table in the current language each time the lobby
    /// is initialized.
    /// </summary>
    public UILabel              labelTownMapDesc = null;
    public UILabel              labelAttendanceBookDesc = null;
    public UILabel              labelNoticeDesc = null;
    public UILabel              labelInventoryDesc = null;
    public UILabel              labelSkillDesc = null;
    public UILabel              labelAchievementDesc = null;
    public UILabel              labelMailBoxDesc = null;
    public UILabel              labelFriendDesc = null;
    public UILabel              labelGoodsShopDesc = null;
    public UILabel              labelJewelryBoxDesc = null;
    public UILabel              labelAvatarDesc = null;
    public UILabel              labelGuildDesc = null;

    /// <summary>
    /// Active only while the ticket count is below the cap; it holds the HH:MM:SS countdown.
    /// </summary>
    public UILabel              labelAdmissionRechargeTime = null;

    public UILabel              labelAlchemy = null;
    public UILabel              labelItemCraft = null;

    /// <summary>
    /// OnEventMenuMove and OnEventPakageMove overwrite from, to and duration before every play, so
    /// values set on these tweens beforehand do not survive the first slide.
    /// </summary>
    public TweenPosition m_menuManager;
    public TweenPosition m_packageManager;
    /// <summary>
    /// Setting repositionNow on this table lays out only the active package buttons again after
    /// their visibility changes.
    /// </summary>
    public UITable m_PackageButtonTable;

    /// <summary>
    /// A slide with the flag true goes from the Right vector to the Left vector, and a slide with
    /// the flag false goes back.
    /// </summary>
    public Vector3 m_vecLeftMenuMove;
    public Vector3 m_vecRightMenuMove;
    public Vector3 m_vecLeftPackageMove;
    public Vector3 m_vecRightPackageMove;

    /// <summary>
    /// Holds the tutorial code set by SetLobbyButtonClickTutorial, and -1 means none is pending.
    /// The inventory, skill, mail and jewelry-box clicks complete the tutorial only when this
    /// equals the tutorial manager's current general code.
    /// </summary>
    public int m_progressTutorialCode = 0;

    private float           m_fUpdateTime = 0;

    /// <summary>
    /// UpdateAlivePointOutCheck clears this public flag whenever it re-evaluates the waypoint under
    /// the player.
    /// </summary>
    public bool contentsMoving = false;

    /// <summary>
    /// Becomes true once the unread-chat notice is showing. UpdateChattingState acts only while it
    /// is false, so repeated messages do not restart the tween.
    /// </summary>
    private bool            m_chattingState = false;
    public bool ChattingState
    {
        get { return m_chattingState; }
        set { m_chattingState = value; }
    }

    /// <summary>
    /// True when the last package slide went toward m_vecLeftPackageMove; OnClickBtnPakage reads it
    /// to decide which direction to play next.
    /// </summary>
    private bool m_checkPackageMove      = false;
    public bool CheckPackageMove
    {
        get { return m_checkPackageMove; }
        set { m_checkPackageMove = value; }
    }

    /// <summary>
    /// True when the last menu slide went toward m_vecLeftMenuMove; OnClickBtnMenu flips it.
    /// </summary>
    private bool m_checkMenuMove         = false;
    public bool CheckMenuMove
    {
        get { return m_checkMenuMove; }
        set { m_checkMenuMove = value; }
    }

    private int m_Count;

    /// <summary>
    /// Both panels start with the flag false, so they play from Left to Right, and the first tap on
    /// either toggle opens its panel toward the Left vector.
    /// </summary>
    private void Start ()
    {
        if (EodGameManager.Get.useCheatEditor)
        {
            SetCheatUI();
        }

        OnEventMenuMove(false);
        OnEventPakageMove(false);
    }

    /// <summary>
    /// Hiding does only the base work. Showing resets every widget through Initialize, marks the
    /// scene UI state as Lobby, animates the counters from their displayed values to the current
    /// counts, and turns the scene buttons back on.
    /// </summary>
    public override void SetVisible(bool Visible)
    {
        base.SetVisible(Visible);

        if (Visible)
        {
            Initialize();

            EodSceneManager.Get.eNowSceneUIState = eNowSceneUIState.Lobby;

            UpdateGoodsTween();

            SetVisibleSceneUI(true);
        }
    }

    public void ActiveTutorialButtonRoot(bool bCheck)
    {
        NGUITools.SetActive(m_tutorialButtonRoot, bCheck);
    }

    public void ActiveTutorialBackboard(bool bCheck)
    {
        NGUITools.SetActive(m_tutorialBackboard, bCheck);
    }

    public void ActiveChattingNewMark(bool bCheck)
    {
        NGUITools.SetActive(m_chattingNewMark, bCheck);
    }

    /// <summary>
    /// Hides the four tutorial buttons, then activates each one whose GameObject name equals the
    /// tutorial manager's current button name. If no name matches, all four stay hidden.
    /// </summary>
    public void ActiveNowTutorialButton()
    {
        for(int i = 0; i < 4; i++)
        {
            NGUITools.SetActive(m_tutorialButton[i].gameObject, false);
        }

        string close_s = EodTutorialManager.Get.GetNowTutorialButtonName();

        for(int i = 0; i < 4; i++)
        {
            if(close_s == m_tutorialButton[i].gameObject.name)
            {
                NGUITools.SetActive(m_tutorialButton[i].gameObject, true);
            }
        }
    }

    /// <summary>
    /// Restores the default lobby look. Texts are reloaded, the pending tutorial code is cleared,
    /// both panel tweens and the chat tween are disabled, overhead names and speech bubbles are
    /// shown, map culling is restored and the package buttons are refreshed. The slide flags are
    /// left unchanged.
    /// </summary>
    public void Initialize()
    {
        InitializeText();

        m_progressTutorialCode = -1;

        ChattingState = false;

        m_packageManager.enabled = false;
        m_menuManager.enabled = false;

        // Requires a TweenScale on the chat object; without one, GetComponent returns null and
        // this line throws.
        m_chattingObject.gameObject.GetComponent<TweenScale>().enabled = false;
        EodUserNameManager.Get.AllVisible(true);
        EodSpeechBubbleManager.Get.AllVisibleSpeechBubble(true);
        EodCamera.Get.SetMapCullingMask(EodCamera.eCulMode.Orginal);
        InitPackageButtons();

        ActiveTutorialButtonRoot(false);
        ActiveTutorialBackboard(false);
        ActiveChattingNewMark(false);

        // SetVisibleGuildCoin(false) hides the guild coin and shows the rift stone display.
        SetVisibleRuby(false);
        SetVisibleGuildCoin(false);
    }

    /// <summary>
    /// Clears the unread-chat notice by resetting the flag, disabling the scale tween and hiding
    /// the mark; OnClickChatting calls it after opening the chat window.
    /// </summary>
    public void InitChattingState()
    {
        ChattingState = false;

        m_chattingObject.gameObject.GetComponent<TweenScale>().enabled = false;
        ActiveChattingNewMark(false);
    }

    /// <summary>
    /// Each of the three buttons follows a flag on the first row of its own table. When a table
    /// returns no row, that button keeps whatever active state it already had.
    /// </summary>
    private void InitPackageButtons()
    {
        var limitedPackage = EodGameDatascriptManager.Get.ShopGemChargeTable.GetDataFirst();
        if (limitedPackage != null)
        {
            m_LimitedPackageButton.SetActive(limitedPackage.isPopupShow);
        }

        var levelupPackage = EodGameDatascriptManager.Get.ShopLevelupPackageTable.GetDataFirst();
        if (levelupPackage != null)
        {
            m_LevelupPackageButton.SetActive(levelupPackage.buttonShow);
        }

        var premiumPackage = EodGameDatascriptManager.Get.ShopPremiumPackageTable.GetDataFirst();
        if (premiumPackage != null)
        {
            m_PremiumPackageButton.SetActive(premiumPackage.buttonShow);
        }

        // Asks the UITable to reposition its children, so buttons hidden above leave no gap.
        m_PackageButtonTable.repositionNow = true;
    }

    /// <summary>
    /// Each label is cleared and then set by text ID through the current language, so a language
    /// change shows up the next time the lobby is initialized.
    /// </summary>
    public void InitializeText()
    {
        labelTownMapDesc.text = string.Empty;
        labelAttendanceBookDesc.text = string.Empty;
        labelNoticeDesc.text = string.Empty;
        labelInventoryDesc.text = string.Empty;
        labelSkillDesc.text = string.Empty;
        labelAchievementDesc.text = string.Empty;
        labelMailBoxDesc.text = string.Empty;
        labelFriendDesc.text = string.Empty;
        labelGoodsShopDesc.text = string.Empty;
        labelJewelryBoxDesc.text = string.Empty;
        labelAvatarDesc.text = string.Empty;
        labelGuildDesc.text = string.Empty;
        labelItemCraft.text = string.Empty;

        labelTownMapDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21017);
        labelAttendanceBookDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21018);
        labelNoticeDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21019);
        labelInventoryDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21020);
        labelSkillDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21021);
        labelAchievementDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21022);
        labelMailBoxDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21023);
        labelFriendDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21024);
        labelGoodsShopDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21025);
        labelJewelryBoxDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21183);
        labelAvatarDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5005);
        labelGuildDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21204);
        labelItemCraft.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21342);
    }

    #region VISIBLE

    /// <summary>
    /// Switches the scene buttons, the bottom-right lobby buttons and the character mini-info
    /// together. The mini-info is skipped when GenerateUIUnit returns something that is not an
    /// EodUICharMiniInfo.
    /// </summary>
    public void VisibleStateLobbyUI(bool value)
    {
        SetVisibleSceneUI(value);
        SetVisibleLobbyButtonUI(value);

        EodUICharMiniInfo charInfo = EodUIManager.Get.GenerateUIUnit("CharacterMiniInfo") as EodUICharMiniInfo;
        if (charInfo != null)
        {
            charInfo.SetVisibleSceneUI(value);
        }
    }

    /// <summary>
    /// Flags the dungeon entrance UI for a reset, then re-runs the waypoint check so the entrance
    /// mode matches the player's current position.
    /// </summary>
    public void ContentsUIReset()
    {
        EodUIDungeonEntrance entranceUI = EodUIManager.Get.GenerateUIUnit("DungeonEntrance") as EodUIDungeonEntrance;
        if (entranceUI != null)
        {
            entranceUI.IsReset = true;
        }

        UpdateAlivePointOutCheck();
    }

    /// <summary>
    /// Stores the code the click handlers will compare against, then shows the overlay root, its
    /// backboard and the tutorial button whose name the tutorial manager reports.
    /// </summary>
    public void SetLobbyButtonClickTutorial(int nCode)
    {
        m_progressTutorialCode = -1;
        m_progressTutorialCode = nCode;
        ActiveTutorialButtonRoot(true);
        ActiveTutorialBackboard(true);
        ActiveNowTutorialButton();
    }

    /// <summary>
    /// Shows or hides the bottom-left group together with the top-left group and its menu and
    /// package buttons.
    /// </summary>
    public void SetVisibleSceneUI(bool visible)
    {
        SetActiveBtnTownMap(visible);
        SetActiveBtnNotice(visible);
    }

    public void SetActiveBtnTownMap(bool visible)
    {
        NGUITools.SetActive(m_AnchorBottomLeft, visible);
    }

    public void SetActiveBtnNotice(bool visible)
    {
        NGUITools.SetActive(m_AnchorTopLeft, visible);
        NGUITools.SetActive(m_MunuButtons, visible);
        NGUITools.SetActive(m_PackageButtons, visible);
    }

    public void SetVisibleLobbyButtonUI(bool visible)
    {
        NGUITools.SetActive(m_AnchorBottomRight, visible);
    }

    public void SetVisibleLobbyWorthesUI(bool visible)
    {
        NGUITools.SetActive(m_AnchorMidTop, visible);
    }

    public void SetVisibleRuby(bool visible)
    {
        NGUITools.SetActive(m_RubyDisplayRoot, visible);

    }

    /// <summary>
    /// Passing true shows the guild coin and hides the rift stone, and passing false does the
    /// reverse, so exactly one of the two displays is active.
    /// </summary>
    public void SetVisibleGuildCoin(bool visible)
    {
        NGUITools.SetActive(m_RiftStoneDisplayRoot, !visible);
        NGUITools.SetActive(m_GuildCoinDisplayRoot, visible);

    }

    /// <summary>
    /// Loads the cheat prefab through the resource manager and instantiates it as a child of the
    /// lobby object; nothing is added if the resource is not found.
    /// </summary>
    private void SetCheatUI()
    {
        GameObject resData = EodResourceManager.Get.GetResData("GameData/UI/Cheat/EodUICheatItemCreate", eResFileType.Prefab) as GameObject;
        if (resData != null)
        {
            GameObject GO = NGUITools.AddChild(gameObject, resData);
        }
    }

    #endregion

    #region GOODS_TWEEN

    /// <summary>
    /// Nothing is updated when the selected character cannot be found, and that includes the ticket
    /// label. Otherwise each counter tweens from its displayed value to the new count, and then the
    /// ticket label and countdown are refreshed.
    /// </summary>
    public void UpdateGoodsTween()
    {
        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (characterInfo != null)
        {
            UpdateLabelCounterTween(labelRiftStone, characterInfo.GetWorthesItemCount(eEquipType.EquipNa));
            UpdateLabelCounterTween(labelGamePlayMoney, characterInfo.GetWorthesItemCount(eEquipType.EquipCl));
            UpdateLabelCounterTween(labelFriendshipPoint, characterInfo.GetWorthesItemCount(eEquipType.EquipHp));
            UpdateLabelCounterTween(labelGameCashMoney, characterInfo.GetWorthesItemCount(eEquipType.EquipEr));
            UpdateLabelCounterTween(labelRuby, characterInfo.GetWorthesItemCount(eEquipType.EquipSd));
            UpdateLabelCounterTween(labelGuildCoin, characterInfo.GetWorthesItemCount(eEquipType.EquipAv));

            UpdateAdmissionTicketCounter();
        }
    }

    /// <summary>
    /// Starting from target.Value continues from what is on screen: if it shows 1,200 and the new
    /// count is 1,500, it counts up from 1,200 to 1,500. ResetToBeginning before Play(true)
    /// restarts the tween even when a previous one is still running.
    /// </summary>
    private void UpdateLabelCounterTween(TweenLabelCounter target, int value)
    {
        target.from = target.Value;
        target.to = value;
        target.ResetToBeginning();
        target.Play(true);
    }

    /// <summary>
    /// Sampling at factor 1 jumps straight to the end value without animating; from is left
    /// unchanged.
    /// </summary>
    private void UpdateLabelCounterWithoutTween(TweenLabelCounter target, int value)
    {
        target.to = value;
        target.Sample(1.0f, false);
    }

    /// <summary>
    /// Only the first call while no notice is showing does anything: it sets the flag, plays the
    /// scale tween from its start and shows the new mark. Later calls are ignored until
    /// InitChattingState clears the flag.
    /// </summary>
    public void UpdateChattingState()
    {
        if (!ChattingState)
        {
            ChattingState = true;
            m_chattingObject.gameObject.GetComponent<TweenScale>().enabled = true;
            m_chattingObject.gameObject.GetComponent<TweenScale>().PlayForward();
            m_chattingObject.gameObject.GetComponent<TweenScale>().ResetToBeginning();
            ActiveChattingNewMark(true);
        }
    }

    /// <summary>
    /// The cap is keySave from the row for the character's level. At or above the cap the countdown
    /// is hidden and stopped. Below the cap any running countdown is stopped first, so only one
    /// instance runs, and then a fresh one is started. Nothing changes if the character or the
    /// level row is missing.
    /// </summary>
    private void UpdateAdmissionTicketCounter()
    {
        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (characterInfo != null)
        {
            PlayerLevelExperience playerExpData = EodGameDatascriptManager.Get.PlayerLevelExperienceTable.GetData((int)characterInfo.Level);
            if (playerExpData != null)
            {
                int Save = playerExpData.keySave;

                // The #,##0 format groups thousands, so 3 tickets with a cap of 10 reads "3/10"
                // and 1234 reads "1,234".
                labelAdmissionTicket.text = string.Format("{0:#,##0}/{1:#,##0}",
                    characterInfo.GetWorthesItemCount(eEquipType.AdmissionTicket),
                    Save);

                if (characterInfo.GetWorthesItemCount(eEquipType.AdmissionTicket) >= Save)
                {
                    labelAdmissionRechargeTime.gameObject.SetActive(false);

                    if (null != ticketEnumerator)
                    {
                        StopCoroutine(ticketEnumerator);
                    }
                }
                else
                {
                    // Stopping the current instance before starting another keeps two countdowns
                    // from both granting tickets.
                    if (ticketEnumerator != null)
                    {
                        StopCoroutine(ticketEnumerator);
                    }

                    labelAdmissionRechargeTime.gameObject.SetActive(true);

                    // When MySQL.IsMinimum reports the stored recharge time as the minimum value,
                    // it is seeded with the current server time so the countdown starts a full
                    // interval from now.
                    if (MySQL.IsMinimum(characterInfo.AdmissionRechargeDateTime))
                    {
                        characterInfo.AdmissionRechargeDateTime = EodGameManager.Get.ServerdateTime;
                    }
                    ticketEnumerator = AdmissionRechargeTime(characterInfo);
                    StartCoroutine(ticketEnumerator);
                }
            }
        }
    }

    /// <summary>
    /// Always holds the most recently started countdown instance. Each restart replaces it, so
    /// StopCoroutine(ticketEnumerator) stops the live instance.
    /// </summary>
    private IEnumerator ticketEnumerator = null;
    /// <summary>
    /// Each instance does one step and then either ends or schedules the next. If the level row is
    /// missing it ends quietly, which stops the countdown until UpdateAdmissionTicketCounter starts
    /// another.
    /// </summary>
    private IEnumerator AdmissionRechargeTime(CharacterInfo characterInfo)
    {
        PlayerLevelExperience playerLevelExpData = EodGameDatascriptManager.Get.PlayerLevelExperienceTable.GetData((int)characterInfo.Level);
        if (playerLevelExpData == null)
        {
            yield break;
        }

        // The next grant time is the last recharge time plus keyRegenTime seconds. For example, a
        // recharge at 12:00:00 with a regen time of 900 gives 12:15:00; at a server time of
        // 12:03:20 the label shows 00:11:40.
        System.DateTime delayTime = characterInfo.AdmissionRechargeDateTime.AddSeconds(playerLevelExpData.keyRegenTime);
        System.DateTime currentTime = EodGameManager.Get.ServerdateTime;

        int Hours = delayTime.Subtract(currentTime).Hours;
        int Minutes = delayTime.Subtract(currentTime).Minutes;
        int Seconds = delayTime.Subtract(currentTime).Seconds;

        // Once the due time has passed, the span is negative and its components are negative, so
        // clamping turns an overdue grant into zero. Five seconds overdue gives -5 seconds, which
        // becomes 0, and the grant branch runs.
        Hours = Hours > 0 ? Hours : 0;
        Minutes = Minutes > 0 ? Minutes : 0;
        Seconds = Seconds > 0 ? Seconds : 0;

        // The 0# format pads to two digits, so 7 minutes shows as "07".
        labelAdmissionRechargeTime.text = string.Format("{0:0#}:{1:0#}:{2:0#} ", Hours, Minutes, Seconds);

        // At zero, keyGift tickets are added. If the total then exceeds keySave it is clamped to
        // the cap, the label is updated, the timer is hidden and the countdown ends. For example,
        // with a cap of 10, a count of 9 and a gift of 2, the total becomes 11, is clamped to 10
        // and the countdown stops. A total exactly at the cap takes the restart path below.
        if ((Hours + Minutes + Seconds) == 0)
        {
            characterInfo.AddWorthesItemCount(eEquipType.AdmissionTicket, playerLevelExpData.keyGift, false);

            if (characterInfo.GetWorthesItemCount(eEquipType.AdmissionTicket) > playerLevelExpData.keySave)
            {
                characterInfo.SetWorthesItemCount(eEquipType.AdmissionTicket, playerLevelExpData.keySave);

                labelAdmissionTicket.text = string.Format("{0:#,##0}/{1:#,##0}",
                characterInfo.GetWorthesItemCount(eEquipType.AdmissionTicket),
                playerLevelExpData.keySave);

                labelAdmissionRechargeTime.gameObject.SetActive(false);
                yield break;
            }

            // Resetting the recharge time to now measures the next interval from this grant, and
            // the new instance is stored so it can still be stopped.
            characterInfo.AdmissionRechargeDateTime = EodGameManager.Get.ServerdateTime;
            labelAdmissionTicket.text = string.Format("{0:#,##0}/{1:#,##0}",
                    characterInfo.GetWorthesItemCount(eEquipType.AdmissionTicket),
                    playerLevelExpData.keySave);

            ticketEnumerator = AdmissionRechargeTime(characterInfo);
            StartCoroutine(ticketEnumerator);
        }
        else
        {
            // Waits one second and starts a new instance. Each step therefore re-reads the server
            // time and the character's recharge time, so a value changed by the periodic server
            // check takes effect on the next tick.
            yield return new WaitForSeconds(1.0f);

            ticketEnumerator = AdmissionRechargeTime(characterInfo);
            StartCoroutine(ticketEnumerator);
        }
    }

    /// <summary>
    /// Sends the playing-state check at once, waits 60 seconds, then yields a new instance of
    /// itself, so it repeats as a nested coroutine until Unity stops this component's coroutines,
    /// for example when the GameObject is deactivated or destroyed. Each successful lobby entry
    /// starts one such loop.
    /// </summary>
    private IEnumerator WaitForCheckGameServiceEvent()
    {
        SendNetworkEventCheckPlayingStates();

        yield return new WaitForSeconds(60.0f);

        yield return WaitForCheckGameServiceEvent();
    }
    #endregion

    #region DATA
    /// <summary>
    /// Acts only in the COMMUNITY scene. It removes the map's extra objects, clears contentsMoving
    /// and asks the path manager which waypoint the player is standing on, then hides or retunes
    /// the dungeon entrance UI to match that waypoint.
    /// </summary>
    public void UpdateAlivePointOutCheck()
    {
        if (EodSceneManager.Get.CurrentScene.SceneType == Type.COMMUNITY)
        {
            EodSceneManager.Get.CurrentScene.GetMap().RemoveEctObjectAll();

            contentsMoving = false;

            WayPointData IncaseTimeOute = EodPathManager.Get.InitAlivePointOutCheck(EodEntityManager.Get.MyEntity.Position);

            // Outside the Lobby state the entrance UI is hidden regardless of the waypoint, and
            // the check ends here.
            if (EodStateManager.Get.GetNowState() != eStatePosition.Lobby)
            {
                EodUIManager.Get.SetVisible("DungeonEntrance", false);

                return;
            }

            // With no waypoint under the player, a visible entrance UI is closed.
            if (IncaseTimeOute == null)
            {
                EodUIDungeonEntrance entranceUI = EodUIManager.Get.GenerateUIUnit("DungeonEntrance") as EodUIDungeonEntrance;
                if ((entranceUI != null) && entranceUI.Visible)
                {
                    EodUIManager.Get.SetVisible("DungeonEntrance", false);
                }
            }
            else
            {
                EodUIDungeonEntrance dungeonEnteranceUI = EodUIManager.Get.GenerateUIUnit("DungeonEntrance") as EodUIDungeonEntrance;
                // The implicit bool test is false for null and, on Unity objects, for destroyed
                // ones. Only a visible entrance UI is retuned to the waypoint type.
                if (dungeonEnteranceUI && dungeonEnteranceUI.Visible)
                {
                    switch (IncaseTimeOute.type)
                    {
                        // A normal dungeon waypoint accepts either Story or Material mode and
                        // switches any other mode to Story. In every case SetDungeonType is called
                        // only when the mode actually differs.
                        case EodWayPoint.eType.Dungeon:
                            if (dungeonEnteranceUI.m_eInGameMode != eInGameMode.Story && dungeonEnteranceUI.m_eInGameMode != eInGameMode.Material)
                            {
                                dungeonEnteranceUI.SetDungeonType(eInGameMode.Story);
                            }
                            break;
                        case EodWayPoint.eType.TranscenedenceDungeon:
                            if (dungeonEnteranceUI.m_eInGameMode != eInGameMode.Elite)
                            {
                                dungeonEnteranceUI.SetDungeonType(eInGameMode.Elite);
                            }
                            break;
                        case EodWayPoint.eType.RiftDungeon:
                            if (dungeonEnteranceUI.m_eInGameMode != eInGameMode.Rift)
                            {
                                dungeonEnteranceUI.SetDungeonType(eInGameMode.Rift);
                            }
                            break;
                        case EodWayPoint.eType.WeeklyDungeon:
                            if (dungeonEnteranceUI.m_eInGameMode != eInGameMode.Weekly)
                            {
                                dungeonEnteranceUI.SetDungeonType(eInGameMode.Weekly);
                            }
                            break;
                        case EodWayPoint.eType.Guild:
                            if (dungeonEnteranceUI.m_eInGameMode != eInGameMode.Guild)
                            {
                                dungeonEnteranceUI.SetDungeonType(eInGameMode.Guild);
                            }
                            break;
                        // Rank waypoints leave the current mode as it is, and waypoint types not
                        // listed here also fall through without a change.
                        case EodWayPoint.eType.Rank:
                            break;
                        case EodWayPoint.eType.PVP:
                            if (dungeonEnteranceUI.m_eInGameMode != eInGameMode.PVP)
                            {
                                dungeonEnteranceUI.SetDungeonType(eInGameMode.PVP);
                            }
                            break;
                        case EodWayPoint.eType.Challenge:
                            if (dungeonEnteranceUI.m_eInGameMode != eInGameMode.Challenge)
                            {
                                dungeonEnteranceUI.SetDungeonType(eInGameMode.Challenge);
                            }
                            break;
                        case EodWayPoint.eType.RaidDungeon:
                            if (dungeonEnteranceUI.m_eInGameMode != eInGameMode.Raid)
                            {
                                dungeonEnteranceUI.SetDungeonType(eInGameMode.Raid);
                            }
                            break;
                    }
                }
            }

        }
    }
    #endregion

    public void OnMessageOk()
    {
        if (Input.touchCount >= 2) return;
    }

    public void OnClickBack()
    {
        // Taps that arrive while two or more fingers are on the screen are ignored; most click
        // handlers below repeat this guard.
        if (Input.touchCount >= 2) return;

        EodStateManager.Get.OutState();
    }

    #region ONCLICK_LEFT

    public void OnClickBattleStart()
    {
        if (Input.touchCount >= 2)
            return;

        EodUIManager.Get.SetVisible("StageSelect", true);
    }

    /// <summary>
    /// Overhead names and speech bubbles are hidden, and the window's state is pushed before the
    /// window is shown. Most window-opening handlers below follow this order.
    /// </summary>
    public void OnClickItemCraft()
    {
        if (Input.touchCount >= 2)
            return;

        EodUserNameManager.Get.AllVisible(false);
        EodSpeechBubbleManager.Get.AllVisibleSpeechBubble(false);

        EodStateManager.Get.InState(eStatePosition.ItemCraftWindow);

        EodUIManager.Get.SetVisible("ItemCraftWindow", true);

        EodUIItemCraftWindow craftWindow = EodUIManager.Get.GetUIUnit("ItemCraftWindow") as EodUIItemCraftWindow;
    }

    /// <summary>
    /// Pushes the OK-message state and shows a system message whose text is entry 4 of the text
    /// table in the current language.
    /// </summary>
    public void OnClickAlchemy()
    {
        EodStateManager.Get.InState(eStatePosition.OkMessageButton);

        EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(4));
    }

    /// <summary>
    /// Opens the inventory and then switches it to its avatar view; no state is pushed here.
    /// </summary>
    public void OnClickAvatar()
    {
        if (Input.touchCount >= 2)
            return;

        EodUserNameManager.Get.AllVisible(false);
        EodSpeechBubbleManager.Get.AllVisibleSpeechBubble(false);

        EodUIManager.Get.SetVisible("ItemInventory", true);

        EodUIItemInventory uiItemInventory = EodUIManager.Get.GetUIUnit("ItemInventory") as EodUIItemInventory;
        if(uiItemInventory != null)
        {
            uiItemInventory.OnClickAvatar();
        }
    }

    /// <summary>
    /// Like the other full-screen windows, this one also hides the whole lobby HUD and the
    /// character mini-info through VisibleStateLobbyUI(false).
    /// </summary>
    public void OnClickStory()
    {
        if (Input.touchCount >= 2)
            return;

        EodUserNameManager.Get.AllVisible(false);
        EodSpeechBubbleManager.Get.AllVisibleSpeechBubble(false);

        EodStateManager.Get.InState(eStatePosition.StorySelectWindow);
        EodUIManager.Get.SetVisible("StorySelectWindow", true);

        VisibleStateLobbyUI(false);
    }

    public void OnClickAchievement()
    {
        if (Input.touchCount >= 2)
            return;

        EodUIManager.Get.SetVisible("Achievement", true);
    }

    /// <summary>
    /// Opens the ranking window on its PvP tab, entered from the lobby state.
    /// </summary>
    public void OnClickRanking()
    {
        if (Input.touchCount >= 2)
            return;

        EodUserNameManager.Get.AllVisible(false);
        EodSpeechBubbleManager.Get.AllVisibleSpeechBubble(false);

        EodStateManager.Get.InState(eStatePosition.RankingInfoWindowToLobby);

        EodUIManager.Get.SetVisible("RankingInfoWindow", true);
        EodUIRankingInfoWindow rankingInfoWindow = EodUIManager.Get.GetUIUnit("RankingInfoWindow") as EodUIRankingInfoWindow;
        if (rankingInfoWindow != null)
        {
            rankingInfoWindow.SetRankingBaseState(eTownTypeCode.ePvP);
        }

        VisibleStateLobbyUI(false);
    }

    public void OnClickQuestAtlas()
    {
        if (Input.touchCount >= 2)
            return;

        EodUserNameManager.Get.AllVisible(false);
        EodSpeechBubbleManager.Get.AllVisibleSpeechBubble(false);

        VisibleStateLobbyUI(false);

        EodStateManager.Get.InState(eStatePosition.QuestAtlasWindow);

        EodUIManager.Get.SetVisible("QuestAtlasWindow", true);
    }

    /// <summary>
    /// Opens the jewelry box, then checks whether this tap completes a pending tutorial step.
    /// </summary>
    public void OnClickJewelryBox()
    {
        if (Input.touchCount >= 2)
            return;

        EodUserNameManager.Get.AllVisible(false);
        EodSpeechBubbleManager.Get.AllVisibleSpeechBubble(false);

        EodStateManager.Get.InState(eStatePosition.JewelryBox);
        EodUIManager.Get.SetVisible("JewelryBoxWindow", true);

        VisibleStateLobbyUI(false);

        // The step completes only when the stored code is the tutorial manager's in-progress
        // tutorial and also equals its general code. The overlay is cleared first, then completion
        // is sent to the server before the local tutorial is ended. Any other code leaves the
        // tutorial untouched.
        if (EodTutorialManager.Get.CheckNowProgressTutorial(m_progressTutorialCode)
            && m_progressTutorialCode == EodTutorialManager.Get.GetNowTutorialGeneralCode())
        {
            m_progressTutorialCode = -1;
            ActiveTutorialButtonRoot(false);
            ActiveTutorialBackboard(false);

            EodTutorialManager.Get.SendCompleteTutorialCode();
            EodTutorialManager.Get.EndNowProgressTutorial();
        }
    }

    public void OnClickServant()
    {
        if (Input.touchCount >= 2)
            return;

        EodUserNameManager.Get.AllVisible(false);
        EodSpeechBubbleManager.Get.AllVisibleSpeechBubble(false);

        EodStateManager.Get.InState(eStatePosition.ServantWindow);
        EodUIManager.Get.SetVisible("Servant", true);

        VisibleStateLobbyUI(false);
    }

    public void OnClickItemInventory()
    {
        if (Input.touchCount >= 2)
            return;

        EodUserNameManager.Get.AllVisible(false);
        EodSpeechBubbleManager.Get.AllVisibleSpeechBubble(false);

        EodStateManager.Get.InState(eStatePosition.InventoryWindow);
        EodUIManager.Get.SetVisible("ItemInventory", true);

        // Same tutorial completion check as the jewelry box, run after the inventory window is
        // open.
        if (EodTutorialManager.Get.CheckNowProgressTutorial(m_progressTutorialCode)
        && m_progressTutorialCode == EodTutorialManager.Get.GetNowTutorialGeneralCode())
        {
            m_progressTutorialCode = -1;
            ActiveTutorialButtonRoot(false);
            ActiveTutorialBackboard(false);

            EodTutorialManager.Get.SendCompleteTutorialCode();
            EodTutorialManager.Get.EndNowProgressTutorial();
        }
    }

    public void OnClickSkillInventory()
    {
        if (Input.touchCount >= 2)
            return;

        EodUserNameManager.Get.AllVisible(false);
        EodSpeechBubbleManager.Get.AllVisibleSpeechBubble(false);

        EodStateManager.Get.InState(eStatePosition.Skillwindow);
        EodUIManager.Get.SetVisible("Skill", true);

        // Same tutorial completion check, run after the skill window is open.
        if (EodTutorialManager.Get.CheckNowProgressTutorial(m_progressTutorialCode)
        && m_progressTutorialCode == EodTutorialManager.Get.GetNowTutorialGeneralCode())
        {
            m_progressTutorialCode = -1;
            ActiveTutorialButtonRoot(false);
            ActiveTutorialBackboard(false);

            EodTutorialManager.Get.SendCompleteTutorialCode();
            EodTutorialManager.Get.EndNowProgressTutorial();
        }
    }

    public void OnClickMailBox()
    {
        if (Input.touchCount >= 2)
            return;

        EodStateManager.Get.InState(eStatePosition.MailBoxMode);
        EodUIManager.Get.SetVisible("MailBox", true);

        // Same tutorial completion check, run after the mailbox is open; this handler leaves
        // overhead names visible.
        if (EodTutorialManager.Get.CheckNowProgressTutorial(m_progressTutorialCode)
        && m_progressTutorialCode == EodTutorialManager.Get.GetNowTutorialGeneralCode())
        {
            m_progressTutorialCode = -1;
            ActiveTutorialButtonRoot(false);
            ActiveTutorialBackboard(false);

            EodTutorialManager.Get.SendCompleteTutorialCode();
            EodTutorialManager.Get.EndNowProgressTutorial();
        }
    }

    public void OnClickFriend()
    {
        if (Input.touchCount >= 2)
            return;

        EodStateManager.Get.InState(eStatePosition.FriendMode);
        EodUIManager.Get.SetVisible("FriendWindow", true);
    }

    /// <summary>
    /// Opens the shop on its Package tab; the analytics event fires only when the shop unit is
    /// obtained.
    /// </summary>
    public void OnClickGoodsShop()
    {
        if (Input.touchCount >= 2)
            return;

        EodUserNameManager.Get.AllVisible(false);

        EodStateManager.Get.InState(eStatePosition.GoodsShop);

        EodUIGoodsShop goodsShop = EodUIManager.Get.GenerateUIUnit("GoodsShop") as EodUIGoodsShop;
        if (goodsShop != null)
        {
            AnalyticsManager.Instance.OpenShopPopupWindow();
            goodsShop.SetVisible(true);
            goodsShop.SetGoodsType(EodUIGoodsShop.eGoodsType.Package);
        }
    }

    public void OnClickGuild()
    {
        if (Input.touchCount >= 2)
            return;

        EodStateManager.Get.InState(eStatePosition.GuildWindow);
        EodUIManager.Get.SetVisible("Guild", true);
    }

    #endregion

    #region ONCLICK_RIGHT

    /// <summary>
    /// Nothing happens if GetUIUnit returns no EodUIChatting. After the window opens, any pending
    /// unread-chat notice is cleared.
    /// </summary>
    public void OnClickChatting()
    {
        if (Input.touchCount >= 2)
            return;

        EodUIChatting chattingWindow = EodUIManager.Get.GetUIUnit("Chatting") as EodUIChatting;
        if (chattingWindow != null)
        {
            chattingWindow.OpenChattingWindow();

            if (ChattingState)
            {
                InitChattingState();
            }
        }
    }

    public void OnClickTownmap()
    {
        if (Input.touchCount >= 2)
            return;

        EodUIManager.Get.SetVisible("Townmap", true);
    }

    /// <summary>
    /// Marks this request as tap-initiated, so the reply also opens the special attendance event
    /// when one is valid.
    /// </summary>
    public  void OnClickAttendanceBook()
    {
        if (Input.touchCount >= 2)
            return;

        attendanceClicked = true;

        SendNetworkEventOpenAttendanceRecord();
    }

    public void OnClickGuidebook()
    {
        if (Input.touchCount >= 2)
            return;

        EodStateManager.Get.InState(eStatePosition.Guidebook);

        EodUIManager.Get.SetVisible("Guidebook", true);
    }

    public void OnCharacter()
    {
        if (Input.touchCount >= 2)
            return;
    }

    /// <summary>
    /// Overhead names are hidden even if the shop already exists. The state is pushed and the shop
    /// opened on its Gold tab only when no GoodsShop unit exists, so a second tap does not push a
    /// second state. OnBtnBuyGem and OnBtnBuyEntryCost do the same for their tabs.
    /// </summary>
    public void OnBtnBuyGold()
    {
        if (Input.touchCount >= 2)
            return;

        EodUserNameManager.Get.AllVisible(false);

        string strName = "GoodsShop";

        // ExistUIUnit guards against stacking a second GoodsShop state on top of one that is
        // already open.
        if (!EodUIManager.Get.ExistUIUnit(strName))
        {
            EodStateManager.Get.InState(eStatePosition.GoodsShop);

            EodUIGoodsShop uiGoodsShop = EodUIManager.Get.GenerateUIUnit(strName) as EodUIGoodsShop;
            if (uiGoodsShop != null)
            {
                uiGoodsShop.SetVisible(true);
                uiGoodsShop.SetGoodsType(EodUIGoodsShop.eGoodsType.Gold);
            }
        }
    }

    public void OnBtnBuyGem()
    {
        if (Input.touchCount >= 2)
            return;

        EodUserNameManager.Get.AllVisible(false);

        string strName = "GoodsShop";

        if (!EodUIManager.Get.ExistUIUnit(strName))
        {
            EodStateManager.Get.InState(eStatePosition.GoodsShop);

            EodUIGoodsShop uiGoodsShop = EodUIManager.Get.GenerateUIUnit(strName) as EodUIGoodsShop;
            if (uiGoodsShop != null)
            {
                uiGoodsShop.SetVisible(true);
                uiGoodsShop.SetGoodsType(EodUIGoodsShop.eGoodsType.Gem);
            }
        }
    }

    public void OnBtnBuyEntryCost()
    {
        if (Input.touchCount >= 2)
            return;

        EodUserNameManager.Get.AllVisible(false);

        string strName = "GoodsShop";

        if (!EodUIManager.Get.ExistUIUnit(strName))
        {
            EodStateManager.Get.InState(eStatePosition.GoodsShop);

            EodUIGoodsShop uiGoodsShop = EodUIManager.Get.GenerateUIUnit(strName) as EodUIGoodsShop;
            if (uiGoodsShop != null)
            {
                uiGoodsShop.SetVisible(true);
                uiGoodsShop.SetGoodsType(EodUIGoodsShop.eGoodsType.Admission);
            }
        }
    }

    /// <summary>
    /// Opens the limited package window with its checkbox hidden.
    /// </summary>
    public void OnClickLimitedPackage()
    {
        if (Input.touchCount >= 2) 
            return;

        EodStateManager.Get.InState(eStatePosition.GoodsShopLimitedPackage);

        EodUIGoodsShopLimitedPackage uiGoodsShopLimitedPackage = EodUIManager.Get.GenerateUIUnit("GoodsShopLimitedPackage") as EodUIGoodsShopLimitedPackage;
        if (uiGoodsShopLimitedPackage != null)
        {
            uiGoodsShopLimitedPackage.SetVisible(true);
            uiGoodsShopLimitedPackage.SetVisibleCheckboxState(false);
        }
    }

    public void OnClickLevelupPackage()
    {
        if (Input.touchCount >= 2) 
            return;

        EodStateManager.Get.InState(eStatePosition.GoodsShopLevelupPackage);

        EodUIManager.Get.SetVisible("GoodsShopLevelupPackage", true);
    }

    public void OnClickPremiumPackage()
    {
        if (Input.touchCount >= 2) 
            return;

        EodStateManager.Get.InState(eStatePosition.GoodsShopPremiumPackage);

        EodUIManager.Get.SetVisible("GoodsShopPremiumPackage", true);
    }

    public void OnClickSetting()
    {
        if (Input.touchCount >= 2)
            return;

        EodStateManager.Get.InState(eStatePosition.SettingWindow);
        EodUIManager.Get.SetVisible("SettingWindow", true);
    }


    /// <summary>
    /// Each tap flips the menu panel between its two positions.
    /// </summary>
    public void OnClickBtnMenu()
    {
        if (Input.touchCount >= 2)
            return;

        if (CheckMenuMove)
        {
            OnEventMenuMove(false);
        }
        else
        {
            OnEventMenuMove(true);
        }
    }

    public void OnClickBtnPakage()
    {
        if (Input.touchCount >= 2) 
            return;

        if (CheckPackageMove)
        {
            OnEventPakageMove(false);
        }
        else
        {
            OnEventPakageMove(true);
        }
    }

    /// <summary>
    /// Records the new state, then slides over 0.5 seconds: true goes from Right to Left and false
    /// from Left to Right.
    /// </summary>
    public void OnEventMenuMove(bool bCheck)
    {
        CheckMenuMove = bCheck;

        if (CheckMenuMove)
        {
            m_menuManager.enabled = true;
            m_menuManager.from = m_vecRightMenuMove;
            m_menuManager.to = m_vecLeftMenuMove;
            m_menuManager.duration = 0.5f;
            m_menuManager.PlayForward();
            // ResetToBeginning after PlayForward restarts from the from position, so a tap during
            // a slide jumps the panel to the start of the new slide.
            m_menuManager.ResetToBeginning();
        }
        else
        {
            m_menuManager.enabled = true;
            m_menuManager.from = m_vecLeftMenuMove;
            m_menuManager.to = m_vecRightMenuMove;
            m_menuManager.duration = 0.5f;
            m_menuManager.PlayForward();
            m_menuManager.ResetToBeginning();
        }
    }

    /// <summary>
    /// Mirrors OnEventMenuMove for the package panel with its own vectors and flag.
    /// </summary>
    public void OnEventPakageMove(bool bCheck)
    {
        CheckPackageMove = bCheck;

        if (CheckPackageMove)
        {
            m_packageManager.enabled = true;
            m_packageManager.from = m_vecRightPackageMove;
            m_packageManager.to = m_vecLeftPackageMove;
            m_packageManager.duration = 0.5f;
            m_packageManager.PlayForward();
            m_packageManager.ResetToBeginning();
        }
        else
        {
            m_packageManager.enabled = true;
            m_packageManager.from = m_vecLeftPackageMove;
            m_packageManager.to = m_vecRightPackageMove;
            m_packageManager.duration = 0.5f;
            m_packageManager.PlayForward();
            m_packageManager.ResetToBeginning();
        }
    }

    #endregion

    #region SEND_NETWORK_EVENT

    /// <summary>
    /// Starts the lobby popups when all tutorials are cleared, when the tutorial is complete, or
    /// when no tutorial has started. Nothing opens when both completion flags are false and
    /// m_checkTutorialStart is true.
    /// </summary>
    public void EnterLobbyPostProcessing()
    {
        if (EodTutorialManager.Get.CheckAllClearTutorial)
        {
            StartCoroutine(OpenLobbyPopup());
        }
        else if (EodTutorialManager.Get.CheckTutorialAllComplete)
        {
            StartCoroutine(OpenLobbyPopup());
        }
        else if (!EodTutorialManager.Get.m_checkTutorialStart)
        {
            StartCoroutine(OpenLobbyPopup());
        }
    }

    /// <summary>
    /// Shows the popups one at a time: special attendance first, then regular attendance, then the
    /// deep-link hookup. Each attendance step waits frame by frame until its window sets
    /// isExitAttendance, and then clears the flag for the next entry.
    /// </summary>
    private IEnumerator OpenLobbyPopup()
    {
        if(EodDataManager.Get.specialAttendanceInfo.IsExistReward == true)
        {
            EodStateManager.Get.InState(eStatePosition.AttendanceSpecialEvent);
            EodUIManager.Get.SetVisible("AttendanceSpecialEvent", true);

            // Polls once per frame and continues only after the attendance window reports that it
            // has closed.
            while (EodDataManager.Get.specialAttendanceInfo.isExitAttendance == false)
            {
                yield return null;
            }
            EodDataManager.Get.specialAttendanceInfo.isExitAttendance = false;
        }

        if(EodDataManager.Get.attendanceInfo.IsExistReward == true)
        {
            SendNetworkEventOpenAttendanceRecord();
            while (EodDataManager.Get.attendanceInfo.isExitAttendance == false)
            {
                yield return null;
            }
            EodDataManager.Get.attendanceInfo.isExitAttendance = false;
        }


        // isVisibleDeepLink is set before the deep-link handler is installed and the URL reset, so
        // later lobby entries skip this block.
        if (EodDataManager.Get.isVisibleDeepLink == false)
        {   
            EodDataManager.Get.isVisibleDeepLink = true;

            // 로비입장이 완료되었을 때 딥링크 기능 실행
            AnalyticsManager.Instance.OnDeepLinkResul = EodDeepLinkManager.Get.OnDeepLinkResult;
            AnalyticsManager.Instance.ResetDeepLinkURL();

            AnalyticsManager.Instance.OpenLobbyPopupWindow();
        }
    }

    /// <summary>
    /// Tells the chat server manager to quit only when the one-time previous state was Lobby. It
    /// then re-enables movement input, pops the state, destroys resources not marked to keep, and
    /// loads the CINEMA scene with no game mode.
    /// </summary>
    public void OnClose()
    {
        if (EodStateManager.Get.GetOneTimeOldState() == eStatePosition.Lobby)
        {
            EodChatServerManager.Get.SetApplicationQuit();
        }

        EodInputManager.Get.EnableMoveInput = true;

        EodStateManager.Get.RemoveLastState();
        EodResourceManager.Get.DestroyNotRemoveRes();

        EodSceneManager.Get.LoadScene(Type.CINEMA, eInGameMode.None);
    }

    /// <summary>
    /// Set by the attendance button and cleared when the reply opens the special event. The
    /// automatic popup flow sends the same request without setting it.
    /// </summary>
    private bool attendanceClicked=false;

    /// <summary>
    /// Each send stores its handler in the matching field before calling Transfer.
    /// </summary>
    private GetSkillsEvent getSkillsEvent;
    private OpenAttendanceRecordEvent openAttendanceRecordEvent;
    private EnterLobbyEvent enterLobbyEvent;
    private CheckPlayingStatesEvent checkPlayingStates;
    private GetShopBuyCountsEvent getShopBuyCountsEvent;

    //출석부 보기
    private void SendNetworkEventOpenAttendanceRecord()
    {
        // The callbacks are assigned before Transfer so the request is filled and the reply
        // handled. The waiting UI shown here is removed in OnCompleteOpenAttendanceRecord for
        // every result.
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        openAttendanceRecordEvent = EodNetworkManager.Get.GetEventHandlerTest<OpenAttendanceRecordEvent>(eProtocolCode.GAME_OPEN_ATTENDANCE_RECORD);
        openAttendanceRecordEvent.OnTransfer = OnTransferOpenAttendanceRecord;
        openAttendanceRecordEvent.OnComplete = OnCompleteOpenAttendanceRecord;
        openAttendanceRecordEvent.Transfer();
    }

    /// <summary>
    /// Fields are filled only when the saved auto-login account loads; otherwise the request keeps
    /// its default values. characterId is set only when the selected character is found.
    /// </summary>
    private void OnTransferOpenAttendanceRecord(OpenAttendanceRecord.Request request)
    {
        CAutoLoginAccount AutoInfo = new CAutoLoginAccount();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, AutoInfo, eClass.NONE) == true)
        {
            // ulong.Parse throws FormatException or OverflowException if the stored number is not
            // a valid unsigned 64-bit integer.
            request.authenticationNumber = ulong.Parse(AutoInfo.strAutoLoginNumber);

            CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if (characterInfo != null)
            {
                request.characterId = characterInfo.CharacterID;
            }
        }
    }

    /// <summary>
    /// Removes the waiting UI first for any result. Only result 0 is handled, and other results are
    /// ignored.
    /// </summary>
    private void OnCompleteOpenAttendanceRecord(int result, OpenAttendanceRecord.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();

        switch (result)
        {
            case 0:
                {
                    if (response != null)
                    {
                        // The reward list is rebuilt from scratch, so it holds exactly the records
                        // in this reply.
                        EodDataManager.Get.attendanceInfo.attendanceRewards.Clear();

                        foreach (var attendanceRecord in response.attendanceRecords)
                        {
                            var rewardData = new AttendanceRewardInfo();
                            rewardData.attendanceType = (eAttendanceType)attendanceRecord.attendanceType;
                            rewardData.attendanceCount = attendanceRecord.attendanceCount;
                            rewardData.isExistReward = attendanceRecord.isExistReward;
                            EodDataManager.Get.attendanceInfo.attendanceRewards.Add(rewardData);
                        }
                        EodStateManager.Get.InState(eStatePosition.AttendanceBookMode);
                        EodUIManager.Get.SetVisible("AttendanceBook", true);

                        // Only a tap-initiated request opens the special event; pushed after the
                        // attendance book, it lands on top of it.
                        if (GeneralTypeCode.IsValid(EodDataManager.Get.specialAttendanceInfo.eventGroupCode) && attendanceClicked)
                        {
                            attendanceClicked = false;
                            EodStateManager.Get.InState(eStatePosition.AttendanceSpecialEvent);
                            EodUIManager.Get.SetVisible("AttendanceSpecialEvent", true);
                        }

                        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo();
                        characterInfo.noticeStateInfo.SetNotice(response.playerNotice, response.playerCharacterNotice);
                        characterInfo.noticeStateInfo.UpdateLobbyNotice();
                    }
                }
                break;

            default:
                break;
        }
    }

    //로비 입장
    public void SendNetworkEventEnterLobby()
    {
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        // The reply seeds the lobby data, starts the popups and starts the polling loop.
        enterLobbyEvent = EodNetworkManager.Get.GetEventHandlerTest<EnterLobbyEvent>(eProtocolCode.GAME_ENTER_LOBBY);
        enterLobbyEvent.OnTransfer = OnTransferEnterLobby;
        enterLobbyEvent.OnComplete = OnCompleteEnterLobby;
        enterLobbyEvent.Transfer();
    }

    /// <summary>
    /// Adds the market type, cast to sbyte, next to the usual credentials; like characterId, it is
    /// set only when the character is found.
    /// </summary>
    private void OnTransferEnterLobby(EnterLobby.Request request)
    {
        CAutoLoginAccount AutoInfo = new CAutoLoginAccount();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, AutoInfo, eClass.NONE) == true)
        {
            request.authenticationNumber = ulong.Parse(AutoInfo.strAutoLoginNumber);

            CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if (characterInfo != null)
            {
                request.characterId = characterInfo.CharacterID;

                request.marketType = (sbyte)EodGameManager.Get.MarketType;
            }
        }
    }

    /// <summary>
    /// Removes the waiting UI for any result. On success it stores the counts from the reply, then
    /// runs the popups, the monthly reward popup, the server time update and the polling loop.
    /// </summary>
    private void OnCompleteEnterLobby(int result, EnterLobby.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();

        switch (result)
        {
            case 0:
                {
                    if (response != null)
                    {
                        System.Text.StringBuilder sb = new System.Text.StringBuilder();

                        sb.AppendLine("EodNetworkManager.Get.CurrentGameServerIndex : " + EodNetworkManager.Get.CurrentGameServerIndex);
                        sb.AppendLine("EodNetworkManager.Get.GameServer.ip : " + EodNetworkManager.Get.GameServer.ip);
                        sb.AppendLine("EodNetworkManager.Get.GameServer.port : " + EodNetworkManager.Get.GameServer.port);
                        
                        sb.AppendLine("EodNetworkManager.Get.GameServerCount : " + EodNetworkManager.Get.GameServerCount);
                        sb.AppendLine("response.addMonthlyReward : " + response.addMonthlyReward);
                        sb.AppendLine("response.currentBoughtPremiumPackage : " + response.currentBoughtPremiumPackage);
                        sb.AppendLine("response.deletableFriendCount : " + response.deletableFriendCount);
                        sb.AppendLine("response.enableToRewardForSpecialAttendance : " + response.enableToRewardForSpecialAttendance);
                        sb.AppendLine("response.remainMonthlyRewardCount : " + response.remainMonthlyRewardCount);
                        sb.AppendLine("response.specialAttendanceCount : " + response.specialAttendanceCount);
                        sb.AppendLine("response.specialAttendanceEventCode : " + response.specialAttendanceEventCode);

                        // These values are stored before EnterLobbyPostProcessing. StartCoroutine
                        // runs OpenLobbyPopup up to its first yield at once, and that step already
                        // reads the attendance reward flags.
                        EodDataManager.Get.CurrentBoughtPremiumPackage = response.currentBoughtPremiumPackage;
                        EodDataManager.Get.RemainMonthlyRewardCount = response.remainMonthlyRewardCount;
                        EodDataManager.Get.TodayDeletableFriendCount = response.deletableFriendCount;

                        EodDataManager.Get.AddMonthlyReward = response.addMonthlyReward;

                        // The attendance list is replaced only when the reply carries records; a
                        // null list keeps the previous entries.
                        if (response.attendanceRecords != null)
                        {
                            EodDataManager.Get.attendanceInfo.Clear();
                            foreach (var attendanceRecord in response.attendanceRecords)
                            {
                                EodDataManager.Get.attendanceInfo.Add(new AttendanceRewardInfo((eAttendanceType)attendanceRecord.attendanceType, attendanceRecord.attendanceCount, attendanceRecord.isExistReward));
                            }
                        }

                        // The special attendance list is replaced by a single entry of type None
                        // carrying the count and reward flag from the reply.
                        EodDataManager.Get.specialAttendanceInfo.eventGroupCode = response.specialAttendanceEventCode;
                        EodDataManager.Get.specialAttendanceInfo.Clear();
                        EodDataManager.Get.specialAttendanceInfo.Add(new AttendanceRewardInfo(eAttendanceType.None, response.specialAttendanceCount, response.enableToRewardForSpecialAttendance));

                        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo();
                        // Opens the attendance popups after the data above is in place.
                        EnterLobbyPostProcessing();

                        // Opens the monthly popup only when the reply reports a positive monthly
                        // reward.
                        if (response.addMonthlyReward > 0)
                        {
                            EodStateManager.Get.InState(eStatePosition.RemainMonthlyPopup);
                            EodUIManager.Get.SetVisible("RemainMonthlyPopup", true);
                        }

                        EodGameManager.Get.ServerdateTime = response.nowTime;

                        // Starts the 60-second server check loop; each successful lobby entry adds
                        // one more.
                        StartCoroutine(WaitForCheckGameServiceEvent());
                        //서버스램프 확인 주기적으로.

                        EodTutorialManager.Get.CheckEnterLobby = true;

                        EodRankServerManager.Get.SetRankingUserNotice();
                    }
                }
                break;

            default:
                {
                    // A failed entry still marks lobby entry as done for the tutorial manager, the
                    // same as success.
                    EodTutorialManager.Get.CheckEnterLobby = true;
                }
                break;
        }
    }

    // 샵 물품 구매 카운트 체크
    public void SendNetworkEventGetShopBuyCounts()
    {
        // Same send pattern, fetching purchase counts for the shop's free gacha and admission
        // records.
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        getShopBuyCountsEvent = EodNetworkManager.Get.GetEventHandlerTest<GetShopBuyCountsEvent>(eProtocolCode.GAME_GET_SHOP_BUY_COUNTS);
        getShopBuyCountsEvent.OnTransfer = OnTransferGetShopBuyCounts;
        getShopBuyCountsEvent.OnComplete = OnCompleteGetShopBuyCounts;
        getShopBuyCountsEvent.Transfer();
    }

    /// <summary>
    /// Fills the credentials the same way as the other requests.
    /// </summary>
    private void OnTransferGetShopBuyCounts(GetShopBuyCounts.Request request)
    {
        CAutoLoginAccount AutoInfo = new CAutoLoginAccount();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, AutoInfo, eClass.NONE) == true)
        {
            request.authenticationNumber = ulong.Parse(AutoInfo.strAutoLoginNumber);

            CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if (characterInfo != null)
            {
                request.characterId = characterInfo.CharacterID;
            }
        }
    }

    /// <summary>
    /// Removes the waiting UI for any result. On success each purchase count is matched against the
    /// gacha and admission tables, and the lobby notices are updated even when the list is null.
    /// </summary>
    private void OnCompleteGetShopBuyCounts(int result, GetShopBuyCounts.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();

        switch (result)
        {
            case 0:
            {
                if (response != null)
                {
                    if (response.shopBuyCounts != null)
                    {
                        foreach (var shopBuyCount in response.shopBuyCounts)
                        {
                            ShopGacha gacha = EodGameDatascriptManager.Get.ShopGachaTable.GetData(shopBuyCount.productCode);

                            if (gacha != null)
                            {
                                // A gacha row with freeGachaMaxCount of 5 is stored as the normal
                                // record, and a row with 1 as the special record. A later entry
                                // that matches the same rule overwrites the earlier one.
                                if (gacha.freeGachaMaxCount == 5)
                                {
                                    EodDataManager.Get.normalGachaRecord = shopBuyCount;
                                }

                                if (gacha.freeGachaMaxCount == 1)
                                {
                                    EodDataManager.Get.specialGachaRecord = shopBuyCount;
                                }

                            }

                            // The same product code is also looked up in the admission table, so
                            // one entry can fill both a gacha record and the free admission
                            // record.
                            ShopAdmissionBuy admission = EodGameDatascriptManager.Get.ShopAdmissionBuyTable.GetData(shopBuyCount.productCode);

                            if((admission != null) && (admission.freeGachaMaxCount > 0))
                            {
                                EodDataManager.Get.freeAdmissionRecord = shopBuyCount;
                            }
                        }
                    }

                    CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo();
                    if (characterInfo != null)
                    {
                        characterInfo.noticeStateInfo.SetNotice(response.playerNotice, response.playerCharacterNotice);
                        characterInfo.noticeStateInfo.UpdateLobbyNotice();
                    }
                }
            }
            break;

            default:
            break;
        }
    }

    /// <summary>
    /// Unlike the other sends, this one shows no waiting UI; it is called from the 60-second loop.
    /// </summary>
    private void SendNetworkEventCheckPlayingStates()
    {
        checkPlayingStates = EodNetworkManager.Get.GetEventHandlerTest<CheckPlayingStatesEvent>(eProtocolCode.GAME_CHECK_PLAYING_STATES);
        checkPlayingStates.OnTransfer = OnTransferCheckPlayingStates;
        checkPlayingStates.OnComplete = OnCompleteCheckPlayingStates;
        checkPlayingStates.Transfer();
    }

    /// <summary>
    /// Fills the same credentials and reports both notice states as DONE.
    /// </summary>
    private void OnTransferCheckPlayingStates(CheckPlayingStates.Request request)
    {
        CAutoLoginAccount AutoInfo = new CAutoLoginAccount();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, AutoInfo, eClass.NONE) == true)
        {
            request.authenticationNumber = ulong.Parse(AutoInfo.strAutoLoginNumber);

            CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if (characterInfo != null)
            {
                request.characterId = characterInfo.CharacterID;
                // Both notice fields are converted from eNoticeState.DONE through
                // Player.ToNoticeState.
                request.checkedPlayerNotice = PelveBex.EvilOfDarkness.Define.Player.ToNoticeState(eNoticeState.DONE);
                request.checkedCharacterNotice = PelveBex.EvilOfDarkness.Define.Player.ToNoticeState(eNoticeState.DONE);
            }
        }
    }

    /// <summary>
    /// Errors are ignored, and there is no waiting UI to remove. On success it updates the server
    /// time, the recharge time, the ticket count, the service events and the notices. Counter
    /// labels are not refreshed here, but the running countdown reads the new times on its next
    /// one-second step.
    /// </summary>
    private void OnCompleteCheckPlayingStates(int result, CheckPlayingStates.Response response)
    {
        switch (result)
        {
            case 0:
                {
                    if (response != null)
                    {
                        EodGameManager.Get.ServerdateTime = response.nowTime;

                        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
                        if (characterInfo != null)
                        {                            
                            characterInfo.AdmissionRechargeDateTime = response.admissionRechargeDateTime;
                            EodGameManager.Get.ServerdateTime = response.nowTime;

                            characterInfo.AddWorthesItemCount(eEquipType.AdmissionTicket, response.admission, true);

                            characterInfo.gameServiceInfo.SetEvent(response.gameServiceEvents);

                            characterInfo.noticeStateInfo.SetNotice(response.playerNotice, response.playerCharacterNotice);
                            characterInfo.noticeStateInfo.UpdateLobbyNotice();
                        }
                    }
                }
            break;

        default:
            break;   
        }
    }

    #endregion
}
