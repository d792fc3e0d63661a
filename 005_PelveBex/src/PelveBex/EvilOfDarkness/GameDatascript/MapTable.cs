namespace PelveBex.EvilOfDarkness.GameDatascript
{
	using System.Collections.Generic;
	using UnityEngine;

	public sealed class MapTable : DataTable
	{
		private Dictionary<int, Map> datas = new Dictionary<int, Map>();
		private MapLoaderScsv loaderSCSV;

		public MapTable()
		{
		}

        public override void Clear()
		{
			if (datas != null)
			{
				datas.Clear();
			}
		}

		protected override void LoadBySCSV(string filePath)
		{
			if (loaderSCSV == null)
			{
				loaderSCSV = new MapLoaderScsv(PostParse);
			}


			loaderSCSV.Load(filePath);
		}

        public void AddData(int generalTypeCode, Map data)
		{
            datas.Add(generalTypeCode, data);
		}

        public Map GetData(int generalTypeCode)
		{
            Map data = null;
            if (!datas.TryGetValue(generalTypeCode, out data))
            {
                return null;
            }

            return data;
		}
        
		public int Count
		{
			get { return datas.Count; }
		}

		private void PostParse(List<Map> container)
		{
			foreach (var value in container)
			{
                // Dictionary.Add throws an ArgumentException on a repeated generalTypeCode.
                // Duplicate codes in one file, or reloading the same rows without calling Clear
                // first, stop the load partway.
                datas.Add(value.generalTypeCode, value);
			}
		}
    }
}
