using System;
using System.Linq;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Game;
using Xunit;

namespace Game.Tests
{
    [Collection("PlayerLoop")]
    public class FriendTests : RunningClient
    {
        // Another player made through the client's network events: an account, its login, a character of the first class.
        // The lobby's friend button opens the friend window; its add-friend tab recommends that player, whose request button
        // asks the server; the other player finds the request in its list and accepts it; the game-friend tab then lists it.
        [Fact]
        public void APlayerAsksARecommendedPlayerToBeFriendsAndTheAcceptedFriendIsListed()
        {
            IntoTheLobby();
            string me = EodDataManager.Get.Nickname;
            var login = AnotherPlayer();
            ulong auth = login.authenticationNumber;

            Unit<EodUILobby>("Lobby").OnClickFriend();
            var window = Unit<EodUIFriendWindow>("FriendWindow");
            Assert.Equal(eStatePosition.FriendMode, EodStateManager.Get.GetNowState());
            window.m_addFriendTab.value = true; // the tab pressed
            var add = window.m_addFriendManager;
            EodUIRecommendationFriendSlot slot = null;
            Assert.True(RunUntil(() => (slot = add.m_listRecommendationFriendSlot.FirstOrDefault(s => s.m_labelNickName.text == login.nickname)) != null));
            Assert.DoesNotContain(add.m_listRecommendationFriendSlot, s => s.m_labelNickName.text == me);
            slot.OnClickProposalFriend();
            Assert.True(RunUntil(() => !add.m_listRecommendationFriendSlot.Contains(slot)));

            // The other player's requests hold the player's; it accepts.
            var asking = Ask(Ev<GetRequestFriendsEvent>(GetRequestFriends.ProtocolCode), r => r.authenticationNumber = auth).requestFriends.Single();
            Assert.Equal(me, asking.nickname);
            Ask(Ev<AcceptFriendEvent>(AcceptFriend.ProtocolCode), r => { r.authenticationNumber = auth; r.friendUserId = asking.userId; });

            // The game-friend tab asks the server for the list (GetFriends) and lists the new friend.
            window.m_gameFriendTab.value = true;
            var friends = window.m_gameFriendManager;
            Assert.True(RunUntil(() => friends.m_listGameFriendSlot.Any(s => s.m_labelNickName.text == login.nickname)));
            Assert.Contains(window.GameFriends, f => f.playerCache.nickname == login.nickname);

            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            window.OnClickGoToBack();
            Assert.True(RunUntil(() => EodStateManager.Get.GetNowState() == eStatePosition.Lobby && Unit<EodUIFriendWindow>("FriendWindow") == null));
        }

        // Another player made the player's friend (its request accepted); the lobby's friend window opens on its game-friend tab
        // (its tabs wired in its prefab), that friend's slot shown.
        EodUIGameFriendSlot NewFriendsSlot(out EodUIFriendWindow window)
        {
            ulong mine = MyAuthenticationNumber();
            var login = AnotherPlayer();
            Ask(Ev<RequestFriendByNicknameEvent>(RequestFriendByNickname.ProtocolCode), r => { r.authenticationNumber = login.authenticationNumber; r.nickname = EodDataManager.Get.Nickname; });
            ulong other = Ask(Ev<GetRequestFriendsEvent>(GetRequestFriends.ProtocolCode), r => r.authenticationNumber = mine).requestFriends.Single().userId;
            Ask(Ev<AcceptFriendEvent>(AcceptFriend.ProtocolCode), r => { r.authenticationNumber = mine; r.friendUserId = other; });
            Unit<EodUILobby>("Lobby").OnClickFriend();
            window = Unit<EodUIFriendWindow>("FriendWindow");
            var friends = window.m_gameFriendManager;
            EodUIGameFriendSlot slot = null;
            Assert.True(RunUntil(() => (slot = friends.m_listGameFriendSlot.FirstOrDefault(s => s.m_labelNickName.text == login.nickname)) != null));
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            return slot;
        }

        // A friend's delete button asks to confirm with the day's deletable count (one, given at the day's first lobby entry); OK
        // sends DeleteFriend, the slot goes and the server's list no longer holds it. A second friend's delete the same day is
        // refused with its message.
        [Fact]
        public void AFriendIsDeletedWithTheDaysCountAndASecondDeletionIsRefused()
        {
            IntoTheLobby();
            EodUIFriendWindow window;
            var slot = NewFriendsSlot(out window);
            string nickname = slot.m_labelNickName.text;
            window.OnClickGoToBack();
            Assert.True(RunUntil(() => EodStateManager.Get.GetNowState() == eStatePosition.Lobby));
            var second = NewFriendsSlot(out window);
            slot = window.m_gameFriendManager.m_listGameFriendSlot.Single(s => s.m_labelNickName.text == nickname);
            Assert.Equal(1, EodDataManager.Get.TodayDeletableFriendCount);

            slot.OnClickDelete();
            Assert.Equal(nickname + "님을 친구에서 삭제하시겠습니까? (오늘 1명 삭제 가능)", EodUISystemMessage.Get.messageLabel.text);
            EodUISystemMessage.Get.OnOK();
            Assert.True(RunUntil(() => !window.m_gameFriendManager.m_listGameFriendSlot.Contains(slot)));
            Assert.Equal(0, EodDataManager.Get.TodayDeletableFriendCount);
            var listed = Ask(Ev<GetFriendsEvent>(GetFriends.ProtocolCode), r => r.authenticationNumber = MyAuthenticationNumber()).friends;
            Assert.DoesNotContain(listed, f => f.playerCache.nickname == nickname);

            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            second.OnClickDelete();
            Assert.Equal("오늘은 더 이상 친구를 삭제할 수 없습니다.", EodUISystemMessage.Get.messageLabel.text);
            EodUISystemMessage.Get.OnOK();
            Assert.Contains(second, window.m_gameFriendManager.m_listGameFriendSlot);
        }

        // A friend's equipment button asks for its characters (ViewPlayerCharacter) and opens the friend view window: its
        // nickname, its one class selectable, that class's level and worn weapon; the back button returns to the friend window.
        [Fact]
        public void AFriendsCharacterIsViewedFromTheFriendWindow()
        {
            IntoTheLobby();
            EodUIFriendWindow window;
            var slot = NewFriendsSlot(out window);
            slot.OnClickEquipItem();
            EodUIFriendViewWindow view = null;
            Assert.True(RunUntil(() => (view = Unit<EodUIFriendViewWindow>("FriendViewWindow")) != null && view.gameObject.activeSelf));
            Assert.Equal(eStatePosition.FriendViewWindow, EodStateManager.Get.GetNowState());
            Assert.Equal(slot.m_labelNickName.text, view.labelPlayerNickname.text);
            Assert.Equal(new[] { false, true, true, true }, view.spriteBlockedMasks.Select(m => m.gameObject.activeSelf));
            Assert.True(RunUntil(() => view.labelClassType.text == "버서커")); // the friend's class, on as the window starts
            Assert.Equal("Lv.1", view.labelCharacterLevel.text);
            var weapon = view.gridItemEquipSlot.GetComponentsInChildren<EodUIFriendViewEquipItemSlot>().Single(e => e.SlotEquipType == eEquipType.Weapon);
            Assert.Equal("0", weapon.labelEnhanceLevel.text); // the worn starting weapon
            weapon.OnClickItem();
            var item = Unit<EodUIFriendViewSelectItemInfo>("FriendViewSelectItemInfo");
            Assert.True(item.Visible);
            Assert.Equal(eStatePosition.FriendViewSelectItemInfo, EodStateManager.Get.GetNowState());
            Assert.Equal("0 / " + EodGameDatascriptManager.Get.ItemTable.GetData(151101001).upgradeLimit, item.labelEnhanceLevel.text); // the Berserker's starting axe
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            EodStateManager.Get.OutState(); // the back key closes the item's information
            Assert.False(item.Visible);
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            view.OnClickBack();
            Assert.True(RunUntil(() => Unit<EodUIFriendViewWindow>("FriendViewWindow") == null));
            Assert.Equal(eStatePosition.FriendMode, EodStateManager.Get.GetNowState());
        }

        // The Facebook friends tab while no one is signed in to Facebook: the connect panel, not the list; its connect button
        // tries to sign in and tells the player it failed.
        [Fact]
        public void TheFacebookFriendsTabOffersToConnectAndTellsOfTheFailedSignIn()
        {
            IntoTheLobby();
            Unit<EodUILobby>("Lobby").OnClickFriend();
            var window = Unit<EodUIFriendWindow>("FriendWindow");
            window.m_facebookFriendTab.value = true;
            var tab = window.m_facebookFriendManager;
            Assert.True(tab.gameObject.activeSelf);
            Assert.Equal(new[] { false, true }, new[] { tab.basePanel.gameObject.activeSelf, tab.facebookConnectPanel.gameObject.activeSelf });
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            tab.OnClickFacebookConnect();
            Assert.Equal("페이스북 로그인에 실패하였습니다.", EodUISystemMessage.Get.messageLabel.text);
            EodUISystemMessage.Get.OnOK();
            Assert.False(tab.spriteBackboard.activeSelf);
        }
    }
}
