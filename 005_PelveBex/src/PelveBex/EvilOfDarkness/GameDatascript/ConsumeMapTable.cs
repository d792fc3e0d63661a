/*
 * Stores consume-map rows keyed by stageTypeAbleGroupId and resolves a group id to its row or to
 * one unit inside it. LoadBySCSV lazily creates a ConsumeMapLoaderScsv bound to PostParse, which
 * inserts each received row with Dictionary.Add, so duplicate group ids throw.
 * GetByStageInGameMode and GetListData both go through GetGroupData, which logs the requested id
 * and logs again when it is missing. A missing group gives null from each lookup, so callers must
 * check before using the unit or list.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    public sealed class ConsumeMapTable : DataTable
    {
        private ConsumeMapLoaderScsv loaderSCSV = null;  
        private Dictionary<int, ConsumeMap> datas = new Dictionary<int, ConsumeMap>();

        //-------------------------------------------------------------
		public ConsumeMapTable()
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
                loaderSCSV = new ConsumeMapLoaderScsv(PostParse);
            }

            loaderSCSV.Load(filePath);
        }

        public void AddData(int generalTypeCode, ConsumeMap data)
        {
            datas.Add(generalTypeCode, data);
        }

        public ConsumeMap GetData(int generalTypeCode)
        {
            ConsumeMap pConsumeMap = null;
            if (false == datas.TryGetValue(generalTypeCode, out pConsumeMap))
            {
                return null;
            }

            return pConsumeMap;
        }


        public ConsumeMap GetGroupData(int stageTypeAbleGroupID)
        {            
            // Writes to the Unity console on every call, including each call made through
            // GetByStageInGameMode and GetListData.
            Debug.Log("stageTypeAbleGroupID : " + stageTypeAbleGroupID);

            ConsumeMap pConsumeMap = null;            
            if (false == datas.TryGetValue(stageTypeAbleGroupID, out pConsumeMap))
            {
                Debug.Log("data = null");
                return null;
            }

            return pConsumeMap;
        }
        /// <summary>
        /// Example: for group 7 holding units for two modes, this returns the first unit in
        /// unitList whose stageTypeAbleGroup equals stageType, or null when the group is missing or
        /// no unit matches.
        /// </summary>
        public ConsumeMap.Unit GetByStageInGameMode(int stageTypeAbleGroupID, TableEnum.eInGameMode stageType)
        {            
            ConsumeMap pConsumeMap = null;
            pConsumeMap = GetGroupData(stageTypeAbleGroupID);
            if (pConsumeMap == null) return null;

            foreach (ConsumeMap.Unit target in pConsumeMap.unitList)
            {
                if (target.stageTypeAbleGroup == stageType)
                {
                    return target;
                }
            }
            return null;
        }

        public List<ConsumeMap.Unit> GetListData(int stageTypeAbleGroupID)
        {            
            // The id is logged here and again inside GetGroupData, so each call writes it twice.
            Debug.Log("stageTypeAbleGroupID : " + stageTypeAbleGroupID);

            ConsumeMap pConsumeMap = null;            
            pConsumeMap = GetGroupData(stageTypeAbleGroupID);
            if (pConsumeMap == null) return null;

            // Returns the row's unitList as held by the row, with no filtering by mode.
            return pConsumeMap.unitList;
        }

        //-------------------------------------------------------------
        public int Count
        {
            get { return datas.Count; }
        }

        public List<ConsumeMap> List
        {
            get { return datas.Values.ToList(); }
        }

        //-------------------------------------------------------------
        private void PostParse(List<ConsumeMap> container)
        {
            foreach (ConsumeMap target in container)
            {
                // Keyed by stageTypeAbleGroupId, which is the id GetGroupData,
                // GetByStageInGameMode and GetListData look up.
                datas.Add(target.stageTypeAbleGroupId, target);
            }
        }
    }
}
