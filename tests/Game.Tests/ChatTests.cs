using System;
using System.Collections.Generic;
using System.Linq;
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
            public override void vfChannelJoin(RP_SC_CHANNEL_JOIN rp) { Channel = rp.mChannelNo; }
            public override void vfChannelChat(RP_SC_CHANNEL_CHAT rp) { lock (Heard) Heard.Add(rp.mSender + ": " + rp.mMsg); }
            public override void vfWhisper(RP_SC_WHISPER rp) { lock (Heard) Heard.Add(rp.mSender + " whispers: " + rp.mMsg); }
            public bool Has(string line) { lock (Heard) return Heard.Contains(line); }
        }

        // The lobby joins its chat channel; the player opens the chat window, types and sends a line, which reaches another
        // player there; that player's answers show in the window's list, or in the mini chat while it is closed; a whisper by
        // nickname goes both ways.
        [Fact]
        public void APlayerChatsAndWhispersWithAnotherPlayerInTheLobbysChannel()
        {
            IntoTheLobby();
            var chat = EodChatServerManager.Get;
            Time.captureFramerate = 10; // the lobby joins its channel once the chat ping has gone 10 s unanswered (EodUIChattingMasterPing)
            try { Assert.True(RunUntil(() => chat.m_nowConnecktingChannel > 0, 400)); } finally { Time.captureFramerate = 0; }

            string me = EodDataManager.Get.Nickname, nick = "Other" + Environment.TickCount % 100000;
            var other = new OtherPlayer { mChatMasterIP = chat.m_strServerNumber, mChatMasterPort = chat.m_portNumber };
            other.RqChatServerList();
            Assert.True(RunUntil(() => other.mChatServers.Count > 0));
            other.End();
            other.RqJoinChannel(chat.m_nowConnecktingChannel, nick, new byte[0], 0, 0, 0, string.Empty);
            try
            {
                Assert.True(RunUntil(() => other.Channel == chat.m_nowConnecktingChannel));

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
                window.ClickWhisperTab();
                Assert.Equal("/w ", window.m_inputChatting.value);
                int whispers = chat.m_chattingWhisperMsgList.Count;
                Say(window, "/w " + nick);
                Assert.Equal(whispers, chat.m_chattingWhisperMsgList.Count);
                Say(window, "/w " + nick + " just us");
                Assert.True(RunUntil(() => other.Has(me + " whispers: just us ")));
                Assert.True(Shows(window, "<" + nick + "에게> "));
                other.RqWhisperChat(me, "agreed");
                Assert.True(RunUntil(() => Shows(window, "agreed")));
                Assert.True(Shows(window, "<" + nick + "> "));
                Assert.Equal("/w " + nick + " ", window.m_inputChatting.value);
                window.m_TotalTab.value = true;
                window.ClickTotalTab();
                Close(window);
            }
            finally { other.End(); }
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
