/*
 * Stores item decompose rows keyed by generalTypeCode. Alongside the usual code lookup it offers
 * GetDataFirst, which returns one row without needing a key. Rows arrive through PostParse, which
 * the lazily created loader is given, or through AddData.
 */
using System.Collections.Generic;
using System.Linq;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    #region Table

    public sealed class ItemDecomposeTable : DataTable
    {
        private ItemDecomposeLoaderScsv loaderSCSV = null;
        private Dictionary<int, ItemDecompose> datas = new Dictionary<int, ItemDecompose>();

        public ItemDecomposeTable()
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
                loaderSCSV = new ItemDecomposeLoaderScsv(this.PostParse);
            }

            loaderSCSV.Load(filePath);
        }

        public void AddData(int generalTypeCode, ItemDecompose data)
        {
            datas.Add(generalTypeCode, data);
        }

        public ItemDecompose GetData(int generalTypeCode)
        {
            ItemDecompose results = null;
            if (false == datas.TryGetValue(generalTypeCode, out results))
            {
                // Null for an unknown code.
                return null;
            }

            return results;
        }

        public ItemDecompose GetDataFirst()
        {
            // Returns null when the table is empty. Otherwise it returns whichever row dictionary
            // enumeration yields first, and Dictionary does not document that as insertion order.
            return datas.Values.FirstOrDefault();
        }

        public int Count
        {
            get
            {
                return datas.Count;
            }
        }

		private void PostParse(List<ItemDecompose> container)
		{
			foreach (var item in container)
			{
				// A repeated generalTypeCode throws ArgumentException.
				datas.Add(item.generalTypeCode, item);
			}
		}
	}
    #endregion //Table
}
