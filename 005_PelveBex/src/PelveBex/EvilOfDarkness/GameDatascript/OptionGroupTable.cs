namespace PelveBex.EvilOfDarkness.GameDatascript
{
    using System.Collections.Generic;
    using UnityEngine;

    public sealed class OptionGroupTable : DataTable
    {
        private Dictionary<long, OptionGroup> datas = new Dictionary<long, OptionGroup>();
        private OptionGroupLoaderScsv loaderSCSV;

        public OptionGroupTable()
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
                loaderSCSV = new OptionGroupLoaderScsv(PostParse);
            }


            loaderSCSV.Load(filePath);
        }

        public void AddData(long generalTypeCode, OptionGroup data)
        {
            // Manual insertion shares the same key space as the loaded ids.
            datas.Add(generalTypeCode, data);
        }

        public OptionGroup GetData(long generalTypeCode)
        {
            OptionGroup data = null;
            if (!datas.TryGetValue(generalTypeCode, out data))
            {
                return null;
            }

            return data;
        }

        /// <summary>
        /// Returns the group's own unitList rather than a copy, so edits a caller makes change the
        /// stored group. Null means the id is absent, not that the group has no units.
        /// </summary>
        public List<OptionGroup.Unit> GetOptGroupList(long generalTypeCode)
        {
            OptionGroup data = null;
            data = GetData(generalTypeCode);
            if (data == null)
            {
                return null;
            }
            return data.unitList;
        }

        public int Count
        {
            get { return datas.Count; }
        }

        private void PostParse(List<OptionGroup> container)
        {
            foreach (var value in container)
            {
                // optionGroupId is the key, and a repeated id makes Add throw.
                datas.Add(value.optionGroupId, value);
            }
        }
    }
}
