/*
 * Stores item set rows keyed by generalTypeCode, which PostParse uses. AddData and GetData call
 * their key level, but it is the same dictionary key. The loader is created once with PostParse
 * and reused.
 */
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    #region Table

    public sealed class ItemSetTable : DataTable
    {
        private ItemSetLoaderScsv loaderSCSV = null;
        private Dictionary<int, ItemSet> datas = new Dictionary<int, ItemSet>();

        public ItemSetTable()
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
                loaderSCSV = new ItemSetLoaderScsv(this.PostParse);
            }

            loaderSCSV.Load(filePath);
        }

        public void AddData(int level, ItemSet data)
        {
            datas.Add(level, data);
        }

        public ItemSet GetData(int level)
        {
            ItemSet results = null;
            if (false == datas.TryGetValue(level, out results))
            {
                // Returns null when no set has that key.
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

		private void PostParse(List<ItemSet> container)
		{
			foreach (var item in container)
			{
				// A repeated generalTypeCode throws ArgumentException, so reloading needs Clear
				// first.
				datas.Add(item.generalTypeCode, item);
			}
		}
	}

    #endregion //Table
}
