/*
 * Holds inventory extension rows keyed by extendGrade, the field PostParse uses. GetData's
 * generalTypeCode argument is therefore compared with extendGrade values. The loader is lazily
 * created with PostParse and kept. Loading twice without Clear throws.
 */
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    #region Table

    public sealed class InvenExtendTable : DataTable
    {
        private InvenExtendLoaderScsv loaderSCSV = null;
        private Dictionary<int, InvenExtend> datas = new Dictionary<int, InvenExtend>();

        public InvenExtendTable()
        {

        }

        public override void Clear()
        {
            if (null != datas)
            {
                datas.Clear();
            }
        }

        protected override void LoadBySCSV(string filePath)
        {
            if (null == loaderSCSV)
            {
                loaderSCSV = new InvenExtendLoaderScsv(this.PostParse);
            }

            loaderSCSV.Load(filePath);
        }

        public void AddData(int generalTypeCode, InvenExtend data)
        {
            datas.Add(generalTypeCode, data);
        }

        public InvenExtend GetData(int generalTypeCode)
        {
            InvenExtend results = null;
            if (false == datas.TryGetValue(generalTypeCode, out results))
            {
                // Returns null for a grade with no row.
                return null;
            }

            return results;
        }

        public int Count
        {
            get
            {
                return datas.Count;
            }
        }

        private void PostParse(List<InvenExtend> container)
        {
            foreach (var item in container)
            {
                // Only one row per extendGrade can be stored; a second row with the same grade
                // throws ArgumentException.
                datas.Add(item.extendGrade, item);
            }
        }
    }

    #endregion //Table
}
