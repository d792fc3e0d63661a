namespace PelveBex.EvilOfDarkness.GameDatascript
{
	using System.Collections.Generic;
	using UnityEngine;

	public sealed class MonsterSpawnTable : DataTable
	{
		private Dictionary<int, MonsterSpawn> datas = new Dictionary<int, MonsterSpawn>();
		private MonsterSpawnLoaderScsv loaderSCSV;

		public MonsterSpawnTable()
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
				loaderSCSV = new MonsterSpawnLoaderScsv(PostParse);
			}


			loaderSCSV.Load(filePath);
		}

        public void AddData(int generalTypeCode, MonsterSpawn data)
		{
            datas.Add(generalTypeCode, data);
		}

        /// <summary>
        /// TryGetValue avoids the exception the indexer would throw, so an unknown code yields null
        /// and callers must check for it.
        /// </summary>
        public MonsterSpawn GetData(int generalTypeCode)
		{
            MonsterSpawn data = null;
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

		/// <summary>
		/// Rows are added in the order the loader lists them, and any repeated code makes Add
		/// throw.
		/// </summary>
		private void PostParse(List<MonsterSpawn> container)
		{
			foreach (var value in container)
			{
                datas.Add(value.generalTypeCode, value);
			}
		}
    }
}
