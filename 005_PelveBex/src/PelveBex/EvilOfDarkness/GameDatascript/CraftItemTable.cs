/*
 * Keeps craft-item rows keyed by craftId and answers lookups on their menu columns. A
 * CraftItemLoaderScsv is built once on first load with PostParse as its callback; PostParse and
 * AddData both use Dictionary.Add, so a repeated id throws. The menu queries filter all rows on
 * craftTagMenu combined with craftButtonMenu or craftButtonOrder. Single-row queries return the
 * first match in enumeration order or null, while list queries return a new list that is empty
 * when nothing matches.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    public sealed class CraftItemTable : DataTable
    {
        private CraftItemLoaderScsv loaderSCSV = null;  
        private Dictionary<int, CraftItem> datas = new Dictionary<int, CraftItem>();

        //-------------------------------------------------------------
		public CraftItemTable()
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
                loaderSCSV = new CraftItemLoaderScsv(PostParse);
            }

            loaderSCSV.Load(filePath);
        }

        public void AddData(int generalTypeCode, CraftItem data)
        {
            datas.Add(generalTypeCode, data);
        }

        public CraftItem GetData(int generalTypeCode)
        {
            CraftItem pCraftItem = null;
            if (false == datas.TryGetValue(generalTypeCode, out pCraftItem))
            {
                return null;
            }

            return pCraftItem;
        }

        public CraftItem GetByTagGroupList(int tagGroup, int buttonMenu)
        {
            // A row matches only when its tag menu, its button menu and a craftButtonOrder of
            // exactly 1 all agree; example: tagGroup 2 with buttonMenu 3 picks the first row
            // holding 2, 3 and order 1, or null when there is none.
            return datas.Values.FirstOrDefault(target =>
            {
                bool bMenu = target.craftTagMenu == tagGroup ? true : false;
                bool bButtonMenu = target.craftButtonMenu == buttonMenu ? true : false;
                bool bOrder = target.craftButtonOrder == 1 ? true : false;

                if (bMenu && bButtonMenu && bOrder)
                    return true;

                return false;
            });
        }

        public CraftItem GetByTagGroup(int tagGroup)
        {
            // Filters every row before taking the first, so the cost is a full scan even when an
            // early row matches.
            List<CraftItem> result = datas.Values.Where(target => { return target.craftTagMenu == tagGroup; }).ToList();

            if (result.Count > 0)
            {
                return result[0];
            }

            return null;
        }

        public List<CraftItem> GetByGroupList(int tagGroup, int buttonMenu)
        {
            // Logs the table size on every call.
            Debug.Log("datas.Values.Count : " + datas.Values.Count);

            return datas.Values.Where(target => { return target.craftTagMenu == tagGroup && target.craftButtonMenu == buttonMenu; }).ToList();
        }


        public List<CraftItem> GetByGroupListFirst(int tagGroup, int buttonOrder)
        {
            Debug.Log("datas.Values.Count : " + datas.Values.Count);

            // Unlike GetByGroupList this filters on craftButtonOrder rather than craftButtonMenu,
            // so it can return rows from several button menus.
            return datas.Values.Where(target => { return target.craftTagMenu == tagGroup && target.craftButtonOrder == buttonOrder; }).ToList();
        }

        //-------------------------------------------------------------
        public int Count
        {
            get { return datas.Count; }
        }

        public List<CraftItem> List
        {
            get { return datas.Values.ToList(); }
        }

        //-------------------------------------------------------------
        private void PostParse(List<CraftItem> container)
        {
            foreach (CraftItem target in container)
            {
                // Rows from the loader are keyed by craftId, which is the key GetData takes for
                // them.
                datas.Add(target.craftId, target);
            }
        }
    }
}
