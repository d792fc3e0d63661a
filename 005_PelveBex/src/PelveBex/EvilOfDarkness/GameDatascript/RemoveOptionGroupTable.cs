using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    /// <summary>
    /// Remove option groups keyed by a long group id. Each group holds a list of units.
    /// </summary>
    public sealed class RemoveOptionGroupTable : DataTable
    {
        private RemoveOptionGroupLoaderScsv loaderSCSV = null;
        private Dictionary<long, RemoveOptionGroup> datas = new Dictionary<long, RemoveOptionGroup>();

        public RemoveOptionGroupTable()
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
                loaderSCSV = new RemoveOptionGroupLoaderScsv(this.PostParse);
            }
            loaderSCSV.Load(filePath);
        }

        /// <summary>
        /// Returns null, not an empty list, for an unknown group.
        /// </summary>
        public List<RemoveOptionGroup.Unit> GetListData(long removeOptionGroup)
        {
            RemoveOptionGroup group = null;
            if (false == datas.TryGetValue(removeOptionGroup, out group))
            {
                return null;
            }
            return group.unitList;
        }

        public int Count
        {
            get { return datas.Count; }
        }

        private void PostParse(List<RemoveOptionGroup> container)
        {
            foreach (var item in container)
            {
                datas.Add(item.removeOptionGroup, item);
            }
        }
    }
}
