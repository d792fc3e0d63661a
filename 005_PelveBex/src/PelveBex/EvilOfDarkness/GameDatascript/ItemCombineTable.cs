/*
 * Keeps item combine rows keyed by combineGroupId, so each group id maps to exactly one row.
 * GetData looks up by that id despite its parameter name. The loader is created once with
 * PostParse and reused.
 */
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    #region Table

    public sealed class ItemCombineTable : DataTable
    {
        private ItemCombineLoaderScsv loaderSCSV = null;
        private Dictionary<int, ItemCombine> datas = new Dictionary<int, ItemCombine>();

        public ItemCombineTable()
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
                loaderSCSV = new ItemCombineLoaderScsv(this.PostParse);
            }

            loaderSCSV.Load(filePath);
        }

        public void AddData(int generalTypeCode, ItemCombine data)
        {
            datas.Add(generalTypeCode, data);
        }

        public ItemCombine GetData(int generalTypeCode)
        {
            ItemCombine results = null;
            if (false == datas.TryGetValue(generalTypeCode, out results))
            {
                // Null means no row has that group id.
                return null;
            }

            return results;
        }

        public int Count
        {
            get
            {
                return datas.Count;
            }
        }

		private void PostParse(List<ItemCombine> container)
		{
			foreach (var item in container)
			{
				// A source listing several rows for one combineGroupId throws ArgumentException at
				// the second.
				datas.Add(item.combineGroupId, item);
			}
		}
	}

    #endregion //Table
}
