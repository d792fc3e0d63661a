/*
 * Stores ShopGachaItemGroup rows keyed by gachaItemGroupCode. LoadBySCSV makes one loader on first
 * use and passes it PostParse, which fills the dictionary; AddData inserts under a key chosen by
 * the caller. GetData returns null for an unknown code, and GetDataList copies all rows
 * unfiltered. Loading again without Clear throws on the first repeated code, since Dictionary.Add
 * rejects duplicate keys.
 */
using System.Collections.Generic;
using System.Linq;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    public sealed class ShopGachaItemGroupTable : DataTable
    {
        private ShopGachaItemGroupLoaderScsv loaderSCSV = null;
        Dictionary<int, ShopGachaItemGroup> datas = new Dictionary<int, ShopGachaItemGroup>();

        public ShopGachaItemGroupTable()
        {
        }

        //----------------------------------------------------------------------
        public override void Clear()
        {
            if (datas != null)
	        {
                datas.Clear();
	        }
        }

        //----------------------------------------------------------------------
        protected override void LoadBySCSV(string filePath)
        {
            if (loaderSCSV == null)
	        {
                loaderSCSV = new ShopGachaItemGroupLoaderScsv(PostParse);
	        }
            loaderSCSV.Load(filePath);
        }

        //----------------------------------------------------------------------
        public void AddData(int generalTypeCode, ShopGachaItemGroup data)
        {
            // The key given here need not equal the row's gachaItemGroupCode, which is the key
            // PostParse uses.
            datas.Add(generalTypeCode, data);
        }

        //----------------------------------------------------------------------
        public ShopGachaItemGroup GetData(int generalTypeCode)
        {
            ShopGachaItemGroup data = null;
            if (datas.TryGetValue(generalTypeCode, out data) == false)
            {
                return null;
            }
            return data;
        }

        public List<ShopGachaItemGroup> GetDataList()
        {
            // Returns every row, with no visibility filter, as a new list.
            return datas.Values.ToList();
        }
        //----------------------------------------------------------------------
        public int Count { get { return datas.Count; } }
        //----------------------------------------------------------------------
        private void PostParse(List<ShopGachaItemGroup> container)
        {
            foreach (var data in container)
	        {
                datas.Add(data.gachaItemGroupCode, data);
	        }
        }
    }
}
