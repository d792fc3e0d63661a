/*
 * Holds item trans rows keyed by transGroupId, so each group id has one row. GetData's argument is
 * matched against transGroupId. The loader is lazily created with PostParse and reused across
 * loads.
 */
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    #region Table

    public sealed class ItemTransTable : DataTable
    {
        private ItemTransLoaderScsv loaderSCSV = null;
        private Dictionary<int, ItemTrans> datas = new Dictionary<int, ItemTrans>();

        public ItemTransTable()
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
                loaderSCSV = new ItemTransLoaderScsv(this.PostParse);
            }

            loaderSCSV.Load(filePath);
        }

        public void AddData(int generalTypeCode, ItemTrans data)
        {
            datas.Add(generalTypeCode, data);
        }

        public ItemTrans GetData(int generalTypeCode)
        {
            ItemTrans results = null;
            if (false == datas.TryGetValue(generalTypeCode, out results))
            {
                // Null when no row has that group id.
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

		private void PostParse(List<ItemTrans> container)
		{
			foreach (var item in container)
			{
				// A second row with the same transGroupId throws ArgumentException.
				datas.Add(item.transGroupId, item);
			}
		}
	}

    #endregion //Table
}
