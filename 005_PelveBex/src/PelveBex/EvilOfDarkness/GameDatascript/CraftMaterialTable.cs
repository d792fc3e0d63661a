/*
 * Stores craft-material rows keyed by craftMaterialGroupId and returns either a whole group or its
 * unit list. The loader is created on the first LoadBySCSV with PostParse as its callback, and
 * PostParse inserts each row with Dictionary.Add, so two rows with the same group id make the load
 * throw. GetGroupData is GetData with logging added, and GetListData builds on it, returning null
 * rather than an empty list when the id is absent.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    public sealed class CraftMaterialTable : DataTable
    {
        private CraftMaterialLoaderScsv loaderSCSV = null;  
        private Dictionary<int, CraftMaterial> datas = new Dictionary<int, CraftMaterial>();

        //-------------------------------------------------------------
		public CraftMaterialTable()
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
                loaderSCSV = new CraftMaterialLoaderScsv(PostParse);
            }

            loaderSCSV.Load(filePath);
        }

        public void AddData(int generalTypeCode, CraftMaterial data)
        {
            datas.Add(generalTypeCode, data);
        }

        public CraftMaterial GetData(int generalTypeCode)
        {
            CraftMaterial pCraftMaterial = null;
            if (false == datas.TryGetValue(generalTypeCode, out pCraftMaterial))
            {
                return null;
            }

            return pCraftMaterial;
        }


        public CraftMaterial GetGroupData(int craftDialogueGroupID)
        {            
            // Logs the requested id; a miss logs a second line before returning null.
            Debug.Log("craftDialogueGroupID : " + craftDialogueGroupID);

            CraftMaterial pCraftMaterial = null;            
            if (false == datas.TryGetValue(craftDialogueGroupID, out pCraftMaterial))
            {
                Debug.Log("data = null");
                return null;
            }

            return pCraftMaterial;
        }

        public List<CraftMaterial.Unit> GetListData(int craftDialogueGroupID)
        {            
            // The id is logged here and again inside GetGroupData, so one call writes two lines,
            // or three on a miss.
            Debug.Log("craftDialogueGroupID : " + craftDialogueGroupID);

            CraftMaterial pCraftMaterial = null;            
            pCraftMaterial = GetGroupData(craftDialogueGroupID);
            if (pCraftMaterial == null) return null;

            // The unit list comes from the row unchanged; no filtering or sorting happens here.
            return pCraftMaterial.unitList;
        }

        //-------------------------------------------------------------
        public int Count
        {
            get { return datas.Count; }
        }

        public List<CraftMaterial> List
        {
            get { return datas.Values.ToList(); }
        }

        //-------------------------------------------------------------
        private void PostParse(List<CraftMaterial> container)
        {
            foreach (CraftMaterial target in container)
            {
                // The key is craftMaterialGroupId, the same value GetGroupData and GetListData
                // receive as craftDialogueGroupID.
                datas.Add(target.craftMaterialGroupId, target);
            }
        }
    }
}
