/*
 * Stores guardian-raid rows keyed by generalTypeCode and finds them by code, by difficulty level,
 * or as the first row. The loader is created on first load with PostParse as its callback;
 * PostParse and AddData use Dictionary.Add, so a repeated code throws. Lookups that find nothing
 * return null.
 */
using System.Collections.Generic;
using System.Linq;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    public sealed class GuardianRaidTable : DataTable
    {
        private GuardianRaidLoaderScsv loaderSCSV = null;  
        private Dictionary<int, GuardianRaid> datas = new Dictionary<int, GuardianRaid>();

        //-------------------------------------------------------------
		public GuardianRaidTable()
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
                loaderSCSV = new GuardianRaidLoaderScsv(PostParse);
            }

            loaderSCSV.Load(filePath);
        }

        public void AddData(int generalTypeCode, GuardianRaid data)
        {
            datas.Add(generalTypeCode, data);
        }

        public GuardianRaid GetData(int generalTypeCode)
        {
            GuardianRaid pGuardianRaid = null;
            if (false == datas.TryGetValue(generalTypeCode, out pGuardianRaid))
            {
                return null;
            }

            return pGuardianRaid;
        }

        public GuardianRaid GetDataByDifficultyLevel(int difficultyLevel)
        {
            // Levels of zero or below return null at once, without scanning.
            if(difficultyLevel <= 0) return null;

            // Compares stageNumberInAct with the level; when nothing matches, FirstOrDefault
            // yields a default KeyValuePair whose Value is null, so the result is null. Example:
            // level 3 returns the first row with stageNumberInAct 3.
            return datas.FirstOrDefault(target =>
            {
                return target.Value.stageNumberInAct == difficultyLevel;
            }).Value;
        }

        public List<GuardianRaid> GetDataList()
        {
            // A fresh list of the values on each call.
            return datas.Values.ToList();
        }

        public GuardianRaid GetDataFirst()
        {
            // Null on an empty table; otherwise the first row in enumeration order.
            return datas.Values.FirstOrDefault();
        }

        //-------------------------------------------------------------
        public int Count
        {
            get { return datas.Count; }
        }


        //-------------------------------------------------------------
        private void PostParse(List<GuardianRaid> container)
        {
            foreach (GuardianRaid target in container)
            {
                datas.Add(target.generalTypeCode, target);
            }
        }
    }
}
