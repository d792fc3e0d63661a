/*
 * Keeps remove-option groups keyed by the long removeOptionGroup and returns either a group or its
 * unit list. The loader is built on first load and given PostParse as its callback; PostParse and
 * AddData both use Dictionary.Add, so a repeated group id throws. GetListData relies on GetData
 * and yields null for an unknown group, which differs from a known group with an empty list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    public sealed class GuardianStoneRemoveOptionGroupTable : DataTable
    {
        private GuardianStoneRemoveOptionGroupLoaderScsv loaderSCSV = null;  
        private Dictionary<long, GuardianStoneRemoveOptionGroup> datas = new Dictionary<long, GuardianStoneRemoveOptionGroup>();

        //-------------------------------------------------------------
		public GuardianStoneRemoveOptionGroupTable()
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
                loaderSCSV = new GuardianStoneRemoveOptionGroupLoaderScsv(PostParse);
            }

            loaderSCSV.Load(filePath);
        }

        public void AddData(long removeOptionGroup, GuardianStoneRemoveOptionGroup data)
        {
            datas.Add(removeOptionGroup, data);
        }

        public GuardianStoneRemoveOptionGroup GetData(long removeOptionGroup)
        {
            GuardianStoneRemoveOptionGroup pGuardianStoneRemoveOptionGroup = null;
            // TryGetValue keeps a missing group from throwing; it yields null instead.
            if (false == datas.TryGetValue(removeOptionGroup, out pGuardianStoneRemoveOptionGroup))
            {
                return null;
            }

            return pGuardianStoneRemoveOptionGroup;
        }


        public List<GuardianStoneRemoveOptionGroup.Unit> GetListData(long removeOptionGroup)
        {
            GuardianStoneRemoveOptionGroup pGuardianStoneRemoveOptionGroup = null;
            // Goes through GetData, so a missing group gives null here as well.
            pGuardianStoneRemoveOptionGroup = GetData(removeOptionGroup);
            if (pGuardianStoneRemoveOptionGroup == null) return null;

            // Returns the found group's unitList as the group holds it.
            return pGuardianStoneRemoveOptionGroup.unitList;
        }

        //-------------------------------------------------------------
        public int Count
        {
            get { return datas.Count; }
        }


        //-------------------------------------------------------------
        private void PostParse(List<GuardianStoneRemoveOptionGroup> container)
        {
            foreach (GuardianStoneRemoveOptionGroup target in container)
            {
                // Keyed by removeOptionGroup; loading twice without Clear throws on the first id
                // already present.
                datas.Add(target.removeOptionGroup, target);
            }
        }
    }
}
