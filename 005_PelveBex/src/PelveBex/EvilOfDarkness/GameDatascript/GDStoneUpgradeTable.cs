/*
 * Holds stone-upgrade rows keyed by generalTypeCode and finds one by its differenceStepMin value.
 * Rows enter through PostParse, the callback of the loader built on first load, or through
 * AddData; both use Dictionary.Add, so a repeated code throws. GetDataList returns a new list of
 * all rows on each call.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    public sealed class GDStoneUpgradeTable : DataTable
    {
        private GDStoneUpgradeLoaderScsv loaderSCSV = null;  
        private Dictionary<int, GDStoneUpgrade> datas = new Dictionary<int, GDStoneUpgrade>();

        //-------------------------------------------------------------
		public GDStoneUpgradeTable()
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
                loaderSCSV = new GDStoneUpgradeLoaderScsv(PostParse);
            }

            loaderSCSV.Load(filePath);
        }

        public void AddData(int generalTypeCode, GDStoneUpgrade data)
        {
            datas.Add(generalTypeCode, data);
        }

        public GDStoneUpgrade GetData(int generalTypeCode)
        {
            GDStoneUpgrade pGDStoneUpgrade = null;
            if (false == datas.TryGetValue(generalTypeCode, out pGDStoneUpgrade))
            {
                return null;
            }

            return pGDStoneUpgrade;
        }


        /// <summary>
        /// Visits rows in enumeration order and returns the first whose differenceStepMin equals
        /// the argument under ==, an exact comparison; example: 1.5 finds a row holding 1.5, while
        /// 1.4999 does not. Gives null when none match.
        /// </summary>
        public GDStoneUpgrade GetByDifferenceStepMin(float fDifferenceStepMin)
        {
            foreach (GDStoneUpgrade pGDStoneUpgrade in datas.Values)
            {
                // Two log lines per row visited, so a scan over n rows can write up to 2n lines.
                Debug.Log("pGDStoneUpgrade.differenceStepMin : " + pGDStoneUpgrade.differenceStepMin);
                Debug.Log("fDifferenceStepMin : " + fDifferenceStepMin);
                if (pGDStoneUpgrade.differenceStepMin == fDifferenceStepMin)
                {
                    return pGDStoneUpgrade;
                }
            }
            return null;
        }

        public List<GDStoneUpgrade> GetDataList()
        {
            // A new list on every call; changing it does not change the table.
            return datas.Values.ToList();
        }


        //-------------------------------------------------------------
        public int Count
        {
            get { return datas.Count; }
        }


        //-------------------------------------------------------------
        private void PostParse(List<GDStoneUpgrade> container)
        {
            foreach (GDStoneUpgrade target in container)
            {
                datas.Add(target.generalTypeCode, target);
            }
        }
    }
}
