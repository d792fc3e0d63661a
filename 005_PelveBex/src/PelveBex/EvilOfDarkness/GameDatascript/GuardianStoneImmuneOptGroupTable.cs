/*
 * Keeps immune-option groups keyed by the long immuneOptionGroup and hands out a group or its unit
 * list. The loader is created on the first LoadBySCSV with PostParse as its callback; PostParse
 * and AddData insert with Dictionary.Add, so a repeated group id throws. GetListData goes through
 * GetData and returns null when the group is absent, so callers must tell that apart from an empty
 * list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    public sealed class GuardianStoneImmuneOptGroupTable : DataTable
    {
        private GuardianStoneImmuneOptGroupLoaderScsv loaderSCSV = null;  
        private Dictionary<long, GuardianStoneImmuneOptGroup> datas = new Dictionary<long, GuardianStoneImmuneOptGroup>();

        //-------------------------------------------------------------
		public GuardianStoneImmuneOptGroupTable()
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
                loaderSCSV = new GuardianStoneImmuneOptGroupLoaderScsv(PostParse);
            }

            loaderSCSV.Load(filePath);
        }

        public void AddData(long immuneOptionGroup, GuardianStoneImmuneOptGroup data)
        {
            datas.Add(immuneOptionGroup, data);
        }

        public GuardianStoneImmuneOptGroup GetData(long immuneOptionGroup)
        {
            GuardianStoneImmuneOptGroup pGuardianStoneImmuneOptGroup = null;
            // TryGetValue keeps a missing group from throwing; it yields null instead.
            if (false == datas.TryGetValue(immuneOptionGroup, out pGuardianStoneImmuneOptGroup))
            {
                return null;
            }

            return pGuardianStoneImmuneOptGroup;
        }


        public List<GuardianStoneImmuneOptGroup.Unit> GetListData(long immuneOptionGroup)
        {
            GuardianStoneImmuneOptGroup pGuardianStoneImmuneOptGroup = null;
            // Goes through GetData, so GetListData follows the same key rule and null result as a
            // direct lookup.
            pGuardianStoneImmuneOptGroup = GetData(immuneOptionGroup);
            if (pGuardianStoneImmuneOptGroup == null) return null;

            // Returns the found group's unitList as the group holds it.
            return pGuardianStoneImmuneOptGroup.unitList;
        }

        //-------------------------------------------------------------
        public int Count
        {
            get { return datas.Count; }
        }


        //-------------------------------------------------------------
        private void PostParse(List<GuardianStoneImmuneOptGroup> container)
        {
            foreach (GuardianStoneImmuneOptGroup target in container)
            {
                // A second load without Clear throws here on the first group id already present.
                datas.Add(target.immuneOptionGroup, target);
            }
        }
    }
}
