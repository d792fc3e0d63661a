/*
 * Stores AlchemyResultItemGroup records keyed by gachaItemGroupCode, loaded through a lazily
 * created AlchemyResultItemGroupLoaderScsv that feeds PostParse. GetGroupData returns a record and
 * GetListData returns its unitList. Both log the requested code, and a miss, through Debug.Log.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PelveBex.EvilOfDarkness.Define;


namespace PelveBex.EvilOfDarkness.GameDatascript
{
	public sealed class AlchemyResultItemGroupTable : DataTable
	{
	    private AlchemyResultItemGroupLoaderScsv loaderSCSV;

		private Dictionary<int, AlchemyResultItemGroup> datas = new Dictionary<int, AlchemyResultItemGroup> ();

		public AlchemyResultItemGroupTable ()
	    {
		}

		public override void Clear()
		{
			if(datas != null)
				datas.Clear();
		}

		protected override void LoadBySCSV(string filePath) 
		{
			if (loaderSCSV == null)
			    loaderSCSV = new AlchemyResultItemGroupLoaderScsv(PostParse);

			loaderSCSV.Load(filePath);
		}

		public void AddData(int generalTypeCode, AlchemyResultItemGroup data) 
		{
			datas.Add(generalTypeCode, data);
		}

		public AlchemyResultItemGroup GetData(int generalTypeCode)
		{
			AlchemyResultItemGroup data = null;
			if (!datas.TryGetValue(generalTypeCode, out data))
				return null;

			return data;
		}

		public AlchemyResultItemGroup GetGroupData(int gachaItemGroupCode)
		{
			Debug.Log("gachaItemGroupCode : " + gachaItemGroupCode);
			AlchemyResultItemGroup data = null;
			if (!datas.TryGetValue(gachaItemGroupCode, out data))
			{
				Debug.Log("data = null");
				return null;
			}

			return data;
		}

        
        /// <summary>
        /// One call logs the code twice, once here and once in GetGroupData. Null means the group
        /// code is unknown; a found record returns its own unitList.
        /// </summary>
        public List<AlchemyResultItemGroup.Unit> GetListData(int gachaItemGroupCode)
		{
			Debug.Log("gachaItemGroupCode : " + gachaItemGroupCode);
			AlchemyResultItemGroup data = null;
			data = GetGroupData(gachaItemGroupCode);
			
			if(data == null)
				return null;
			

            return data.unitList;
		}
		
		public int Count{ get { return datas.Count; } }
        
        /// <summary>
        /// Builds a new list on each read; the order follows the dictionary and is unspecified.
        /// </summary>
        public List<AlchemyResultItemGroup> List { get { return datas.Values.ToList(); } }
		private void PostParse(List<AlchemyResultItemGroup> container)
		{
			// A second record with the same gachaItemGroupCode makes Dictionary.Add throw.
			foreach(AlchemyResultItemGroup data in container)
				datas.Add(data.gachaItemGroupCode, data);
		}
	}
}
