/*
 * Keeps stage rows keyed by generalTypeCode and finds a stage either by that code or by its act
 * and its number within the act. Rows arrive through the loader's PostParse callback or through
 * AddData. GetDataFirst and GetDataLast pick the two ends of the dictionary's enumeration, and
 * both return null when the table is empty.
 */
using System.Collections.Generic;
using System.Linq;


namespace PelveBex.EvilOfDarkness.GameDatascript
{
    public sealed class StageTable : DataTable
    {
        private StageLoaderScsv loaderSCSV = null;

        private Dictionary<int, Stage> datas = new Dictionary<int, Stage>();

        public StageTable()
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
                this.loaderSCSV = new StageLoaderScsv(new StageLoaderScsv.ParseCallback(this.PostParse));

            this.loaderSCSV.Load(filePath);
        }

        public void AddData(int generalTypeCode, Stage data)//Data만들어서 넣기
        {
            this.datas.Add(generalTypeCode, data);
        }

        public Stage GetData(int generalTypeCode)//Data 가져오기
        {
            Stage ret = null;

            if (this.datas.TryGetValue(generalTypeCode, out ret) == false)
                return null;

            return ret;
        }

        public Stage GetData(int actNumber, int stageNumber, int difficulty = 0)//Data 가져오기
        {
            // A linear scan that matches act number and stage number. When several rows share
            // both, the first one enumerated is returned, and null comes back when none match.
            // Example: act 2, stage 3 returns the first row with actNumber 2 and stageNumberInAct
            // 3.
            return this.datas.Values.FirstOrDefault(target =>
            {
                bool isAct = (target.actNumber == actNumber) ? true : false;
                bool isStage = (target.stageNumberInAct == stageNumber) ? true : false;

                return (isAct && isStage) ? true : false;
            });
        }

        public Stage GetDataFirst()
        {
            // Null on an empty table.
            return this.datas.Values.FirstOrDefault();
        }

        public Stage GetDataLast()
        {
            // LastOrDefault walks the whole collection to reach the end, and returns null when the
            // table is empty.
            return this.datas.Values.LastOrDefault();
        }
        //////////////////////////////////////////////////////////////////////////////
        public int Count
        {
            get { return this.datas.Count; }
        }

        private void PostParse(List<Stage> container)
        {
            Dictionary<int, Stage> target = null;

            for (int i = 0; i < container.Count; i++)
            {
                Stage data = container[i];

                target = this.datas;

                // A repeated generalTypeCode throws ArgumentException and stops the load.
                target.Add(data.generalTypeCode, data);
            }
        }
    }
}
