using System.Linq;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using Xunit;

namespace Game.Tests
{
    [Collection("PlayerLoop")]
    public class ServantTests : RunningClient, System.IDisposable
    {
        // The player these tests changed is left to no other test: the next one starts a new player.
        public new void Dispose()
        {
            base.Dispose();
            entered = -1;
        }

        EodUIServant window;
        UIToggle store, tab;
        CharacterInfo character;

        // A new player (each servant job starts from none summoned) opens the lobby's servant window: the window gets the player's
        // servants, the rack holds the table's two; it opens on its servant tab, the first servant's info shown.
        void OpenTheServantWindowAsANewPlayer()
        {
            entered = -1;
            IntoTheLobby();
            Unit<EodUILobby>("Lobby").OnClickServant();
            window = Unit<EodUIServant>("Servant");
            character = EodDataManager.Get.GetCharacterInfo();
            Assert.True(RunUntil(() => Ev<GetServantsEvent>(eProtocolCode.GAME_GetServants).State == GetServantsEvent.eState.None)); // the window's GetServants answered
            store = window.toggleServantPieceStore;
            tab = window.transform.Find("toggleServant").GetComponent<UIToggle>();
            Assert.Equal(2, character.ServantRack.Count);
            Assert.True(tab.value);
            Assert.Equal("견습 검사", window.servantInfoWindow.labelServantName.text);
        }

        // In the piece-store tab the player buys each product, confirming each; the servant tab again.
        void BuyThePieces(params int[] products)
        {
            store.value = true;
            EodUIServantPieceStoreProduct[] shown = null;
            Assert.True(RunUntil(() => (shown = window.servantPieceStoreWindow.GetComponentsInChildren<EodUIServantPieceStoreProduct>()).Length == 2));
            foreach (int i in products)
            {
                shown[i].OnClickPurchase();
                Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
                EodUIConsumeMessage.Get.OnOK(); // the confirmation's OK: the purchase is sent
                Assert.True(RunUntil(() => shown[i].soldOutMark.activeSelf));
            }
            tab.value = true;
        }

        // The servant's icon pressed in the window's list: its toggle shows it in the servant tab.
        EodUIServantIcon Select(int i)
        {
            var icon = window.servantTable.GetComponentsInChildren<EodUIServantIcon>()[i];
            icon.GetComponent<UIToggle>().value = true;
            return icon;
        }

        // The selected servant summoned with its summon button and the confirmation's OK; the result pop-up closed.
        void Summon(ServantInfo servant)
        {
            window.servantInfoWindow.OnClickPromotion(); // the servant's summon button
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            EodUIConsumeMessage.Get.OnOK(); // the confirmation's OK: the summon is sent
            EodUIServantResultPopup result = null;
            Assert.True(RunUntil(() => servant.IsSummonCheck && (result = window.GetComponentInChildren<EodUIServantResultPopup>()) != null)); // after the summon's effect
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            result.OnClickOK();
        }

        // The servants the server holds for the character.
        PelveBex.EvilOfDarkness.Protocol.Common.Data.Servant[] ServersServants()
        {
            var account = new CAutoLoginAccount();
            Assert.True(EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, account));
            return Ask(Ev<GetServantsEvent>(eProtocolCode.GAME_GetServants), r => { r.authenticationNumber = ulong.Parse(account.strAutoLoginNumber); r.characterId = character.CharacterID; }).servants;
        }

        // The servant window: in its piece-store tab the player buys the first servant's pieces for gold, then summons that servant
        // in its servant tab for the pieces. The server takes the gold and the pieces and makes the servant; the client shows it
        // summoned, put into the first slot, the gold and pieces left.
        [Fact]
        public void TheTablesServantIsSummonedFromTheLobbysServantWindowWithPiecesBoughtForGold()
        {
            OpenTheServantWindowAsANewPlayer();
            var servant = character.ServantRack[0];
            Assert.False(servant.IsSummonCheck);
            int gold = character.GetWorthesItemCount(eEquipType.Gold);
            BuyThePieces(0);
            Assert.Equal(15, servant.PieceCount);
            Assert.Equal(gold - 500, character.GetWorthesItemCount(eEquipType.Gold));

            var summon = EodNetworkManager.Get.GetEventHandlerTest<SummonServantEvent>(eProtocolCode.SummonServant);
            int code = 0;
            window.servantInfoWindow.OnClickPromotion(); // the servant's summon button
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            EodUIConsumeMessage.Get.OnOK(); // the confirmation's OK: the summon is sent
            var shown = summon.OnComplete;
            summon.OnComplete = (result, response) => { Assert.Equal(0, result); code = response.summonedServant.typeCode; shown(result, response); };
            Assert.True(RunUntil(() => code != 0));

            Assert.Equal(100701001, code);
            Assert.True(servant.IsSummonCheck);
            Assert.Equal(5, servant.PieceCount);
            Assert.Equal(gold - 500, character.GetWorthesItemCount(eEquipType.Gold));
            var icon = window.servantTable.GetComponentInChildren<EodUIServantIcon>(); // the servant in the window's list
            Assert.True(RunUntil(() => servant.EquipIndex == 0 && icon.labelUsingServant.gameObject.activeSelf)); // put in the first slot, the list refreshed after the summon's effect
            Assert.Equal("LV.1", icon.labelServantLevel.text);
        }

        // The first servant's 15 pieces bought, its servant tab's buttons: the detail button shows its details (the Servant row's
        // attack and life, its description); the take-route button lists the piece store and the Servant row's route, the elite
        // stage 1-1, which a new player has not opened (its go says so), and the store's go opens the piece-store tab. The piece
        // tab's take-route pop-up opens and closes; its sell button's pop-up, its slider moved to none (the sell button then asks
        // for a count) and its plus pressed twice, sells two pieces for the Item row's 20 gold each (SellItemWorth), and opened
        // again, its count and price shown, its sell pressed at once sells the rest: the server takes the pieces and gives the gold.
        [Fact]
        public void TheServantTabsDetailRouteAndSellPopUpsDoTheirWork()
        {
            OpenTheServantWindowAsANewPlayer();
            BuyThePieces(0);
            var servant = character.ServantRack[0];
            var info = window.servantInfoWindow;
            info.OnClickDetailInfo();
            var detail = info.GetComponentInChildren<EodUIServantDetailInfo>();
            Assert.Equal(new[] { "조력자 상세 정보", "검을 들고 곁에서 함께 싸우는 조력자입니다.", "10", "100" },
                new[] { detail.labelTitleName.text, detail.labelServantDesc.text, detail.labelAttackValue.text, detail.labelHpValue.text });
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            detail.OnClickClose();
            Assert.True(RunUntil(() => detail == null));

            info.OnClickTakeRoute();
            var routes = info.GetComponentInChildren<EodUIServantPieceGainRoutePopup>().GetComponentsInChildren<EodUIServantPieceGainRouteSlot>();
            Assert.Equal(new[] { "조각 상점 상점", "마을 외곽 (엘리트) 엘리트" }, routes.Select(r => r.labelStageName.text + " " + r.labelIconName.text));
            Assert.Equal("15개", info.GetComponentInChildren<EodUIServantPieceGainRoutePopup>().labelServantPieceCount.text);
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            Told(() => routes[1].OnClickGotoStage(), "엘리트 1-1 스테이지가 아직 열리지 않았습니다.");
            routes[0].OnClickGotoStage();
            Assert.True(RunUntil(() => routes[0] == null && window.servantPieceStoreWindow.gameObject.activeSelf));

            var pieces = window.servantPieceWindow;
            window.transform.Find("toggleServantPiece").GetComponent<UIToggle>().value = true; // the piece tab
            Assert.Equal(new[] { "견습 검사의 조각", "15개" }, new[] { pieces.labelServantName.text, pieces.labelServantPieceCount.text });
            pieces.OnClickTakeRoute();
            var route = pieces.GetComponentInChildren<EodUIServantPieceGainRoutePopup>();
            Assert.Equal(2, route.GetComponentsInChildren<EodUIServantPieceGainRouteSlot>().Length);
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            route.OnClickClose();
            Assert.True(RunUntil(() => route == null));
            int gold = character.GetWorthesItemCount(eEquipType.Gold);
            pieces.OnClickSell();
            var sell = pieces.GetComponentInChildren<EodUIServantPieceSellPopup>();
            sell.sliderSellController.value = 0f; // the slider dragged to none
            Told(() => sell.OnClickSellButton(), "판매 수량을 선택하세요.");
            sell.OnClickSellCountPlus();
            sell.OnClickSellCountPlus();
            Assert.Equal(new[] { "2", "40" }, new[] { sell.labelSellCountValue.text, sell.labelSellPriceValue.text });
            sell.OnClickSellButton();
            Assert.True(RunUntil(() => sell == null));
            Assert.Equal(new[] { 13, gold + 40 }, new[] { servant.PieceCount, character.GetWorthesItemCount(eEquipType.Gold) });

            pieces.OnClickSell(); // opened again, its slider starts at all 13 pieces, and its sell pressed at once
            sell = pieces.GetComponentInChildren<EodUIServantPieceSellPopup>();
            Assert.True(RunUntil(() => sell.labelSellCountValue.text == "13" && !EodStateManager.Get.Delay));
            Assert.Equal("260", sell.labelSellPriceValue.text);
            sell.OnClickSellButton();
            Assert.True(RunUntil(() => sell == null));
            Assert.Equal(new[] { 0, gold + 300 }, new[] { servant.PieceCount, character.GetWorthesItemCount(eEquipType.Gold) });
            var held = Ask(Ev<SelectPlayerCharacterEvent>(eProtocolCode.SelectPlayerCharacter), r => { r.authenticationNumber = MyAuthenticationNumber(); r.characterId = character.CharacterID; });
            Assert.Equal(new[] { 0, gold + 300 }, new[] { held.materials.Where(m => m.worth.worthCode == 100701101).Sum(m => m.worth.amount), held.myCharacter.worthCore.moneyGamePlay });
        }

        // A press the window answers with a message: the message shown, then its OK.
        void Told(System.Action press, string message)
        {
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            press();
            Assert.Equal(message, EodUISystemMessage.Get.messageLabel.text);
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            EodUISystemMessage.Get.OnOK();
        }

        // Both servants summoned (the first goes into the first slot; the second stays out, the character's level 1 below the
        // second slot's level); the second put into the first slot takes the first one off, in the client and on the server.
        [Fact]
        public void TheSecondServantPutIntoTheFirstSlotTakesTheFirstOff()
        {
            OpenTheServantWindowAsANewPlayer();
            BuyThePieces(0, 1);
            ServantInfo first = character.ServantRack[0], second = character.ServantRack[1];
            Select(0);
            Summon(first);
            Select(1);
            Summon(second);
            Assert.Equal(new[] { 0, -1 }, new[] { first.EquipIndex, second.EquipIndex });

            var slots = window.servantInfoWindow.servantRegistration;
            slots.OnClickFirstSlot(); // the registration's first slot, the second servant selected
            Assert.True(RunUntil(() => second.EquipIndex == 0));

            Assert.Equal(-1, first.EquipIndex);
            Assert.Same(second, slots.equipServantIcons[0].ServantInfo);
            Assert.Equal(new[] { -1, 0 }, ServersServants().OrderBy(s => s.typeCode).Select(s => (int)s.equipSlotIndex));
        }

        // The second slot opens at the DefaultValue row's level 10: a level 1 character's press on it shows why, and nothing is sent.
        [Fact]
        public void TheSecondSlotIsLockedBelowItsLevel()
        {
            OpenTheServantWindowAsANewPlayer();
            BuyThePieces(0);
            var servant = character.ServantRack[0];
            Summon(servant);
            window.servantInfoWindow.servantRegistration.OnClickSecondSlot();

            Assert.Equal(eStatePosition.OkMessageButton, EodStateManager.Get.GetNowState());
            Assert.Equal("10레벨에 해금됩니다.", EodUISystemMessage.Get.messageLabel.text);
            Assert.Equal(0, servant.EquipIndex);
            Assert.Equal(0, ServersServants().Single().equipSlotIndex);
        }

        // Both servants bought and summoned, the window's collection tab shows the Normal grade's ServantAchievement row met; its
        // reward button claims it: the server gives the row's 5 experience potions once, the pop-up shows them and the row shows it
        // claimed.
        EodUIServantAchievementRewardPopup ClaimTheCollectionReward()
        {
            BuyThePieces(0, 1);
            Select(0);
            Summon(character.ServantRack[0]);
            Select(1);
            Summon(character.ServantRack[1]);
            var achieve = window.transform.Find("toggleServantAchievement").GetComponent<UIToggle>();
            achieve.value = true;
            EodUIServantAchievementSummon row = null;
            Assert.True(RunUntil(() => (row = window.servantAchieveWindow.GetComponentInChildren<EodUIServantAchievementSummon>()) != null));
            Assert.Equal("2 / 2", row.labelAchieveCount.text);
            Assert.True(row.buttonReward.GetComponent<UnityEngine.BoxCollider>().enabled);
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));

            row.OnClickAchievemnetReward();
            EodUIServantAchievementRewardPopup popup = null;
            Assert.True(RunUntil(() => (popup = Unit<EodUIServantAchievementRewardPopup>("ServantAchievementRewardPopup")) != null && popup.Visible));
            Assert.True(row.spriteAchievementComplete.gameObject.activeSelf);
            Assert.False(row.buttonReward.GetComponent<UnityEngine.BoxCollider>().enabled);
            return popup;
        }

        [Fact]
        public void TheNormalGradesCollectionRewardIsClaimedOnceBothServantsAreSummoned()
        {
            OpenTheServantWindowAsANewPlayer();
            var popup = ClaimTheCollectionReward();
            Assert.Equal("x5", popup.m_LabelItemCount.text);
            Assert.Equal(5, character.FindWorthes(160001301).Count);
            var account = new CAutoLoginAccount();
            Assert.True(EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, account));
            var claimed = Ask(Ev<GetServantCollectionRewardInfosEvent>(eProtocolCode.GetServantCollectionRewardInfos), r => { r.authenticationNumber = ulong.Parse(account.strAutoLoginNumber); r.characterId = character.CharacterID; });
            Assert.Equal(1, claimed.rewardeds.Single(g => g.isRewarded).grade);
        }

        // The collection reward's potions in hand, the first servant's level-up pop-up opened from its servant tab: one potion pressed
        // and released. The server adds the potion's 150 experience (DefaultValue 1005005) to level 1, whose 100 it takes to level 2
        // (ServantLevelExperience); the pop-up shows level 2 with 50 of level 2's 200, one potion less.
        [Fact]
        public void TheFirstServantIsLevelledUpWithAnExperiencePotion()
        {
            OpenTheServantWindowAsANewPlayer();
            ClaimTheCollectionReward().OnClickOK();
            tab.value = true;
            var servant = character.ServantRack[0];
            Select(0);
            window.servantInfoWindow.OnClickLevelup();
            var popup = window.servantInfoWindow.GetComponentInChildren<EodUIServantLevelupPopup>();
            var potion = popup.servantLevelupPopupInfos[0];
            Assert.Equal("5", potion.labelPotionCount.text);
            Assert.Equal("0 / 100", popup.labelProgressValue.text);
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));

            potion.OnPressPotionUse();
            potion.OnPressReleasePotionUse(); // a tap: one potion
            Assert.True(RunUntil(() => servant.Level == 2 && !EodStateManager.Get.Delay));

            Assert.Equal(new[] { "LV.2", "150 / 300", "4" }, new[] { popup.labelServantLevel.text, popup.labelProgressValue.text, potion.labelPotionCount.text });
            Assert.Equal(4, character.FindWorthes(160001301).Count);
            var held = ServersServants().Single(s => s.typeCode == servant.GeneralTypeCode);
            Assert.Equal(new[] { 2L, 50L }, new[] { held.level, held.experience });
            popup.OnClickClose();
            Assert.True(RunUntil(() => popup == null));
        }

        // Without potions the potion slot's press shows why, and nothing is sent.
        [Fact]
        public void APotionPressWithoutPotionsShowsThatThereAreNone()
        {
            OpenTheServantWindowAsANewPlayer();
            BuyThePieces(0);
            Summon(character.ServantRack[0]);
            window.servantInfoWindow.OnClickLevelup();
            var popup = window.servantInfoWindow.GetComponentInChildren<EodUIServantLevelupPopup>();
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            popup.servantLevelupPopupInfos[0].OnPressPotionUse();

            Assert.Equal("경험치 포션이 부족합니다.", EodUISystemMessage.Get.messageLabel.text);
            Assert.Equal(1, character.ServantRack[0].Level);
        }

        // The first servant summoned with 5 of its 15 pieces left: its promotion button opens the pop-up, which asks the Normal grade's
        // 5 pieces (DefaultValue 1005001) and 500 x 2^3 gold (1005013); the pop-up's button promotes it. The server takes both and
        // raises it to Superior, its maxGrade; the servant tab shows no further promotion.
        [Fact]
        public void TheFirstServantIsPromotedForItsPiecesAndGold()
        {
            OpenTheServantWindowAsANewPlayer();
            BuyThePieces(0);
            var servant = character.ServantRack[0];
            Summon(servant);
            int gold = character.GetWorthesItemCount(eEquipType.Gold);
            var info = window.servantInfoWindow;
            Assert.Equal("5 / 5", info.labelServantPieceCount.text);
            info.OnClickPromotion(); // the servant's promotion button
            var popup = info.GetComponentInChildren<EodUIServantPromotionPopup>();
            Assert.Equal(new[] { "5", "5", "4,000" }, new[] { popup.labelSourcePieceValue.text, popup.labelDestPieceValue.text, popup.labelDestGoldValue.text });
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));

            popup.OnClickPromotion();
            Assert.True(RunUntil(() => servant.eGrade == PelveBex.EvilOfDarkness.TableEnum.eSummonGrade.Superior && info.GetComponentInChildren<EodUIServantResultPopup>() != null));
            Assert.Equal(0, servant.PieceCount);
            Assert.Equal(gold - 4000, character.GetWorthesItemCount(eEquipType.Gold));
            Assert.Equal("Max", info.labelServantPieceCount.text);
            Assert.Equal((sbyte)PelveBex.EvilOfDarkness.TableEnum.eSummonGrade.Superior, ServersServants().Single().grade);
        }

        // The second servant summoned for all its 10 pieces: the promotion pop-up's button shows that pieces are missing, nothing is sent.
        [Fact]
        public void APromotionWithoutPiecesShowsThatTheyAreMissing()
        {
            OpenTheServantWindowAsANewPlayer();
            BuyThePieces(1);
            Select(1);
            Summon(character.ServantRack[1]);
            window.servantInfoWindow.OnClickPromotion();
            var popup = window.servantInfoWindow.GetComponentInChildren<EodUIServantPromotionPopup>();
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            popup.OnClickPromotion();

            Assert.Equal("서번트의 조각이 부족합니다.", EodUISystemMessage.Get.messageLabel.text);
            Assert.Equal(PelveBex.EvilOfDarkness.TableEnum.eSummonGrade.Normal, character.ServantRack[1].eGrade);
        }
    }
}
