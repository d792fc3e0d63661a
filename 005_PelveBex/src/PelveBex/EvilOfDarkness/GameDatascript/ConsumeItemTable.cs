/*
 * Holds consume-item rows in memory, keyed by an integer, and answers lookups on them. LoadBySCSV
 * builds one ConsumeItemLoaderScsv on first use and hands it PostParse, which adds each row of the
 * list it receives under that row's resultItemId; AddData inserts one row under a key the caller
 * gives. Both insert with Dictionary.Add, so a key already present throws, and a second load
 * without Clear fails on the first repeated key. The group searches scan all values and return the
 * first match in the dictionary's enumeration order, or null.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    public sealed class ConsumeItemTable : DataTable
    {
        /// <summary>
        /// Created lazily by LoadBySCSV and kept across Clear, so later loads reuse the same loader
        /// and callback.
        /// </summary>
        private ConsumeItemLoaderScsv loaderSCSV = null;  
        private Dictionary<int, ConsumeItem> datas = new Dictionary<int, ConsumeItem>();

        //-------------------------------------------------------------
		public ConsumeItemTable()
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
                loaderSCSV = new ConsumeItemLoaderScsv(PostParse);
            }

            loaderSCSV.Load(filePath);
        }

        public void AddData(int generalTypeCode, ConsumeItem data)
        {
            datas.Add(generalTypeCode, data);
        }

        public ConsumeItem GetData(int generalTypeCode)
        {
            ConsumeItem pConsumeItem = null;
            // TryGetValue avoids the KeyNotFoundException the indexer would throw; a missing key
            // gives null.
            if (false == datas.TryGetValue(generalTypeCode, out pConsumeItem))
            {
                return null;
            }

            return pConsumeItem;
        }

        public ConsumeItem GetByStageTypeAbleGroupID(int stageTypeAbleGroupID)
        {
            // Linear scan over every row; when several rows share the group id, the one returned
            // depends on enumeration order.
            return datas.Values.FirstOrDefault(target =>
            {
                bool bStageType = target.stageTypeAbleGroupId == stageTypeAbleGroupID ? true : false;

                if (bStageType)
                    return true;

                return false;
            });
        }


        public ConsumeItem GetByConsumeDivisionGroupID(int tagGroup)
        {
            // Builds the full filtered list before taking its first entry, so every row is checked
            // even when the first one matches.
            List<ConsumeItem> result = datas.Values.Where(target => { return target.consumeDivisionGroupId == tagGroup; }).ToList();

            if (result.Count > 0)
            {
                return result[0];
            }

            return null;
        }

        //-------------------------------------------------------------
        public int Count
        {
            get { return datas.Count; }
        }

        public List<ConsumeItem> List
        {
            // ToList copies the values into a new list on each read, so adding to or removing from
            // it leaves the table unchanged.
            get { return datas.Values.ToList(); }
        }

        //-------------------------------------------------------------
        private void PostParse(List<ConsumeItem> container)
        {
            foreach (ConsumeItem target in container)
            {
                datas.Add(target.resultItemId, target);
            }
        }
    }
}
