using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using Xunit;
using Class = PelveBex.EvilOfDarkness.Define.Character.eClass;

namespace Game.Tests
{
    [Collection("PlayerLoop")]
    public class JewelryTests : RunningClient
    {
        // The lobby's jewelry box on its guardian stone tab: a stone of each GuardianStone row (an ability each) is listed, the
        // first not held (its slot dimmed); selected, the info window names it, and its registry slot pressed tells the player the
        // stone is not held.
        [Fact]
        public void TheJewelryBoxListsTheGuardianStonesAndRefusesOneNotHeld()
        {
            IntoTheLobby();
            if (Character.FindGuardianStone(170101001) != null) return; // made by the other guardian stone test first
            var slot = GuardianStoneTab();
            var slots = Unit<EodUIGuardianStoneItemListPopup>("GuardianStoneItemListPopup").m_guardianStoneItemSlot;
            Assert.Equal(15, slots.Count);
            Assert.Equal(new[] { "수호석", "고통의 수호석", "통제의 수호석" }, new[] { slots[0], slots[1], slots[14] }.Select(s => s.m_labelItemName.text));
            Assert.True(slot.m_hideIcon.activeSelf);
            Assert.False(Unit<EodUIJewelryBoxWindow>("JewelryBoxWindow").GetComponent<EodUIJewelryBoxWindowNoticeStates>().noticeMarks[0].spriteMark.activeSelf);

            slot.OnClickItemSlot();
            var info = Unit<EodUISelectGuardianStoneInfoPopup>("SelectGuardianStoneInfoPopup");
            Assert.Equal("수호석", info.m_labelMainTitle.text);
            info.m_guardianStoneRegistrySlotList[0].OnClickGuardianStoneRegistrySlot();
            Assert.Equal("보유하지 않은 수호석입니다.", EodUISystemMessage.Get.messageLabel.text);
            EodUISystemMessage.Get.OnOK();
            Assert.Equal(eStatePosition.JewelryBox, EodStateManager.Get.GetNowState());
        }

        // The jewelry box on its guardian stone tab: the slot of the first GuardianStone row's stone.
        EodUIGuardianStoneItemSlot GuardianStoneTab()
        {
            Unit<EodUILobby>("Lobby").OnClickJewelryBox();
            Unit<EodUIJewelryBoxWindow>("JewelryBoxWindow").m_tolgleGuardianStoneTab.value = true; // the tab pressed
            return Unit<EodUIGuardianStoneItemListPopup>("GuardianStoneItemListPopup").m_guardianStoneItemSlot[0];
        }

        // A guardian stone from the developer's panel (Host option "cheat": the lobby's item panel, its others tab) is held in the
        // jewelry box; selected, its registry slot pressed puts it in that slot (ToggleGuardianStone), and the box shows it worn.
        [Fact]
        public void AGuardianStoneFromTheDevelopersPanelIsWornInTheJewelryBox()
        {
            var panel = TheDevelopersPanelOn("수호석");
            panel.itemEnhanceSlider.value = 0;
            panel.OnClickEnhaceSlider(); // its level slider, at 0
            panel.OnClickItemCreate();
            Assert.True(RunUntil(() => Character.FindGuardianStone(170101001) != null));
            panel.OnClickClose();

            var slot = GuardianStoneTab();
            Assert.False(slot.m_hideIcon.activeSelf); // held
            slot.OnClickItemSlot();
            var info = Unit<EodUISelectGuardianStoneInfoPopup>("SelectGuardianStoneInfoPopup");
            var toggle = Ev<ToggleGuardianStoneEvent>(eProtocolCode.ToggleGuardianStone);
            info.m_guardianStoneRegistrySlotList[1].OnClickGuardianStoneRegistrySlot();
            int answered = -1;
            var shows = toggle.OnComplete;
            toggle.OnComplete = (result, response) => { answered = result; shows(result, response); };
            Assert.True(RunUntil(() => answered >= 0));

            Assert.Equal(0, answered);
            Assert.Equal(1, (int)Character.FindGuardianStone(170101001).SlotIndex);
            Assert.True(slot.m_EquipInfo.activeSelf);
            Assert.True(info.m_BtnClearGuardinaStone.activeSelf); // the info window offers to take it off
            Assert.Equal(new[] { 170101001, 1 }, PlayerData().playerCharacters.Single(c => c.basicInfo.characterId == Character.CharacterID)
                .basicInfo.equippedGuardianStones.Select(g => new[] { g.typeCode, g.equipSlotIndex }).Single());
            entered = -1; // the worn stone's shield is left to no other test: the next one starts a new player
        }

        static PelveBex.EvilOfDarkness.Data.CharacterInfo Character { get { return EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID); } }
        static int Held(int code) { var held = Character.FindWorthes(code); return held == null ? 0 : held.Count; }

        // The character as the server keeps it, in its answer to the character's selection (its items, its materials).
        PelveBex.EvilOfDarkness.Protocol.Game.SelectPlayerCharacter.Response Server()
        {
            var account = new CAutoLoginAccount();
            Assert.True(EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, account));
            return Ask(Ev<SelectPlayerCharacterEvent>(PelveBex.EvilOfDarkness.Protocol.Game.SelectPlayerCharacter.ProtocolCode),
                r => { r.authenticationNumber = ulong.Parse(account.strAutoLoginNumber); r.characterId = Character.CharacterID; });
        }

        // The character's goods of an item code as the server keeps them.
        int Server(int code) { return Server().materials.Where(m => m.worth.worthCode == code).Sum(m => m.worth.amount); }

        // Ten rune stones drawn in the shop's rune stone tab for 500 gold, then back to the lobby.
        void DrawRuneStones()
        {
            Unit<EodUILobby>("Lobby").OnClickGoodsShop();
            var shop = Unit<EodUIGoodsShop>("GoodsShop");
            Assert.True(RunUntil(() => shop.IsGetShopBuyCountsComplete));
            shop.groupList[(int)EodUIGoodsShop.eGoodsType.Runestone].GetComponentInChildren<EodUIGoodsShopItem>().OnClickPurchaseGacha();
            int held = Held(150101001);
            Answer();
            Assert.True(RunUntil(() => Held(150101001) == held + 10));
            IntoTheLobby();
        }

        // The jewelry box on its rune stone tab: the slots of the Item table's rune stones.
        EodUIRuneStoneItemSlot[] RuneStoneTab()
        {
            Unit<EodUILobby>("Lobby").OnClickJewelryBox();
            Unit<EodUIJewelryBoxWindow>("JewelryBoxWindow").m_tolgleRuneStoneTab.value = true; // the tab pressed
            return Unit<EodUIRuneStoneItemListPopup>("RuneStoneItemListPopup").GetComponentsInChildren<EodUIRuneStoneItemSlot>();
        }

        // Rune stones drawn in the shop are listed on the jewelry box's rune stone tab with their count, its notice mark on until
        // they are seen; one selected and promoted,
        // the server takes five (DefaultValue 1004001) and gives the stone its Item row promotes to, which the result pop-up shows.
        [Fact]
        public void RuneStonesDrawnInTheShopArePromotedInTheJewelryBox()
        {
            IntoTheLobby();
            DrawRuneStones();
            int held = Held(150101001), promoted = Held(150101002);
            var slots = RuneStoneTab();
            Assert.Equal(new[] { held.ToString("#,##0"), promoted.ToString() }, slots.Select(s => s.m_LabelItemCount.text));
            var notice = Unit<EodUIJewelryBoxWindow>("JewelryBoxWindow").GetComponent<EodUIJewelryBoxWindowNoticeStates>().noticeMarks[1].spriteMark;
            Assert.True(notice.activeSelf && slots[0].m_SpriteNewMark.activeSelf); // the stones just drawn are new
            slots[0].m_Toggle.value = true; // the slot pressed
            slots[0].OnToggleItemSlot();
            Assert.False(notice.activeSelf); // seen
            Unit<EodUISelectRuneStoneInfoPopup>("SelectRuneStoneInfoPopup").OnClickItemPromote();
            EodUIRuneStonePromotionResultPopup result = null;
            Assert.True(RunUntil(() => (result = Unit<EodUIRuneStonePromotionResultPopup>("RuneStonePromotionResultPopup")) != null));

            Assert.Equal(new[] { "상급 용기의 룬스톤", "x1" }, new[] { result.m_LabelItemName.text, result.m_LabelItemCount.text });
            Assert.Equal(new[] { held - 5, promoted + 1 }, new[] { Held(150101001), Held(150101002) });
            Assert.Equal((held - 5).ToString("#,##0"), slots[0].m_LabelItemCount.text);
            Assert.Equal(new[] { held - 5, promoted + 1 }, new[] { Server(150101001), Server(150101002) });
        }

        // The starting weapon's rune list, from its first socket's button in the inventory: the rune stones' slots.
        EodUIRuneStoneItemSlot[] WeaponsRuneList(out EodUIInvenSelectItemInfo info)
        {
            Unit<EodUILobby>("Lobby").OnClickItemInventory();
            var inventory = Unit<EodUIItemInventory>("ItemInventory");
            EodUIItemInventorySlot weapon = null;
            Assert.True(RunUntil(() => (weapon = inventory.m_InvenItemSlotList.SingleOrDefault(s => s.m_itemInfo.GeneralTypeCode == 151101001)) != null)); // the weapon tab, on as the window starts
            weapon.OnClickItem();
            info = inventory.m_InvenSelectItemInfo;
            info.OnClickFirstRuneStoneButton();
            return Unit<EodUIRuneStoneItemListPopup>("RuneStoneItemListPopup").GetComponentsInChildren<EodUIRuneStoneItemSlot>();
        }

        // A rune stone drawn in the shop set into the starting weapon's first socket: the weapon's socket button lists the rune
        // stones, one's detail window equips it and its equip pop-up confirms; the server puts it in the socket and takes it from
        // the goods, and the weapon shows it in its first socket.
        [Fact]
        public void ARuneStoneIsSetIntoTheWeaponsFirstSocket()
        {
            IntoTheLobby();
            if (Held(150101001) == 0) DrawRuneStones();
            int held = Held(150101001);
            EodUIInvenSelectItemInfo info;
            WeaponsRuneList(out info)[0].OnClickItemSlot();
            Unit<EodUIRuneStoneDetailInfoPopup>("RuneStoneDetailInfoPopup").OnClickEquip();
            var equip = Ev<EquipRuneStoneEvent>(eProtocolCode.EquipRunestone);
            Unit<EodUIRuneStoneEquipPopup>("RuneStoneEquipPopup").OnClickEquip();
            int code = 0;
            var shows = equip.OnComplete;
            equip.OnComplete = (result, response) => { Assert.Equal(0, result); code = response.equippedRunestoneCode; shows(result, response); };
            Assert.True(RunUntil(() => code != 0));

            Assert.Equal(150101001, info.m_itemInfo.SocketOptionList[0].generalCode);
            Assert.Equal("공격력 +10", info.m_LabelRuneOption1Value1.text); // the RuneOptionGroup row's weapon option at its maximum
            Assert.Equal(held - 1, Held(150101001));
            Assert.Equal(held - 1, Server(150101001));
            var weapon = Server().itemInventory.Single(i => i.itemId == info.m_itemInfo.ID);
            Assert.Equal(150101001, weapon.runestoneSocket1);
        }

        // The promoted rune stone, held fewer than five times, cannot be promoted again: the window tells the player so and offers
        // the shop; nothing is asked of the server.
        [Fact]
        public void ARuneStoneHeldFewerThanFiveTimesIsNotPromoted()
        {
            IntoTheLobby();
            var slot = RuneStoneTab().Single(s => s.ItemData.generalTypeCode == 150101002);
            Assert.True(Held(150101002) < 5);
            slot.m_Toggle.value = true; // the slot pressed
            slot.OnToggleItemSlot();
            var promote = Ev<PromoteRuneStoneEvent>(eProtocolCode.PromoteRunestone);
            promote.OnTransfer = null;
            Unit<EodUISelectRuneStoneInfoPopup>("SelectRuneStoneInfoPopup").OnClickItemPromote();
            Assert.Equal("승급할 룬스톤이 부족합니다. 상점으로 가시겠습니까?", EodUISystemMessage.Get.messageLabel.text);
            Assert.Null(promote.OnTransfer);
        }

        // The lobby's avatar button opens the inventory's avatar window on the Avatar rows of the character's class: the slot of one.
        EodUIAvatarItemSlot AvatarSlot(int code)
        {
            Unit<EodUILobby>("Lobby").OnClickAvatar();
            var avatars = Unit<EodUIItemInventory>("ItemInventory").m_AvatarItemPopup;
            return avatars.m_WeaponItemSlotList.Concat(avatars.m_HelmetItemSlotList).Single(a => a.m_AvatarTabel.avatarIndex == code);
        }

        // The info window of an avatar's slot, the slot pressed.
        EodUIAvatarInfoPopup AvatarInfo(EodUIAvatarItemSlot slot)
        {
            slot.OnClickAvatarItem();
            return Unit<EodUIItemInventory>("ItemInventory").m_AvatarItemPopup.m_AvatarInfoPopup;
        }

        // A toggle of the avatar's wearing, its answer awaited.
        void Toggle(System.Action press)
        {
            var toggle = Ev<ToggleAvatarItemEvent>(eProtocolCode.ToggleAvatarItem);
            int answered = -1;
            press();
            var shows = toggle.OnComplete;
            toggle.OnComplete = (result, response) => { answered = result; shows(result, response); };
            Assert.True(RunUntil(() => answered >= 0));
            Assert.Equal(0, answered);
        }

        const int Sword = 190101001, Helm = 190102001; // the Berserker's Avatar rows: a sword for 1,000 gold, a helm for 3,000 gems (the other classes' 100,000 on a class)

        PelveBex.EvilOfDarkness.Protocol.Common.Data.AvatarItem[] Worn()
        {
            return PlayerData().playerCharacters.Single(c => c.basicInfo.characterId == Character.CharacterID).basicInfo.equippedAvatarItems;
        }

        // The avatar window of each class (a character of each made in the character window, the Berserker's last) lists the
        // class's avatars, its weapon and helm, not held; the weapon (the Berserker's a sword) bought for 1,000 gold is worn at
        // once, then taken off and worn again from its info window; the server takes the gold and keeps what is worn.
        [Fact]
        public void EachClassesAvatarIsBoughtWornTakenOffAndWornAgain()
        {
            entered = -1; // a new player, with the gold the other tests spend
            var weapons = new Dictionary<Class, string> { { Class.DemonHunter, "데몬헌터의 의식무기" }, { Class.Archon, "아콘의 의식무기" }, { Class.Berserker, "광전사의 의식검" } };
            foreach (var playable in weapons.Keys)
            {
                AsTheClass(playable);
                int weapon = Sword + 100000 * (int)playable; // the class's Avatar rows: 1901..., 1902..., 1903...
                var slot = AvatarSlot(weapon);
                var avatars = Unit<EodUIItemInventory>("ItemInventory").m_AvatarItemPopup;
                Assert.Equal(new[] { weapon, Helm + 100000 * (int)playable }, avatars.m_WeaponItemSlotList.Concat(avatars.m_HelmetItemSlotList).Select(a => a.m_AvatarTabel.avatarIndex));
                Assert.Equal(new[] { "미보유", "1000" }, new[] { slot.m_LabelPossessionState.text, slot.m_LabelItemPrice.text });
                int gold = Character.GetWorthesItemCount(eEquipType.Gold);
                var info = AvatarInfo(slot);
                Assert.Equal(weapons[playable], info.m_LabelItemName.text);
                info.OnClickBuyItem();
                Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
                EodUIConsumeMessage.Get.OnOK(); // the price confirmed
                Assert.True(RunUntil(() => Character.FindAvatarGeneralCode(weapon) != null));
                Assert.Equal(new[] { "", "착용중", "Lv.0" }, new[] { slot.m_LabelPossessionState.text, slot.m_LabelEquipState.text, slot.m_labelAvatarEnchantLevel.text });
                Assert.Equal(gold - 1000, Character.GetWorthesItemCount(eEquipType.Gold));
                Assert.Equal(weapon, Worn().Single().avatarItemCode);

                Toggle(AvatarInfo(slot).OnClickClearItem);
                Assert.Equal("", slot.m_LabelEquipState.text);
                Assert.Empty(Worn());
                Toggle(AvatarInfo(slot).OnClickEquipItem);
                Assert.Equal("착용중", slot.m_LabelEquipState.text);
                Assert.True(Character.FindAvatarGeneralCode(weapon).IsEquipCheck);
                Assert.Equal(weapon, Worn().Single().avatarItemCode);
            }
        }

        // Five enchant scrolls drawn in the shop's other tab enhance the sword avatar from its info window: its enchant pop-up
        // confirmed, the server takes three (AvatarUpgrade weight 1 x AvatarEnchantType's 3) and raises it a level (a sure success
        // of one level, the option by 2), and the result window shows it. With 27 more (made on the developer's panel) it is enhanced
        // level by level, by the AvatarEnchantType row of each, to the Avatar row's top, 10; there the enchant button says so (text
        // 53) and asks nothing of the server.
        [Fact]
        public void TheSwordAvatarIsEnhancedWithScrollsDrawnInTheShop()
        {
            EachClassesAvatarIsBoughtWornTakenOffAndWornAgain();
            IntoTheLobby();
            Unit<EodUILobby>("Lobby").OnClickGoodsShop();
            var shop = Unit<EodUIGoodsShop>("GoodsShop");
            Assert.True(RunUntil(() => shop.IsGetShopBuyCountsComplete));
            shop.groupList[(int)EodUIGoodsShop.eGoodsType.Other].GetComponentInChildren<EodUIGoodsShopItem>().OnClickPurchaseGacha();
            Answer();
            Assert.True(RunUntil(() => Held(160005001) == 5));
            IntoTheLobby();

            var info = AvatarInfo(AvatarSlot(Sword));
            Assert.Equal("x 5", info.m_labelNormalEnchantItemCount.text);
            info.OnClickNormalEnchant();
            info.m_avatarEnchantPopup.OnClickOK();
            EodUIAvatarEnchantResult result = null;
            Assert.True(RunUntil(() => (result = Unit<EodUIAvatarEnchantResult>("AvatarEnchantResult")) != null && result.Visible));

            Assert.Equal(new[] { "광전사의 의식검", "Lv.1" }, new[] { result.m_labelAvatarName.text, result.m_labelAvatarUpgradeLevel.text });
            Assert.Equal(2, Held(160005001));
            Assert.Equal(1, Character.FindAvatarGeneralCode(Sword).EnchantLevel);
            var sword = Worn().Single(a => a.avatarItemCode == Sword);
            Assert.Equal(new[] { 1, 7 }, new[] { sword.enhanceLevel, sword.optionAbility });

            var panel = TheDevelopersPanelOn("아바타 강화 주문서");
            panel.inputItemCount.value = "29";
            panel.OnInputItemCount();
            panel.OnClickItemCreate();
            Assert.True(RunUntil(() => Held(160005001) == 29));
            panel.OnClickClose();
            info = AvatarInfo(AvatarSlot(Sword));
            for (int level = 2; level <= 10; level++)
            {
                info.OnClickNormalEnchant();
                info.m_avatarEnchantPopup.OnClickOK();
                Assert.True(RunUntil(() => (result = Unit<EodUIAvatarEnchantResult>("AvatarEnchantResult")) != null && result.Visible && Character.FindAvatarGeneralCode(Sword).EnchantLevel == level));
                Assert.Equal("Lv." + level, result.m_labelAvatarUpgradeLevel.text);
                Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
                result.OnClickResultBack();
                Assert.True(RunUntil(() => EodStateManager.Get.GetNowState() != eStatePosition.AvatarEnchantResult && !EodStateManager.Get.Delay));
            }
            Assert.Equal(2, Held(160005001));
            sword = Worn().Single(a => a.avatarItemCode == Sword);
            Assert.Equal(new[] { 10, 25 }, new[] { sword.enhanceLevel, sword.optionAbility });
            var enhance = Ev<EnhanceAvatarItemEvent>(eProtocolCode.EnhanceAvatarItem);
            enhance.OnTransfer = null;
            info.OnClickNormalEnchant();
            Assert.Equal(eStatePosition.OkMessageButton, EodStateManager.Get.GetNowState());
            Assert.Null(enhance.OnTransfer);
        }

        // The helm avatar costs 3,000 gems, more than the player holds: the consume message's own check refuses it with its message.
        [Fact]
        public void AnAvatarThePlayerCannotPayIsRefused()
        {
            IntoTheLobby();
            AvatarInfo(AvatarSlot(Helm)).OnClickBuyItem();
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            EodUIConsumeMessage.Get.OnOK();
            Assert.Equal("보석이(가) 부족합니다.", EodUISystemMessage.Get.messageLabel.text);
            Assert.Null(Character.FindAvatarGeneralCode(Helm));
        }
    }
}
