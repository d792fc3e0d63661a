/*
 * Holds image rows keyed by generalTypeCode. They can come from LoadBySCSV, from
 * LoadFromResources, or one at a time from AddData, and both load paths share one lazily created
 * loader built with PostParse. Unlike the Add-based tables, PostParse overwrites existing keys.
 * Loading again therefore replaces rows with matching codes and leaves the others in place, with
 * no Clear and no exception.
 */
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    #region Table

    public sealed class ImageTable : DataTable
    {
        private ImageLoaderScsv loaderSCSV = null;
        private Dictionary<int, Image> datas = new Dictionary<int, Image>();

        public ImageTable()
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
                loaderSCSV = new ImageLoaderScsv(this.PostParse);
            }

            loaderSCSV.Load(filePath);
        }

        /// <summary>
        /// Shares loaderSCSV with LoadBySCSV, so whichever runs first creates the loader, and both
        /// use the loader built with PostParse.
        /// </summary>
        public void LoadFromResources(string filePath)
        {
            if (null == loaderSCSV)
            {
                loaderSCSV = new ImageLoaderScsv(this.PostParse);
            }

            loaderSCSV.LoadFromResources(filePath);
        }

        public void AddData(int generalTypeCode, Image data)
        {
            // Only these four exact spellings become an empty atlas name; other casings such as
            // "NODATA" are kept. The change is written to the passed object itself. Rows stored by
            // PostParse do not go through this step.
            if (data.atlasName == "NoData" ||
                data.atlasName == "nodata" ||
                data.atlasName == "None_Data" ||
                data.atlasName == "none_data")
            {
                data.atlasName = string.Empty;
            }

            // Unlike PostParse, this throws ArgumentException for a code that is already stored.
            datas.Add(generalTypeCode, data);
        }

        public Image GetData(int generalTypeCode)
        {
            Image results = null;
            if (false == datas.TryGetValue(generalTypeCode, out results))
            {
                return null;
            }

            return results;
        }

        public int Count
        {
            get
            {
                return datas.Count;
            }
        }

        private void PostParse(List<Image> container)
        {
            foreach (var item in container)
            {
                // For example, two rows with code 10 in one list leave the later one stored.
                if (datas.ContainsKey(item.generalTypeCode) == true)
                {
                    datas[item.generalTypeCode] = item;
                }
                else
                {
                    datas.Add(item.generalTypeCode, item);
                }
            }
        }
    }

    #endregion //Table
}
