/*
 * Keeps guide main rows in memory, keyed by generalTypeCode. Rows come either from the lazily
 * created loader, which is handed PostParse, or from direct AddData calls. GetData reads one row
 * from the dictionary and GetDataList returns all of them. Loading again without Clear makes
 * PostParse add codes that are already stored, and Dictionary.Add throws ArgumentException on the
 * first repeat.
 */
using System.Collections.Generic;
using System.Linq;
namespace PelveBex.EvilOfDarkness.GameDatascript
{
    #region Table

    public sealed class GuideMainDataTable : DataTable
    {
        private GuideMainDataLoaderScsv loaderSCSV = null;
        private Dictionary<int, GuideMainData> datas = new Dictionary<int, GuideMainData>();

        public GuideMainDataTable()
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
            // The loader is built once, with PostParse as its callback, and reused on every later
            // load, even after Clear.
            if (null == loaderSCSV)
            {
                loaderSCSV = new GuideMainDataLoaderScsv(this.PostParse);
            }

            loaderSCSV.Load(filePath);
        }

        public void AddData(int generalTypeCode, GuideMainData data)
        {
            // Throws ArgumentException if the code is already stored, whether PostParse or an
            // earlier call stored it.
            datas.Add(generalTypeCode, data);
        }

        public GuideMainData GetData(int generalTypeCode)
        {
            GuideMainData results = null;
            // A missing code gives null rather than an exception, so callers must check the
            // result.
            if (false == datas.TryGetValue(generalTypeCode, out results))
            {
                return null;
            }

            return results;
        }

        public List<GuideMainData> GetDataList()
        {
            // Each call builds a new list, in dictionary enumeration order.
            return datas.Values.ToList();
        }

        public int Count
        {
            get
            {
                return datas.Count;
            }
        }

        private void PostParse(List<GuideMainData> container)
        {
            foreach (var item in container)
            {
                datas.Add(item.generalTypeCode, item);
            }
        }
    }

    #endregion //Table
}
