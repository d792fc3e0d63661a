/*
 * Stores ShopGuild rows keyed by generalTypeCode, filled by PostParse when the lazily created
 * loader reads an SCSV file. GetData looks up any row by code, and GetDataList returns only rows
 * with isShopShow set, as a new list. Duplicate codes make Dictionary.Add throw, so Clear must run
 * before loading again.
 */
using System.Collections.Generic;
using System.Linq;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    public sealed class ShopGuildTable : DataTable
    {
        private ShopGuildLoaderScsv loaderSCSV = null;
        Dictionary<int, ShopGuild> datas = new Dictionary<int, ShopGuild>();

        public ShopGuildTable()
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
                loaderSCSV = new ShopGuildLoaderScsv(PostParse);
	        }
            loaderSCSV.Load(filePath);
        }
        public void AddData(int generalTypeCode, ShopGuild data)
        {
            datas.Add(generalTypeCode, data);
        }

        public ShopGuild GetData(int generalTypeCode)
        {
            ShopGuild data = null;
            if (datas.TryGetValue(generalTypeCode, out data) == false)
            {
                return null;
            }
            return data;
        }

        /// <summary>
        /// Count still includes hidden rows that this list leaves out.
        /// </summary>
        public List<ShopGuild> GetDataList()
        {
            return datas.Values.Where(target =>
            {
                return target.isShopShow;
            }).ToList();
        }
        public int Count { get { return datas.Count; } }

        private void PostParse(List<ShopGuild> container)
        {
            foreach (var data in container)
	        {
                // Throws on the first generalTypeCode that is already stored.
                datas.Add(data.generalTypeCode, data);
	        }
        }
    }
}
