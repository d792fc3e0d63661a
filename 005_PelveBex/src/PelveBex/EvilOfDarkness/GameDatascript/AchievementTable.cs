/*
 * Stores Achievement rows in a dictionary keyed by generalTypeCode. LoadBySCSV builds an
 * AchievementLoaderScsv on first use and passes it PostParse, so parsed rows go into datas.
 * AddData inserts single rows, and GetData, GetDataList and Count read the same dictionary. Call
 * Clear before loading again, because a repeated key makes Dictionary.Add throw ArgumentException.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	public sealed class AchievementTable : DataTable
	{
	    private AchievementLoaderScsv loaderSCSV;

		private Dictionary<int, Achievement> datas = new Dictionary<int, Achievement> ();

		public AchievementTable ()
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
			    loaderSCSV = new AchievementLoaderScsv(PostParse);

			loaderSCSV.Load(filePath);
		}

		public void AddData(int generalTypeCode, Achievement data) 
		{
			datas.Add(generalTypeCode, data);
		}

		public Achievement GetData(int generalTypeCode)
		{
			Achievement data = null;
			if (!datas.TryGetValue(generalTypeCode, out data))
				return null;

			return data;
		}

		public List<Achievement> GetDataList()
		{
			return datas.Values.ToList();
		}

		public int Count{ get { return datas.Count; } }

		private void PostParse(List<Achievement> container)
		{
			foreach(Achievement data in container)
				datas.Add(data.generalTypeCode, data);
		}
	}
}
