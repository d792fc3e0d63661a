/*
 * Holds ServantPieceStoreProduct rows in memory, keyed by an int code, after an SCSV file is
 * parsed. LoadBySCSV creates one loader on first use and hands it PostParse, which adds each
 * parsed row under its generalTypeCode; AddData can also insert rows directly. GetData looks rows
 * up by code, and GetDataList returns a fresh list of all rows. Keys are added with
 * Dictionary.Add, so a second load without calling Clear first throws on the first repeated code.
 */
using System.Collections.Generic;
using System.Linq;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    public sealed class ServantPieceStoreProductTable : DataTable
    {
        /// <summary>
        /// Created lazily by LoadBySCSV and reused for later loads, so PostParse stays its
        /// callback.
        /// </summary>
        private ServantPieceStoreProductLoaderScsv   loaderSCSV = null;
        Dictionary<int, ServantPieceStoreProduct> datas = new Dictionary<int, ServantPieceStoreProduct>();

        public ServantPieceStoreProductTable()
        {
        }

        //----------------------------------------------------------------------
        public override void Clear()
        {
            if (datas != null)
	        {
                datas.Clear();
	        }
        }

        //----------------------------------------------------------------------
        protected override void LoadBySCSV(string filePath)
        {
            if (loaderSCSV == null)
	        {
                loaderSCSV = new ServantPieceStoreProductLoaderScsv(PostParse);
	        }
            loaderSCSV.Load(filePath);
        }

        //----------------------------------------------------------------------
        public void AddData(int generalTypeCode, ServantPieceStoreProduct data)
        {
            // Throws ArgumentException if the code is already present.
            datas.Add(generalTypeCode, data);
        }

        //----------------------------------------------------------------------
        public ServantPieceStoreProduct GetData(int generalTypeCode)
        {
            ServantPieceStoreProduct data = null;
            // A missing code returns null rather than throwing, so callers must check.
            if (datas.TryGetValue(generalTypeCode, out data) == false)
            {
                return null;
            }
            return data;
        }
        public List<ServantPieceStoreProduct> GetDataList()
        {
            // Copies the values into a new list on each call, so changing the list does not change
            // the table.
            return datas.Values.ToList<ServantPieceStoreProduct>();
        }
        //----------------------------------------------------------------------
        public int Count { get { return datas.Count; } }

        //----------------------------------------------------------------------
        private void PostParse(List<ServantPieceStoreProduct> container)
        {
            foreach (var data in container)
	        {
                datas.Add(data.generalTypeCode, data);
	        }
        }
    }
}
