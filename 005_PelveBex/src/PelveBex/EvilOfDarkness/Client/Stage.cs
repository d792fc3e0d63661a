/*
 * An abstract stage holds an ordered list of StageArea objects loaded from the stage area table
 * and is walked with First and Next. It also keeps wave counters and a static singleton slot that
 * only subclasses can set. Each StageArea picks one random trigger code from its data when built
 * and looks up that map trigger. Subclasses provide stage details through virtual getters whose
 * defaults are zero, false or 1.0.
 */
using PelveBex.EvilOfDarkness.Client;
using System.Collections.Generic;
using System.Linq;
using GameDatascript = PelveBex.EvilOfDarkness.GameDatascript;

namespace PelveBex.EvilOfDarkness.Client {
    public abstract class Stage {
        #region Field & Propertise

        protected static Stage singleton;
        public static Stage Singleton {
            get { return singleton; }
        }

        #endregion

        #region Field

        protected List<StageArea> areaes = new List<StageArea>();
        /// <summary>
        /// The index is -1 until First or Next is called.
        /// </summary>
        protected int areaIndex = -1;
        protected StageArea currentArea;
        protected int waveCount;
        protected int addWave;

        #endregion

        #region Propertises

        /// <summary>
        /// Throws when no areas are loaded.
        /// </summary>
        public StageArea First() {
            areaIndex = 0;
            currentArea = areaes[areaIndex];
            return currentArea;
        }

        public StageArea Next() {
            // The index keeps growing past the end. Once Next returns null it stays null, and
            // Current keeps the last area.
            areaIndex++;

            if (areaIndex >= areaes.Count) { return null; }

            currentArea = areaes[areaIndex];
            return currentArea;
        }

        public bool IsInLastArea {
            get {
                // This compares references and throws on an empty list.
                int lastIndex = areaes.Count - 1;
                StageArea lastArea = areaes[lastIndex];
                if (currentArea == lastArea) { return true; }
                return false;
            }
        }

        public StageArea Current {
            get { return currentArea; }
        }

        public int WaveCount {
            get { return waveCount; }
            set { waveCount = value; }
        }
        public int AddWave {
            get { return addWave; }
            set { addWave = value; }
        }

        public int GetNextWaveCount {
            get {
                // Returns the old value and then increments it, so a count of 3 returns 3 and
                // stores 4.
                return waveCount++;
            }
        }

        /// <summary>
        /// Adds to areaes without clearing it, so calling this twice loads each area twice.
        /// </summary>
        protected void LoadAreaes() {
            // 1. 데이터 테이블로 부터 해당 스테이지의 Area 리스트를 얻는다.
            List<GameDatascript.StageArea> areaDatas = EodGameDatascriptManager.Get.StageAreaTable.GetAreasInStage(GetGeneralTypeCode());

            // 1.1 코스 번호를 기준으로 정렬한다.
            areaDatas = areaDatas.OrderBy(area => area.courseNumber).ToList();

            // 2. areaData를 기반으로 내부 리스트에 읽어 놓는다.
            foreach (GameDatascript.StageArea areaData in areaDatas) {
                StageArea stageArea = new StageArea(areaData, this);
                areaes.Add(stageArea);
            }
        }

        /// <summary>
        /// Loads one area from the mode's list, sorted by course number. nIndex -1 picks a random
        /// index in [0, size), unless a dungeon is in use, which forces index 1.
        /// </summary>
        protected void LoadTypeAreaes(TableEnum.eInGameMode inGameMode, int nIndex = -1) {
            // 1. 데이터 테이블로 부터 해당 스테이지의 Area 리스트를 얻는다.
            List<GameDatascript.StageArea> areaDatas = EodGameDatascriptManager.Get.StageAreaTable.GetAreasInStage(inGameMode);

            // 1.1 코스 번호를 기준으로 정렬한다.
            areaDatas = areaDatas.OrderBy(area => area.courseNumber).ToList();  // 오름

            int size = areaDatas.Count();

            if (size > 0) {
                int index = 0;

                if (nIndex == -1) {
                    index = UnityEngine.Random.Range(0, size);

                    if (EodSceneManager.Get.IsUseDungeon()) {
                        // With only one area, index 1 matches nothing and no area is added. The
                        // same happens for an explicit nIndex outside the list.
                        index = 1;
                    }
                }
                else {
                    index = nIndex;
                }

                int i = 0; 
                // Example: with 3 areas and index 2, the third area by course number is added.
                foreach (GameDatascript.StageArea areaData in areaDatas) {
                    if (i == index) {
                        StageArea stageArea = new StageArea(areaData, this);
                        areaes.Add(stageArea);
                        break;
                    }

                    i = i + 1;
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Subclasses override these; the base returns neutral defaults.
        /// </summary>
        public virtual int GetGeneralTypeCode() {
            return 0;
        }
        public virtual int GetActNumber() {
            return 0;
        }
        public virtual int GetStageNumberInAct() {
            return 0;
        }
        public virtual int GetDayOfWeek() {
            return 0;
        }
        public virtual int GetBGMIndex() {
            return 0;
        }
        public virtual float GetLimitTime() {
            return 0.0f;
        }
        public virtual int GetNextStageCode() {
            return 0;
        }
        public virtual int GetStageEntryCost() {
            return 0;
        }
        public virtual bool HasNextStage() {
            return false;
        }
        public virtual int GetMonsterLevel() {
            return 0;
        }
        public virtual int GetNameTextKey() {
            return 0;
        }
        public virtual float GetAtkRatio() { return 1.0f; }
        public virtual float DefRatio() { return 1.0f; }
        #endregion
    }

    public class StageArea {
        #region Fields

        private Stage stage;
        private GameDatascript.StageArea stageAreaData;
        private GameDatascript.MapTrigger triggerData;

        /// <summary>
        /// The position of the chosen code in the area's triggerCode list.
        /// </summary>
        private int m_nTriggerCountIndex = 0;

        #endregion

        #region Proeprties

        public GameDatascript.StageArea StageAreaData {
            get { return stageAreaData; }
        }

        public GameDatascript.MapTrigger TriggerData {
            get { return triggerData; }
        }

        public int TriggerCountIndex {
            get { return m_nTriggerCountIndex; }
        }

        public StageArea(GameDatascript.StageArea areaData, Stage owner) {
            this.stageAreaData = areaData;
            this.stage = owner;

            // Integer Random.Range excludes the top value, so 3 codes give an index of 0 to 2. An
            // empty list gives 0, and the read below then throws.
            m_nTriggerCountIndex = UnityEngine.Random.Range(0, this.stageAreaData.triggerCode.Count);


            int triggerDataCode = stageAreaData.triggerCode[m_nTriggerCountIndex];

            triggerData = EodGameDatascriptManager.Get.MapTriggerTable.GetData(triggerDataCode);
        }
        #endregion
    }
}
