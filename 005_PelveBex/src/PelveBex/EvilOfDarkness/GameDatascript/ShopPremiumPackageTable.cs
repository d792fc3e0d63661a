/*
 * Holds premium shop package rows keyed by clientKey and exposes them as a per-market sequence:
 * first, last, by position, position of a row, and the full list. Rows arrive through the loader's
 * PostParse callback or AddData. Every positional method rebuilds the filtered sequence from the
 * dictionary values in enumeration order, using EodGameManager.Get.MarketType at call time. An
 * index from FindIndex therefore matches GetDataIndex only while the rows and the market type stay
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	public sealed class ShopPremiumPackageTable : DataTable
	{
		/// <summary>
		/// A repeated clientKey from the loader makes Dictionary.Add throw, which stops PostParse
		/// partway with the earlier rows of that load kept.
		/// </summary>
		private Dictionary<int, ShopPremiumPackage> datas = new Dictionary<int, ShopPremiumPackage>();
		private ShopPremiumPackageLoaderScsv loaderSCSV = null;

		public ShopPremiumPackageTable()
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
				// Created on the first load only and reused afterwards.
				this.loaderSCSV = new ShopPremiumPackageLoaderScsv(new ShopPremiumPackageLoaderScsv.ParseCallback(this.PostParse));
			}
			this.loaderSCSV.Load(filePath);
		}

		public void AddData(int generalTypeCode, ShopPremiumPackage data)
		{
			this.datas.Add(generalTypeCode, data);
		}

		public ShopPremiumPackage GetData(int generalTypeCode)
		{
			// UNUSE counts as GOOGLE_PLAY; returns the first row with this generalTypeCode in that
			// market, or null.
			eMarketType marketType = EodGameManager.Get.MarketType == eMarketType.UNUSE ? eMarketType.GOOGLE_PLAY : EodGameManager.Get.MarketType;
			return (from target in this.datas.Values
					where target.generalTypeCode == generalTypeCode && target.marketType == (int)marketType
					select target).FirstOrDefault<ShopPremiumPackage>();
		}

		public ShopPremiumPackage GetDataFirst()
		{
			// GOOGLE_PLAY maps to 0, APPLE_APPSTORE to 1, ONE_STORE to 2 and anything else to 0,
			// the same mapping every switch in this class uses.
			switch (EodGameManager.Get.MarketType)
			{
				case eMarketType.GOOGLE_PLAY:
					{
						return (from target in this.datas.Values
								where target.marketType == 0
								select target).FirstOrDefault<ShopPremiumPackage>();
					}
				case eMarketType.APPLE_APPSTORE:
					{
						return (from target in this.datas.Values
								where target.marketType == 1
								select target).FirstOrDefault<ShopPremiumPackage>();
					}
				case eMarketType.ONE_STORE:
					{
						return (from target in this.datas.Values
								where target.marketType == 2
								select target).FirstOrDefault<ShopPremiumPackage>();
					}
				default:
					{
						return (from target in this.datas.Values
								where target.marketType == 0
								select target).FirstOrDefault<ShopPremiumPackage>();
					}
			}
		}

		public ShopPremiumPackage GetDataLast()
		{
			// LastOrDefault walks the whole filtered sequence and returns its final element; null
			// when the market has no rows.
			switch (EodGameManager.Get.MarketType)
			{
				case eMarketType.GOOGLE_PLAY:
					{
						return (from target in this.datas.Values
								where target.marketType == 0
								select target).LastOrDefault<ShopPremiumPackage>();
					}
				case eMarketType.APPLE_APPSTORE:
					{
						return (from target in this.datas.Values
								where target.marketType == 1
								select target).LastOrDefault<ShopPremiumPackage>();
					}
				case eMarketType.ONE_STORE:
					{
						return (from target in this.datas.Values
								where target.marketType == 2
								select target).LastOrDefault<ShopPremiumPackage>();
					}
				default:
					{
						return (from target in this.datas.Values
								where target.marketType == 0
								select target).LastOrDefault<ShopPremiumPackage>();
					}
			}
		}

		public ShopPremiumPackage GetDataIndex(int index)
		{
			// Assigned by exactly one switch branch below, so it always holds a list before the
			// bounds check.
			List<ShopPremiumPackage> list;
			switch (EodGameManager.Get.MarketType)
			{
				case eMarketType.GOOGLE_PLAY:
					{
						list = (from target in this.datas.Values
								where target.marketType == 0
								select target).ToList<ShopPremiumPackage>();
						break;
					}
				case eMarketType.APPLE_APPSTORE:
					{
						list = (from target in this.datas.Values
								where target.marketType == 1
								select target).ToList<ShopPremiumPackage>();
						break;
					}
				case eMarketType.ONE_STORE:
					{
						list = (from target in this.datas.Values
								where target.marketType == 2
								select target).ToList<ShopPremiumPackage>();
						break;
					}
				default:
					{
						list = (from target in this.datas.Values
								where target.marketType == 0
								select target).ToList<ShopPremiumPackage>();
						break;
					}
			}
			// Positions past the end yield null. Example: with three rows for the current market,
			// index 2 returns the third row and index 3 returns null. A negative index is not
			// checked here, so the list indexer throws.
			if (index >= list.Count)
			{
				return null;
			}
			return list[index];
		}

		public int FindIndex(ShopPremiumPackage data)
		{
			// Returns the row's position in the same filtered sequence GetDataIndex uses, or -1
			// when the row is not among the current market's rows.
			switch (EodGameManager.Get.MarketType)
			{
				case eMarketType.GOOGLE_PLAY:
					{
						return (from target in this.datas.Values
								where target.marketType == 0
								select target).ToList<ShopPremiumPackage>().IndexOf(data);
					}
				case eMarketType.APPLE_APPSTORE:
					{
						return (from target in this.datas.Values
								where target.marketType == 1
								select target).ToList<ShopPremiumPackage>().IndexOf(data);
					}
				case eMarketType.ONE_STORE:
					{
						return (from target in this.datas.Values
								where target.marketType == 2
								select target).ToList<ShopPremiumPackage>().IndexOf(data);
					}
				default:
					{
						return (from target in this.datas.Values
								where target.marketType == 0
								select target).ToList<ShopPremiumPackage>().IndexOf(data);
					}
			}
		}

		public List<ShopPremiumPackage> GetDataList()
		{
			// A new list is returned on each call, so adding to or removing from it does not
			// change the table.
			switch (EodGameManager.Get.MarketType)
			{
				case eMarketType.GOOGLE_PLAY:
					{
						return (from target in this.datas.Values
								where target.marketType == 0
								select target).ToList<ShopPremiumPackage>();
					}
				case eMarketType.APPLE_APPSTORE:
					{
						return (from target in this.datas.Values
								where target.marketType == 1
								select target).ToList<ShopPremiumPackage>();
					}
				case eMarketType.ONE_STORE:
					{
						return (from target in this.datas.Values
								where target.marketType == 2
								select target).ToList<ShopPremiumPackage>();
					}
				default:
					{
						return (from target in this.datas.Values
								where target.marketType == 0
								select target).ToList<ShopPremiumPackage>();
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

		/// <summary>
		/// Rows are keyed by clientKey here, while GetData searches them by generalTypeCode.
		/// </summary>
		private void PostParse(List<ShopPremiumPackage> container)
		{
			foreach (ShopPremiumPackage current in container)
			{
				this.datas.Add(current.clientKey, current);
			}
		}
	}
}
