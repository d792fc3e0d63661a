/*
 * Keeps guide sub rows keyed by generalTypeCode. PostParse fills them from parsed lists, and
 * AddData adds single rows. GetData fetches by code, and GetGroupData collects every row of one
 * groupIndex by scanning all values. The loader is created on first load and kept. A reload
 * without Clear throws on the first code that is already present.
 */
using System.Collections.Generic;
using System.Linq;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    #region Table

    public sealed class GuideSubDataTable : DataTable
    {
        private GuideSubDataLoaderScsv loaderSCSV = null;
        private Dictionary<int, GuideSubData> datas = new Dictionary<int, GuideSubData>();

        public GuideSubDataTable()
        {

        }

        public override void Clear()
        {
            if (null != datas)
            {
                datas.Clear();
            }
        }

        protected override void LoadBySCSV(string filePath)
        {
            if (null == loaderSCSV)
            {
                loaderSCSV = new GuideSubDataLoaderScsv(this.PostParse);
            }

            loaderSCSV.Load(filePath);
        }

        public void AddData(int generalTypeCode, GuideSubData data)
        {
            // Dictionary.Add throws ArgumentException when the code already exists.
            datas.Add(generalTypeCode, data);
        }

        public GuideSubData GetData(int generalTypeCode)
        {
            GuideSubData results = null;
            if (false == datas.TryGetValue(generalTypeCode, out results))
            {
                return null;
            }

            return results;
        }

        public List<GuideSubData> GetGroupData(int groupIndex)
        {
            // Scans every row on each call and returns a new list in enumeration order. The list
            // is empty, not null, when no row has that groupIndex.
            return (from target in datas.Values
                   where target.groupIndex == groupIndex
                   select target).ToList();

        }

        public List<GuideSubData> GetDataList()
        {
            return datas.Values.ToList();
        }

        public int Count
        {
            get
            {
                return datas.Count;
            }
        }

		private void PostParse(List<GuideSubData> container)
		{
			foreach (var item in container)
			{
				// Two parsed rows with the same generalTypeCode stop the load with an
				// ArgumentException at the second one.
				datas.Add(item.generalTypeCode, item);
			}
		}
	}

    #endregion //Table
}
