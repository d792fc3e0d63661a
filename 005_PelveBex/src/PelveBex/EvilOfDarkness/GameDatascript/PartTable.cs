namespace PelveBex.EvilOfDarkness.GameDatascript
{
	using System.Collections.Generic;
	using UnityEngine;

	public sealed class PartTable : DataTable
	{
		private Dictionary<int, Part> datas = new Dictionary<int, Part>();
		private PartLoaderScsv loaderSCSV;

		public PartTable()
		{
		}

        /// <summary>
        /// Empties the rows but keeps the loader, so a later LoadBySCSV refills the same
        /// dictionary.
        /// </summary>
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
				loaderSCSV = new PartLoaderScsv(PostParse);
			}


			loaderSCSV.Load(filePath);
		}

        public void AddData(int generalTypeCode, Part data)
		{
            datas.Add(generalTypeCode, data);
		}

        public Part GetData(int generalTypeCode)
		{
            Part data = null;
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

		private void PostParse(List<Part> container)
		{
			foreach (var value in container)
			{
                // A code that is already present, whether from a loaded row or from AddData, makes
                // Add throw and stops the rest of the list.
                datas.Add(value.generalTypeCode, value);
			}
		}
    }
}
