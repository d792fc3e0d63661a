/*
 * Holds consume division groups keyed by consumeDivisionGroupId, each with a unitList, filled by
 * PostParse from the SCSV loader. The unit queries build on GetGroupData: GetByDivision takes a
 * group's first unit, and GetListData takes its whole list. The group lookups write to the Unity
 * debug log.
 */
using System.Collections.Generic;
using System.Linq;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	public sealed class ConsumeDivisionTable : DataTable
	{
		private ConsumeDivisionLoaderScsv loaderSCSV = null;
		
		private Dictionary<int, ConsumeDivision> datas = new Dictionary<int, ConsumeDivision>();
		
		public ConsumeDivisionTable()
		{}
		
		public override void Clear()
		{
			if (datas != null)
			{
				datas.Clear();
			}
		}
		
		protected override void LoadBySCSV(string filePath)
		{
			if (null == loaderSCSV) 
			{
				loaderSCSV = new ConsumeDivisionLoaderScsv(this.PostParse);
			}
			loaderSCSV.Load(filePath);
		}
		
		public void AddData(int generalTypeCode, ConsumeDivision data)
		{
			datas.Add(generalTypeCode, data);
		}
		
		public ConsumeDivision GetData(int generalTypeCode)
		{
			ConsumeDivision data = null;
			
			if (datas.TryGetValue(generalTypeCode, out data) == false)
			{
				return null;
			}
			
			return data;
		}

		/// <summary>
		/// Same lookup as GetData, with the id and any miss written to the debug log.
		/// </summary>
		public ConsumeDivision GetGroupData(int consumeDivisionGroupID)
		{
			UnityEngine.Debug.Log("consumeDivisionGroupID : " + consumeDivisionGroupID);
			ConsumeDivision data = null;
			
			if (datas.TryGetValue(consumeDivisionGroupID, out data) == false)
			{
				UnityEngine.Debug.Log("data = null");
				return null;
			}
			
			return data;
		}

        /// <summary>
        /// Returns null when the group is missing or its unitList is empty, so callers never hit an
        /// index error from an empty group.
        /// </summary>
        public ConsumeDivision.Unit GetByDivision(int ConsumeDivisionGroupID)
        {
            ConsumeDivision data = null;
            data = GetGroupData(ConsumeDivisionGroupID);
            if(data != null && data.unitList.Count>0)
            {
                return data.unitList[0];
            }
            return null;
        }

        /// <summary>
        /// Logs the id, and then GetGroupData logs it again. The returned list is the group's own,
        /// so changing it changes the table.
        /// </summary>
        public List<ConsumeDivision.Unit> GetListData(int consumeDivisionGroupID)
		{
			UnityEngine.Debug.Log("consumeDivisionGroupID : " + consumeDivisionGroupID);
			ConsumeDivision data = null;
			data = GetGroupData(consumeDivisionGroupID);

			if(data == null)
				return null;

			return data.unitList;
		}

		public int Count
		{
			get { return datas.Count; }
		}
		
		/// <summary>
		/// Copies all groups into a new list on each read.
		/// </summary>
		public List<ConsumeDivision> List
		{
			get
			{
				return datas.Values.ToList();
			}
		}

		private void PostParse(List<ConsumeDivision> container)
		{
			foreach (ConsumeDivision data in container)
			{
				datas.Add(data.consumeDivisionGroupId, data);
			}
		}
	}
}
