/*
 * Stores ActRewardInfo rows keyed by actGeneralCode, loaded through a lazily created
 * ActRewardInfoLoaderScsv that feeds PostParse. Besides the key lookup, callers can find one row
 * by game mode and act number, or list every row of a game mode; both scan all values.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PelveBex.EvilOfDarkness.GameDatascript;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	public sealed class ActRewardInfoTable : DataTable
	{
	    private ActRewardInfoLoaderScsv loaderSCSV;

		private Dictionary<int, ActRewardInfo> datas = new Dictionary<int, ActRewardInfo> ();

		public ActRewardInfoTable ()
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
			    loaderSCSV = new ActRewardInfoLoaderScsv(PostParse);

			loaderSCSV.Load(filePath);
		}

		public void AddData(int generalTypeCode, ActRewardInfo data) 
		{
			datas.Add(generalTypeCode, data);
		}

		public ActRewardInfo GetData(int generalTypeCode)
		{
			ActRewardInfo data = null;
			if (!datas.TryGetValue(generalTypeCode, out data))
				return null;

			return data;
		}

		/// <summary>
		/// Both mode and act must match. For example, asking for actNumber 3 in a mode that has no
		/// act 3 row returns null.
		/// </summary>
		public ActRewardInfo GetData(TableEnum.eInGameMode eStageType, int actNumber)
		{
            return datas.Values.FirstOrDefault(target => target.eStageType == eStageType && target.actNo == actNumber);
		}

        public List<ActRewardInfo> GetDatas(TableEnum.eInGameMode eStageType)
        {
            // Returns a new list, which is empty rather than null when the mode has no rows.
            return datas.Values.Where(target => target.eStageType == eStageType).ToList();
        }

        public int Count{ get { return datas.Count; } }

		private void PostParse(List<ActRewardInfo> container)
		{
			foreach(ActRewardInfo data in container)
				datas.Add(data.actGeneralCode, data);
		}
	}
}
