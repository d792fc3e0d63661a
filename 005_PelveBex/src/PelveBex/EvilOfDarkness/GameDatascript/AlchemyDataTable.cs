/*
 * Stores AlchemyData rows keyed by alchemyId, filled by a lazily created AlchemyDataLoaderScsv
 * through PostParse. The lookups other than by key scan every row for a combination of alchemy
 * type, equipment type, set item type and inventory type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.GameDatascript;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	public sealed class AlchemyDataTable : DataTable
	{
	    private AlchemyDataLoaderScsv loaderSCSV;

		private Dictionary<int, AlchemyData> datas = new Dictionary<int, AlchemyData> ();

		public AlchemyDataTable ()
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
			    loaderSCSV = new AlchemyDataLoaderScsv(PostParse);

			loaderSCSV.Load(filePath);
		}

		public void AddData(int generalTypeCode, AlchemyData data) 
		{
			datas.Add(generalTypeCode, data);
		}

		public AlchemyData GetData(int generalTypeCode)
		{
			AlchemyData data = null;
			if (!datas.TryGetValue(generalTypeCode, out data))
				return null;

			return data;
		}

        /// <summary>
        /// Uses Enumerable.First, so when no row has both the equip type and the set item type it
        /// throws InvalidOperationException instead of returning null. Ask only for combinations
        /// that exist in the data.
        /// </summary>
        public AlchemyData GetByEquipAndSetItemType(eEquipType equipType, eSetItemType setItemType)
        {
            return datas.Values.First(target =>
            {
                bool sameEquipType = target.equipType == equipType;
                bool sameSetItemType = target.itemSetType == setItemType;

                return sameEquipType && sameSetItemType ? true : false;
            });
        }

        /// <summary>
        /// Throws in the same way as GetByEquipAndSetItemType; alchemyType is a third condition
        /// that must also match.
        /// </summary>
        public AlchemyData GetAlchemyCondition(eAlchemyType alchemyType, eEquipType equipType, eSetItemType setItemType)
        {
            return datas.Values.First(target =>
            {
                bool sameAlchemyType = target.alchemyType == alchemyType;
                bool sameEquipType = target.equipType == equipType;
                bool sameSetItemType = target.itemSetType == setItemType;
                return sameAlchemyType && sameEquipType && sameSetItemType ? true : false;
            });
        }



		/// <summary>
		/// Unlike the two methods above, returns null when nothing matches. It builds the full
		/// filtered list and takes its first element.
		/// </summary>
		public AlchemyData GetByGroupFirst(eAlchemyType alchemyType, TableEnum.eTargetInventoryType targetInventoryType)
		{
            Debug.Log("datas.Values.Count : " + datas.Values.Count);

			List<AlchemyData> resultList = datas.Values.Where(target => target.alchemyType == alchemyType && target.inventoryType == targetInventoryType).ToList();
			
			if(resultList.Count>0)
			{
				return resultList[0];
			}

			return null;
		}

        
		public int Count{ get { return datas.Count; } }

        public List<AlchemyData> List { get { return datas.Values.ToList(); } }
		private void PostParse(List<AlchemyData> container)
		{
            // A repeated alchemyId throws from Dictionary.Add, so Clear must run before reloading.
            foreach(AlchemyData data in container)
				datas.Add(data.alchemyId,data);
		}
	}
}
