/*
 * Holds shop package rows keyed by clientKey and filters them by the current store market. Rows
 * come in through the loader's PostParse callback or AddData, and both lookups scan the dictionary
 * values against EodGameManager.Get.MarketType read at call time.
 */
using System.Collections.Generic;
using System.Linq;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	public sealed class ShopPackageTable : DataTable
	{
		private Dictionary<int, ShopPackage> datas = new Dictionary<int, ShopPackage>();
		private ShopPackageLoaderScsv loaderSCSV = null;

		public ShopPackageTable()
		{
		}

		public override void Clear()
		{
			if (this.datas != null)
			{
				this.datas.Clear();
			}
		}

		protected override void LoadBySCSV(string filePath)
		{
			if (this.loaderSCSV == null)
			{
				// Built once on the first load and reused; Clear does not discard it.
				this.loaderSCSV = new ShopPackageLoaderScsv(new ShopPackageLoaderScsv.ParseCallback(this.PostParse));
			}
			this.loaderSCSV.Load(filePath);
		}

		public void AddData(int generalTypeCode, ShopPackage data)
		{
			this.datas.Add(generalTypeCode, data);
		}

		public ShopPackage GetData(int generalTypeCode)
		{
			// UNUSE is treated as GOOGLE_PLAY. Only generalTypeCode and market are checked, not
			// isShopShow, so packages hidden from the list are still found here; null when none
			// match.
			eMarketType marketType = EodGameManager.Get.MarketType == eMarketType.UNUSE ? eMarketType.GOOGLE_PLAY : EodGameManager.Get.MarketType;
			return (from target in this.datas.Values
					where target.generalTypeCode == generalTypeCode && target.marketType == (int)marketType
					select target).FirstOrDefault<ShopPackage>();
		}

		public List<ShopPackage> GetDataList()
		{
			// Only rows with isShopShow set are listed, with GOOGLE_PLAY mapped to 0,
			// APPLE_APPSTORE to 1, ONE_STORE to 2 and any other value to 0; a new list is built on
			// every call.
			switch (EodGameManager.Get.MarketType)
			{
				case eMarketType.GOOGLE_PLAY:
					{
						return (from target in this.datas.Values
								where target.isShopShow && target.marketType == 0
								select target).ToList<ShopPackage>();
					}
				case eMarketType.APPLE_APPSTORE:
					{
						return (from target in this.datas.Values
								where target.isShopShow && target.marketType == 1
								select target).ToList<ShopPackage>();
					}
				case eMarketType.ONE_STORE:
					{
						return (from target in this.datas.Values
								where target.isShopShow && target.marketType == 2
								select target).ToList<ShopPackage>();
					}
				default:
					{
						return (from target in this.datas.Values
								where target.isShopShow && target.marketType == 0
								select target).ToList<ShopPackage>();
					}
			}
		}

		public int Count
		{
			get
			{
				return this.datas.Count;
			}
		}

		private void PostParse(List<ShopPackage> container)
		{
			foreach (ShopPackage current in container)
			{
				this.datas.Add(current.clientKey, current);
			}
		}
	}
}
