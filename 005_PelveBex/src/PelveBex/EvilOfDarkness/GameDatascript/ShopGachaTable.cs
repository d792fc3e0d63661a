/*
 * Holds ShopGacha rows keyed by generalTypeCode and offers filtered views of them. Rows come from
 * PostParse through the lazily created loader, or from AddData. GetGoodsData and
 * GetDataByDisplayType keep only rows with isShopShow set, then match on gachaType or
 * shopGachaDisplayType. GetData and GetDataList ignore that flag. Each list method returns a new
 * list in dictionary value order, and an empty match gives an empty list, not null.
 */
using System.Collections.Generic;
using System.Linq;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    public sealed class ShopGachaTable : DataTable
    {
        private ShopGachaLoaderScsv   loaderSCSV = null;
        Dictionary<int, ShopGacha> datas = new Dictionary<int, ShopGacha>();

        public ShopGachaTable()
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
                loaderSCSV = new ShopGachaLoaderScsv(PostParse);
	        }
            loaderSCSV.Load(filePath);
        }

        //----------------------------------------------------------------------
        public void AddData(int generalTypeCode, ShopGacha data)
        {
            datas.Add(generalTypeCode, data);
        }

        //----------------------------------------------------------------------
        public ShopGacha GetData(int generalTypeCode)
        {
            ShopGacha data = null;
            if (datas.TryGetValue(generalTypeCode, out data) == false)
            {
                return null;
            }
            return data;
        }

        /// <summary>
        /// Example: rows P (shown, type X), Q (hidden, type X) and R (shown, type Y), asked for
        /// type X, give [P].
        /// </summary>
        public List<ShopGacha> GetGoodsData(eGachaType gachaType)
        {
            return datas.Values.Where(target => 
            {
                return target.isShopShow && target.gachaType == gachaType;
            }).ToList();
        }

        /// <summary>
        /// Same shown-only rule as GetGoodsData, but matched on display type instead of gacha type.
        /// </summary>
        public List<ShopGacha> GetDataByDisplayType(eShopGachaDisplayType shopGachaDisplayType)
        {
            return datas.Values.Where(target =>
            {
                return target.isShopShow && target.shopGachaDisplayType == shopGachaDisplayType;
            }).ToList();
        }

        /// <summary>
        /// Returns all rows, hidden ones included.
        /// </summary>
        public List<ShopGacha> GetDataList()
        {
            return datas.Values.ToList();
        }
        //----------------------------------------------------------------------
        public int Count { get { return datas.Count; } }

        //----------------------------------------------------------------------
        private void PostParse(List<ShopGacha> container)
        {
            foreach (var data in container)
	        {
                datas.Add(data.generalTypeCode, data);
	        }
        }
    }
}
