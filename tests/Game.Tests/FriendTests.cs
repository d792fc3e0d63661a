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
            window.m_addFriendTab.value = true;
            window.ClickAddFriendTab();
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
            window.ClickGameFriendTab();
            var friends = window.m_gameFriendManager;
            Assert.True(RunUntil(() => friends.m_listGameFriendSlot.Count > 0));
            Assert.Equal(new[] { login.nickname }, friends.m_listGameFriendSlot.Select(s => s.m_labelNickName.text));
            Assert.Equal(login.nickname, window.GameFriends.Single().playerCache.nickname);

            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            window.OnClickGoToBack();
            Assert.True(RunUntil(() => EodStateManager.Get.GetNowState() == eStatePosition.Lobby && Unit<EodUIFriendWindow>("FriendWindow") == null));
        }
    }
}
