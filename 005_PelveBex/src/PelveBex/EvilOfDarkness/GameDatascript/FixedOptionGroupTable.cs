/*
 * Keeps fixed-option groups in a dictionary whose long keys come from fixedOptionGroupId.
 * PostParse, handed to the loader created on first load, and AddData both insert with
 * Dictionary.Add, so a repeated id throws; GetData returns null for an unknown id.
 */
using System.Collections.Generic;
namespace PelveBex.EvilOfDarkness.GameDatascript
{
    public sealed class FixedOptionGroupTable : DataTable
    {
        private FixedOptionGroupLoaderScsv loaderSCSV = null;  
        private Dictionary<long, FixedOptionGroup> datas = new Dictionary<long, FixedOptionGroup>();

        //-------------------------------------------------------------
		public FixedOptionGroupTable()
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
                loaderSCSV = new FixedOptionGroupLoaderScsv(PostParse);
            }

            loaderSCSV.Load(filePath);
        }

        /// <summary>
        /// The int key widens to long implicitly, so a row added here under 5 is found by
        /// GetData(5L).
        /// </summary>
        public void AddData(int generalTypeCode, FixedOptionGroup data)
        {
            datas.Add(generalTypeCode, data);
        }

        public FixedOptionGroup GetData(long generalTypeCode)
        {
            FixedOptionGroup pFixedOptionGroup = null;
            if (false == datas.TryGetValue(generalTypeCode, out pFixedOptionGroup))
            {
                return null;
            }

            return pFixedOptionGroup;
        }

        //-------------------------------------------------------------
        public int Count
        {
            get { return datas.Count; }
        }


        //-------------------------------------------------------------
        private void PostParse(List<FixedOptionGroup> container)
        {
            foreach (FixedOptionGroup target in container)
            {
                // A second load without Clear throws here on the first id already present.
                datas.Add(target.fixedOptionGroupId, target);
            }
        }
    }
}
