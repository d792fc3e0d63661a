/*
 * Stores avatar upgrade groups keyed by avatarUpgradeGroupId, each holding a unitList, filled
 * through PostParse by the SCSV loader. The other group queries go through GetGroupData:
 * GetNowEnchantLevelData searches a group's units for an enchant type, and GetListData returns the
 * units whole. These lookups write to the Unity debug log as they run.
 */
using System.Collections.Generic;
using System.Linq;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	public sealed class AvatarUpgradeTable : DataTable
	{
		private AvatarUpgradeLoaderScsv loaderSCSV = null;
		
		private Dictionary<int, AvatarUpgrade> datas = new Dictionary<int, AvatarUpgrade>();
		
		public AvatarUpgradeTable()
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
				loaderSCSV = new AvatarUpgradeLoaderScsv(this.PostParse);
			}
			loaderSCSV.Load(filePath);
		}
		
		public void AddData(int generalTypeCode, AvatarUpgrade data)
		{
			datas.Add(generalTypeCode, data);
		}
		
		public AvatarUpgrade GetData(int generalTypeCode)
		{
			AvatarUpgrade data = null;
			
			if (datas.TryGetValue(generalTypeCode, out data) == false)
			{
				return null;
			}
			
			return data;
		}
		
		/// <summary>
		/// avatarUpgradeID is looked up as a group id through GetGroupData. The units are then
		/// scanned in list order, the materialWeight of each one is logged, and the first unit
		/// whose avatarEnchantType matches is returned. Returns null when the group or the unit is
		/// missing.
		/// </summary>
		public AvatarUpgrade.Unit GetNowEnchantLevelData(int avatarUpgradeID, int avatarEnchantType)
		{
			AvatarUpgrade data = null;
			data = GetGroupData(avatarUpgradeID);

			if(data == null)
				return null;

			foreach(AvatarUpgrade.Unit pUnit in data.unitList)
			{
				UnityEngine.Debug.Log("pUnit.materialWeight : " + pUnit.materialWeight);
				if(pUnit.avatarEnchantType == avatarEnchantType)
					return pUnit;
			}


			return null;
		}

        /// <summary>
        /// Same lookup as GetData, with the id and any miss written to the debug log.
        /// </summary>
        public AvatarUpgrade GetGroupData(int avatarUpgradeGroupId)
        {
            UnityEngine.Debug.Log("avatarUpgradeGroupId : " + avatarUpgradeGroupId);
            AvatarUpgrade data = null;

            if (datas.TryGetValue(avatarUpgradeGroupId, out data) == false)
            {
                UnityEngine.Debug.Log("data = null");
                return null;
            }

            return data;
        }
        /// <summary>
        /// Returns the group's own unitList, not a copy, so edits to it change the table. Returns
        /// null when the group is absent.
        /// </summary>
        public List<AvatarUpgrade.Unit> GetListData(int avatarUpgradeGroupId)
		{
			UnityEngine.Debug.Log("avatarUpgradeGroupId : " + avatarUpgradeGroupId);
			AvatarUpgrade data = null;
			data = GetGroupData(avatarUpgradeGroupId);

			if(data == null)
				return null;

			return data.unitList;
		}

		public int Count
		{
			get { return datas.Count; }
		}

		/// <summary>
		/// Builds a new list of all groups on every read.
		/// </summary>
		public List<AvatarUpgrade> List
		{
			get
			{
				return datas.Values.ToList();
			}
		}

		private void PostParse(List<AvatarUpgrade> container)
		{
			foreach (AvatarUpgrade data in container)
			{
				datas.Add(data.avatarUpgradeGroupId, data);
			}
		}
	}
}
