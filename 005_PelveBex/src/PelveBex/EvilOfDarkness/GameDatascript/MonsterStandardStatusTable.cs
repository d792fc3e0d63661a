namespace PelveBex.EvilOfDarkness.GameDatascript
{
	using System.Collections.Generic;
	using UnityEngine;

	public sealed class MonsterStandardStatusTable : DataTable
	{
		private Dictionary<int, MonsterStandardStatus> datas = new Dictionary<int, MonsterStandardStatus>();
		private MonsterStandardStatusLoaderScsv loaderSCSV;

		public MonsterStandardStatusTable()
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
				loaderSCSV = new MonsterStandardStatusLoaderScsv(PostParse);
			}


			loaderSCSV.Load(filePath);
		}

        public void AddData(int level, MonsterStandardStatus data)
		{
            datas.Add(level, data);
		}

        /// <summary>
        /// Finds the row for an exact level, with no fallback to a nearby level, so a level that
        /// has no row gives null.
        /// </summary>
        public MonsterStandardStatus GetData(int level)
		{
            MonsterStandardStatus data = null;
            if (!datas.TryGetValue(level, out data))
            {
                return null;
            }

            return data;
		}
        
		public int Count
		{
			get { return datas.Count; }
		}

		/// <summary>
		/// Two rows with the same level make Add throw.
		/// </summary>
		private void PostParse(List<MonsterStandardStatus> container)
		{
			foreach (var value in container)
			{
                datas.Add(value.level, value);
			}
		}
    }
}
