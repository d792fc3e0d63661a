/*
 * Keeps ShopAdmissionBuy rows keyed by generalTypeCode after the SCSV loader passes them to
 * PostParse. GetData finds any row by code, while GetDataList returns only rows whose isShopShow
 * flag is set. Count can therefore be larger than the list GetDataList returns. A code repeated in
 * the data makes Dictionary.Add throw during loading.
 */
using System.Collections.Generic;
using System.Linq;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    public sealed class ShopAdmissionBuyTable : DataTable
    {
        /// <summary>
        /// Made on the first LoadBySCSV call and kept, so later loads reuse it.
        /// </summary>
        private ShopAdmissionBuyLoaderScsv   loaderSCSV = null;
        Dictionary<int, ShopAdmissionBuy> datas = new Dictionary<int, ShopAdmissionBuy>();

        public ShopAdmissionBuyTable()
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
                loaderSCSV = new ShopAdmissionBuyLoaderScsv(PostParse);
	        }
            loaderSCSV.Load(filePath);
        }

        //----------------------------------------------------------------------
        public void AddData(int generalTypeCode, ShopAdmissionBuy data)
        {
            datas.Add(generalTypeCode, data);
        }

        //----------------------------------------------------------------------
        public ShopAdmissionBuy GetData(int generalTypeCode)
        {
            ShopAdmissionBuy data = null;
            // Hidden rows are still returned here; only GetDataList filters on isShopShow.
            if (datas.TryGetValue(generalTypeCode, out data) == false)
            {
                return null;
            }
            return data;
        }
        public List<ShopAdmissionBuy> GetDataList()
        {
            // Returns a new list on each call, in dictionary value order, or an empty list when no
            // row is shown.
            return datas.Values.Where(target => { return target.isShopShow; }).ToList();
        }
        //----------------------------------------------------------------------
        public int Count { get { return datas.Count; } }

        //----------------------------------------------------------------------
        private void PostParse(List<ShopAdmissionBuy> container)
        {
            foreach (var data in container)
	        {
                datas.Add(data.generalTypeCode, data);
	        }
        }
    }
}
