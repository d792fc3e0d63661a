namespace PelveBex.EvilOfDarkness.GameDatascript
{
	using System.Collections.Generic;
	using UnityEngine;

	public sealed class PlayerBaseStatusTable : DataTable
	{
		private Dictionary<int, PlayerBaseStatus> datas = new Dictionary<int, PlayerBaseStatus>();
		private PlayerBaseStatusLoaderScsv loaderSCSV;

		public PlayerBaseStatusTable()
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
				loaderSCSV = new PlayerBaseStatusLoaderScsv(PostParse);
			}


			loaderSCSV.Load(filePath);
		}

        public void AddData(int generalTypeCode, PlayerBaseStatus data)
		{
            datas.Add(generalTypeCode, data);
		}

        public PlayerBaseStatus GetData(int generalTypeCode)
		{
            PlayerBaseStatus data = null;
            if (!datas.TryGetValue(generalTypeCode, out data))
            {
                return null;
            }

            return data;
		}

        /// <summary>
        /// Returns null when the code is unknown or when no Unit has exactly this level, so for
        /// level 5 only a Unit whose level is 5 matches. If two Units share a level, List.Find
        /// returns the first.
        /// </summary>
        public PlayerBaseStatus.Unit GetDataPerLevel(int generalTypeCode, int level)
        {
            PlayerBaseStatus data = GetData(generalTypeCode);
            if(data == null)
            {
                return null;
            }
            PlayerBaseStatus.Unit value = data.unitList.Find(target => target.level == level);
            return value;
        }

		public int Count
		{
			get { return datas.Count; }
		}

		private void PostParse(List<PlayerBaseStatus> container)
		{
			foreach (var value in container)
			{
                datas.Add(value.generalTypeCode, value);
			}
		}
    }
}
