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
            EodUIItemInventorySlot slot = null;
            Assert.True(RunUntil(() => (slot = inventory.m_InvenItemSlotList.SingleOrDefault(s => s.m_itemInfo.GeneralTypeCode == 151101001)) != null)); // the weapon tab, on as the window starts
            Assert.True(inventory.m_WeaponTab.value);
            Assert.Null(inventory.GetPlayerEntity().GetComponent<EodEntityInputComponent>()); // the preview built as a UI player, not the lobby's
            slot.OnClickItem();
            var info = inventory.m_InvenSelectItemInfo;
            Assert.Equal(151101001, (int)info.m_itemInfo.GeneralTypeCode);
            info.OnClickEnchant();
            var popup = info.m_InvenItemUpgradePopup;
            popup.OnClickStepPlus();
            var character = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            int gold = character.GetWorthesItemCount(eEquipType.Gold), essence = character.Worthes.Single(w => w.GeneralTypeCode == 150000101).Count;
            Assert.Equal(new[] { gold.ToString("#,##0"), essence.ToString("#,##0"), "LV.2", "3,750", "11" }, new[] { popup.m_LabelHoldGoldValue.text, popup.m_LabelHoldEssenceValue.text,
                popup.m_LabelDestItemUpgradeLevel.text, popup.m_LabelNeedGoldValue.text, popup.m_LabelNeedEssenceValue.text });

            var enhance = EodNetworkManager.Get.GetEventHandlerTest<EnhanceItemEvent>(eProtocolCode.ItemEnhance);
            int paid = -1;
            popup.OnClickItemUpgrade();
            var shown = enhance.OnComplete;
            enhance.OnComplete = (result, response) => { Assert.Equal(0, result); paid = response.paidMoneyGamePlay; shown(result, response); };
            // The result pop-up shown, its state entered as the upgrade's effect ends (EffectAnimationEnd steps back twice).
            Assert.True(RunUntil(() => paid >= 0 && inventory.m_InvenWorkResultPopup != null && EodStateManager.Get.GetNowState() == eStatePosition.InvenWorkResultPopup));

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
            Assert.True(RunUntil(() => inventory.m_InvenItemSlotList.Count > 0)); // the weapon tab, on as the window starts, or the tab pressed before
            switch (item.eTargetInvenType)
            {
                case PelveBex.EvilOfDarkness.TableEnum.eTargetInventoryType.Others: inventory.m_OthersTab.value = true; break;
                case PelveBex.EvilOfDarkness.TableEnum.eTargetInventoryType.Armor: inventory.m_ArmorTab.value = true; break;
                default: inventory.m_WeaponTab.value = true; break;
            }
            inventory.m_InvenItemSlotList.Single(s => s.m_itemInfo == item).OnClickItem();
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            return inventory;
        }

        EodUIInvenSelectItemInfo Select(ItemInfo item) { return Inventory(item).m_InvenSelectItemInfo; }

        // A press the window answers with a message (a refusal or a confirmation): the message shown, then its OK (its cancel
        // where it offers the shop).
        void Told(System.Action press, string message, bool cancel = false)
        {
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            press();
            Assert.Equal(message, EodUISystemMessage.Get.messageLabel.text);
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            if (cancel) EodUISystemMessage.Get.OnCancel(); else EodUISystemMessage.Get.OnOK();
        }

        static CharacterInfo Me { get { return EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID); } }

        // The bag's superior weapons that a sale or decomposition of several takes (not worn, not locked).
        static System.Collections.Generic.IEnumerable<ItemInfo> Superior()
        {
            return Me.ItemRack.Where(i => (int)i.Grade == 2 && !i.IsEquipCheck && !i.IsLock && i.eTargetInvenType == PelveBex.EvilOfDarkness.TableEnum.eTargetInventoryType.Weapon);
        }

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
            Told(() => info.OnClickInvenItemItemSale(), "잠긴 아이템은 판매할 수 없습니다.");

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
        // the second grade ticked, the reward their prices; the server takes them. With nothing ticked, its message.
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
            Told(() => popup.OnClickItemSales(), "아이템을 선택하세요.");

            var superior = popup.m_GradeItemSlots.Single(g => g.gradeValue == 2);
            superior.toggle.value = true;
            superior.OnToggleSelect();
            int price = 800 * Superior().Count(); // the two, and any other superior weapon in the bag
            Assert.Equal(price.ToString("#,##0"), popup.m_LabelBtnItemSalesReward.text);
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            popup.OnClickItemSales();
            Assert.True(RunUntil(() => axes.All(a => !Me.ItemRack.Contains(a)) && inventory.m_InvenMultiSalesPopup == null));
            Assert.Equal(gold + price, Me.GetWorthesItemCount(eEquipType.Gold));
            Assert.Equal(held + price, Server().Item1.worthCore.moneyGamePlay);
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
            Told(() => inventory.m_InvenSelectItemInfo.m_InvenSingleDecompositionPopup.OnClickItemDecomposition(), "+5 강화된 아이템입니다. 분해하시겠습니까?");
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
            Told(() => Inventory(body).m_InvenSelectItemInfo.OnClickDecomposition(), "착용 중인 아이템은 분해할 수 없습니다.");
            Assert.Contains(Server().Item1.basicInfo.equippedItems, i => i.itemId == body.ID);
        }

        // Two superior axes decomposed at once, a lorvitor axe (the starting axe's row, made on the developer's panel) among the
        // first grade's weapons: the inventory's decomposition of several, on the weapon category of the tab with its grades' counts,
        // its box ticked as it opens leaving the lorvitor axe out of the first grade, which is then not ticked; the second grade's
        // weapons ticked (with none, its message); the server takes them for 1 essence each and keeps the lorvitor axe. A new
        // player, left to no other test with its second starting axe.
        [Fact]
        public void TwoSuperiorAxesAreDecomposedAtOnce()
        {
            entered = -1;
            try
            {
                var lorvitor = Cheat("TabWeapon", "광전사의 도끼");
                var axes = new[] { Cheat("TabWeapon", "강철 도끼", 1f), Cheat("TabWeapon", "강철 도끼", 1f) };
                int essence = Me.FindWorthes(150000101).Count, count = Superior().Count();
                var inventory = Inventory(axes[0]);
                EodStateManager.Get.OutState(); // the axe's pop-up closed
                Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
                inventory.OnClickMultiDecomposition();
                var popup = inventory.m_InvenMultiDecompositionPopup;
                var normal = popup.m_GradeItemSlots.Single(g => g.gradeValue == 1);
                var superior = popup.m_GradeItemSlots.Single(g => g.gradeValue == 2);
                Assert.True(RunUntil(() => normal.labelItemCount.text == "0개"));
                Assert.Equal(count + "개", superior.labelItemCount.text);
                Told(() => popup.OnClickItemDecomposition(), "아이템을 선택하세요.");
                normal.toggle.value = true;
                normal.OnToggleSelect();
                Assert.False(normal.toggle.value);
                superior.toggle.value = true;
                superior.OnToggleSelect();
                Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
                popup.OnClickItemDecomposition();
                Assert.True(RunUntil(() => inventory.m_InvenWorkResultPopup != null));
                Assert.Equal(count, inventory.m_InvenWorkResultPopup.m_ItemInfo.Count);
                Assert.Equal(essence + count, Me.FindWorthes(150000101).Count);
                var bag = Server().Item2;
                Assert.DoesNotContain(bag, i => axes.Any(a => a.ID == i.itemId));
                Assert.Contains(bag, i => i.itemId == lorvitor.ID);
                Assert.True(RunUntil(() => EodStateManager.Get.GetNowState() == eStatePosition.InvenWorkResultPopup && !EodStateManager.Get.Delay));
                inventory.m_InvenWorkResultPopup.OnClickOK();
            }
            finally { entered = -1; }
        }

        // A lorvitor axe (the starting axe's row, made on the developer's panel) among the first grade's weapons, the box that leaves
        // the lorvitor grade out (ticked as the sale of several opens: the grade counts none) unticked: the sale of several asks first
        // (text 222), and so does the decomposition of several (text 221); their cancels keep it. A new player, left to no other test
        // with its second starting axe.
        [Fact]
        public void ALorvitorAxeAmongSeveralIsAskedAboutFirst()
        {
            entered = -1;
            try
            {
                var axe = Cheat("TabWeapon", "광전사의 도끼");
                var inventory = Inventory(axe);
                EodStateManager.Get.OutState(); // the axe's pop-up closed
                Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
                inventory.OnClickMultiSell();
                var sale = inventory.m_InvenMultiSalesPopup;
                var normal = sale.m_GradeItemSlots.Single(g => g.gradeValue == 1);
                Assert.True(RunUntil(() => normal.labelItemCount.text == "0개"));
                sale.m_ToggleExceptLorvitorItem.value = false;
                normal.toggle.value = true;
                normal.OnToggleSelect();
                Told(() => sale.OnClickItemSales(), "로르비토르 아이템이 있습니다. 판매하시겠습니까?", cancel: true);
                Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
                sale.OnClickClose();

                Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
                inventory.OnClickMultiDecomposition();
                var decomposition = inventory.m_InvenMultiDecompositionPopup;
                decomposition.m_ToggleExceptLorvitorItem.value = false;
                normal = decomposition.m_GradeItemSlots.Single(g => g.gradeValue == 1);
                normal.toggle.value = true;
                normal.OnToggleSelect();
                Told(() => decomposition.OnClickItemDecomposition(), "로르비토르 아이템이 있습니다. 분해하시겠습니까?", cancel: true);
                Assert.Contains(axe, Me.ItemRack);
                Assert.Contains(Server().Item2, i => i.itemId == axe.ID);
            }
            finally { entered = -1; }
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
            Told(() => inventory.OnClickInventoryExtension(), "더 이상 인벤토리를 확장할 수 없습니다.");
        }

        // Two axes made at their upgrade limit (level 10) composed from the first one's pop-up: the other picked from the list
        // of its grade and level, the confirmation, then the ItemCombine row's superior axe at level 0 in the first one's place,
        // the other gone, for DefaultValue 1003001 x 1^2 = 1,000 gold.
        [Fact]
        public void TwoAxesAtTheirLimitAreComposedIntoASuperiorAxe()
        {
            var axes = new[] { Cheat("TabWeapon", "강철 도끼", level: 0.5f), Cheat("TabWeapon", "강철 도끼", level: 0.5f) };
            int gold = Me.GetWorthesItemCount(eEquipType.Gold), held = Server().Item1.worthCore.moneyGamePlay;
            var inventory = Inventory(axes[0]);
            Assert.True(inventory.m_InvenSelectItemInfo.m_BtnItemComposition.activeSelf);
            inventory.m_InvenSelectItemInfo.OnClickInvenItemComposition();
            var popup = inventory.m_InvenCompositionPopup;
            Assert.Equal("1,000", popup.m_LabelBtnCompositionCostValue.text);
            inventory.m_CompositionItemList.Single(s => s.m_itemInfo == axes[1]).GetComponent<UIToggle>().value = true; // the other axe picked
            Assert.True(RunUntil(() => popup.m_BtnComposition.activeSelf && !EodStateManager.Get.Delay));
            popup.OnClickComposition();
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            EodUISystemMessage.Get.OnOK();
            Assert.True(RunUntil(() => inventory.m_InvenWorkResultPopup != null));
            var made = inventory.m_InvenWorkResultPopup.m_ItemInfo;
            Assert.Equal(new[] { 151101003, 0 }, new[] { (int)made.GeneralTypeCode, (int)made.EnhanceLevel });
            Assert.Equal(axes[0].ID, made.ID);
            Assert.DoesNotContain(axes[1], Me.ItemRack);
            Assert.Equal(gold - 1000, Me.GetWorthesItemCount(eEquipType.Gold));
            Assert.Equal(held - 1000, Server().Item1.worthCore.moneyGamePlay);
            Assert.DoesNotContain(Server().Item2, i => i.itemId == axes[1].ID);
            Assert.True(RunUntil(() => EodStateManager.Get.GetNowState() == eStatePosition.InvenWorkResultPopup && !EodStateManager.Get.Delay));
            inventory.m_InvenWorkResultPopup.OnClickOK();
            EodStateManager.Get.OutState(); // the composition's list closed
        }

        // A new player's helm taken off from the armour tab, and its body armour and helm enhanced to their limit, level 10 (gold and
        // essence made on the developer's panel), beside an axe made at its limit: on the weapon tab, the worn body armour's
        // composition, from its equipment slot, sets the armour tab, whose list offers the helm of its grade and level, not the axe.
        [Fact]
        public void AnArmoursCompositionOffersArmourNotTheAxe()
        {
            entered = -1; // its armour left to no other test
            try
            {
                Cheat("TabOthers", "골드", count: 1000000);
                Cheat("TabOthers", "정수", count: 1000);
                var axe = Cheat("TabWeapon", "강철 도끼", level: 0.5f);
                var body = Me.ItemRack.Single(i => i.IsEquipCheck && i.EquipType == eEquipType.Body);
                var helm = Me.ItemRack.Single(i => i.IsEquipCheck && i.EquipType == eEquipType.Head);
                var inventory = Inventory(helm);
                Assert.Contains(inventory.m_InvenItemSlotList, s => s.m_itemInfo == body); // the armour tab lists the armour
                inventory.m_InvenSelectItemInfo.OnClickInvenItemClear();
                Assert.True(RunUntil(() => !helm.IsEquipCheck));
                foreach (var armour in new[] { body, helm })
                {
                    var info = Select(armour);
                    info.OnClickEnchant();
                    info.m_InvenItemUpgradePopup.m_SlideController.value = 1f; // the slider at the limit
                    Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
                    info.m_InvenItemUpgradePopup.OnClickItemUpgrade();
                    Assert.True(RunUntil(() => (int)armour.EnhanceLevel == 10 && EodStateManager.Get.GetNowState() == eStatePosition.InvenWorkResultPopup && !EodStateManager.Get.Delay));
                    inventory.m_InvenWorkResultPopup.OnClickOK();
                }

                inventory.m_WeaponTab.value = true;
                Assert.Contains(inventory.m_InvenItemSlotList, s => s.m_itemInfo == axe);
                Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
                inventory.m_InvenEquipItemManager.GetComponentsInChildren<EodUIInventoryEquipItemSlot>().Single(s => s.m_ItemInfo == body).OnClickEquipItemSlot();
                inventory.m_InvenSelectItemInfo.OnClickInvenItemComposition();
                Assert.True(inventory.m_ArmorTab.value);
                Assert.Equal(new[] { helm }, inventory.m_CompositionItemList.Select(s => s.m_itemInfo));
            }
            finally { entered = -1; }
        }

        // An axe at its upgrade limit promoted from its pop-up: without the 5 weapon promotion stones it needs (DefaultValue
        // 1003003 x 2^0), its message; with 5 made on the developer's panel, it becomes its promotionItemCode, the superior axe,
        // for the stones and 1003002 x 1^2 = 2,000 gold.
        [Fact]
        public void AnAxeAtItsLimitIsPromotedWithItsStones()
        {
            var axe = Cheat("TabWeapon", "강철 도끼", level: 0.5f);
            var info = Select(axe);
            info.OnClickInvenItemPromotion();
            var popup = info.m_InvenPromotionPopup;
            Assert.Equal(new[] { "5", "2,000" }, new[] { popup.m_LabelNeedPromotionItemValue.text, popup.m_LabelNeedGoldValue.text });
            Told(() => popup.OnClickItemPromotion(), "승급에 필요한 재료가 부족합니다.");
            EodStateManager.Get.OutState(); // the promotion pop-up
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            EodStateManager.Get.OutState(); // the axe's pop-up
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            EodStateManager.Get.OutState(); // the inventory

            var stones = Cheat("TabOthers", "무기 승급석", count: 5);
            int gold = Me.GetWorthesItemCount(eEquipType.Gold), held = Server().Item1.worthCore.moneyGamePlay;
            var inventory = Inventory(axe);
            inventory.m_InvenSelectItemInfo.OnClickInvenItemPromotion();
            popup = inventory.m_InvenSelectItemInfo.m_InvenPromotionPopup;
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            popup.OnClickItemPromotion();
            Assert.True(RunUntil(() => inventory.m_InvenWorkResultPopup != null));
            var made = inventory.m_InvenWorkResultPopup.m_ItemInfo;
            Assert.Equal(new[] { 151101003, 0 }, new[] { (int)made.GeneralTypeCode, (int)made.EnhanceLevel });
            Assert.Equal("승급 성공", inventory.m_InvenWorkResultPopup.m_LabelResultTitle.text);
            Assert.Equal(0, stones.Count);
            Assert.Equal(gold - 2000, Me.GetWorthesItemCount(eEquipType.Gold));
            Assert.Equal(held - 2000, Server().Item1.worthCore.moneyGamePlay);
            Assert.Equal(151101003, Server().Item2.Single(i => i.itemId == axe.ID).itemCode);
            Assert.True(RunUntil(() => EodStateManager.Get.GetNowState() == eStatePosition.InvenWorkResultPopup && !EodStateManager.Get.Delay));
            inventory.m_InvenWorkResultPopup.OnClickOK();
        }

        // A new axe's random option (OptionItemRandom group 1) changed from its pop-up: the option picked, its description read,
        // the change for gems refused for want of them (the RandomOptionChange row asks 100,000), then paid in gold (500): three
        // candidates of the group's other options; one chosen takes the option's place, on the server too.
        [Fact]
        public void AnAxesRandomOptionIsChangedForGold()
        {
            var axe = Cheat("TabWeapon", "강철 도끼");
            var option = axe.RandomOptionList.Single();
            var info = Select(axe);
            Assert.True(info.m_BtnOptionChange.activeSelf);
            info.OnClickOptionChange();
            var popup = Unit<EodUIInvenOptionChangePopup>("InvenOptionChangePopup");
            var assigned = popup.m_UITableAssignedOption.GetComponentsInChildren<EodUIInvenOptionChangeSlot>().Single();
            assigned.GetComponent<UIToggle>().value = true;
            popup.OnClickOptionDescription(); // the description pop-up
            var description = Unit<EodUIInvenOptionDescriptionPopup>("InvenOptionDescriptionPopup");
            Assert.Equal("옵션 변경 안내", description.labelTitleName.text);
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            description.OnClickClose();
            Told(() => popup.OnClickOptionChangeByGem(), "보석이 부족합니다. 상점으로 이동하시겠습니까?", cancel: true);

            int gold = Me.GetWorthesItemCount(eEquipType.Gold), held = Server().Item1.worthCore.moneyGamePlay;
            popup.OnClickOptionChangeByGold();
            Assert.True(RunUntil(() => axe.OptionChangeNominates.Count == 3 && popup.m_btnOptionSelect.activeSelf));
            Assert.Equal(gold - 500, Me.GetWorthesItemCount(eEquipType.Gold));
            Assert.Equal(held - 500, Server().Item1.worthCore.moneyGamePlay);
            var candidate = popup.m_UITableChangeOption.GetComponentsInChildren<EodUIInvenOptionChangeSlot>().First(s => s.OptionData.optionDivision != option.optionDivision);
            candidate.GetComponent<UIToggle>().value = true;
            popup.OnClickOptionSelect();
            Assert.True(RunUntil(() => axe.RandomOptionList.Single().optionDivision == candidate.OptionData.optionDivision));
            Assert.Equal((float)candidate.OptionData.value, (float)axe.RandomOptionList.Single().value);
            var server = Server().Item2.Single(i => i.itemId == axe.ID).randomOptions.Single();
            Assert.Equal(new[] { (float)candidate.OptionData.optionDivision, (float)candidate.OptionData.value }, new[] { (float)server.divisionCode, server.value });
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            popup.OnClickClose();
        }

        // Two healing potions crafted in the lobby's craft window from 4 iron ore made on the developer's panel: the potion tab, its
        // recipe (CraftItem row 1: 2 ore and 100 gold a potion, always made), the slider at its most, 2, the ore's slot showing the 4
        // needed (the row's need type 1, a material counted for the craft): the ore and 200 gold taken, 2 potions held, as the
        // result pop-up says. The owned-materials button lists the materials held (the essence a character starts with and the ore),
        // and after the craft the essence alone. With no ore left (the slot showing a potion's 2), the craft is refused with its
        // message; the ore's slot lists where it is got (its Item row's routes: the dungeon and the elite dungeon), and the elite's
        // go walks the hero to the elite dungeon's waypoint, where the elite window opens.
        [Fact]
        public void TwoHealingPotionsAreCraftedFromIronOre()
        {
            var ore = Cheat("TabOthers", "철광석", count: 4);
            int potions = Me.FindWorthes(160101001)?.Count ?? 0, gold = Me.GetWorthesItemCount(eEquipType.Gold), held = Server().Item1.worthCore.moneyGamePlay;
            Unit<EodUILobby>("Lobby").OnClickItemCraft();
            var window = Unit<EodUIItemCraftWindow>("ItemCraftWindow");
            string essence = "정수 " + Me.FindWorthes(150000101).Count;
            Assert.Equal(new[] { essence, "철광석 4" }, HeldMaterials(window));
            Assert.True(RunUntil(() => window.m_selectCraftItem != null)); // the potion tab, on as the window opens, its first category and recipe on
            Assert.Equal("회복 물약", window.m_craftToggleList.Single().m_labelButtonName.text);
            window.m_sliderCraftItemCount.value = 1f;
            window.SkillPointSliderControl(); // the slider's change
            Assert.Equal(new[] { "2", "200", "x 4" }, new[] { window.m_labelsliderCraftItem.text, window.m_labelMakePrice.text, window.m_craftMaterialList.Single().m_labelMaterialItemCount.text });
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            window.OnClickMakeItem();
            EodUICraftItemResultPopup result = null;
            Assert.True(RunUntil(() => (result = Unit<EodUICraftItemResultPopup>("CraftItemResultPopup")) != null && result.Visible));
            Assert.Equal("회복 물약 2개를 만들었습니다. (2번 중 2번 성공)", result.m_labelResultCraftItemDesc.text);
            Assert.Equal(new[] { 0, potions + 2, gold - 200 }, new[] { ore.Count, Me.FindWorthes(160101001).Count, Me.GetWorthesItemCount(eEquipType.Gold) });
            Assert.Equal(held - 200, Server().Item1.worthCore.moneyGamePlay);
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            result.OnClickCraftItemResultBack();
            Assert.Equal(new[] { essence }, HeldMaterials(window));

            Assert.Equal("x 2", window.m_craftMaterialList.Single().m_labelMaterialItemCount.text);
            Told(() => window.OnClickMakeItem(), "제작에 필요한 재료가 부족합니다.");
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            window.m_craftMaterialList.Single().OnClickCraftMaterialItemSlot();
            var routes = window.m_acquisitionRoutePopup.m_acquisitionRouteList;
            Assert.Equal(new[] { 3, 4 }, routes.Select(r => r.m_stageType));
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            UnityEngine.Time.captureFramerate = 10; // the walk's frames
            routes[1].OnClickStageMove();
            EodUIEliteStageSelect elite = null;
            try { Assert.True(RunUntil(() => (elite = Unit<EodUIEliteStageSelect>("EliteStageSelect")) != null && elite.Visible)); } finally { UnityEngine.Time.captureFramerate = 0; }
            Assert.Null(Unit<EodUIItemCraftWindow>("ItemCraftWindow"));
            Assert.True(EodPathManager.Get.GetWaypoint(EodWayPoint.eType.EliteDungeon).IsArrived(EodEntityManager.Get.MyEntity.Position));
        }

        // The craft window's owned-materials button: its pop-up's slots (name and count), then its close.
        string[] HeldMaterials(EodUIItemCraftWindow window)
        {
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            window.OnClickShoMaterial();
            var popup = window.m_possesionMaterialPopup;
            Assert.Equal("보유 재료", popup.m_labelPossesionMaterial.text);
            var slots = popup.m_possesionMaterialSlotList.Select(m => m.m_labelItemName.text + " " + m.m_labelItemCount.text).OrderBy(m => m).ToArray();
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            popup.OnClickClose();
            Assert.False(popup.gameObject.activeSelf);
            return slots;
        }

        // A healing potion (one made on the developer's panel) set for use from the inventory's others tab, as a stage uses it: the
        // server keeps it as the character's potion, the pop-up offers to take it off; taken off, none is set.
        [Fact]
        public void AHealingPotionIsSetForUseAndTakenOff()
        {
            var potion = Cheat("TabOthers", "회복 물약", count: 1);
            var info = Inventory(potion).m_InvenSelectOthersItemInfo;
            Assert.True(info.m_btnEquipConsume.activeSelf);
            info.OnClickEquipConsume();
            Assert.True(RunUntil(() => potion.IsEquipCheck && info.m_btnClearConsume.activeSelf));
            Assert.Equal(160101001, Server().Item1.basicInfo.equippedPotionGtc);
            info.OnClickClearConsume();
            Assert.True(RunUntil(() => !potion.IsEquipCheck && info.m_btnEquipConsume.activeSelf));
            Assert.Equal(0, Server().Item1.basicInfo.equippedPotionGtc);
        }

        // A new DemonHunter's starting weapon, a lorvitor item (its Item row's lorvitorItem): its pop-up's ability change opens the change
        // pop-up for the next tier (the ItemLorvitorEnchant row: 5 iron ore, at 100%), which with no ore says so and sends nothing; with 5
        // ore made on the developer's path the change (ImbueLorvitorItem) takes them and raises the tier, and the result window shows
        // the success and the ability of the row's 110%.
        [Fact]
        public void ALorvitorItemsAbilityIsChangedForIronOre()
        {
            entered = -1; // a new player: no ore
            IntoTheLobby(1);
            var axe = Me.ItemRack.Single(i => i.GeneralTypeCode == 152101001); // worn
            Select(axe).OnClickLorvitorEnchant();
            var popup = Unit<EodUILorvitorItemAbiliityChangePopup>("LorvitorItemAbiliityChangePopup");
            Assert.Equal("0 / 5", popup.m_labelNeedSpellBookCountValue.text);
            Assert.Equal("철광석", popup.m_strSpellBookName);
            var imbue = Ev<ImbueLorvitorItemEvent>(eProtocolCode.ImbueLorvitorItem);
            imbue.OnTransfer = null; // a request sent sets its handler
            Told(popup.OnClickAbilityChange, string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(402), "철광석"));
            Assert.Null(imbue.OnTransfer);

            var ore = Cheat("TabOthers", "철광석", count: 5);
            Select(axe).OnClickLorvitorEnchant();
            popup = Unit<EodUILorvitorItemAbiliityChangePopup>("LorvitorItemAbiliityChangePopup");
            Assert.Equal("5 / 5", popup.m_labelNeedSpellBookCountValue.text);
            float next = axe.NextImprovedAbility;
            Assert.Equal(axe.BaseAbility * 1.1f, next, 2);
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            popup.OnClickAbilityChange();
            EodUILorvitorItemAbilityChangeResult result = null;
            Assert.True(RunUntil(() => (result = Unit<EodUILorvitorItemAbilityChangeResult>("LorvitorItemAbilityChangeResult")) != null && result.Visible));
            Assert.True(result.m_checkSuccessState);
            Assert.Equal(1, (int)axe.LorvitorTierLevel);
            Assert.Equal(string.Format("{0:#,##0.#}", next), result.m_labelNowAbilityValue.text);
            Assert.Equal(0, ore.Count);
            Assert.Equal(1, Server().Item1.basicInfo.equippedItems.Single(i => i.itemId == axe.ID).optionFactor);
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            result.OnClickResultBack();
            Assert.Null(Unit<EodUILorvitorItemAbilityChangeResult>("LorvitorItemAbilityChangeResult"));
        }
    }
}
