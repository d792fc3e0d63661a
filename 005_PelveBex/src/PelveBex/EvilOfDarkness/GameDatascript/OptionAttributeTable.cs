namespace PelveBex.EvilOfDarkness.GameDatascript
{
    using System.Collections.Generic;
    using UnityEngine;

    public sealed class OptionAttributeTable : DataTable
    {
        /// <summary>
        /// The keys are long, so ids outside the int range fit, and AddData and GetData take long
        /// to match.
        /// </summary>
        private Dictionary<long, OptionAttribute> datas = new Dictionary<long, OptionAttribute>();
        private OptionAttributeLoaderScsv loaderSCSV;

        public OptionAttributeTable()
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
                loaderSCSV = new OptionAttributeLoaderScsv(PostParse);
            }


            loaderSCSV.Load(filePath);
        }

        public void AddData(long generalTypeCode, OptionAttribute data)
        {
            datas.Add(generalTypeCode, data);
        }

        public OptionAttribute GetData(long generalTypeCode)
        {
            OptionAttribute data = null;
            if (!datas.TryGetValue(generalTypeCode, out data))
            {
                return null;
            }

            return data;
        }

        public int Count
        {
            get { return datas.Count; }
        }

        private void PostParse(List<OptionAttribute> container)
        {
            foreach (var value in container)
            {
                // Each id must be unique within a load and across loads until Clear runs, because
                // Add throws on a repeat.
                datas.Add(value.optionAttributeId, value);
            }
        }
    }
}
