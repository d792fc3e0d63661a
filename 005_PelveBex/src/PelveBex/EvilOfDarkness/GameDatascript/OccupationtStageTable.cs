namespace PelveBex.EvilOfDarkness.GameDatascript
{
	using System.Collections.Generic;
	using UnityEngine;
    using System.Linq;

	public sealed class OccupationtStageTable : DataTable
    {
        private Dictionary<int, OccupationStage> datas = new Dictionary<int, OccupationStage>();
        private OccupationStageLoaderScsv loaderSCSV;

		public OccupationtStageTable()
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
                loaderSCSV = new OccupationStageLoaderScsv(PostParse);
			}


            Debug.Log("filePath : " + filePath);
			loaderSCSV.Load(filePath);
		}

        public void AddData(int generalTypeCode, OccupationStage data)
		{
            datas.Add(generalTypeCode, data);
		}

        public OccupationStage GetData(int generalTypeCode)
		{
            OccupationStage data = null;
            if (!datas.TryGetValue(generalTypeCode, out data))
            {
                return null;
            }

            return data;
        }
        public OccupationStage GetDataFirst()
        {
            // Returns the first row in the dictionary's enumeration order, or null when the table
            // is empty.
            return datas.Values.FirstOrDefault();
 
        }

        public OccupationStage GetDataOccupationType(int OccupationType)
        {
            // Scans the rows until one has this occupationType. If several share it, only the
            // first in enumeration order is returned, and null comes back when none do.
            return datas.Values.FirstOrDefault(target =>
            {
                var bResult = target.occupationType == OccupationType ? true : false;

                return bResult;
            }
            );
        }

        public int Count
		{
			get { return datas.Count; }
		}

		private void PostParse(List<OccupationStage> container)
		{
			foreach (var value in container)
			{
                // A repeated code makes Add throw.
                datas.Add(value.generalTypeCode, value);
			}
		}
    }
}
