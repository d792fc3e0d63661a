/*
 * Keeps default-value rows in a dictionary keyed by generalTypeCode, filled either through
 * PostParse by the lazily created DefaultValueLoaderScsv or through AddData. Both paths use
 * Dictionary.Add, so a repeated code throws, and GetData returns null for a code that was never
 * added.
 */
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    public sealed class DefaultValueTable : DataTable
    {
        private DefaultValueLoaderScsv loaderSCSV = null;  
        private Dictionary<int, DefaultValue> datas = new Dictionary<int, DefaultValue>();

        //-------------------------------------------------------------
		public DefaultValueTable()
        {
        }

		/// <summary>
		/// Empties the rows but keeps the loader, so the next LoadBySCSV reuses it and starts from
		/// an empty table.
		/// </summary>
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
                loaderSCSV = new DefaultValueLoaderScsv(PostParse);
            }

            loaderSCSV.Load(filePath);
        }

        public void AddData(int generalTypeCode, DefaultValue data)
        {
            datas.Add(generalTypeCode, data);
        }

        public DefaultValue GetData(int generalTypeCode)
        {
            DefaultValue pDefaultValue = null;
            if (false == datas.TryGetValue(generalTypeCode, out pDefaultValue))
            {
                return null;
            }

            return pDefaultValue;
        }

        //-------------------------------------------------------------
        public int Count
        {
            get { return datas.Count; }
        }


        //-------------------------------------------------------------
        private void PostParse(List<DefaultValue> container)
        {
            foreach (DefaultValue target in container)
            {
                // A second load without Clear in between throws here on the first code already
                // present.
                datas.Add(target.generalTypeCode, target);
            }
        }
    }
}
