using System.Linq;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Game;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("PlayerLoop")]
    public class SpecialStageTests : RunningClient
    {
        // A request of the selected character, filled as the windows fill theirs.
        static void Mine(PelveBex.EvilOfDarkness.Protocol.Common.ProtocolGameRequest r)
        {
            var account = new CAutoLoginAccount();
            Assert.True(EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, account));
            r.authenticationNumber = ulong.Parse(account.strAutoLoginNumber);
            r.characterId = EodDataManager.Get.SelectedCharacter.CharacterID;
        }

        // The elite records of the first act that the server holds.
        GetStageEliteAccomplishmentsInAct.Response ServersElite()
        {
            return Ask(Ev<GetStageEliteAccomplishmentsInActEvent>(eProtocolCode.GetStageEliteAccomplishmentsInAct), r => { Mine(r); r.actNumber = 1; });
        }

        // The game-play scene of the mode entered, once its game has started.
        EodSceneGamePlay TheStageStarts()
        {
            EodSceneGamePlay play = null;
            Assert.True(RunUntil(() => (play = EodSceneManager.Get.CurrentScene as EodSceneGamePlay) != null && play.IsInGameStarting(), 6000));
            return play;
        }

        // The entrance of the lobby's waypoint of a mode, as the player's contents check opens it, and its entrance button.
        void ThroughTheEntrance(PelveBex.EvilOfDarkness.TableEnum.eInGameMode mode)
        {
            IntoTheLobby();
            var entrance = EodUIManager.Get.GenerateUIUnit("DungeonEntrance") as EodUIDungeonEntrance;
            entrance.SetVisible(true);
            entrance.SetDungeonType(mode);
            entrance.OnClickEntrance(null);
        }

        // The stage information pop-up of the stage picked, its start button.
        void StartFromThePopup()
        {
            var popup = Unit<EodUIStageInformationPopup>("StageInformationPopup");
            Assert.True(popup.Visible);
            new EventDelegate(popup, "OnClickStart").Execute();
        }

        // The dungeon waypoint's entrance opens the normal stage select; its elite button the elite window.
        EodUIEliteStageSelect TheEliteWindow()
        {
            IntoTheLobby();
            (EodUIManager.Get.GenerateUIUnit("DungeonEntrance") as EodUIDungeonEntrance).SendNetworkGetStageNormalAccomplishmentsInAct();
            EodUIStageSelect select = null;
            Assert.True(RunUntil(() => (select = Unit<EodUIStageSelect>("StageSelect")) != null && select.Visible));
            select.OnClickEliteMode();
            EodUIEliteStageSelect elite = null;
            Assert.True(RunUntil(() => (elite = Unit<EodUIEliteStageSelect>("EliteStageSelect")) != null && elite.Visible));
            Assert.Equal(eStatePosition.EliteStageWindow, EodStateManager.Get.GetNowState());
            return elite;
        }

        // The elite window's first stage, its information pop-up and its start: the server takes a play of the day and the
        // stage's entry cost, and the game-play scene runs the elite stage with the trigger's monster.
        [Fact]
        public void ThePlayerEntersTheFirstEliteStage()
        {
            var elite = TheEliteWindow();
            elite.OnClickStageItem(elite.m_ObjActList[0].ActObject.GetComponent<EodUIStageAct>().actStageInfo[0]);
            StartFromThePopup();
            var play = TheStageStarts();
            Assert.Equal(PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eEliteStage, EodSceneManager.Get.m_eInGameMode);
            Assert.IsType<PelveBex.EvilOfDarkness.Client.StageStoryElite>(play.GetStage());
            Assert.Equal(2, ServersElite().accomplishments.Single().remainPlayCount); // 3 a day (DefaultValue 1007001)
            Assert.Equal(18, EodDataManager.Get.SelectedCharacter.GetWorthesItemCount(eEquipType.Ticket)); // the row's entry cost of 2
            IntoTheTrigger(play);
        }

        // The player stands in the map's trigger: it fires and its monster appears.
        void IntoTheTrigger(EodSceneGamePlay play)
        {
            EodTriggerChecker checker = null;
            Assert.True(RunUntil(() => (checker = Object.FindObjectOfType<EodTriggerChecker>()) != null)); // turned on after the start
            play.GetMyEntity().Position = checker.transform.position + Vector3.left * 3f;
            Assert.True(RunUntil(() => play.GetMap().PlayTrigger != null, 10));
            Assert.True(RunUntil(() => EodEntityManager.Get.GetOurForceEntitiesCount(EodEntity.eForce.Red) == 1, 100));
        }

        // The weekly waypoint's entrance opens the window of the day's weekly stage (its plays of the day asked of the server); its
        // grade's information pop-up starts it: the server takes a play, and the game-play scene runs the day's stage.
        [Fact]
        public void ThePlayerEntersTheDaysWeeklyStage()
        {
            ThroughTheEntrance(PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eWeeklyMissionMode);
            EodUIWeeklyStageSelect weekly = null;
            Assert.True(RunUntil(() => (weekly = Unit<EodUIWeeklyStageSelect>("WeeklyStageSelect")) != null && weekly.Visible));
            Assert.Equal("0 /", weekly.labelWeeklyEntranceCount.text);
            Assert.Equal("7", weekly.labelWeeklyEntranceMaxCount.text); // DefaultValue 1007002
            weekly.OnClickSelectStage(weekly.m_WeeklyStageList[0].gameObject);
            StartFromThePopup();
            var play = TheStageStarts();
            Assert.Equal(PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eWeeklyStage, EodSceneManager.Get.m_eInGameMode);
            Assert.Equal(401 + (int)System.DateTime.Now.DayOfWeek, play.GetStage().GetGeneralTypeCode());
            Assert.Equal(6, (int)EodDataManager.Get.SelectedCharacter.WeeklyRemainPlayCount);
            IntoTheTrigger(play);
        }
    }
}
