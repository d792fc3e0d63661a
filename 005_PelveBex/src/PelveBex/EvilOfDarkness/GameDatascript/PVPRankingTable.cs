namespace PelveBex.EvilOfDarkness.GameDatascript
{
	using System.Collections.Generic;
	using UnityEngine;
    using System.Linq;

    public sealed class PVPRankingTable : DataTable
    {
        private Dictionary<int, PVPRanking> datas = new Dictionary<int, PVPRanking>();
        private PVPRankingLoaderScsv loaderSCSV;

        public PVPRankingTable()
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
                loaderSCSV = new PVPRankingLoaderScsv(PostParse);
            }


            loaderSCSV.Load(filePath);
        }

        public void AddData(int generalTypeCode, PVPRanking data)
        {
            datas.Add(generalTypeCode, data);
        }

        public PVPRanking GetData(int generalTypeCode)
        {
            PVPRanking data = null;
            if (!datas.TryGetValue(generalTypeCode, out data))
            {
                return null;
            }

            return data;
        }

        public PVPRanking GetRankGrade(int grade)
        {
            // A linear search for the first row in enumeration order whose rankGrade equals grade,
            // returning null when none match.
            return datas.Values.FirstOrDefault(target => target.rankGrade == grade);
        }

        public int Count
        {
            get { return datas.Count; }
        }

        /// <summary>
        /// Builds a new list of all rows on every read, so each access allocates and edits to the
        /// result do not reach the table.
        /// </summary>
        public List<PVPRanking> List
        {
            get { return datas.Values.ToList(); }
        }
        private void PostParse(List<PVPRanking> container)
        {
            foreach (var value in container)
            {
                // The key is rewardGeneralCode, not rankGrade, so grades may repeat but codes may
                // not.
                datas.Add(value.rewardGeneralCode, value);
            }
        }
    }
}
