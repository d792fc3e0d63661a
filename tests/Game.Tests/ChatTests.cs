using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using EodNet;
using UnityEngine;
using WelraRel;
using Xunit;

namespace Game.Tests
{
    [Collection("PlayerLoop")]
    public class ChatTests : RunningClient
    {
        // Another player's chat client in the same channel: it keeps what reaches it.
        sealed class OtherPlayer : TcpEodChatClient
        {
            public readonly List<string> Heard = new List<string>();
            public int Channel;
            public bool Listed; // the server list answered, and its connection ended by the client's handler
            public bool Dropped; // the connection reported dropped
            public bool Informed; // the channels' user counts answered
            public override void vfDisconnect() { Dropped = true; }
            public override void vfChannelInfo(ref Dictionary<int, ChannelInfo> channels) { Informed = true; }
            public override void vfChatServerList(RP_SC_CHAT_SERVER_LIST rp) { Listed = true; }
            public override void vfChannelJoin(RP_SC_CHANNEL_JOIN rp) { Channel = rp.mChannelNo; }
            public override void vfChannelChat(RP_SC_CHANNEL_CHAT rp) { lock (Heard) Heard.Add(rp.mSender + ": " + rp.mMsg); }
            public override void vfWhisper(RP_SC_WHISPER rp) { lock (Heard) Heard.Add(rp.mSender + " whispers: " + rp.mMsg); }
            public override void vfNotifyMsg(RP_SC_NOTIFY_MSG rp) { lock (Heard) Heard.Add((eChatState)rp.mType + ": " + rp.mMsg); }
            public bool Has(string line) { lock (Heard) return Heard.Contains(line); }
            public int Times(string line) { lock (Heard) return Heard.Count(l => l == line); }
        }

        // The lobby joins its chat channel once the chat ping has gone 10 s unanswered (EodUIChattingMasterPing, ten frames a
        // second); another player's chat client joins it too.
        OtherPlayer AnotherPlayerInTheLobbysChannel(out string me, out string nick)
        {
            IntoTheLobby();
            var chat = EodChatServerManager.Get;
            Time.captureFramerate = 10;
            try { Assert.True(RunUntil(() => chat.m_nowConnecktingChannel > 0, 400)); } finally { Time.captureFramerate = 0; }
            me = EodDataManager.Get.Nickname;
            nick = "Other" + Environment.TickCount % 100000;
            var other = new OtherPlayer { mChatMasterIP = chat.m_strServerNumber, mChatMasterPort = chat.m_portNumber };
            other.RqChatServerList();
            Assert.True(RunUntil(() => other.Listed));
            other.RqJoinChannel(chat.m_nowConnecktingChannel, nick, new byte[0], 0, 0, 0, string.Empty);
            Assert.True(RunUntil(() => other.Channel == chat.m_nowConnecktingChannel));
            return other;
        }

        // The lobby joins its chat channel; the player opens the chat window, types and sends a line, which reaches another
        // player there; that player's answers show in the window's list, or in the mini chat while it is closed; a whisper by
        // nickname goes both ways.
        [Fact]
        public void APlayerChatsAndWhispersWithAnotherPlayerInTheLobbysChannel()
        {
            string me, nick;
            var other = AnotherPlayerInTheLobbysChannel(out me, out nick);
            try
            {

                var lobby = Unit<EodUILobby>("Lobby");
                lobby.OnClickChatting();
                var window = Unit<EodUIChatting>("Chatting");
                Assert.Equal(eStatePosition.ChattingWindow, EodStateManager.Get.GetNowState());
                Say(window, "hello all");
                Assert.True(RunUntil(() => other.Has(me + ": hello all")));
                Assert.True(RunUntil(() => Shows(window, "hello all")));
                Assert.EndsWith("<" + me + "> [ffffff]hello all", EodSpeechBubbleManager.Get.GetComponentInChildren<EodUISpeechBubble>().m_labelMessage.text);
                other.RqChannelChat("hello " + me);
                Assert.True(RunUntil(() => Shows(window, "<" + nick + "> [ffffff]hello " + me)));

                // The window closed, a line from the other player marks the lobby's chat button and shows in the mini chat;
                // the window, opened again, shows it in its list.
                Close(window);
                Assert.False(lobby.ChattingState);
                other.RqChannelChat("anyone there?");
                Assert.True(RunUntil(() => window.m_miniChattingMessage.m_miniChattingMessageSlotList.Any(s => s.m_labelChattingInfo.text.EndsWith("> [ffffff]anyone there?"))));
                Assert.True(lobby.ChattingState);
                Assert.False(Shows(window, "anyone there?"));
                lobby.OnClickChatting();
                Assert.False(lobby.ChattingState);
                Assert.True(RunUntil(() => Shows(window, "<" + nick + "> [ffffff]anyone there?")));

                // A whisper by nickname, on the whisper tab, and the answer: the player's line names its receiver ("To", text
                // 21237), the answer its sender (21238). A whisper without a message sends nothing.
                window.m_WhisperTab.value = true;
                Assert.Equal("/w ", window.m_inputChatting.value);
                int whispers = EodChatServerManager.Get.m_chattingWhisperMsgList.Count;
                Say(window, "/w " + nick);
                Assert.Equal(whispers, EodChatServerManager.Get.m_chattingWhisperMsgList.Count);
                Say(window, "/w " + nick + " just us");
                Assert.True(RunUntil(() => other.Has(me + " whispers: just us ")));
                Assert.True(Shows(window, "<" + nick + "에게> "));
                other.RqWhisperChat(me, "agreed");
                Assert.True(RunUntil(() => Shows(window, "agreed")));
                Assert.True(Shows(window, "<" + nick + "> "));
                Assert.Equal("/w " + nick + " ", window.m_inputChatting.value);
                window.m_TotalTab.value = true;
                Close(window);
            }
            finally { other.End(); }
        }

        // After a whisper the whisper tab's input holds the receiver again ("/w name "); sent as it stands, with nothing after
        // the name, it sends nothing: the other player hears no empty whisper.
        [Fact]
        public void AWhisperOfTheReceiversNameAloneIsNotSent()
        {
            string me, nick;
            var other = AnotherPlayerInTheLobbysChannel(out me, out nick);
            try
            {
                Unit<EodUILobby>("Lobby").OnClickChatting();
                var window = Unit<EodUIChatting>("Chatting");
                window.m_WhisperTab.value = true;
                Say(window, "/w " + nick + " hi");
                Assert.True(RunUntil(() => other.Has(me + " whispers: hi ")));
                Assert.Equal("/w " + nick + " ", window.m_inputChatting.value);
                int whispers = EodChatServerManager.Get.m_chattingWhisperMsgList.Count;
                Say(window, window.m_inputChatting.value);
                RunUntil(() => false, 20);
                Assert.Equal(whispers, EodChatServerManager.Get.m_chattingWhisperMsgList.Count);
                lock (other.Heard) Assert.Single(other.Heard, l => l.StartsWith(me + " whispers:"));
            }
            finally { other.End(); }
        }

        // The servers' operator gives an announcement and an event notice on the stand-in's console: they reach every player in the
        // chat's channels, and the lobby's banner shows each text, scrolls it and clears it; a system message goes to the fading list.
        [Fact]
        public void TheOperatorsNoticesShowInTheLobbysBanner()
        {
            string me, nick;
            var other = AnotherPlayerInTheLobbysChannel(out me, out nick);
            try
            {
                var banner = Unit<EodUINoticeMassage>("NoticeMassage");
                var list = banner.m_noticeMsgInfo.m_noticeMsgInfoSlotList;
                Assert.True(GameServer.Program.Operator("notice Double gold all weekend"));
                Assert.True(GameServer.Program.Operator("event The arena opens at nine"));
                Assert.True(GameServer.Program.Operator("system Maintenance in ten minutes"));
                Assert.True(RunUntil(() => banner.m_AnnouncementMsgMainObject.activeSelf && banner.m_labelAnnouncementMsg.text == "Double gold all weekend"
                    && banner.m_EventMsgMainObject.activeSelf && banner.m_labelEventMsg.text == "The arena opens at nine"
                    && list.Any(s => s.m_labelNoticeMsg.text == "Maintenance in ten minutes")));
                Assert.True(RunUntil(() => other.Has("eAnnouncement: Double gold all weekend") && other.Has("eEvent: The arena opens at nine")));
                Cleared(() => !banner.m_AnnouncementMsgMainObject.activeSelf && !banner.m_EventMsgMainObject.activeSelf && list.Count == 0);
            }
            finally { other.End(); }
        }

        // In a stage, the lines another player says in the lobby's channel show collapsed in the chat panel's ticker; the panel's
        // open button slides it open with the lines in its list, where a line said then is added; a quick message sent too often
        // is refused (the macro pop-up titled, its buttons labelled); its close button slides it shut; the operator's announcement
        // shows in the stage's banner and clears.
        [Fact]
        public void AnotherPlayersLinesShowInAStageOpenAndCollapsed()
        {
            string me, nick;
            var other = AnotherPlayerInTheLobbysChannel(out me, out nick);
            var chat = EodChatServerManager.Get;
            try
            {
                var select = ThroughTheTownMap<EodUIStageSelect>(map => map.OnClickDungeon(), "StageSelect");
                select.OnClickStageItem(select.m_ObjActList[0].ActObject.GetComponent<EodUIStageAct>().actStageInfo[0]);
                new EventDelegate(Unit<EodUIStageInformationPopup>("StageInformationPopup"), "OnClickStart").Execute();
                EodSceneGamePlay play = null;
                Assert.True(RunUntil(() => (play = EodSceneManager.Get.CurrentScene as EodSceneGamePlay) != null && play.IsInGameStarting()));
                var panel = Unit<EodUIInGameChatting>("InGameChatting");

                other.RqChannelChat("ready?");
                var ticker = panel.m_inGameMiniChattingMessage;
                Assert.True(RunUntil(() => ticker.m_inGameMiniChattingMessageSlotList.Any(s => s.m_labelChattingInfo.text.EndsWith("<" + nick + "> [ffffff]ready?"))));
                Assert.Empty(panel.m_addInGameChattingSlotList);

                panel.OnClickOpenChatting();
                Assert.True(RunUntil(() => panel.m_btnCloseChatting.activeSelf && !panel.m_btnOpenChatting.activeSelf));
                Assert.Contains(panel.m_addInGameChattingSlotList, s => s.m_labelChattingInfo.text.EndsWith("<" + nick + "> [ffffff]ready?"));
                other.RqChannelChat("go!");
                Assert.True(RunUntil(() => panel.m_addInGameChattingSlotList.Any(s => s.m_labelChattingInfo.text.EndsWith("<" + nick + "> [ffffff]go!"))));

                // A quick message typed into the macro pop-up's first input is kept; its button sends it, five times within 3 s,
                // and the sixth press is refused with the client's message (text 371), nothing sent.
                panel.OnClickMacroInput();
                var macros = panel.m_messageMacroPopup;
                Assert.Equal("빠른 메시지", macros.m_labelMacroTitle.text);
                Assert.Equal("저장", macros.m_labelBtnInputMacroMessage5.text);
                TypeIn(macros.m_inputMacroMessage1, "gg");
                Assert.True(RunUntil(() => EodRegistManager.Get.LoadReg_String(EodRegistManager.ERegID.eInputMacroMessage1) == "gg"));
                macros.OnClickClose();
                Func<int> said = () => chat.m_chattingTotalMsgList.Count(m => m.strSender == me && m.strMsg == "gg");
                for (int i = 0; i < 5; i++) { panel.OnclickInputMacro1(); RunUntil(() => false, 1); }
                Assert.Equal(5, said());
                Assert.True(RunUntil(() => other.Times(me + ": gg") == 5));
                panel.OnclickInputMacro1();
                Assert.Equal(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(371), EodUISystemMessage.Get.messageLabel.text);
                Assert.Equal(5, said());
                Answer();

                panel.OnClickCloseChatting();
                Assert.True(RunUntil(() => panel.m_btnOpenChatting.activeSelf && !panel.m_btnCloseChatting.activeSelf));
                Assert.Empty(panel.m_chattingUItable.transform.Cast<Transform>());

                var banner = Unit<EodUINoticeMassage>("NoticeMassage");
                Assert.True(GameServer.Program.Operator("notice Double gold all weekend"));
                Assert.True(RunUntil(() => banner.m_AnnouncementMsgMainObject.activeSelf && banner.m_labelAnnouncementMsg.text == "Double gold all weekend"));
                Cleared(() => !banner.m_AnnouncementMsgMainObject.activeSelf);
            }
            finally { other.End(); }
        }

        // Another player's client, the chat server list come (its connection ended), asks the chat servers for their channels'
        // user counts: the answer comes.
        [Fact]
        public void AnotherPlayerGetsTheChannelsUserCounts()
        {
            IntoTheLobby();
            var chat = EodChatServerManager.Get;
            var other = new OtherPlayer { mChatMasterIP = chat.m_strServerNumber, mChatMasterPort = chat.m_portNumber };
            try
            {
                other.RqChatServerList();
                Assert.True(RunUntil(() => other.Listed));
                other.RqChannelInfo();
                Assert.True(RunUntil(() => other.Informed, 1000));
            }
            finally { other.End(); }
        }

        // A chat master whose answer starts with a length of 0 (a frame's length counts its own 4 bytes): the client reports the
        // connection dropped, instead of reading that length again and again.
        [Fact]
        public void AFrameOfLengthZeroDropsTheConnection()
        {
            var master = new TcpListener(IPAddress.Loopback, 0);
            master.Start();
            var other = new OtherPlayer { mChatMasterIP = "127.0.0.1", mChatMasterPort = ((IPEndPoint)master.LocalEndpoint).Port };
            try
            {
                other.RqChatServerList();
                using (var peer = master.AcceptSocket())
                {
                    peer.Send(new byte[4]);
                    Assert.True(RunUntil(() => other.Dropped, 1000));
                }
            }
            finally { other.End(); master.Stop(); }
        }

        // The chat master's connection is reset (by the peer or the network): the client reports the connection dropped.
        [Fact]
        public void AResetConnectionIsReportedDropped()
        {
            var master = new TcpListener(IPAddress.Loopback, 0);
            master.Start();
            var other = new OtherPlayer { mChatMasterIP = "127.0.0.1", mChatMasterPort = ((IPEndPoint)master.LocalEndpoint).Port };
            try
            {
                other.RqChatServerList();
                var peer = master.AcceptSocket();
                peer.LingerState = new LingerOption(true, 0);
                peer.Close();
                Assert.True(RunUntil(() => other.Dropped, 1000));
            }
            finally { other.End(); master.Stop(); }
        }

        // Another player's client asks to join any channel (-1) before the chat server list has come: the join is refused.
        [Fact]
        public void AJoinToAnyChannelBeforeTheServerListIsRefused()
        {
            var other = new OtherPlayer();
            Assert.False(other.RqJoinChannel(-1, "Other", new byte[0], 0, 0, 0, string.Empty));
        }

        // The banner's scroll (its tweens' finishes, wired in NoticeMassage.prefab) or the fading list's slot ends and its hold of 5 s runs
        // out (ten frames a second).
        void Cleared(Func<bool> cleared)
        {
            Time.captureFramerate = 10;
            try { Assert.True(RunUntil(cleared, 100)); } finally { Time.captureFramerate = 0; }
        }

        // The player's back key closes the window.
        void Close(EodUIChatting window)
        {
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            EodStateManager.Get.OutState();
            Assert.True(RunUntil(() => EodStateManager.Get.GetNowState() == eStatePosition.Lobby && !window.m_chectChattingState));
        }

        // The player taps the input, types and taps away: the window sends what was typed.
        void Say(EodUIChatting window, string text)
        {
            window.m_inputChatting.isSelected = true;
            window.m_inputChatting.value = text;
            RunUntil(() => false, 1);
            window.m_inputChatting.isSelected = false;
            RunUntil(() => false, 1);
        }

        static bool Shows(EodUIChatting window, string text)
        {
            return window.m_chattingInfoSlotList.Any(s => s != null && s.m_labelChattingInfo.text.Contains(text));
        }
    }
}
