/*
 * Maps UI entries by name and returns null for unknown names. One SCSV loader fills the map,
 * either from a file path or from the Resources folder.
 */
using UnityEngine;
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    public sealed class UITable : DataTable
    {
        private Dictionary<string, UI>      datas = new Dictionary<string, UI>();
        private UILoaderScsv                    loaderSCSV;

        public UITable() { }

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
                loaderSCSV = new UILoaderScsv(PostParse);
            }

            loaderSCSV.Load(filePath);
        }

        // 리소스 폴더에서 파일을 찾아야하는 경우
        public void LoadFromResources(string filePath)
        {
            // Shares the lazily created loader with LoadBySCSV, so both sources feed the same
            // PostParse and the same dictionary.
            if (loaderSCSV == null)
            {
                loaderSCSV = new UILoaderScsv(PostParse);
            }

            loaderSCSV.LoadFromResources(filePath);
        }

        /// <summary>
        /// Unlike loading, adding a name that is already present throws here, because
        /// Dictionary.Add rejects duplicates.
        /// </summary>
        public void AddData(string name, UI data)
        {
            datas.Add(name, data);
        }

        public UI GetData(string name)
        {
            UI reval = null;

            if (!datas.TryGetValue(name, out reval))
            {
                return null;
            }
            return reval;
        }

        public int Count
        {
            get { return datas.Count; }
        }

        private void PostParse(List<UI> container)
        {
            foreach (var data in container)
            {
                // Loaded rows overwrite by name, so a later row or a later file with the same name
                // replaces an earlier one.
                if (datas.ContainsKey(data.name))
                {
                    datas[data.name] = data;
                }
                else
                {
                    datas.Add(data.name, data);
                }
            }
        }
    }
}
