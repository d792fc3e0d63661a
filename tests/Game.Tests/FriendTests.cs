using System;
using System.Linq;
using PelveBex.EvilOfDarkness.Protocol.Authentication;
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
            // A screen an earlier test left open over the lobby is closed with the back key.
            for (int i = 0; i < 5 && EodStateManager.Get.GetNowState() != eStatePosition.Lobby; i++)
            {
                Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
                EodStateManager.Get.OutState();
                RunUntil(() => false, 2);
            }
            string me = EodDataManager.Get.Nickname;
            var created = Ask(Ev<CreateAccountEvent>(CreateAccount.ProtocolCode), r => { r.relationType = (sbyte)eAccountRelation.Guest; r.account = string.Empty; });
            var login = Ask(Ev<LoginUserByInputEvent>(LoginUserByInput.ProtocolCode), r => { r.account = created.serialCode; r.accountRelation = (sbyte)eAccountRelation.Guest; });
            ulong auth = login.authenticationNumber;
            Ask(Ev<SelectPlayerCharacterEvent>(SelectPlayerCharacter.ProtocolCode), r => { r.authenticationNumber = auth; r.characterClass = (sbyte)eCharacterClass.Berserker; });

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

        static T Ev<T>(eProtocolCode code) { return EodNetworkManager.Get.GetEventHandlerTest<T>(code); }

        // One request sent the way the client's windows send it.
        TRes Ask<TReq, TRes>(NetworkEvent<TReq, TRes> ev, Action<TReq> fill)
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
    }
}
