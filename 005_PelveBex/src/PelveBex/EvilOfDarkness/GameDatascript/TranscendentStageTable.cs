/*
 * Holds transcendent stage rows keyed by generalTypeCode and finds them by code, by difficulty
 * level, or as a whole list. Rows come through the loader's PostParse callback or through AddData.
 * Difficulty lookups match on each row's stageNumberInAct, so a level maps to the row holding that
 * number.
 */
using System.Collections.Generic;
using System.Linq;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    public sealed class TranscendentStageTable : DataTable
    {
        private TranscendentStageLoaderScsv loaderSCSV = null;

        private Dictionary<int, TranscendentStage> datas = new Dictionary<int, TranscendentStage>();

        public TranscendentStageTable()
            : base()
        {
        }

        public override void Clear()
        {
            if (this.datas != null)
                this.datas.Clear();
        }

        protected override void LoadBySCSV(string filePath)//기획자가 만든 scsv 파일 읽기
        {
            if (this.loaderSCSV == null)
                this.loaderSCSV = new TranscendentStageLoaderScsv(new TranscendentStageLoaderScsv.ParseCallback(this.PostParse));

            this.loaderSCSV.Load(filePath);
        }

        public void AddData(int generalTypeCode, TranscendentStage data)//Data만들어서 넣기
        {
            this.datas.Add(generalTypeCode, data);
        }

        public TranscendentStage GetData(int generalTypeCode)//Data 가져오기
        {
            TranscendentStage ret = null;

            if (this.datas.TryGetValue(generalTypeCode, out ret) == false)
                return null;

            return ret;
        }

        public TranscendentStage GetDataByDifficultyLevel(int difficultyLevel)
        {
            // A level of zero or below returns null without scanning.
            if (difficultyLevel <= 0)
                return null;

            // When nothing matches, FirstOrDefault on the dictionary yields a default pair whose
            // Value is null, so an unknown level also gives null. Example: level 3 returns the
            // first row whose stageNumberInAct is 3.
            return this.datas.FirstOrDefault(target => target.Value.stageNumberInAct == difficultyLevel).Value;
        }

        public List<TranscendentStage> GetDataList()
        {
            // Returns a new list on each call.
            return this.datas.Values.ToList();
        }

        public TranscendentStage GetDataFirst()
        {
            // Null when the table is empty.
            return this.datas.Values.FirstOrDefault();
        }


        public int Count
        {
            get { return this.datas.Count; }
        }

        private void PostParse(List<TranscendentStage> container)
        {
            Dictionary<int, TranscendentStage> target = null;

            for (int i = 0; i < container.Count; i++)
            {
                TranscendentStage data = container[i];

                target = this.datas;

                // A repeated generalTypeCode throws ArgumentException.
                target.Add(data.generalTypeCode, data);
            }
        }
    }
}
