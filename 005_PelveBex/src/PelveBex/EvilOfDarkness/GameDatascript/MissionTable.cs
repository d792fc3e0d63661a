namespace PelveBex.EvilOfDarkness.GameDatascript
{
	using System.Collections.Generic;
	using UnityEngine;
    using System.Linq;

    public sealed class MissionTable : DataTable
    {
        private Dictionary<int, Mission> datas = new Dictionary<int, Mission>();
        private MissionLoaderScsv loaderSCSV;

        public MissionTable()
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
                loaderSCSV = new MissionLoaderScsv(PostParse);
            }


            loaderSCSV.Load(filePath);
        }

        public void AddData(int generalTypeCode, Mission data)
        {
            datas.Add(generalTypeCode, data);
        }

        public Mission GetData(int generalTypeCode)
        {
            Mission data = null;
            if (!datas.TryGetValue(generalTypeCode, out data))
            {
                return null;
            }

            return data;
        }

        /// <summary>
        /// Scans every row and copies those whose periodType equals the argument into a new list.
        /// When none match, the result is an empty list, not null.
        /// </summary>
        public List<Mission> GetDataListByPeriodType(eMissionPeriodType periodType)
        {
            return datas.Values.Where(target => target.periodType == periodType).ToList();
        }
        /// <summary>
        /// Builds a fresh copy of all values on each call, so adding to or removing from the result
        /// leaves the table unchanged. Its order follows the dictionary's enumeration.
        /// </summary>
        public List<Mission> GetDataList()
        {
            return datas.Values.ToList();
        }

        public int Count
        {
            get { return datas.Count; }
        }

        private void PostParse(List<Mission> container)
        {
            foreach (var value in container)
            {
                datas.Add(value.generalTypeCode, value);
            }
        }
    }
}
