/*
 * Keeps ShopGoldExchange rows keyed by generalTypeCode after the SCSV loader hands them to
 * PostParse. GetData finds any row by code, shown or hidden, while GetDataList returns only rows
 * whose isShopShow flag is set. Count can therefore exceed the length of that list. A repeated
 * code in the data makes Dictionary.Add throw, so reloading needs Clear first.
 */
using System.Collections.Generic;
using System.Linq;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    public sealed class ShopGoldExchangeTable : DataTable
    {
        /// <summary>
        /// Created on the first LoadBySCSV call and reused afterwards.
        /// </summary>
        private ShopGoldExchangeLoaderScsv   loaderSCSV = null;
        Dictionary<int, ShopGoldExchange> datas = new Dictionary<int, ShopGoldExchange>();

        public ShopGoldExchangeTable()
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
                loaderSCSV = new ShopGoldExchangeLoaderScsv(PostParse);
	        }
            loaderSCSV.Load(filePath);
        }

        //----------------------------------------------------------------------
        public void AddData(int generalTypeCode, ShopGoldExchange data)
        {
            datas.Add(generalTypeCode, data);
        }

        //----------------------------------------------------------------------
        public ShopGoldExchange GetData(int generalTypeCode)
        {
            ShopGoldExchange data = null;
            // Returns null for an unknown code instead of throwing.
            if (datas.TryGetValue(generalTypeCode, out data) == false)
            {
                return null;
            }
            return data;
        }
        
        public List<ShopGoldExchange> GetDataList()
        {
            // Returns a new list on each call, or an empty list when no row is shown.
            return datas.Values.Where(target => { return target.isShopShow; }).ToList();
        }
        //----------------------------------------------------------------------
        public int Count { get { return datas.Count; } }

        //----------------------------------------------------------------------
        private void PostParse(List<ShopGoldExchange> container)
        {
            foreach (var data in container)
	        {
                datas.Add(data.generalTypeCode, data);
	        }
        }
    }
}
