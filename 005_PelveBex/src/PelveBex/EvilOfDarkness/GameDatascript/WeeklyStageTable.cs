/*
 * Stores weekly stages keyed by general type code and finds one by day of week and stage number
 * within its act. Rows come from AddData or from the SCSV loader's PostParse. Both use
 * Dictionary.Add, so duplicate codes throw.
 */
using System.Collections.Generic;
using System.Linq;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    public sealed class WeeklyStageTable : DataTable
    {
        private Dictionary<int, WeeklyStage>        datas = new Dictionary<int, WeeklyStage>();
        private WeeklyStageLoaderScsv               loaderSCSV;

        public WeeklyStageTable() { }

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
                loaderSCSV = new WeeklyStageLoaderScsv(PostParse);
            }

            loaderSCSV.Load(filePath);
        }

        public void AddData(int generalTypeCode, WeeklyStage data)
        {
            datas.Add(generalTypeCode, data);
        }

        public WeeklyStage GetData(int generalTypeCode)
        {
            WeeklyStage reval = null;

            if (!datas.TryGetValue(generalTypeCode, out reval))
            {
                return null;
            }
            return reval;
        }

        /// <summary>
        /// Returns the first stage that matches both the day and stageNumberInAct, or null when
        /// none does. If several match, the one reached first in dictionary enumeration is
        /// returned.
        /// </summary>
        public WeeklyStage GetDataInfo(int dayOfWeek, int stageNumber)
        {
            return datas.Values.FirstOrDefault(target =>
            {
                bool bCheckStatgeNumber = target.stageNumberInAct == stageNumber ? true : false;
                bool  bCheckDayOfWeek = target.dayOfWeek == dayOfWeek ? true : false;

                return bCheckStatgeNumber && bCheckDayOfWeek ? true : false;
            });
        }
       


        /// <summary>
        /// Returns null when the table is empty; otherwise returns whichever entry the dictionary
        /// enumerates first, which need not be the lowest code.
        /// </summary>
        public WeeklyStage GetDataFirst()
        {
            return datas.Values.FirstOrDefault();
        }


        public int Count
        {
            get { return datas.Count; }
        }

        private void PostParse(List<WeeklyStage> container)
        {
            foreach (var data in container)
            {
                datas.Add(data.generalTypeCode, data);
            }
        }

      

    }
}
