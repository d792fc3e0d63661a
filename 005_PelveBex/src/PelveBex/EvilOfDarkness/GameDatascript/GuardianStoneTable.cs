/*
 * Holds guardian-stone rows keyed by their index field and looks them up either by that key or by
 * guardianStoneKind. Rows come from PostParse, which the loader made on first load receives as its
 * callback, or from AddData; both use Dictionary.Add, so a repeated key throws. GetData is a
 * hashed lookup, while GetDataEnumKey scans every value and stops at the first match.
 */
using System.Collections.Generic;
using System.Linq;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    public sealed class GuardianStoneTable : DataTable
    {
        private GuardianStoneLoaderScsv loaderSCSV = null;  
        private Dictionary<int, GuardianStone> datas = new Dictionary<int, GuardianStone>();

        //-------------------------------------------------------------
		public GuardianStoneTable()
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
                loaderSCSV = new GuardianStoneLoaderScsv(PostParse);
            }

            loaderSCSV.Load(filePath);
        }

        public void AddData(int generalTypeCode, GuardianStone data)
        {
            datas.Add(generalTypeCode, data);
        }

        public GuardianStone GetDataEnumKey(int nGuardiansToneEnum)
        {
            GuardianStone pGuardianStone = null;

            // Stops at the first stone whose guardianStoneKind equals the argument; if several
            // share a kind, enumeration order decides which one comes back, and no match gives
            // null.
            foreach (GuardianStone pValue in datas.Values)
            {
                if(pValue.guardianStoneKind == nGuardiansToneEnum)
                {
                    pGuardianStone = pValue;
                    break;
                }
            }

            return pGuardianStone;
        }


        public GuardianStone GetData(int generalTypeCode)
        {
            GuardianStone pGuardianStone = null;
            if (false == datas.TryGetValue(generalTypeCode, out pGuardianStone))
            {
                return null;
            }

            return pGuardianStone;
        }

        //-------------------------------------------------------------
        public int Count
        {
            get { return datas.Count; }
        }

        public List<GuardianStone> List
        {
            // Copies the values into a new list on each read.
            get { return datas.Values.ToList(); }
        }


        //-------------------------------------------------------------
        private void PostParse(List<GuardianStone> container)
        {
            foreach (GuardianStone target in container)
            {
                // Keyed by index, so GetData expects an index value, not a guardianStoneKind.
                datas.Add(target.index, target);
            }
        }
    }
}
