/*
 * Adapts each kind of data-script record (normal, elite, occupation, transcendence, weekly, town,
 * arena, guild war, guardian raid and rift) to the common Stage interface. Gameplay code can then
 * read the code, act and stage numbers, BGM index, time limit, entry cost, monster level, name key
 * and attack and defense ratios without knowing the record type. Each class keeps the record it
 * was built with and forwards every getter straight to one of its fields. Any member a class does
 * not override falls back to the base Stage. Data exposes the typed record itself.
 */
using static PelveBex.EvilOfDarkness.TableEnum;
using PelveBex.EvilOfDarkness.GameDatascript;

namespace PelveBex.EvilOfDarkness.Client
{
    /// <summary>
    /// Each constructor registers itself as Stage.singleton, so the most recently built stage
    /// replaces the earlier one.
    /// </summary>
    public sealed class StageNormal : Stage
    {
        /// <summary>
        /// Assigned only in the constructor, so every getter describes the record passed in at
        /// construction.
        /// </summary>
        private PelveBex.EvilOfDarkness.GameDatascript.Stage data;

        /// <summary>
        /// A null record is stored as given; each getter would then throw a NullReferenceException
        /// when it reads a field.
        /// </summary>
        public StageNormal(PelveBex.EvilOfDarkness.GameDatascript.Stage data)
        {
            this.data = data;
            Stage.singleton = this;
            // The singleton is set before areas load, so area loading can already see this stage.
            LoadAreaes();
        }

        /// <summary>
        /// StageResultNormal sends this value as the request's stageCode, so it must match the code
        /// the server issued on entry.
        /// </summary>
        public override int GetGeneralTypeCode()
        {
            return data.generalTypeCode;
        }

        public override int GetActNumber()
        {
            return data.actNumber;
        }

        public override int GetStageNumberInAct()
        {
            return data.stageNumberInAct;
        }

        public override int GetBGMIndex()
        {
            return data.bgmIndex;
        }

        /// <summary>
        /// The record's limitTimeSecond, returned as a float.
        /// </summary>
        public override float GetLimitTime()
        {
            return data.limitTimeSecond;
        }

        /// <summary>
        /// Delegates to the record's own HasNextStage. GetNextStageCode below does not consult it,
        /// so it returns nextStageCode even when there is no next stage.
        /// </summary>
        public override bool HasNextStage()
        {
            return data.HasNextStage();
        }

        public override int GetNextStageCode()
        {
            return data.nextStageCode;
        }

        /// <summary>
        /// Returns entryCostAmount as stored. The normal entry handler updates admission from the
        /// server's response.admission and does not use this value.
        /// </summary>
        public override int GetStageEntryCost()
        {
            return data.entryCostAmount;
        }

        public override int GetMonsterLevel()
        {
            return data.monsterLevel;
        }

        public override int GetNameTextKey()
        {
            return data.nameTextKey;
        }

        /// <summary>
        /// Attack and defense multipliers come from the record unchanged; no clamping happens here.
        /// </summary>
        public override float GetAtkRatio()
        {
            return data.atkRatio;
        }
        /// <summary>
        /// Named without the Get prefix, matching the base member it overrides.
        /// </summary>
        public override float DefRatio()
        {
            return data.defRatio;
        }
        #region Get & Set
        /// <summary>
        /// The same instance the getters read, for callers that need fields the Stage interface
        /// lacks.
        /// </summary>
        public PelveBex.EvilOfDarkness.GameDatascript.Stage Data
        {
            get { return data; }
        }

        #endregion
    }

    /// <summary>
    /// Same forwarding as StageNormal, but over an EliteStage record, so act and stage numbers come
    /// from the elite table.
    /// </summary>
    public sealed class StageStoryElite : Stage
    {
        private EliteStage data;

        public StageStoryElite(EliteStage data)
        {
            this.data = data;
            Stage.singleton = this;
            LoadAreaes();
        }

        public override int GetGeneralTypeCode()
        {
            return data.generalTypeCode;
        }

        /// <summary>
        /// On elite entry completion, this and GetStageNumberInAct are passed to FindEliteStage to
        /// find the record whose remaining play count is lowered.
        /// </summary>
        public override int GetActNumber()
        {
            return data.actNumber;
        }

        public override int GetStageNumberInAct()
        {
            return data.stageNumberInAct;
        }

        public override int GetBGMIndex()
        {
            return data.bgmIndex;
        }

        public override float GetLimitTime()
        {
            return data.limitTimeSecond;
        }

        public override bool HasNextStage()
        {
            return data.HasNextStage();
        }

        public override int GetNextStageCode()
        {
            return data.nextStageCode;
        }

        public override int GetStageEntryCost()
        {
            return data.entryCostAmount;
        }

        public override int GetMonsterLevel()
        {
            return data.monsterLevel;
        }

        public override int GetNameTextKey()
        {
            return data.nameTextKey;
        }

        public override float GetAtkRatio()
        {
            return data.atkRatio;
        }
        public override float DefRatio()
        {
            return data.defRatio;
        }

        #region Get & Set
        public EliteStage Data
        {
            get { return data; }
        }

        #endregion
    }

    /// <summary>
    /// Overrides only code, BGM, time limit and name key. Act and stage numbers, cost, monster
    /// level and ratios come from the base Stage.
    /// </summary>
    public sealed class StageOccupation : Stage
    {
        private PelveBex.EvilOfDarkness.GameDatascript.OccupationStage data;

        public StageOccupation(PelveBex.EvilOfDarkness.GameDatascript.OccupationStage data)
        {
            this.data = data;
            Stage.singleton = this;
            LoadAreaes();
        }

        public override int GetGeneralTypeCode()
        {
            return data.generalTypeCode;
        }

        public override int GetBGMIndex()
        {
            return data.bgmIndex;
        }

        public override float GetLimitTime()
        {
            return data.limitTimeSecond;
        }

        public override int GetNameTextKey()
        {
            return data.nameTextKey;
        }

        #region Get & Set
        public PelveBex.EvilOfDarkness.GameDatascript.OccupationStage Data
        {
            get { return data; }
        }

        #endregion
    }

    /// <summary>
    /// Gives a stage number in act but no act number or next-stage code, so those two come from the
    /// base Stage.
    /// </summary>
    public sealed class StageTranscendence : Stage
    {
        private TranscendentStage data;

        public StageTranscendence(TranscendentStage data, int nIndex = -1)
        {
            this.data = data;
            Stage.singleton = this;
            // Loads areas by mode, with an optional index. The default of -1 is passed straight
            // through.
            LoadTypeAreaes(TableEnum.eInGameMode.Trancendence, nIndex);
        }

        public override int GetGeneralTypeCode()
        {
            return data.generalTypeCode;
        }

        public override int GetBGMIndex()
        {
            return data.bgmIndex;
        }

        public override int GetStageNumberInAct()
        {
            return data.stageNumberInAct;
        }

        public override float GetLimitTime()
        {
            return data.limitTimeSecond;
        }

        public override bool HasNextStage()
        {
            return data.HasNextStage();
        }

        /// <summary>
        /// On success, the transcendence entry handler subtracts the record's entryCostAmount from
        /// the transcendence coin count, and 1 when no record is found.
        /// </summary>
        public override int GetStageEntryCost()
        {
            return data.entryCostAmount;
        }

        public override int GetMonsterLevel()
        {
            return data.monsterLevel;
        }

        public override int GetNameTextKey()
        {
            return data.nameTextKey;
        }

        public override float GetAtkRatio()
        {
            return data.atkRatio;
        }

        public override float DefRatio()
        {
            return data.defRatio;
        }

        #region Get & Set
        public TranscendentStage Data
        {
            get { return data; }
        }

        #endregion
    }

    /// <summary>
    /// The only kind that overrides GetDayOfWeek. It has no next-stage overrides, so HasNextStage
    /// and GetNextStageCode come from the base Stage.
    /// </summary>
    public sealed class StageWeekly : Stage
    {
        private WeeklyStage data;

        public StageWeekly(WeeklyStage data)
        {
            this.data = data;
            Stage.singleton = this;
            LoadAreaes();
        }

        public override int GetGeneralTypeCode()
        {
            return data.generalTypeCode;
        }

        public override int GetActNumber()
        {
            return data.actNumber;
        }

        public override int GetStageNumberInAct()
        {
            return data.stageNumberInAct;
        }

        /// <summary>
        /// Returns the record's dayOfWeek unchanged, with no range check or conversion.
        /// </summary>
        public override int GetDayOfWeek()
        {
            return data.dayOfWeek;
        }

        public override int GetBGMIndex()
        {
            return data.bgmIndex;
        }

        public override float GetLimitTime()
        {
            return data.limitTimeSecond;
        }

        public override int GetStageEntryCost()
        {
            return data.entryCostAmount;
        }

        public override int GetMonsterLevel()
        {
            return data.monsterLevel;
        }

        public override int GetNameTextKey()
        {
            return data.nameTextKey;
        }

        public override float GetAtkRatio()
        {
            return data.atkRatio;
        }
        public override float DefRatio()
        {
            return data.defRatio;
        }

        #region Get & Set
        public WeeklyStage Data
        {
            get { return data; }
        }

        #endregion
    }

    /// <summary>
    /// Overrides only the general type code, so BGM, time limit and every other getter come from
    /// the base Stage.
    /// </summary>
    public sealed class StageTown : Stage
    {
        private Town data;

        public StageTown(Town data)
        {
            this.data = data;
            Stage.singleton = this;
            LoadAreaes();
        }

        public override int GetGeneralTypeCode()
        {
            return data.generalTypeCode;
        }

        #region Get & Set
        public Town Data
        {
            get { return data; }
        }

        #endregion
    }

    /// <summary>
    /// Arena and guild war both wrap Town data, the same as StageTown, but also expose its BGM and
    /// time limit.
    /// </summary>
    public sealed class StageArena : Stage
    {
        private Town data;

        public StageArena(Town data)
        {
            this.data = data;
            Stage.singleton = this;
            LoadAreaes();
        }

        public override int GetGeneralTypeCode()
        {
            return data.generalTypeCode;
        }

        #region Get & Set
        public override int GetBGMIndex()
        {
            return data.bgmIndex;
        }
        public override float GetLimitTime()
        {
            return data.limitTimeSecond;
        }
        public Town Data
        {
            get { return data; }
        }
        #endregion
    }

    /// <summary>
    /// Same fields and overrides as StageArena; only the class type distinguishes a guild war stage
    /// from an arena.
    /// </summary>
    public sealed class StageGuildwar : Stage
    {
        private Town data;

        public StageGuildwar(Town data)
        {
            this.data = data;
            Stage.singleton = this;
            LoadAreaes();
        }

        public override int GetGeneralTypeCode()
        {
            return data.generalTypeCode;
        }

        #region Get & Set
        public override int GetBGMIndex()
        {
            return data.bgmIndex;
        }
        public override float GetLimitTime()
        {
            return data.limitTimeSecond;
        }
        public Town Data
        {
            get { return data; }
        }
        #endregion
    }

    public sealed class StageGuardianRaid : Stage
    {
        private PelveBex.EvilOfDarkness.GameDatascript.GuardianRaid data;

        public StageGuardianRaid(PelveBex.EvilOfDarkness.GameDatascript.GuardianRaid data)
        {
            this.data = data;
            Stage.singleton = this;
            // Loads areas for the GuardianRaid mode with index -1, the same default
            // StageTranscendence passes, instead of calling LoadAreaes.
            LoadTypeAreaes(eInGameMode.GuardianRaid, -1);
        }

        public override int GetGeneralTypeCode()
        {
            return data.generalTypeCode;
        }

        public override int GetBGMIndex()
        {
            return data.bgmIndex;
        }

        public override int GetStageNumberInAct()
        {
            return data.stageNumberInAct;
        }

        public override float GetLimitTime()
        {
            return data.limitTimeSecond;
        }

        public override int GetStageEntryCost()
        {
            return data.entryCostAmount;
        }

        public override int GetMonsterLevel()
        {
            return data.monsterLevel;
        }

        public override int GetNameTextKey()
        {
            return data.nameTextKey;
        }

        public override float GetAtkRatio()
        {
            return data.atkRatio;
        }

        public override float DefRatio()
        {
            return data.defRatio;
        }
        #region Get & Set
        public PelveBex.EvilOfDarkness.GameDatascript.GuardianRaid Data
        {
            get { return data; }
        }

        #endregion
    }

    /// <summary>
    /// Because the grade stands in for the act number, comparing act numbers across stage kinds
    /// compares a rift grade with a story act.
    /// </summary>
    public sealed class StageRift : Stage
    {
        private RiftStage data;

        public StageRift(RiftStage data)
        {
            this.data = data;
            Stage.singleton = this;
            LoadAreaes();
        }

        public override int GetGeneralTypeCode()
        {
            return data.generalTypeCode;
        }

        /// <summary>
        /// Rift reports its grade as the act number and its wave level as the stage number.
        /// </summary>
        public override int GetActNumber()
        {
            return data.grade;
        }

        /// <summary>
        /// For example, a record with grade 3 and waveNumberLv 5 reports act 3, stage 5.
        /// </summary>
        public override int GetStageNumberInAct()
        {
            return data.waveNumberLv;
        }

        public override int GetBGMIndex()
        {
            return data.bgmIndex;
        }

        public override float GetLimitTime()
        {
            return data.limitTimeSecond;
        }

        public override int GetStageEntryCost()
        {
            return data.entryCostAmount;
        }

        public override int GetMonsterLevel()
        {
            return data.monsterLevel;
        }

        public override int GetNameTextKey()
        {
            return data.nameTextKey;
        }

        public override float GetAtkRatio()
        {
            return data.atkRatio;
        }
        public override float DefRatio()
        {
            return data.defRatio;
        }
        #region Get & Set
        /// <summary>
        /// The same record every getter above reads.
        /// </summary>
        public RiftStage Data
        {
            get { return data; }
        }

        #endregion
    }
}
