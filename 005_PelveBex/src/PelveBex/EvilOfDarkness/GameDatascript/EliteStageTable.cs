/*
 * Stores elite-stage rows keyed by generalTypeCode and finds them by code, by act and stage
 * number, or as the first row. The loader is made on the first LoadBySCSV with PostParse as its
 * callback; PostParse and AddData insert with Dictionary.Add, which throws on a repeated code. The
 * lookups that are not by key scan the values and return the first hit in enumeration order, or
 * null.
 */
using System.Collections.Generic;
using System.Linq;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    public sealed class EliteStageTable : DataTable
    {
        private EliteStageLoaderScsv loaderSCSV = null;  
        private Dictionary<int, EliteStage> datas = new Dictionary<int, EliteStage>();

        //-------------------------------------------------------------
		public EliteStageTable()
        {
        }

		public override void Clear()
        {
            if (datas != null)
            {
                datas.Clear();
            }
        }
      
        protected override void LoadBySCSV(string filePath)
        {
            if (loaderSCSV == null)
            {
                loaderSCSV = new EliteStageLoaderScsv(PostParse);
            }

            loaderSCSV.Load(filePath);
        }

        public void AddData(int generalTypeCode, EliteStage data)
        {
            datas.Add(generalTypeCode, data);
        }

        public EliteStage GetData(int generalTypeCode)
        {
            EliteStage pEliteStage = null;
            if (false == datas.TryGetValue(generalTypeCode, out pEliteStage))
            {
                return null;
            }

            return pEliteStage;
        }

        public EliteStage GetData(int actNumber, int stageNumber, int difficulty = 0)
        {
            // Matches on actNumber and stageNumberInAct together; example: act 2, stage 5 returns
            // the first row holding both values, or null.
            return datas.Values.FirstOrDefault(target =>
            {
                bool bAct = (target.actNumber == actNumber) ? true : false;
                bool bStage = (target.stageNumberInAct == stageNumber) ? true : false;

                if (bAct && bStage)
                    return true;

                return false;
            });
        }

        public EliteStage GetDataFirst()
        {
            // Returns null on an empty table; on a filled one, which row comes first follows the
            // dictionary's enumeration order, not the lowest code.
            return datas.Values.FirstOrDefault();
        }

        //-------------------------------------------------------------
        public int Count
        {
            get { return datas.Count; }
        }


        //-------------------------------------------------------------
        private void PostParse(List<EliteStage> container)
        {
            foreach (EliteStage target in container)
            {
                // Keyed by generalTypeCode, the key GetData(int) takes.
                datas.Add(target.generalTypeCode, target);
            }
        }
    }
}
