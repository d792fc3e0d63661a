/*
 * Stores item upgrade rows keyed by itemUpgradeLevel. PostParse keeps only the first row for each
 * level and never throws on a repeat. AddData still uses Dictionary.Add and throws for a level
 * already present. The loader is created on first load with PostParse and reused.
 */
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    #region Table

    public sealed class ItemUpgradeTable : DataTable
    {
        private ItemUpgradeLoaderScsv loaderSCSV = null;
        private Dictionary<int, ItemUpgrade> datas = new Dictionary<int, ItemUpgrade>();

        public ItemUpgradeTable()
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
                loaderSCSV = new ItemUpgradeLoaderScsv(this.PostParse);
            }

            loaderSCSV.Load(filePath);
        }

        public void AddData(int level, ItemUpgrade data)
        {
            datas.Add(level, data);
        }

        public ItemUpgrade GetData(int level)
        {
            ItemUpgrade results = null;
            if (false == datas.TryGetValue(level, out results))
            {
                // Returns null for a level that no row defines.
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

		private void PostParse(List<ItemUpgrade> container)
		{
			foreach (var item in container)
			{
				// Each upgrade group repeats the levels; the first row read for a level is kept.
				if (false == datas.ContainsKey(item.itemUpgradeLevel))
				{
					// For example, if rows A and B both have level 3 and A is read first, A is
					// stored and B is dropped without error. A reload without Clear therefore
					// keeps every row already loaded.
					datas.Add(item.itemUpgradeLevel, item);
				}
			}
		}
	}

    #endregion //Table
}
