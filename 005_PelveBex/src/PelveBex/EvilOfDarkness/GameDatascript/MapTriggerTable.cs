namespace PelveBex.EvilOfDarkness.GameDatascript
{
	using System.Collections.Generic;
	using UnityEngine;

	public sealed class MapTriggerTable : DataTable
	{
		private Dictionary<int, MapTrigger> datas = new Dictionary<int, MapTrigger>();
		private MapTriggerLoaderScsv loaderSCSV;

		public MapTriggerTable()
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
				loaderSCSV = new MapTriggerLoaderScsv(PostParse);
			}


			loaderSCSV.Load(filePath);
		}

        /// <summary>
        /// Adds a row outside of loading. A key already present, whether it came from a load or
        /// from an earlier AddData, makes Dictionary.Add throw.
        /// </summary>
        public void AddData(int generalTypeCode, MapTrigger data)
		{
            datas.Add(generalTypeCode, data);
		}

        public MapTrigger GetData(int generalTypeCode)
		{
            MapTrigger data = null;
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

		private void PostParse(List<MapTrigger> container)
		{
			foreach (var value in container)
			{
                datas.Add(value.generalTypeCode, value);
			}
		}
    }
}
