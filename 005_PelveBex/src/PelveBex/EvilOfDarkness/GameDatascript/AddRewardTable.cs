/*
 * Stores AddReward records keyed by addRewardGroupCode; each record holds reward groups that list
 * typed entries. Records arrive through a lazily created AddRewardLoaderScsv that calls PostParse.
 * Queries fetch a record by group code, its reward groups, or only the entries whose
 * generalTypeCode resolves in the shared ItemTable of EodGameDatascriptManager.
 * ConvertToRewardItems turns entries into CRewardItemData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.GameDatascript;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	public sealed class AddRewardTable : DataTable
	{
	    private AddRewardLoaderScsv loaderSCSV;

		private Dictionary<int, AddReward> datas = new Dictionary<int, AddReward> ();

		public AddRewardTable ()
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
			    loaderSCSV = new AddRewardLoaderScsv(PostParse);

			loaderSCSV.Load(filePath);
		}

		public void AddData(int generalTypeCode, AddReward data) 
		{
			datas.Add(generalTypeCode, data);
		}

		public AddReward GetData(int generalTypeCode)
		{
			AddReward data = null;
			if (!datas.TryGetValue(generalTypeCode, out data))
				return null;

			return data;
		}

		/// <summary>
		/// Uses the same dictionary as GetData, but logs a miss before returning null.
		/// </summary>
		public AddReward GetGroupData(int questDataGroupID)
		{
			AddReward data = null;
			if (!datas.TryGetValue(questDataGroupID, out data))
			{
                Debug.Log("data = null");
				return null;
			}

			return data;
		}

		/// <summary>
		/// Scans all values for a matching group code and returns a new, possibly empty, list.
		/// </summary>
		public List<AddReward> GetListData(int questDataGroupID,int actNum)
		{
			return datas.Values.Where(target => target.addRewardGroupCode == questDataGroupID).ToList();
		}

		public List<AddReward.GroupType> GetListGroupType(int questDataGroupID)
		{
			List<AddReward.GroupType> resultList = new List<AddReward.GroupType>();
			AddReward data = null;
			data = GetGroupData(questDataGroupID);
			
			// Returns null, not an empty list, for an unknown group code. A known record with no
			// item entries yields an empty list.
			if(data == null)
				return null;

			foreach(AddReward.RewardGroup rewardGroup in data.rewardGroupList)
			{
				foreach(AddReward.GroupType groupType in rewardGroup.groupTypeList)
				{

					// 딱 아이템 종류만 넣음 ..재화(보석, 골드 등)는 제외
					Item item = EodGameDatascriptManager.Get.ItemTable.GetData(groupType.generalTypeCode);
					if(item != null)
					{
						resultList.Add(groupType);
					}
					
				}
					
			}
            
			return resultList;
		}

		public List<AddReward.RewardGroup> GetListData(int questDataGroupID)
		{
			AddReward data = null;
			data = GetGroupData(questDataGroupID);
			
			// Hands back the record's own rewardGroupList, so any change the caller makes to it
			// changes the stored data.
			if(data == null)
				return null;

			return data.rewardGroupList;
		}

		/// <summary>
		/// Null input gives null. Otherwise the result has one CRewardItemData per entry, in input
		/// order.
		/// </summary>
		public List<CRewardItemData> ConvertToRewardItems(List<AddReward.GroupType> rewards)
		{
			if(rewards == null)
				return null;

			List<CRewardItemData> items = new List<CRewardItemData>(rewards.Count);
			foreach(var target in rewards)
			{
				var item = new CRewardItemData(target);
				items.Add(item);
			}

			return items;
		}

		public int Count{ get { return datas.Count; } }

		public List<AddReward> List { get { return datas.Values.ToList(); } }
		private void PostParse(List<AddReward> container)
		{
			foreach(AddReward data in container)
				datas.Add(data.addRewardGroupCode, data);
		}
	}
}
