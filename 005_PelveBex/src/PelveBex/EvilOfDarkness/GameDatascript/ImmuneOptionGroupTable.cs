/*
 * Stores immune option groups under long keys taken from immuneOptionGroup. GetListData goes one
 * step further and returns a group's unit list. AddData logs every key through UnityEngine.Debug
 * before storing it. The loader is created on first load and reused, and a reload without Clear
 * throws on a repeated key.
 */
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    #region Table

    public sealed class ImmuneOptionGroupTable : DataTable
    {
        private ImmuneOptionGroupLoaderScsv loaderSCSV = null;
        private Dictionary<long, ImmuneOptionGroup> datas = new Dictionary<long, ImmuneOptionGroup>();

        public ImmuneOptionGroupTable()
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
                loaderSCSV = new ImmuneOptionGroupLoaderScsv(this.PostParse);
            }

            loaderSCSV.Load(filePath);
        }

        public void AddData(long immuneOptionGroup, ImmuneOptionGroup data)
        {
            // The log line runs before Add, so it is written even when Add then throws for a
            // duplicate key.
            UnityEngine.Debug.Log("immuneOptionGroup = " + immuneOptionGroup);
            datas.Add(immuneOptionGroup, data);
        }

        public ImmuneOptionGroup GetData(long immuneOptionGroup)
        {
            ImmuneOptionGroup results = null;
            if (false == datas.TryGetValue(immuneOptionGroup, out results))
            {
                return null;
            }

            return results;
        }

        /// <summary>
        /// Returns null when no group has that key, and the group's unitList otherwise. Callers
        /// must check for null before iterating.
        /// </summary>
        public List<ImmuneOptionGroup.Unit> GetListData(long immuneOptionGroup)
        {
            ImmuneOptionGroup group = null;
            group = GetData(immuneOptionGroup);
            if (group == null)
            {
                return null;
            }
            return group.unitList;
        }

        public int Count
        {
            get
            {
                return datas.Count;
            }
        }

		private void PostParse(List<ImmuneOptionGroup> container)
		{
			foreach (var item in container)
			{
				// A repeated immuneOptionGroup value throws ArgumentException.
				datas.Add(item.immuneOptionGroup, item);
			}
		}
	}
    #endregion //Table
}
