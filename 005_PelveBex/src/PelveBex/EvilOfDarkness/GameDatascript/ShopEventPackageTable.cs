/*
 * Holds ShopEventPackage rows keyed by clientKey and selects them by the market type that
 * EodGameManager reports. PostParse stores each row under its clientKey, so several rows can share
 * a generalTypeCode as long as their clientKeys differ. GetData therefore scans all values for a
 * row that matches both the code and the current market. GetDataList and GetDataFirst return only
 * rows for that market. The market is read from EodGameManager.Get on every call.
 */
using System.Collections.Generic;
using System.Linq;


namespace PelveBex.EvilOfDarkness.GameDatascript
{
    public sealed class ShopEventPackageTable : DataTable
    {
        private ShopEventPackageLoaderScsv   loaderSCSV = null;
        Dictionary<int, ShopEventPackage> datas = new Dictionary<int, ShopEventPackage>();

        public ShopEventPackageTable()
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
                loaderSCSV = new ShopEventPackageLoaderScsv(PostParse);
	        }
            loaderSCSV.Load(filePath);
        }

        //----------------------------------------------------------------------
        public void AddData(int generalTypeCode, ShopEventPackage data)
        {
            // A key given here sits beside the clientKey keys from PostParse; GetData ignores keys
            // and searches by each row's generalTypeCode.
            datas.Add(generalTypeCode, data);
        }

        //----------------------------------------------------------------------
        public ShopEventPackage GetData(int generalTypeCode)
        {
            // A market of None is looked up as eMarketType.Null; every other value is used
            // unchanged.
            eMarketType marketType = EodGameManager.Get.MarketType == eMarketType.None ? eMarketType.Null : EodGameManager.Get.MarketType;

            return datas.Values.Where(target =>
            {
                // Returns null when no row matches; if several match, the first in value order
                // wins.
                return target.generalTypeCode == generalTypeCode && target.marketType == (int)marketType;
            }).FirstOrDefault();
        }

        public List<ShopEventPackage> GetDataList()
        {
            switch (EodGameManager.Get.MarketType)
            {
                case eMarketType.GooglePlay:
                    return datas.Values.Where(target => 
                    {
                        return target.marketType == (int)eMarketType.GooglePlay;
                    }).ToList();
                case eMarketType.AppStore:
                    return datas.Values.Where(target =>
                    {
                        return target.marketType == (int)eMarketType.AppStore;
                    }).ToList();
                case eMarketType.OneStore:
                    return datas.Values.Where(target =>
                    {
                        return target.marketType == (int)eMarketType.OneStore;
                    }).ToList();
                // Any market other than the three listed, None included, falls back to GooglePlay
                // rows, whereas GetData maps None to Null.
                default:
                    return datas.Values.Where(target =>
                    {
                        return target.marketType == (int)eMarketType.GooglePlay;
                    }).ToList();
            }
        }

        /// <summary>
        /// Returns null when the current market has no rows.
        /// </summary>
        public ShopEventPackage GetDataFirst()
        {
            return GetDataList().FirstOrDefault();
        }

        //----------------------------------------------------------------------
        public int Count { get { return datas.Count; } }

        //----------------------------------------------------------------------
        private void PostParse(List<ShopEventPackage> container)
        {
            foreach (var data in container)
	        {
                datas.Add(data.clientKey, data);
	        }
        }
    }
}
