using System.Linq;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Game;
using Xunit;

namespace Game.Tests
{
    [Collection("PlayerLoop")]
    public class InventoryTests : RunningClient
    {
        // The lobby's inventory, the new character's starting weapon selected, its enhancement pop-up set one step up (level 2)
        // and confirmed: the server raises the weapon two levels for the tables' price, and the client shows the new level and
        // the goods left.
        [Fact]
        public void TheStartingWeaponIsEnhancedTwoLevelsFromTheLobbysInventory()
        {
            IntoTheLobby();
            Unit<EodUILobby>("Lobby").OnClickItemInventory();
            var inventory = Unit<EodUIItemInventory>("ItemInventory");
            inventory.m_WeaponTab.value = true;
            inventory.OnToggleWeaponTab();
            var slot = inventory.m_InvenItemSlotList.Single(s => s.m_itemInfo.GeneralTypeCode == 151101001);
            slot.OnClickItem();
            var info = inventory.m_InvenSelectItemInfo;
            Assert.Equal(151101001, (int)info.m_itemInfo.GeneralTypeCode);
            info.OnClickEnchant();
            var popup = info.m_InvenItemUpgradePopup;
            popup.OnClickStepPlus();
            popup.SetSlideControll(); // the slider's change
            var character = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            int gold = character.GetWorthesItemCount(eEquipType.Gold), essence = character.Worthes.Single(w => w.GeneralTypeCode == 150000101).Count;
            Assert.Equal(new[] { gold.ToString("#,##0"), essence.ToString("#,##0"), "LV.2", "3,750", "11" }, new[] { popup.m_LabelHoldGoldValue.text, popup.m_LabelHoldEssenceValue.text,
                popup.m_LabelDestItemUpgradeLevel.text, popup.m_LabelNeedGoldValue.text, popup.m_LabelNeedEssenceValue.text });

            var enhance = EodNetworkManager.Get.GetEventHandlerTest<EnhanceItemEvent>(eProtocolCode.ItemEnhance);
            int paid = -1;
            popup.OnClickItemUpgrade();
            var shown = enhance.OnComplete;
            enhance.OnComplete = (result, response) => { Assert.Equal(0, result); paid = response.paidMoneyGamePlay; shown(result, response); };
            Assert.True(RunUntil(() => paid >= 0 && inventory.m_InvenWorkResultPopup != null));

            // Levels 1 and 2 of a grade-1 item of value 100: (10 + 20) (upgrade costs) x (int)(1^1.25 x 100 x 1.25) gold and
            // 5 + 6 essence, as the pop-up showed.
            Assert.Equal(3750, paid);
            Assert.Equal(2, (int)info.m_itemInfo.EnhanceLevel);
            Assert.Equal(gold - 3750, character.GetWorthesItemCount(eEquipType.Gold));
            Assert.Equal(essence - 11, character.Worthes.Single(w => w.GeneralTypeCode == 150000101).Count);
            Assert.Equal("2", inventory.m_InvenItemSlotList.Single(s => s.m_itemInfo.GeneralTypeCode == 151101001).m_LabelLevel.text);
            Assert.Equal((gold - 3750).ToString(), Unit<EodUILobby>("Lobby").labelGamePlayMoney.GetComponent<UILabel>().text);
        }

        // The developer's path to items (Host option "cheat", on in the tests' client: the lobby's item panel): the panel's tab,
        // the item's slot by its name, its grade and level sliders (a count typed for goods), made; the item the client adds,
        // its auto-equip offer closed.
        ItemInfo Cheat(string tab, string name, float grade = 0, float level = 0, int count = 1)
        {
            IntoTheLobby();
            var panel = Unit<EodUILobby>("Lobby").GetComponentInChildren<EodUICheatItemCreate>(true);
            panel.OnClickCheatWindow();
            var toggle = panel.transform.Find(tab).GetComponent<UIToggle>();
            toggle.value = true;
            if (tab == "TabWeapon") panel.OnToggleWeapon(toggle); else panel.OnToggleOthers(toggle);
            panel.uiTable.GetComponentsInChildren<EodUICheatItemSlot>().First(s => s.labelItemName.text == name).OnClickItem();
            var character = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            if (tab == "TabOthers")
            {
                panel.inputItemCount.value = count.ToString();
                panel.OnInputItemCount(); // the typed count
                var code = int.Parse(panel.inputReadOnlyTypeCode.value);
                panel.OnClickItemCreate();
                Assert.True(RunUntil(() => character.Worthes.Any(w => w.GeneralTypeCode == code && w.Count == count)));
                panel.OnClickClose();
                return character.Worthes.Single(w => w.GeneralTypeCode == code);
            }
            panel.itemGradeSlider.value = grade;
            panel.OnClickGradeSlider();
            panel.itemEnhanceSlider.value = level;
            panel.OnClickEnhaceSlider();
            int items = character.ItemRack.Count;
            panel.OnClickItemCreate();
            Assert.True(RunUntil(() => character.ItemRack.Count > items && Unit<EodUIItemAutoEquipmentPopup>("ItemAutoEquipmentPopup") != null));
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            Unit<EodUIItemAutoEquipmentPopup>("ItemAutoEquipmentPopup").OnClickClose();
            panel.OnClickClose();
            return character.ItemRack.Last();
        }

        // The lobby's inventory on the item's tab, the item's slot pressed: its information pop-up.
        EodUIItemInventory Inventory(ItemInfo item)
        {
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            var inventory = Unit<EodUIItemInventory>("ItemInventory");
            if (inventory == null || !inventory.Visible) { Unit<EodUILobby>("Lobby").OnClickItemInventory(); inventory = Unit<EodUIItemInventory>("ItemInventory"); }
            switch (item.eTargetInvenType)
            {
                case PelveBex.EvilOfDarkness.TableEnum.eTargetInventoryType.Others: inventory.m_OthersTab.value = true; inventory.OnToggleOthersTab(); break;
                case PelveBex.EvilOfDarkness.TableEnum.eTargetInventoryType.Armor: inventory.m_ArmorTab.value = true; inventory.OnToggleArmorTab(); break;
                default: inventory.m_WeaponTab.value = true; inventory.OnToggleWeaponTab(); break;
            }
            inventory.m_InvenItemSlotList.Single(s => s.m_itemInfo == item).OnClickItem();
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            return inventory;
        }

        EodUIInvenSelectItemInfo Select(ItemInfo item) { return Inventory(item).m_InvenSelectItemInfo; }

        static CharacterInfo Me { get { return EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID); } }

        // The server's character: its worn items and its bag.
        System.Tuple<PelveBex.EvilOfDarkness.Protocol.Common.Data.PlayerCharacter, PelveBex.EvilOfDarkness.Protocol.Common.Data.EquipmentItem[]> Server()
        {
            var account = new CAutoLoginAccount();
            Assert.True(EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, account));
            ulong auth = ulong.Parse(account.strAutoLoginNumber), id = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).CharacterID;
            var player = Ask(Ev<GetPlayerDataEvent>(eProtocolCode.GetPlayerData), r => r.authenticationNumber = auth);
            var bag = Ask(Ev<GetItemInventoryEvent>(eProtocolCode.GetItemInventory), r => { r.authenticationNumber = auth; r.characterId = id; });
            return System.Tuple.Create(player.playerCharacters.Single(c => c.basicInfo.characterId == id), bag.items);
        }

        // An Iron Axe from the developer's panel, selected in the inventory and worn: the starting weapon goes back to the bag on
        // the server and in the list; the axe taken off again is back in the bag, and its pop-up offers to wear it.
        [Fact]
        public void AnAxeIsWornAndTakenOffFromTheInventory()
        {
            var axe = Cheat("TabWeapon", "강철 도끼");
            var info = Select(axe);
            Assert.True(info.m_BtnItemEquip.activeSelf);
            info.OnClickInvenItemEquip();
            Assert.True(RunUntil(() => axe.IsEquipCheck));
            var server = Server();
            Assert.Equal(axe.ID, server.Item1.basicInfo.equippedItems.Single(i => i.equipType == (sbyte)eEquipType.Weapon).itemId);
            Assert.Contains(server.Item2, i => i.itemCode == 151101001 && i.equipType == 0);
            Assert.True(Unit<EodUIItemInventory>("ItemInventory").m_InvenItemSlotList.First().m_itemInfo == axe); // worn items first

            info = Select(axe);
            Assert.True(info.m_BtnItemClear.activeSelf);
            info.OnClickInvenItemClear();
            Assert.True(RunUntil(() => !axe.IsEquipCheck));
            Assert.Contains(Server().Item2, i => i.itemId == axe.ID && i.equipType == 0);
            Assert.True(Select(axe).m_BtnItemEquip.activeSelf);
        }

        // A new axe locked from its pop-up's lock icon: the server keeps it locked, the pop-up offers no sale, and a sale is
        // refused with its message; unlocked again, the sale is offered.
        [Fact]
        public void AnAxeIsLockedAndUnlockedFromItsPopUp()
        {
            var axe = Cheat("TabWeapon", "강철 도끼");
            var info = Select(axe);
            info.OnClickLockIcon();
            Assert.True(RunUntil(() => axe.IsLock));
            Assert.True(info.m_SpriteBtnLockActive.activeSelf);
            Assert.False(info.m_BtnItemItemSale.activeSelf);
            Assert.True(Server().Item2.Single(i => i.itemId == axe.ID).locked);
            info.OnClickInvenItemItemSale();
            Assert.Equal("잠긴 아이템은 판매할 수 없습니다.", EodUISystemMessage.Get.messageLabel.text);
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            EodUISystemMessage.Get.OnOK();

            info.OnClickLockIcon();
            Assert.True(RunUntil(() => !axe.IsLock));
            Assert.False(info.m_SpriteBtnLockActive.activeSelf);
            Assert.True(info.m_BtnItemItemSale.activeSelf);
            Assert.False(Server().Item2.Single(i => i.itemId == axe.ID).locked);
        }

        // A new axe sold from its pop-up: the sale pop-up's slider at its one axe shows the Item table's price, 500 gold; the
        // sale takes the axe from the bag and adds the price to the gold, on the server and in the lobby.
        [Fact]
        public void AnAxeIsSoldFromItsPopUp()
        {
            var axe = Cheat("TabWeapon", "강철 도끼");
            int gold = Me.GetWorthesItemCount(eEquipType.Gold), held = Server().Item1.worthCore.moneyGamePlay;
            var inventory = Inventory(axe);
            inventory.m_InvenSelectItemInfo.OnClickInvenItemItemSale();
            var popup = inventory.m_InvenSingleSalesPopup;
            popup.m_SlideController.value = 1f;
            popup.SetSlideControll(); // the slider's change
            Assert.Equal("500", popup.m_LabelSalesPrice.text);
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            popup.OnClickItemSales();
            Assert.True(RunUntil(() => !Me.ItemRack.Contains(axe) && inventory.m_InvenSingleSalesPopup == null));
            Assert.Equal(gold + 500, Me.GetWorthesItemCount(eEquipType.Gold));
            Assert.Equal(held + 500, Server().Item1.worthCore.moneyGamePlay);
            Assert.DoesNotContain(Server().Item2, i => i.itemId == axe.ID);
            Assert.DoesNotContain(inventory.m_InvenItemSlotList, s => s.m_itemInfo == axe);
        }

        // Two superior axes (the grade slider's second grade) sold at once: the inventory's sale of several, the weapons of
        // the second grade ticked, the reward their two prices; the server takes both. With nothing ticked, its message.
        [Fact]
        public void TwoSuperiorAxesAreSoldAtOnce()
        {
            var axes = new[] { Cheat("TabWeapon", "강철 도끼", 1f), Cheat("TabWeapon", "강철 도끼", 1f) };
            Assert.All(axes, a => Assert.Equal(151101003, (int)a.GeneralTypeCode));
            int gold = Me.GetWorthesItemCount(eEquipType.Gold), held = Server().Item1.worthCore.moneyGamePlay;
            var inventory = Inventory(axes[0]);
            EodStateManager.Get.OutState(); // the axe's pop-up closed
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            inventory.OnClickMultiSell();
            var popup = inventory.m_InvenMultiSalesPopup;
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            popup.OnClickItemSales();
            Assert.Equal("판매할 아이템을 선택하세요.", EodUISystemMessage.Get.messageLabel.text);
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            EodUISystemMessage.Get.OnOK();

            popup.OnClickCatagoryToggles(); // the weapon category, set by the tab
            var superior = popup.m_GradeItemSlots.Single(g => g.gradeValue == 2);
            superior.toggle.value = true;
            superior.OnToggleSelect();
            Assert.Equal("1,600", popup.m_LabelBtnItemSalesReward.text);
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            popup.OnClickItemSales();
            Assert.True(RunUntil(() => axes.All(a => !Me.ItemRack.Contains(a)) && inventory.m_InvenMultiSalesPopup == null));
            Assert.Equal(gold + 1600, Me.GetWorthesItemCount(eEquipType.Gold));
            Assert.Equal(held + 1600, Server().Item1.worthCore.moneyGamePlay);
        }

        // Iron ore from the developer's panel (5 of them), sold 3 from the inventory's others tab: the goods' sale pop-up,
        // its slider at 3, 30 gold; 2 ore left on the server and in the list.
        [Fact]
        public void IronOreIsSoldFromTheOthersTab()
        {
            var ore = Cheat("TabOthers", "철광석", count: 5);
            int gold = Me.GetWorthesItemCount(eEquipType.Gold), held = Server().Item1.worthCore.moneyGamePlay;
            var inventory = Inventory(ore);
            inventory.m_InvenSelectOthersItemInfo.OnClickSales();
            var popup = inventory.m_InvenSingleSalesPopup;
            popup.m_SlideController.value = 0.6f;
            popup.SetSlideControll();
            Assert.Equal(new[] { "3", "30" }, new[] { popup.m_LabelSalesCountValue.text, popup.m_LabelSalesPrice.text });
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            popup.OnClickItemSales();
            Assert.True(RunUntil(() => ore.Count == 2 && inventory.m_InvenSingleSalesPopup == null));
            Assert.Equal(gold + 30, Me.GetWorthesItemCount(eEquipType.Gold));
            Assert.Equal(held + 30, Server().Item1.worthCore.moneyGamePlay);
        }

        // A new axe made at level 5, decomposed from its pop-up: the enhanced item's confirmation, then the ItemDecompose row's
        // essence, 1 and (int)(5^1.7 x 1.25) = 19 more; the result pop-up shows the 20 essence, the axe leaves the bag.
        [Fact]
        public void AnEnhancedAxeIsDecomposedIntoEssence()
        {
            var axe = Cheat("TabWeapon", "강철 도끼", level: 0.25f);
            Assert.Equal(5, (int)axe.EnhanceLevel);
            int essence = Me.FindWorthes(150000101).Count;
            var inventory = Inventory(axe);
            inventory.m_InvenSelectItemInfo.OnClickDecomposition();
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            inventory.m_InvenSelectItemInfo.m_InvenSingleDecompositionPopup.OnClickItemDecomposition();
            Assert.Equal("+5 강화된 아이템입니다. 분해하시겠습니까?", EodUISystemMessage.Get.messageLabel.text);
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            EodUISystemMessage.Get.OnOK();
            Assert.True(RunUntil(() => inventory.m_InvenWorkResultPopup != null));
            Assert.Equal(new[] { "분해 성공", "20" }, new[] { inventory.m_InvenWorkResultPopup.m_LabelResultTitle.text, inventory.m_InvenWorkResultPopup.m_ItemInfo.Count.ToString() });
            Assert.Equal(essence + 20, Me.FindWorthes(150000101).Count);
            Assert.DoesNotContain(Server().Item2, i => i.itemId == axe.ID);
            Assert.True(RunUntil(() => EodStateManager.Get.GetNowState() == eStatePosition.InvenWorkResultPopup && !EodStateManager.Get.Delay));
            inventory.m_InvenWorkResultPopup.OnClickOK();
        }

        // The worn body armor's pop-up: its decomposition is refused with its message.
        [Fact]
        public void AWornArmorIsNotDecomposed()
        {
            IntoTheLobby();
            var body = Me.ItemRack.Single(i => i.IsEquipCheck && i.EquipType == eEquipType.Body);
            Inventory(body).m_InvenSelectItemInfo.OnClickDecomposition();
            Assert.Equal("착용 중인 아이템은 분해할 수 없습니다.", EodUISystemMessage.Get.messageLabel.text);
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            EodUISystemMessage.Get.OnOK();
            Assert.Contains(Server().Item1.basicInfo.equippedItems, i => i.itemId == body.ID);
        }

        // Two superior axes decomposed at once: the inventory's decomposition of several, the second grade's weapons ticked;
        // the server takes both for 1 essence each.
        [Fact]
        public void TwoSuperiorAxesAreDecomposedAtOnce()
        {
            var axes = new[] { Cheat("TabWeapon", "강철 도끼", 1f), Cheat("TabWeapon", "강철 도끼", 1f) };
            int essence = Me.FindWorthes(150000101).Count;
            var inventory = Inventory(axes[0]);
            EodStateManager.Get.OutState(); // the axe's pop-up closed
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            inventory.OnClickMultiDecomposition();
            var popup = inventory.m_InvenMultiDecompositionPopup;
            popup.OnClickCatagoryToggles();
            var superior = popup.m_GradeItemSlots.Single(g => g.gradeValue == 2);
            superior.toggle.value = true;
            superior.OnToggleSelect();
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            popup.OnClickItemDecomposition();
            Assert.True(RunUntil(() => inventory.m_InvenWorkResultPopup != null));
            Assert.Equal(2, inventory.m_InvenWorkResultPopup.m_ItemInfo.Count);
            Assert.Equal(essence + 2, Me.FindWorthes(150000101).Count);
            Assert.DoesNotContain(Server().Item2, i => axes.Any(a => a.ID == i.itemId));
            Assert.True(RunUntil(() => EodStateManager.Get.GetNowState() == eStatePosition.InvenWorkResultPopup && !EodStateManager.Get.Delay));
            inventory.m_InvenWorkResultPopup.OnClickOK();
        }

        // The inventory extended twice from its count button: each confirmation names the InvenExtend table's slots before and
        // after and its price in gold (1,000, then 2,000), taken on the server and in the lobby; at the last grade, its message.
        [Fact]
        public void TheInventoryIsExtendedToItsLastGrade()
        {
            IntoTheLobby();
            Unit<EodUILobby>("Lobby").OnClickItemInventory();
            var inventory = Unit<EodUIItemInventory>("ItemInventory");
            int held = Server().Item1.worthCore.moneyGamePlay, gold = Me.GetWorthesItemCount(eEquipType.Gold);
            foreach (var step in new[] { new { to = 60, price = 1000 }, new { to = 70, price = 2000 } })
            {
                Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
                inventory.OnClickInventoryExtension();
                Assert.Equal(new[] { string.Format("인벤토리를 {0}칸에서 {1}칸으로 확장하시겠습니까?", step.to - 10, step.to), step.price.ToString("#,##0") },
                    new[] { EodUIConsumeMessage.Get.labelContent.text, EodUIConsumeMessage.Get.labelPrice.text });
                Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
                EodUIConsumeMessage.Get.OnOK();
                Assert.True(RunUntil(() => inventory.labelInvenCount.text.EndsWith("/" + step.to)));
                held -= step.price;
                gold -= step.price;
                Assert.Equal(held, Server().Item1.worthCore.moneyGamePlay);
                Assert.Equal(gold, Me.GetWorthesItemCount(eEquipType.Gold));
            }
            Assert.Equal(2, Server().Item1.detailInfo.itemInventoryExtensionGrade);
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            inventory.OnClickInventoryExtension();
            Assert.Equal("더 이상 인벤토리를 확장할 수 없습니다.", EodUISystemMessage.Get.messageLabel.text);
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            EodUISystemMessage.Get.OnOK();
        }
    }
}
