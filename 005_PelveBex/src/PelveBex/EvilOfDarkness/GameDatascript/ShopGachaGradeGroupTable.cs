/*
 * Stores ShopGachaGradeGroup rows keyed by gachaGradeGroupCode. LoadBySCSV makes one loader on
 * first use and passes it PostParse, which fills the dictionary; AddData inserts under a key
 * chosen by the caller. GetData is a keyed lookup that returns null when the code is absent, and
 * GetDataList copies every row without filtering. Reloading without Clear throws on the first
 * repeated code, because Dictionary.Add rejects duplicate keys.
 */
using System.Collections.Generic;
using System.Linq;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    public sealed class ShopGachaGradeGroupTable : DataTable
    {
        private ShopGachaGradeGroupLoaderScsv   loaderSCSV = null;
        Dictionary<int, ShopGachaGradeGroup> datas = new Dictionary<int, ShopGachaGradeGroup>();

        public ShopGachaGradeGroupTable()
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
                loaderSCSV = new ShopGachaGradeGroupLoaderScsv(PostParse);
	        }
            loaderSCSV.Load(filePath);
        }

        //----------------------------------------------------------------------
        public void AddData(int generalTypeCode, ShopGachaGradeGroup data)
        {
            // The key given here need not equal the row's gachaGradeGroupCode, which is the key
            // PostParse uses.
            datas.Add(generalTypeCode, data);
        }

        //----------------------------------------------------------------------
        public ShopGachaGradeGroup GetData(int generalTypeCode)
        {
            ShopGachaGradeGroup data = null;
            if (datas.TryGetValue(generalTypeCode, out data) == false)
            {
                return null;
            }
            return data;
        }

        public List<ShopGachaGradeGroup> GetDataList()
        {
            // Applies no isShopShow or market filter and returns every stored row in a new list.
            return datas.Values.ToList();
        }
        //----------------------------------------------------------------------
        public int Count { get { return datas.Count; } }

        //----------------------------------------------------------------------
        private void PostParse(List<ShopGachaGradeGroup> container)
        {
            foreach (var data in container)
	        {
                datas.Add(data.gachaGradeGroupCode, data);
	        }
        }
    }
}
