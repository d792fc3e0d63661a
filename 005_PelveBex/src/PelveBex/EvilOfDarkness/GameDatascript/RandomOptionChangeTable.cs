using System.Collections.Generic;
using System.Linq;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    /// <summary>
    /// Option change costs, one row per randomOptionChangeCode, looked up by the item's random
    /// option group.
    /// </summary>
    public sealed class RandomOptionChangeTable : DataTable
    {
        private RandomOptionChangeLoaderScsv loaderSCSV = null;
        private List<RandomOptionChange> datas = new List<RandomOptionChange>();

        public RandomOptionChangeTable()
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
                loaderSCSV = new RandomOptionChangeLoaderScsv(this.PostParse);
            }
            loaderSCSV.Load(filePath);
        }

        /// <summary>
        /// The first row of the random option group, or null when no row has it.
        /// </summary>
        public RandomOptionChange GetDataByRandomGroupID(long optionRandomGroupId)
        {
            return datas.FirstOrDefault(target => target.optionRandomGroupId == optionRandomGroupId);
        }

        public int Count
        {
            get { return datas.Count; }
        }

        private void PostParse(List<RandomOptionChange> container)
        {
            datas.AddRange(container);
        }
    }
}
