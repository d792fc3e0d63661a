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

        // The system options tab: the screen set low shrinks the screen to the low level's 640 lines; set high again, the screen
        // comes back to the device's own resolution.
        [Fact]
        public void TheScreenSetLowAndThenHighAgainComesBackToTheDevicesResolution()
        {
            var tab = TheSettingWindow().m_settingSystemOptionTab;
            Tap(tab.toggleScreenHigh, tab.toggleScreenLow, tab.OnToggleScreenHigh);
            int width = Screen.width, height = Screen.height;
            Tap(tab.toggleScreenLow, tab.toggleScreenHigh, tab.OnToggleScreenLow);
            Assert.Equal(640, Screen.height);
            Tap(tab.toggleScreenHigh, tab.toggleScreenLow, tab.OnToggleScreenHigh);
            Assert.Equal(new[] { width, height }, new[] { Screen.width, Screen.height });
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

        // The information tab's language list: English chosen, the window shown again shows its texts in English; the
        // player goes back to Korean.
        [Fact]
        public void TheLanguageChosenInTheInformationTabShowsTheWindowsTextsInIt()
        {
            var window = TheSettingWindow();
            Assert.Equal("파티 초대를 받을 대상을 정합니다.", window.m_labelPartyInviteDesc.text);
            var tab = window.GetComponentInChildren<EodUISettingInformationTab>();
            tab.popupListSelectLanguage.value = "English";
            tab.OnClickItemSortPopupList();
            window.OnClickClose();
            Unit<EodUILobby>("Lobby").OnClickSetting();
            Assert.Equal("Choose who may invite you to a party.", window.m_labelPartyInviteDesc.text);
            Assert.Equal("Tells you when your ranking changes.", window.m_labelRankUserNoticeDesc.text);
            tab.popupListSelectLanguage.value = "한국어";
            tab.OnClickItemSortPopupList();
            Assert.Equal(eLanguage.Korean, EodGameManager.Get.Language);
            window.OnClickClose();
        }

        // The coupon entry: a coupon of the stand-in's data typed and sent; the server puts its reward (a title ticket) in
        // the mail box, and the client says the coupon was used.
        [Fact]
        public void ACouponIsUsedFromTheInformationTabAndItsRewardGoesToTheMailBox()
        {
            Assert.Equal("쿠폰이 사용되었습니다. 보상은 우편함으로 지급됩니다.", UseACoupon("welcometitle"));
            entered = -1; // the coupon is used: the next test starts a new player
            var posts = Ask(Ev<GetPostsEvent>(PelveBex.EvilOfDarkness.Protocol.Game.GetPosts.ProtocolCode), r => r.authenticationNumber = Auth()).posts;
            Assert.Single(posts, p => p.itemCode == 160020001 && p.textKey == 1001003); // the event post of the title ticket
        }

        // A coupon that the server does not hold goes on to the partner's check, which refuses it: the client says so.
        [Fact]
        public void ACouponThatNobodyHoldsIsRefused()
        {
            Assert.Equal("사용할 수 없는 쿠폰입니다.", UseACoupon("NOSUCHCOUPON"));
        }

        // The information tab's coupon button, the coupon typed and sent: the message the client shows (the window closed after).
        string UseACoupon(string serial)
        {
            TheSettingWindow().GetComponentInChildren<EodUISettingInformationTab>().OnClickCouponInput();
            Assert.Equal(eStatePosition.CouponInputWindow, EodStateManager.Get.GetNowState());
            var coupon = Unit<EodUICouponInputWindow>("CouponInputWindow");
            TypeIn(coupon.inputCoupon, serial);
            coupon.OnClickOK();
            Assert.True(RunUntil(() => EodStateManager.Get.GetNowState() == eStatePosition.OkMessageButton));
            string shown = EodUISystemMessage.Get.messageLabel.text;
            EodUISystemMessage.Get.OnOK();
            EodStateManager.Get.OutState();
            return shown;
        }

        // The account's withdrawal: asked and confirmed, the server deletes the account, the client says so and quits at the OK.
        [Fact]
        public void TheAccountIsWithdrawnFromTheInformationTabAndTheGameQuits()
        {
            var tab = TheSettingWindow().GetComponentInChildren<EodUISettingInformationTab>();
            var id = new CUserAccount();
            Assert.True(EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAccountClass, id));
            tab.OnClickGameWithdrawal();
            EodUISystemMessage.Get.OnOK();
            Assert.True(RunUntil(() => EodUISystemMessage.Get.messageLabel.text.StartsWith("계정이 정상적으로 탈퇴되었습니다.")));
            entered = -1;
            EodUISystemMessage.Get.OnOK();
            Assert.True(PlayerLoop.QuitRequested);
            PlayerLoop.QuitRequested = false;
            var check = Ask(Ev<CheckAccountExistanceEvent>(PelveBex.EvilOfDarkness.Protocol.Authentication.CheckAccountExistance.ProtocolCode), r => { r.account = id.strUserID; r.relationType = 1; });
            Assert.False(check.existance);
        }

        // The account tab's Facebook link: the sign-in's stand-in never signs in, so the client says the log-in failed and
        // sends no link; the button stays "not connected".
        [Fact]
        public void LinkingTheAccountToFacebookFailsAtTheSignIn()
        {
            var tab = TheSettingWindow().GetComponentInChildren<EodUISettingAccountTab>();
            Assert.Equal("연결되지 않음", tab.buttonFacebookConnect.buttonLabel.text);
            var relate = Ev<RelateAccountEvent>(PelveBex.EvilOfDarkness.Protocol.Authentication.RelateAccount.ProtocolCode);
            relate.OnTransfer = null;
            tab.OnClickFacebookConnect();
            Assert.Equal("페이스북 로그인에 실패하였습니다.", EodUISystemMessage.Get.messageLabel.text);
            Assert.Null(relate.OnTransfer);
            Assert.True(tab.buttonFacebookConnect.BoxCollider.enabled);
            EodUISystemMessage.Get.OnOK();
            EodStateManager.Get.OutState();
        }

        // The account tab's log-out (its Google button): asked and confirmed, the OK of its message loads the title, whose
        // login screen asks for the terms again.
        [Fact]
        public void TheAccountTabLogsOutToTheTitle()
        {
            var tab = TheSettingWindow().GetComponentInChildren<EodUISettingAccountTab>();
            tab.OnClickGoogleConnect();
            entered = -1;
            EodUISystemMessage.Get.OnOK();
            Assert.Equal("로그아웃 되었습니다. 다시 로그인해주세요.", EodUISystemMessage.Get.messageLabel.text);
            EodUISystemMessage.Get.OnOK();
            Assert.True(RunUntil(() => EodSceneManager.Get.CurrentScene is EodSceneLogin));
            Assert.True(AgreeToTheTerms().gameObject.activeSelf);
        }
    }
}
