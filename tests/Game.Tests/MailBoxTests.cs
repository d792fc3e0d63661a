using System;
using System.Linq;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Authentication;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Game;
using Xunit;

namespace Game.Tests
{
    [Collection("PlayerLoop")]
    public class MailBoxTests : RunningClient
    {
        // Another player, made a friend, sends the player a trophy (a post in the player's box, as the friend window sends it).
        // The lobby's mail box opens on its key tab, which lists none of the player's posts (the trophy, the tutorial's gold);
        // the trophy tab shows the trophy (the slot's remaining-time title and receive button named, texts 21247 and 21051);
        // its receive-all button asks the server, which adds the trophy and takes it from the box; the client shows the trophy
        // received and counted, and the tab empty; the gift box tab still lists the tutorial's gold, which stays in the box.
        [Fact]
        public void AFriendsTrophyIsReceivedFromTheLobbysMailBox()
        {
            IntoTheLobby();
            ulong mine = MyAuthenticationNumber();
            var login = AFriendsTrophy();
            var box = TheMailBox();
            Assert.True(box.toggleKeyItemTab.value);
            Assert.Equal("0 / 100", box.labelStorageCount.text);
            Assert.Empty(Shown(box));
            box.toggleTrophyItemTab.value = true; // the trophy tab
            var slot = Shown(box).Single(); // the tab's posts shown
            Assert.Equal(new[] { login.nickname, "남은 시간", "받기" }, new[] { slot.labelSenderName.text, slot.labelRemainingTime.text, slot.labelBtnReceive.text });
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
            box.toggleGiftBoxTab.value = true;
            Assert.Contains(Shown(box), s => s.post.textKey == PostDefine.TutorialRewardTextKey);
            Assert.Contains(Ask(Ev<GetPostsEvent>(GetPosts.ProtocolCode), r => r.authenticationNumber = mine).posts, p => p.textKey == PostDefine.TutorialRewardTextKey);
        }

        static EodUIMailBoxItem[] Shown(EodUIMailBox box) { return box.uiTable.GetComponentsInChildren<EodUIMailBoxItem>(); }

        // Another player, made a friend, sends the player a trophy (a post in the player's box, as the friend window sends it).
        LoginUserByInput.Response AFriendsTrophy()
        {
            ulong mine = MyAuthenticationNumber();
            var login = AnotherPlayer();
            ulong other = login.authenticationNumber;
            Ask(Ev<RequestFriendByNicknameEvent>(RequestFriendByNickname.ProtocolCode), r => { r.authenticationNumber = other; r.nickname = EodDataManager.Get.Nickname; });
            ulong otherUser = Ask(Ev<GetRequestFriendsEvent>(GetRequestFriends.ProtocolCode), r => r.authenticationNumber = mine).requestFriends.Single().userId;
            Ask(Ev<AcceptFriendEvent>(AcceptFriend.ProtocolCode), r => { r.authenticationNumber = mine; r.friendUserId = otherUser; });
            ulong myUser = Ask(Ev<GetFriendsEvent>(GetFriends.ProtocolCode), r => r.authenticationNumber = other).friends.Single().friendUserId;
            Ask(Ev<SendTrophyEvent>(SendTrophy.ProtocolCode), r => { r.authenticationNumber = other; r.friendUserId = myUser; });
            return login;
        }

        EodUIMailBox TheMailBox()
        {
            Unit<EodUILobby>("Lobby").OnClickMailBox();
            var box = Unit<EodUIMailBox>("MailBox");
            Assert.True(RunUntil(() => box.gameObject.activeSelf));
            return box;
        }

        // A player whose inventory has no free slot (the InvenExtend row's 50, filled with axes made on the developer's path, the
        // lobby's item panel) receives a friend's trophy, a new stack: the receive-all button checks the free slots first, and the
        // overflow pop-up tells the player so; nothing is asked of the server and the post stays; its OK closes it.
        [Fact]
        public void ATrophyIsNotReceivedIntoAFullInventory()
        {
            entered = -1; // a new player, left to no other test with its full inventory
            try
            {
                IntoTheLobby();
                var character = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
                var panel = Unit<EodUILobby>("Lobby").GetComponentInChildren<EodUICheatItemCreate>(true);
                panel.OnClickCheatWindow();
                var weapons = panel.transform.Find("TabWeapon").GetComponent<UIToggle>();
                weapons.value = true;
                panel.OnToggleWeapon(weapons);
                panel.uiTable.GetComponentsInChildren<EodUICheatItemSlot>().First(s => s.labelItemName.text == "강철 도끼").OnClickItem();
                panel.OnClickGradeSlider();
                panel.OnClickEnhaceSlider();
                while (character.GetInventoryResidual() > 0)
                {
                    int items = character.ItemRack.Count;
                    panel.OnClickItemCreate();
                    Assert.True(RunUntil(() => character.ItemRack.Count > items && !EodStateManager.Get.Delay));
                    Unit<EodUIItemAutoEquipmentPopup>("ItemAutoEquipmentPopup")?.OnClickClose();
                }
                panel.OnClickClose();
                AFriendsTrophy();
                var box = TheMailBox();
                box.toggleTrophyItemTab.value = true;
                var receive = Ev<ReceiveAllPostEvent>(ReceiveAllPost.ProtocolCode);
                receive.OnTransfer = null; // a request sent sets its handler
                Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
                box.OnClickReceiveAllPost();

                var popup = Unit<EodUIInvenOverflowPopup>("InvenOverflowPopup");
                Assert.True(popup.Visible);
                Assert.Equal(eStatePosition.InvenOverflowPopup, EodStateManager.Get.GetNowState());
                Assert.Equal(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(230), popup.labelContent.text);
                Assert.Null(receive.OnTransfer);
                Assert.Contains(Ask(Ev<GetPostsEvent>(GetPosts.ProtocolCode), r => r.authenticationNumber = MyAuthenticationNumber()).posts, p => p.itemCode == 160009001);
                Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
                popup.OnClick();
                Assert.Equal(eStatePosition.MailBoxMode, EodStateManager.Get.GetNowState());
            }
            finally { entered = -1; }
        }
    }
}
