using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using IgaworksUnityAOS;
using PelveBex.EvilOfDarkness.Protocol.Authentication;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Game;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The running client as the player reaches it: the start, the servers' stand-in, the player's clicks.
    public abstract class RunningClient : IDisposable
    {
        protected readonly List<Exception> errors = new List<Exception>();
        protected static int entered = -1;
        protected static readonly List<string> tutorialLines = new List<string>();
        static int players; // the new players of this run: the servers' stand-in keeps every earlier account (ID, nickname) for the whole run
        int slot; // the character window's slot of the class this test plays

        // Every exception the player loop reports is kept. A frame of a slow or busy machine counts at most a thirtieth of a
        // second of game time, so a fight runs the steps it runs on a fast one.
        protected RunningClient()
        {
            PlayerLoop.ExceptionThrown += errors.Add;
            Time.maximumDeltaTime = 1f / 30f;
        }

        public void Dispose()
        {
            PlayerLoop.ExceptionThrown -= errors.Add;
        }

        protected bool RunUntil(Func<bool> done, int frames = 4000)
        {
            for (int i = 0; i < frames && !done() && errors.Count == 0; i++)
            {
                PlayerLoop.RunFrame();
                Thread.Sleep(2);
            }
            Assert.Empty(errors);
            return done();
        }

        protected static T Unit<T>(string key) where T : EodUIBase { return EodUIManager.Get.GetUIUnit(key) as T; }

        // The player's way in, from the start against the servers' stand-in on the ports the client's local setting names,
        // a new player's preferences in a folder of their own: terms agreed, ID and password typed, a server picked
        // (account checked, made, logged in), the character window (player data, a character of the first class made
        // and selected, or of the class whose slot is given), the lobby loaded and entered, the new character's tutorial read
        // through, the day's special attendance event and attendance book closed, the lobby's pop-up shown. A lobby already
        // entered serves if its character is of the class this test plays (the first, unless it gave another's slot).
        protected void IntoTheLobby(int slot = -1)
        {
            if (slot >= 0) this.slot = slot;
            if (entered == 0 && EodSceneManager.Get.CurrentScene is EodSceneLobby && (int)EodDataManager.Get.SelectedCharacter.ClassType == this.slot)
            {
                // A screen an earlier test left open over the lobby is closed with the back key.
                for (int i = 0; i < 5 && EodStateManager.Get.GetNowState() != eStatePosition.Lobby; i++)
                {
                    Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
                    EodStateManager.Get.OutState();
                    RunUntil(() => false, 2);
                }
                return;
            }
            // A new account has no nickname yet: the character window opens the name window, where the player types one.
            var name = ANewPlayersNameWindow();
            TypeIn(name.m_InputCharacterName, "Hero" + players);
            name.OnClickcharacterNameSelect();
            EodUICharacterSelect select = null;
            Assert.True(RunUntil(() => (select = Unit<EodUICharacterSelect>("SelectCharacter")) != null && select.nowSelectSlotIndex == 0));
            if (this.slot > 0) select.characterSlotList[this.slot].OnClickCharacterSelect();
            select.OnStartGamePlay();
            TheLobbysEntryAnswered();

            // A new character's tutorial (the TutorialData table's talk in the lobby): its lines read through with the next button.
            tutorialLines.Clear();
            EodUITutorialMainWindow tutorial = null;
            Assert.True(RunUntil(() => (tutorial = Unit<EodUITutorialMainWindow>("TutorialMainWindow")) != null && tutorial.m_tutorialDialogueManager.gameObject.activeSelf));
            var talk = tutorial.m_tutorialDialogueManager;
            for (int i = 0; i < 10 && Unit<EodUITutorialMainWindow>("TutorialMainWindow") != null; i++)
            {
                if (talk.m_labelMainTalk.gameObject.activeSelf && !tutorialLines.Contains(talk.m_labelMainTalk.text)) tutorialLines.Add(talk.m_labelMainTalk.text);
                talk.OnClickTutorialNext();
                RunUntil(() => false, 2);
            }

            // The day's first entry opens the special attendance event and the attendance book; once the player closes them, the
            // lobby's pop-up.
            IgaworksUnityPluginAOS.Calls.Clear();
            const string popUp = "LiveOps.showPopUp(FirstScreen)";
            Assert.True(RunUntil(() => IgaworksUnityPluginAOS.Calls.Contains(popUp) || EodStateManager.Get.GetNowState() == eStatePosition.AttendanceSpecialEvent));
            if (EodStateManager.Get.GetNowState() == eStatePosition.AttendanceSpecialEvent && RunUntil(() => !EodStateManager.Get.Delay))
                Unit<EodUIAttendanceSpecialEvent>("AttendanceSpecialEvent").OnClickOK();
            Assert.True(RunUntil(() => IgaworksUnityPluginAOS.Calls.Contains(popUp) || EodStateManager.Get.GetNowState() == eStatePosition.AttendanceBookMode));
            if (EodStateManager.Get.GetNowState() == eStatePosition.AttendanceBookMode && RunUntil(() => !EodStateManager.Get.Delay))
                Unit<EodUIAttendanceBook>("AttendanceBook").OnClickOK();
            Assert.True(RunUntil(() => IgaworksUnityPluginAOS.Calls.Contains(popUp)));
        }

        // The lobby's entry (EnterLobby) answered and handled: the requests that its answer starts are on their way.
        void TheLobbysEntryAnswered()
        {
            var enter = EodNetworkManager.Get.GetEventHandlerTest<EnterLobbyEvent>(eProtocolCode.GAME_ENTER_LOBBY);
            enter.OnComplete = null;
            Assert.True(RunUntil(() => enter.OnComplete != null));
            entered = -1;
            var lobbys = enter.OnComplete;
            enter.OnComplete = (result, response) => { entered = result; lobbys(result, response); };
            Assert.True(RunUntil(() => entered >= 0));
        }

        // The start with a new player's preferences (or, on a second start, those kept at quit) and the servers' stand-in
        // (its world kept from an earlier start in this run); the terms agreed: the PC login.
        protected EodUILoginPC TheLoginScreen(bool secondStart = false)
        {
            if (secondStart) PlayerLoop.Quit(); // the player quits the first: the preferences are written
            TakeDownTheWorld();
            errors.Clear(); // what the world taken down throws as it goes (a test before may have left the GameManager singleton its own) is not this test's
            PlayerLoop.QuitRequested = false;
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "LoginFlowTests");
            PlayerPrefs.Reload();
            if (!secondStart) PlayerPrefs.DeleteAll();
            new Thread(() => GameServer.Program.Main(new string[0])) { IsBackground = true }.Start();
            Program.CheatEditor = true; // the lobby's developer panels, where tests get items beyond the starting ones
            Program.Start();
            return AgreeToTheTerms();
        }

        // The active skill put into the skill window's first active slot (ToggleSkill) from the lobby's skill button.
        protected void TheSkillInTheFirstSlot()
        {
            Unit<EodUILobby>("Lobby").OnClickSkillInventory();
            var window = Unit<EodUISkill>("Skill");
            var slot = window.activeSkillWindow.slotItemList.Single();
            Assert.True(RunUntil(() => slot.labelSkillName.text.Length > 0)); // the active tab, on as the window starts, lists its skill
            slot.GetComponent<UIToggle>().value = true; // the slot's toggle, wired in its prefab
            window.equipSkillWindow.EquipSlotList[0].OnClickEquipSlot();
            var me = EodDataManager.Get.GetCharacterInfo();
            int code = EodGameDatascriptManager.Get.SkillTable.GetActiveSkills(me.GeneralTypeCode, PelveBex.EvilOfDarkness.TableEnum.eSkillType.ACTIVE).Single().generalTypeCode;
            Assert.True(RunUntil(() => me.FindActiveSkillByCode(code).SkillLaneIndex == 0 && !EodStateManager.Get.Delay));
            window.OnClickGoToBack();
        }

        // The lobby's town map opened by its button and one of its buttons pressed: the hero walks to the content's waypoint, where
        // the content's window opens (ten frames a second, as long as the walk takes); with no window named, what the button says.
        protected T ThroughTheTownMap<T>(Action<EodUITownmap> button, string window = null) where T : EodUIBase
        {
            T unit = null;
            Time.captureFramerate = 10;
            try
            {
                Assert.True(RunUntil(() => !EodStateManager.Get.Delay && EodSceneManager.Get.isLoadingComplete));
                Unit<EodUILobby>("Lobby").OnClickTownmap();
                Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
                button(Unit<EodUITownmap>("Townmap"));
                Assert.True(RunUntil(() => window == null || (unit = Unit<T>(window)) != null && unit.Visible));
            }
            finally { Time.captureFramerate = 0; }
            return unit;
        }

        // A player in the lobby of the level given at least: below it, the developer's level cheat (the server's SetupCharacterLevel)
        // raises the character and the lobby is entered again from the character window, which reads it (ten frames a second).
        protected void AtLevel(short level)
        {
            IntoTheLobby();
            if (EodDataManager.Get.SelectedCharacter.Level >= level) return;
            Ask(Ev<CheatSetupCharacterLevelEvent>(eProtocolCode.CheatSetupCharacterLevel), r =>
            {
                r.authenticationNumber = MyAuthenticationNumber();
                r.characterId = EodDataManager.Get.SelectedCharacter.CharacterID;
                r.characterLevel = level;
            });
            TheLobbyAgain();
        }

        // The player's character of the class given, in the lobby: from the lobby's back key the character window's slot of that
        // class (a slot a playable class, at its class value), whose start makes the character the first time and selects it.
        protected void AsTheClass(PelveBex.EvilOfDarkness.Define.Character.eClass playable)
        {
            IntoTheLobby();
            if (EodDataManager.Get.SelectedCharacter.ClassType != playable) TheLobbyAgain((int)playable);
            Assert.Equal(playable, EodDataManager.Get.SelectedCharacter.ClassType);
            slot = (int)playable; // the lobby serves this test's next steps as that class
        }

        // The lobby entered again from the character window, which reads what a developer's cheat set (ten frames a second), its
        // entry answered; with a slot given, that slot's character selected (made the first time) before the start.
        void TheLobbyAgain(int slot = -1)
        {
            Time.captureFramerate = 10;
            try
            {
                Assert.True(RunUntil(() => EodSceneManager.Get.isLoadingComplete)); // the lobby's windows loaded
                BackKeyAndOk<EodSceneCharacterSelect>();
                var select = Unit<EodUICharacterSelect>("SelectCharacter");
                if (slot >= 0) select.characterSlotList[slot].OnClickCharacterSelect();
                select.OnStartGamePlay();
                TheLobbysEntryAnswered();
                Assert.True(RunUntil(() => EodSceneManager.Get.CurrentScene is EodSceneLobby && EodEntityManager.Get.MyEntity != null && !EodUIManager.Get.GetVisible("Loading")));
            }
            finally { Time.captureFramerate = 0; }
        }

        // A quest's way to a content of the town: the developer's quest cheat (the server's SetupQuest) holds the QuestData step
        // given done, the lobby entered again shows the step after it in the quest window, whose go walks the hero to the step's
        // town position (ten frames a second), where the content's window opens; the step is then reported done.
        protected T ThroughTheQuest<T>(int group, int done, string window) where T : EodUIBase
        {
            IntoTheLobby();
            Ask(Ev<CheatSetupQuestEvent>(eProtocolCode.CheatSetupQuest), r =>
            {
                r.authenticationNumber = MyAuthenticationNumber();
                r.characterId = EodDataManager.Get.SelectedCharacter.CharacterID;
                r.questGroupId = group;
                r.questGtc = done;
            });
            TheLobbyAgain();
            var step = EodGameDatascriptManager.Get.QuestDataTable.GetNextUnitData(group, done);
            EodUIQuestMainWindow main = null;
            Assert.True(RunUntil(() => (main = Unit<EodUIQuestMainWindow>("QuestMainWindow")) != null && main.titleQuestWindow.activeSelf && EodQuestManager.Get.QuestUnitData == step));
            T unit = null;
            Time.captureFramerate = 10;
            try
            {
                main.OnClickMainQuest();
                Assert.True(RunUntil(() => (unit = Unit<T>(window)) != null && unit.Visible && EodQuestManager.Get.QuestUnitData != step && !EodUIManager.Get.GetVisible("Waiting")));
            }
            finally { Time.captureFramerate = 0; }
            return unit;
        }

        // The lobby's developer panel (Host option "cheat": the lobby's item panel) on its others tab, the named item's slot pressed;
        // the panel, for the item's count or level before it is made.
        protected EodUICheatItemCreate TheDevelopersPanelOn(string name)
        {
            IntoTheLobby();
            var panel = Unit<EodUILobby>("Lobby").GetComponentInChildren<EodUICheatItemCreate>(true);
            panel.OnClickCheatWindow();
            var others = panel.transform.Find("TabOthers").GetComponent<UIToggle>();
            others.value = true;
            panel.OnToggleOthers(others);
            panel.uiTable.GetComponentsInChildren<EodUICheatItemSlot>().First(s => s.labelItemName.text == name).OnClickItem();
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            return panel;
        }

        // The start's terms screen, both boxes ticked and agreed: the login follows.
        protected EodUILoginPC AgreeToTheTerms()
        {
            Assert.True(RunUntil(() => Unit<EodUIAccessTerms>("AccessTerms")?.gameObject.activeSelf == true && EodStateManager.Get.GetNowState() == eStatePosition.AccessTerms));
            var terms = Unit<EodUIAccessTerms>("AccessTerms");
            terms.toggleFirstAccessCheck.value = terms.toggleSecondAccessCheck.value = true;
            terms.OnClickAgreeAccess();
            return Unit<EodUIIntro>("Intro").pcLogin;
        }

        // A new player at the login screen: an ID and a password typed, a server picked (the account checked, made, logged in).
        protected EodUICharacterName ANewPlayersNameWindow()
        {
            var login = TheLoginScreen();
            login.inputEnterID.value = "player" + ++players;
            login.inputEnterPassword.value = "secret1";
            login.OnClickLogin();
            Assert.Single(Unit<EodUIIntro>("Intro").m_serverListPopup.m_serverList).OnClickServerConnect();
            return TheNameWindow();
        }

        protected EodUICharacterName TheNameWindow()
        {
            Assert.True(RunUntil(() => EodUIManager.Get.GetVisible("CharacterName"))); // over the waiting screen that the login's chat ping left
            return Unit<EodUICharacterName>("CharacterName");
        }

        // The back key and the OK of its question: from the lobby to the character window (its player data answered, a slot
        // selected), from there to the title. The lobby's ranking notice is answered first, as it is before a player leaves.
        protected void BackKeyAndOk<TScene>() where TScene : EodSceneBase
        {
            Assert.True(RunUntil(() => !EodRankServerManager.Get.m_checkRankingUserNoticeWait, 8000));
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay && !EodStateManager.Get.StopState));
            EodStateManager.Get.OutState();
            EodUISystemMessage.Get.OnOK();
            Assert.True(RunUntil(() => EodSceneManager.Get.CurrentScene is TScene && EodStateManager.Get.GetNowState() != eStatePosition.OkMessageButton
                && (typeof(TScene) != typeof(EodSceneCharacterSelect) || Unit<EodUICharacterSelect>("SelectCharacter")?.nowSelectSlotIndex >= 0)));
        }

        // Text typed into an input, as a player does: the input selected, its value changed, a frame for the window to read it.
        protected void TypeIn(UIInput input, string text)
        {
            input.isSelected = true;
            input.value = text;
            RunUntil(() => false, 2);
            input.isSelected = false;
        }

        // A world that another test started is taken down, so the next one starts clean (its chat connection ended, as the game
        // ends it when it quits, so no earlier player hears the next one's channel: the server leaves the channel for it; a world
        // left partial may have lost the GameManager that the leave request goes through); the store stays registered with its
        // first IapManager (a static of the process), so that one stays.
        internal static void TakeDownTheWorld()
        {
            UnityEngine.Object.FindObjectOfType<EodChatServerManager>()?.CmdEndChannel();
            foreach (var g in UnityEngine.Object.FindObjectsOfType<GameObject>())
                if (g != null && g.transform.parent == null && (IapManager.Instance == null || IapManager.Instance.gameObject != g)) UnityEngine.Object.DestroyImmediate(g);
        }

        // The authentication number of the login the client saved.
        protected static ulong Auth()
        {
            var saved = new CAutoLoginAccount();
            Assert.True(EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, saved));
            return ulong.Parse(saved.strAutoLoginNumber);
        }

        protected static T Ev<T>(eProtocolCode code) { return EodNetworkManager.Get.GetEventHandlerTest<T>(code); }

        // The player's authentication number, as the client keeps it for its requests.
        protected static ulong MyAuthenticationNumber()
        {
            var account = new CAutoLoginAccount();
            Assert.True(EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, account));
            return ulong.Parse(account.strAutoLoginNumber);
        }

        // One request sent the way the client's windows send it.
        protected TRes Ask<TReq, TRes>(NetworkEvent<TReq, TRes> ev, Action<TReq> fill)
        {
            int result = -1;
            TRes answer = default(TRes);
            ev.Reset();
            ev.OnTransfer = r => fill(r);
            ev.OnComplete = (r, p) => { result = r; answer = p; };
            ev.Transfer();
            Assert.True(RunUntil(() => result != -1));
            Assert.Equal(0, result);
            return answer;
        }

        // The shop as one of the lobby's buttons opens it, on a tab, its slots' purchase counts answered: the slots of a tab.
        protected EodUIGoodsShopItem[] Slots(System.Action button, EodUIGoodsShop.eGoodsType opened, EodUIGoodsShop.eGoodsType tab)
        {
            button();
            var shop = Unit<EodUIGoodsShop>("GoodsShop");
            Assert.True(RunUntil(() => shop.IsGetShopBuyCountsComplete && shop.toogleGoods[(int)opened].value));
            return shop.groupList[(int)tab].GetComponentsInChildren<EodUIGoodsShopItem>();
        }

        // The received pop-up's icons (name, count), closed by its OK.
        protected string[] Received()
        {
            EodUIGoodsShopReceivePopup popup = null;
            Assert.True(RunUntil(() => (popup = Unit<EodUIGoodsShopReceivePopup>("GoodsShopReceivePopup")) != null));
            var icons = popup.uiTable.GetComponentsInChildren<EodUIGoodsShopReceiveIcon>().Select(i => i.labelItemName.text + " " + i.labelItemCount.text).ToArray();
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            popup.OnClickOK();
            return icons;
        }

        // The player's answer to the message shown, after the state's pause.
        protected void Answer()
        {
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay && !EodStateManager.Get.StopState));
            EodUISystemMessage.Get.OnOK();
        }

        // The player's data as the server keeps it, asked as the character window asks it.
        protected GetPlayerData.Response PlayerData()
        {
            var account = new CAutoLoginAccount();
            Assert.True(EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, account));
            return Ask(Ev<GetPlayerDataEvent>(GetPlayerData.ProtocolCode), r => r.authenticationNumber = ulong.Parse(account.strAutoLoginNumber));
        }

        // Another player made through the client's network events: an account, its login, its nickname, a character of the first class.
        protected LoginUserByInput.Response AnotherPlayer()
        {
            var created = Ask(Ev<CreateAccountEvent>(CreateAccount.ProtocolCode), r => { r.relationType = (sbyte)eAccountRelation.Guest; r.account = string.Empty; });
            var login = Ask(Ev<LoginUserByInputEvent>(LoginUserByInput.ProtocolCode), r => { r.account = created.serialCode; r.accountRelation = (sbyte)eAccountRelation.Guest; });
            login.nickname = Ask(Ev<ChangeNicknameEvent>(ChangeNickname.ProtocolCode), r => { r.authenticationNumber = login.authenticationNumber; r.nickname = "Other" + login.authenticationNumber % 100000; }).nickname;
            Ask(Ev<SelectPlayerCharacterEvent>(SelectPlayerCharacter.ProtocolCode), r => { r.authenticationNumber = login.authenticationNumber; r.characterClass = (sbyte)eCharacterClass.Berserker; });
            return login;
        }
    }
}
