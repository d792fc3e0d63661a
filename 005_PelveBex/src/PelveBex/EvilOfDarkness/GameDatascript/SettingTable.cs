/*
 * Holds Setting rows keyed by qualityLevel. They are loaded either from an SCSV file path or
 * through LoadFromResources, which calls the loader's LoadFromResources. Both paths share one
 * lazily created loader whose callback is PostParse. PostParse overwrites an existing entry
 * instead of throwing, so loading a second source replaces rows with the same quality level and
 * keeps the others.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    public sealed class SettingTable : DataTable
    {
        private SettingLoaderScsv   loaderSCSV = null;
        Dictionary<int, Setting> datas = new Dictionary<int, Setting>();

        public SettingTable()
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
                loaderSCSV = new SettingLoaderScsv(PostParse);
	        }
            loaderSCSV.Load(filePath);
        }

        /// <summary>
        /// Public, so callers can load outside the base class's LoadBySCSV flow; it creates the
        /// loader in the same way if none exists yet.
        /// </summary>
        public void LoadFromResources(string filePath)
        {
            if (loaderSCSV == null)
            {
                loaderSCSV = new SettingLoaderScsv(PostParse);
            }
            loaderSCSV.LoadFromResources(filePath);
        }
        //----------------------------------------------------------------------
        public void AddData(int qualityLevel, Setting data)
        {
            // Unlike PostParse, this uses Dictionary.Add and throws if the quality level already
            // exists.
            datas.Add(qualityLevel, data);
        }

        //----------------------------------------------------------------------
        public Setting GetData(int qualityLevel)
        {
            Setting data = null;
            if (datas.TryGetValue(qualityLevel, out data) == false)
            {
                return null;
            }
            return data;
        }

        //----------------------------------------------------------------------
        public int Count { get { return datas.Count; } }
        public List<Setting> List { get { return datas.Values.ToList<Setting>(); } }

        //----------------------------------------------------------------------
        private void PostParse(List<Setting> container)
        {
            foreach (var data in container)
	        {
                // Example: levels 0 and 1 already loaded, then a file with levels 1 and 2, leaves
                // three entries, with level 1 taken from the new file.
                if (datas.ContainsKey(data.qualityLevel))
                {
                    datas[data.qualityLevel] = data;
                }
                else
                {
                    datas.Add(data.qualityLevel, data);
                }
	        }
        }
    }
}
