using System;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("PlayerLoop")]
    public class SettingTests : RunningClient
    {
        // The lobby's settings button opens the settings window.
        EodUISettingWindow TheSettingWindow()
        {
            IntoTheLobby();
            Unit<EodUILobby>("Lobby").OnClickSetting();
            var window = Unit<EodUISettingWindow>("SettingWindow");
            Assert.True(RunUntil(() => window.gameObject.activeSelf));
            Assert.Equal(eStatePosition.SettingWindow, EodStateManager.Get.GetNowState());
            return window;
        }

        // A choice between two toggles, as the player taps the second: it turns on, the first off, its handler runs.
        static void Tap(UIToggle on, UIToggle off, Action handler)
        {
            off.value = false;
            on.value = true;
            handler();
        }

        // The system options tab: music off and the lowest graphics quality; the sound manager mutes the music, the game
        // settings take the quality, and both are kept in the preferences: the next start finds them again.
        [Fact]
        public void SoundAndGraphicsChosenInTheSystemOptionsAreFoundAgainAtTheNextStart()
        {
            var tab = TheSettingWindow().m_settingSystemOptionTab;
            Assert.True(tab.toggleBGMOn.value);
            Tap(tab.toggleBGMOff, tab.toggleBGMOn, tab.OnToggleBGMOff);
            Tap(tab.toggleGraphicLowQuality, tab.toggleGraphicHighestQuality, tab.OnToggleGraphicLowQuality);
            var music = EodSoundManager.Get.GetComponent<AudioSource>();
            Assert.True(music.mute);
            Assert.Equal(3, EodGameSettings.Get.GetQualityLevel());

            entered = -1;
            TheLoginScreen(secondStart: true);
            Assert.True(EodSoundManager.Get.GetComponent<AudioSource>().mute);
            Assert.Equal(3, EodGameSettings.Get.GetQualityLevel());
        }

        // The notices tab: the event notices turned off; kept in the preferences, the next start finds them off.
        [Fact]
        public void TheEventNoticesTurnedOffAreFoundOffAtTheNextStart()
        {
            var tab = TheSettingWindow().GetComponentInChildren<EodUISettingNoticeTab>();
            Assert.True(tab.toggleEventNoticeOn.value);
            Tap(tab.toggleEventNoticeOff, tab.toggleEventNoticeOn, tab.OnToggleEventNotice);
            Assert.False(EodGameSettings.Get.GetnoticeSettings().eventNotice);

            entered = -1;
            TheLoginScreen(secondStart: true);
            Assert.False(EodGameSettings.Get.GetnoticeSettings().eventNotice);
            Assert.True(EodGameSettings.Get.GetnoticeSettings().broadcastNotice);
        }

        // With all notices off, the tab turns an event notice tapped on back off: it stays off.
        [Fact]
        public void WithAllNoticesOffTheEventNoticeCannotBeTurnedOn()
        {
            var tab = TheSettingWindow().GetComponentInChildren<EodUISettingNoticeTab>();
            Tap(tab.toggleBroadcastNoticeOff, tab.toggleBroadcastNoticeOn, tab.OnToggleBroadcastNotice);
            Tap(tab.toggleEventNoticeOn, tab.toggleEventNoticeOff, tab.OnToggleEventNotice);
            Assert.False(tab.toggleEventNoticeOn.value);
            Assert.True(tab.toggleEventNoticeOff.value);
            Assert.False(EodGameSettings.Get.GetnoticeSettings().eventNotice);
            Tap(tab.toggleBroadcastNoticeOn, tab.toggleBroadcastNoticeOff, tab.OnToggleBroadcastNotice); // all on again: now it can be
            Tap(tab.toggleEventNoticeOn, tab.toggleEventNoticeOff, tab.OnToggleEventNotice);
            Assert.True(EodGameSettings.Get.GetnoticeSettings().eventNotice);
            EodStateManager.Get.OutState();
        }
    }
}
