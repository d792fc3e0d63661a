/*
 * Keeps ShopGemCharge rows keyed by clientKey and picks them by the market type from
 * EodGameManager.Get, read again on every call. Because PostParse keys by clientKey, one
 * generalTypeCode can appear once per market. GetData therefore scans every value for the row that
 * matches both the code and the current market, instead of using the key. GetDataFirst and
 * GetDataList apply the same market filter plus the isShopShow flag, and return the first match or
 * all matches. Markets other than GooglePlay, AppStore and OneStore fall back to GooglePlay rows
 * in those two methods.
 */
using System.Collections.Generic;
using System.Linq;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    public sealed class ShopGemChargeTable : DataTable
    {
        private ShopGemChargeLoaderScsv loaderSCSV = null;
        Dictionary<int, ShopGemCharge> datas = new Dictionary<int, ShopGemCharge>();

        public ShopGemChargeTable()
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
                loaderSCSV = new ShopGemChargeLoaderScsv(PostParse);
	        }
            loaderSCSV.Load(filePath);
        }

        //----------------------------------------------------------------------
        public void AddData(int generalTypeCode, ShopGemCharge data)
        {
            datas.Add(generalTypeCode, data);
        }

        //----------------------------------------------------------------------
        public ShopGemCharge GetData(int generalTypeCode)
        {
            // None is searched as eMarketType.Null, while the list methods treat None as
            // GooglePlay; other values pass through unchanged.
            eMarketType marketType = EodGameManager.Get.MarketType == eMarketType.None ? eMarketType.Null : EodGameManager.Get.MarketType;

            return datas.Values.Where(target =>
            {
                // No isShopShow check here, so a hidden row can still be found by code.
                return target.generalTypeCode == generalTypeCode && target.marketType == (int)marketType; 
            }).FirstOrDefault();
        }
        /// <summary>
        /// Gives the first shown row for the market in dictionary value order, or null if there is
        /// none.
        /// </summary>
        public ShopGemCharge GetDataFirst()
        {
            // Example: with market AppStore and shown rows for GooglePlay and AppStore, the
            // AppStore row is returned; with market None, the GooglePlay row is returned.
            switch (EodGameManager.Get.MarketType)
            {
                case eMarketType.GooglePlay:
                    return datas.Values.Where(target => 
                    {
                        return target.isShopShow && target.marketType == (int)eMarketType.GooglePlay;
                    }).FirstOrDefault();
                case eMarketType.AppStore:
                    return datas.Values.Where(target =>
                    {
                        return target.isShopShow && target.marketType == (int)eMarketType.AppStore;
                    }).FirstOrDefault();
                case eMarketType.OneStore:
                    return datas.Values.Where(target =>
                    {
                        return target.isShopShow && target.marketType == (int)eMarketType.OneStore;
                    }).FirstOrDefault();
                default:
                    return datas.Values.Where(target =>
                    {
                        return target.isShopShow && target.marketType == (int)eMarketType.GooglePlay;
                    }).FirstOrDefault();
            }
        }
        /// <summary>
        /// Uses the same filter as GetDataFirst and returns an empty list, not null, when nothing
        /// matches.
        /// </summary>
        public List<ShopGemCharge> GetDataList()
        {
            switch (EodGameManager.Get.MarketType)
            {
                case eMarketType.GooglePlay:
                    return datas.Values.Where(target =>
                    {
                        return target.isShopShow && target.marketType == (int)eMarketType.GooglePlay;
                    }).ToList();
                case eMarketType.AppStore:
                    return datas.Values.Where(target =>
                    {
                        return target.isShopShow && target.marketType == (int)eMarketType.AppStore;
                    }).ToList();
                case eMarketType.OneStore:
                    return datas.Values.Where(target =>
                    {
                        return target.isShopShow && target.marketType == (int)eMarketType.OneStore;
                    }).ToList();
                default:
                    return datas.Values.Where(target =>
                    {
                        return target.isShopShow && target.marketType == (int)eMarketType.GooglePlay;
                    }).ToList();
            }
        }
        //----------------------------------------------------------------------
        public int Count { get { return datas.Count; } }

        //----------------------------------------------------------------------
        private void PostParse(List<ShopGemCharge> container)
        {
            foreach (var data in container)
	        {
                // Dictionary.Add throws if two rows share a clientKey.
                datas.Add(data.clientKey, data);
            }
        }
    }
}
