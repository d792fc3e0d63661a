namespace PelveBex.EvilOfDarkness.GameDatascript
{
    using System.Collections.Generic;
    using UnityEngine;

    public sealed class OptionBaseTable : DataTable
    {
        private Dictionary<int, OptionBase> datas = new Dictionary<int, OptionBase>();
        private OptionBaseLoaderScsv loaderSCSV;

        public OptionBaseTable()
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
                loaderSCSV = new OptionBaseLoaderScsv(PostParse);
            }


            loaderSCSV.Load(filePath);
        }

        public void AddData(int level, OptionBase data)
        {
            datas.Add(level, data);
        }

        /// <summary>
        /// Returns the row whose optionCode equals the argument, or null, and TryGetValue keeps a
        /// missing key from throwing.
        /// </summary>
        public OptionBase GetData(int level)
        {
            OptionBase data = null;
            if (!datas.TryGetValue(level, out data))
            {
                return null;
            }

            return data;
        }
        
        public int Count
        {
            get { return datas.Count; }
        }

        private void PostParse(List<OptionBase> container)
        {
            foreach (var value in container)
            {
                // The key is optionCode, so AddData calls share the same key space and any clash
                // throws.
                datas.Add(value.optionCode, value);
            }
        }
    }
}
