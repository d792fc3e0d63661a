/*
 * Holds level-up shop package rows keyed by clientKey and answers lookups filtered by the store
 * the game runs under. LoadBySCSV builds one loader lazily and registers PostParse as its parse
 * callback, and PostParse adds each parsed row to the shared dictionary; AddData inserts under a
 * caller-chosen key instead. Every query reads EodGameManager.Get.MarketType on each call and
 * scans the dictionary values, so results follow the market type current at that moment.
 */
using System.Collections.Generic;
using System.Linq;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	public sealed class ShopLevelupPackageTable : DataTable
	{
		/// <summary>
		/// Keyed by clientKey when filled by PostParse, or by the caller's code through AddData;
		/// Dictionary.Add throws on a repeated key, so loading the same rows twice without Clear
		/// fails.
		/// </summary>
		private Dictionary<int, ShopLevelupPackage> datas = new Dictionary<int, ShopLevelupPackage>();
		private ShopLevelupPackageLoaderScsv loaderSCSV = null;

		public ShopLevelupPackageTable()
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
				// Created once and reused by later loads; Clear empties only the rows, not this
				// loader.
				this.loaderSCSV = new ShopLevelupPackageLoaderScsv(new ShopLevelupPackageLoaderScsv.ParseCallback(this.PostParse));
			}
			this.loaderSCSV.Load(filePath);
		}

		public void AddData(int generalTypeCode, ShopLevelupPackage data)
		{
			this.datas.Add(generalTypeCode, data);
		}

		public ShopLevelupPackage GetData(int generalTypeCode)
		{
			// UNUSE falls back to GOOGLE_PLAY, and the where clause compares marketType with that
			// enum's integer value. The values are scanned because the dictionary key is
			// clientKey, not generalTypeCode; null comes back when nothing matches.
			eMarketType marketType = EodGameManager.Get.MarketType == eMarketType.UNUSE ? eMarketType.GOOGLE_PLAY : EodGameManager.Get.MarketType;
			return (from target in this.datas.Values
					where target.generalTypeCode == generalTypeCode && target.marketType == (int)marketType
					select target).FirstOrDefault<ShopLevelupPackage>();
		}

		public ShopLevelupPackage GetDataFirst()
		{
			// Market mapping used here and in GetDataList: GOOGLE_PLAY is 0, APPLE_APPSTORE is 1,
			// ONE_STORE is 2, and any other value, UNUSE included, falls back to 0. The first
			// match follows the dictionary's enumeration order.
			switch (EodGameManager.Get.MarketType)
			{
				case eMarketType.GOOGLE_PLAY:
					{
						return (from target in this.datas.Values
								where target.marketType == 0
								select target).FirstOrDefault<ShopLevelupPackage>();
					}
				case eMarketType.APPLE_APPSTORE:
					{
						return (from target in this.datas.Values
								where target.marketType == 1
								select target).FirstOrDefault<ShopLevelupPackage>();
					}
				case eMarketType.ONE_STORE:
					{
						return (from target in this.datas.Values
								where target.marketType == 2
								select target).FirstOrDefault<ShopLevelupPackage>();
					}
				default:
					{
						return (from target in this.datas.Values
								where target.marketType == 0
								select target).FirstOrDefault<ShopLevelupPackage>();
					}
			}
		}

		public List<ShopLevelupPackage> GetDataList()
		{
			switch (EodGameManager.Get.MarketType)
			{
				case eMarketType.GOOGLE_PLAY:
					{
						return (from target in this.datas.Values
								where target.marketType == 0
								select target).ToList<ShopLevelupPackage>();
					}
				case eMarketType.APPLE_APPSTORE:
					{
						return (from target in this.datas.Values
								where target.marketType == 1
								select target).ToList<ShopLevelupPackage>();
					}
				case eMarketType.ONE_STORE:
					{
						return (from target in this.datas.Values
								where target.marketType == 2
								select target).ToList<ShopLevelupPackage>();
					}
				default:
					{
						return (from target in this.datas.Values
								where target.marketType == 0
								select target).ToList<ShopLevelupPackage>();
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

		private void PostParse(List<ShopLevelupPackage> container)
		{
			foreach (ShopLevelupPackage current in container)
			{
				this.datas.Add(current.clientKey, current);
			}
		}
	}
}
