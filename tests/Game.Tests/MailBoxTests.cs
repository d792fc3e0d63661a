using System;
using System.Linq;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Game;
using Xunit;

namespace Game.Tests
{
    [Collection("PlayerLoop")]
    public class MailBoxTests : RunningClient
    {
        // Another player, made a friend, sends the player a trophy (a post in the player's box, as the friend window sends it).
        // The lobby's mail box shows it under the trophy tab; its receive-all button asks the server, which adds the trophy
        // and empties the box; the client shows the trophy received and counted, and the tab empty.
        [Fact]
        public void AFriendsTrophyIsReceivedFromTheLobbysMailBox()
        {
            IntoTheLobby();
            ulong mine = MyAuthenticationNumber();
            var login = AnotherPlayer();
            ulong other = login.authenticationNumber;
            Ask(Ev<RequestFriendByNicknameEvent>(RequestFriendByNickname.ProtocolCode), r => { r.authenticationNumber = other; r.nickname = EodDataManager.Get.Nickname; });
            ulong otherUser = Ask(Ev<GetRequestFriendsEvent>(GetRequestFriends.ProtocolCode), r => r.authenticationNumber = mine).requestFriends.Single().userId;
            Ask(Ev<AcceptFriendEvent>(AcceptFriend.ProtocolCode), r => { r.authenticationNumber = mine; r.friendUserId = otherUser; });
            ulong myUser = Ask(Ev<GetFriendsEvent>(GetFriends.ProtocolCode), r => r.authenticationNumber = other).friends.Single().friendUserId;
            Ask(Ev<SendTrophyEvent>(SendTrophy.ProtocolCode), r => { r.authenticationNumber = other; r.friendUserId = myUser; });

            Unit<EodUILobby>("Lobby").OnClickMailBox();
            var box = Unit<EodUIMailBox>("MailBox");
            Assert.True(RunUntil(() => box.gameObject.activeSelf));
            box.toggleTrophyItemTab.value = true; // the trophy tab
            var slot = box.uiTable.GetComponentsInChildren<EodUIMailBoxItem>(true).Single(s => s.gameObject.activeSelf); // the tab's posts shown
            Assert.Equal(login.nickname, slot.labelSenderName.text);
            Assert.Equal("1 / 100", box.labelStorageCount.text);
            int trophy = slot.post.itemCode;
            var character = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            int held = character.FindWorthes(trophy) == null ? 0 : character.FindWorthes(trophy).Count;

            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            var receive = Ev<ReceiveAllPostEvent>(ReceiveAllPost.ProtocolCode);
            Worth[] received = null;
            box.OnClickReceiveAllPost();
            var shown = receive.OnComplete;
            receive.OnComplete = (result, response) => { Assert.Equal(0, result); received = response.worthes; shown(result, response); };
            Assert.True(RunUntil(() => received != null));

            Assert.Equal(new[] { Tuple.Create(trophy, 1) }, received.Select(w => Tuple.Create(w.worthCode, w.amount)));
            Assert.DoesNotContain(Ask(Ev<GetPostsEvent>(GetPosts.ProtocolCode), r => r.authenticationNumber = mine).posts, p => p.itemCode == trophy);
            var popup = Unit<EodUIMailAllReceivePopup>("MailAllReceivePopup");
            Assert.Equal("x1", popup.uiTable.GetComponentsInChildren<EodUIMailReceiveItemIcon>().Single().labelItemCount.text);
            Assert.Equal(held + 1, character.FindWorthes(trophy).Count);
            Assert.True(slot == null); // destroyed
            Assert.Equal("0 / 100", box.labelStorageCount.text);
        }
    }
}
