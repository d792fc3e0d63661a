/*
 * Holds banned or filtered text entries keyed by generalTypeCode, filled by PostParse as the SCSV
 * loader's callback. Text checks scan every entry for an exact string match, and entries can also
 * be listed by filtering type. Every list is built fresh.
 */
using System.Collections.Generic;
using System.Linq;


namespace PelveBex.EvilOfDarkness.GameDatascript
{
	public sealed class BanFilterTextTable : DataTable
	{
		private BanFilterTextLoaderScsv loaderSCSV = null;
		
		private Dictionary<int, BanFilterText> datas = new Dictionary<int, BanFilterText>();
		
		public BanFilterTextTable()
		{}
		
		public override void Clear()
		{
			if (datas != null)
			{
				datas.Clear();
			}
		}
		
		protected override void LoadBySCSV(string filePath)
		{
			if (null == loaderSCSV) 
			{
				loaderSCSV = new BanFilterTextLoaderScsv(this.PostParse);
			}
			UnityEngine.Debug.Log ("filePath : " + filePath);
			loaderSCSV.Load(filePath);
		}
		
		public void AddData(int generalTypeCode, BanFilterText data)
		{
			datas.Add(generalTypeCode, data);
		}
		
		public BanFilterText GetData(int generalTypeCode)
		{
			BanFilterText data = null;
			
			if (datas.TryGetValue(generalTypeCode, out data) == false)
			{
				return null;
			}
			
			return data;
		}

		/// <summary>
		/// Returns whichever entry the dictionary enumerates first, or null when the table is
		/// empty.
		/// </summary>
		public BanFilterText GetDataFirst()
		{
			return datas.Values.FirstOrDefault();
		}
		
		/// <summary>
		/// Compares with ordinary string equality, so case and whitespace must match exactly.
		/// Returns the first match in enumeration order, or null. CheckBanFilterText performs the
		/// same scan.
		/// </summary>
		public BanFilterText GetDataBanFilterText(string strText)
		{
			return datas.Values.FirstOrDefault(target => 
				{
					bool orderNumber = target.text == strText ? true : false;
					return orderNumber ? true : false;
				}
			);
		}

		public BanFilterText CheckBanFilterText(string strText)
		{
			return datas.Values.FirstOrDefault(target => 
				{
					bool orderNumber = target.text == strText ? true : false;
					return orderNumber ? true : false;
				}
			);
		}

		/// <summary>
		/// Returns an empty list, not null, when no entry has the filtering type.
		/// </summary>
		public List<BanFilterText> GetDataListByFilterType(eTextFilteringType filteringType)
		{
			return datas.Values.Where(target => target.filteringType == filteringType).ToList();
		}

		public List<BanFilterText> BanFilterList
		{
			get
			{
				return datas.Values.ToList();
			}
		}

		public int Count
		{
			get { return datas.Count; }
		}
		
		/// <summary>
		/// A repeated generalTypeCode makes Dictionary.Add throw.
		/// </summary>
		private void PostParse(List<BanFilterText> container)
		{
			foreach (BanFilterText data in container)
			{
				datas.Add(data.generalTypeCode, data);
			}
		}
	}
}
