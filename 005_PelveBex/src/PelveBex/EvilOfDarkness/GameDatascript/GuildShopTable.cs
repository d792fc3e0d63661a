/*
 * Keeps guild shop rows by generalTypeCode in a single dictionary. Rows reach it through
 * PostParse, which the lazily created loader is given, or through AddData. A second load needs a
 * Clear first, because Add rejects codes that are already present.
 */
using System.Collections.Generic;
using System.Linq;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    #region Table

    public sealed class GuildShopTable : DataTable
    {
        private GuildShopLoaderScsv loaderSCSV = null;
        private Dictionary<int, GuildShop> datas = new Dictionary<int, GuildShop>();

        public GuildShopTable()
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
                // Built once and reused, so each later load goes through the same loader and the
                // same PostParse.
                loaderSCSV = new GuildShopLoaderScsv(this.PostParse);
            }

            loaderSCSV.Load(filePath);
        }

        public void AddData(int generalTypeCode, GuildShop data)
        {
            datas.Add(generalTypeCode, data);
        }

        public GuildShop GetData(int generalTypeCode)
        {
            GuildShop results = null;
            if (false == datas.TryGetValue(generalTypeCode, out results))
            {
                // Returns null when the code is not loaded.
                return null;
            }

            return results;
        }

        public List<GuildShop> GetDataList()
        {
            // The result is a fresh list; adding to or removing from it leaves the table
            // unchanged.
            return datas.Values.ToList();
        }

        public int Count
        {
            get
            {
                return datas.Count;
            }
        }

		private void PostParse(List<GuildShop> container)
		{
			foreach (var item in container)
			{
				// A duplicated generalTypeCode in the source throws ArgumentException at its
				// second row.
				datas.Add(item.generalTypeCode, item);
			}
		}
	}

    #endregion //Table
}
