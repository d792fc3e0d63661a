/*
 * Holds MainAI records keyed by mainAiIndex, filled from an SCSV file by a MainAILoaderScsv that
 * is handed PostParse as the callback for its parsed rows. Readers ask GetDataList for one
 * record's mainIndexList.
 */
namespace PelveBex.EvilOfDarkness.GameDatascript
{
	using System.Collections.Generic;
	using UnityEngine;

	public sealed class MainAITable : DataTable
	{
		private Dictionary<int, MainAI> datas = new Dictionary<int, MainAI>();
		private MainAILoaderScsv loaderSCSV;

		public MainAITable()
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
                // The loader is created on the first load and reused by later loads, and Clear
                // does not reset it.
                loaderSCSV = new MainAILoaderScsv(PostParse);
			}


            Debug.Log("filePath : " + filePath);
			loaderSCSV.Load(filePath);
		}

        public void AddData(int mainAIIndex, MainAI data)
		{
            datas.Add(mainAIIndex, data);
		}
        
        public List<MainAI.MainIndex> GetDataList(int mainAIIndex)
        {
            MainAI mainAI = null;
            if (!datas.TryGetValue(mainAIIndex, out mainAI))
            {
                return null;
            }
            
            // This is the record's own list instance, not a copy, so changes a caller makes to it
            // show up in the table.
            return mainAI.mainIndexList;
        }

		public int Count
		{
			get { return datas.Count; }
		}

		private void PostParse(List<MainAI> container)
		{
			foreach (var value in container)
			{
                datas.Add(value.mainAiIndex, value);
			}
		}
    }
}
