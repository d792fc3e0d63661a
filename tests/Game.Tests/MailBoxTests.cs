using System;
using System.Linq;
using PelveBex.EvilOfDarkness.Protocol.Authentication;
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
            for (int i = 0; i < 5 && EodStateManager.Get.GetNowState() != eStatePosition.Lobby; i++)
            {
                Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
                EodStateManager.Get.OutState();
                RunUntil(() => false, 2);
            }
            var account = new CAutoLoginAccount();
            Assert.True(EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, account));
            ulong mine = ulong.Parse(account.strAutoLoginNumber);
            var created = Ask(Ev<CreateAccountEvent>(CreateAccount.ProtocolCode), r => { r.relationType = (sbyte)eAccountRelation.Guest; r.account = string.Empty; });
            var login = Ask(Ev<LoginUserByInputEvent>(LoginUserByInput.ProtocolCode), r => { r.account = created.serialCode; r.accountRelation = (sbyte)eAccountRelation.Guest; });
            ulong other = login.authenticationNumber;
            Ask(Ev<SelectPlayerCharacterEvent>(SelectPlayerCharacter.ProtocolCode), r => { r.authenticationNumber = other; r.characterClass = (sbyte)eCharacterClass.Berserker; });
            Ask(Ev<RequestFriendByNicknameEvent>(RequestFriendByNickname.ProtocolCode), r => { r.authenticationNumber = other; r.nickname = EodDataManager.Get.Nickname; });
            ulong otherUser = Ask(Ev<GetRequestFriendsEvent>(GetRequestFriends.ProtocolCode), r => r.authenticationNumber = mine).requestFriends.Single().userId;
            Ask(Ev<AcceptFriendEvent>(AcceptFriend.ProtocolCode), r => { r.authenticationNumber = mine; r.friendUserId = otherUser; });
            ulong myUser = Ask(Ev<GetFriendsEvent>(GetFriends.ProtocolCode), r => r.authenticationNumber = other).friends.Single().friendUserId;
            Ask(Ev<SendTrophyEvent>(SendTrophy.ProtocolCode), r => { r.authenticationNumber = other; r.friendUserId = myUser; });

            Unit<EodUILobby>("Lobby").OnClickMailBox();
            var box = Unit<EodUIMailBox>("MailBox");
            Assert.True(RunUntil(() => box.gameObject.activeSelf));
            box.toggleTrophyItemTab.value = true; // the trophy tab
            var slot = box.uiTable.GetComponentsInChildren<EodUIMailBoxItem>(true).Single();
            Assert.True(slot.gameObject.activeSelf);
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
            Assert.Empty(Ask(Ev<GetPostsEvent>(GetPosts.ProtocolCode), r => r.authenticationNumber = mine).posts);
            var popup = Unit<EodUIMailAllReceivePopup>("MailAllReceivePopup");
            Assert.Equal("x1", popup.uiTable.GetComponentsInChildren<EodUIMailReceiveItemIcon>().Single().labelItemCount.text);
            Assert.Equal(held + 1, character.FindWorthes(trophy).Count);
            Assert.True(slot == null); // destroyed
            Assert.Equal("0 / 100", box.labelStorageCount.text);
        }

        static T Ev<T>(eProtocolCode code) { return EodNetworkManager.Get.GetEventHandlerTest<T>(code); }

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
