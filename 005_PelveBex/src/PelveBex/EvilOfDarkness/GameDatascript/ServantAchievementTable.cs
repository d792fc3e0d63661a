/*
 * Loads servant achievements from an SCSV file into a dictionary keyed by generalTypeCode, through
 * a loader made on first load whose callback is PostParse. GetData looks up one code, and
 * GetDataList copies out all rows.
 */
using System.Collections.Generic;
using System.Linq;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    /// <summary>
    /// ServantAchievement rows keyed by generalTypeCode, in file order.
    /// </summary>
    public sealed class ServantAchievementTable : DataTable
    {
        private ServantAchievementLoaderScsv loaderSCSV = null;

        private Dictionary<int, ServantAchievement> datas = new Dictionary<int, ServantAchievement>();

        public ServantAchievementTable()
            : base()
        {
        }

        public override void Clear()
        {
            if (this.datas != null)
                this.datas.Clear();
        }

        protected override void LoadBySCSV(string filePath)
        {
            if (this.loaderSCSV == null)
                this.loaderSCSV = new ServantAchievementLoaderScsv(new ServantAchievementLoaderScsv.ParseCallback(this.PostParse));

            this.loaderSCSV.Load(filePath);
        }

        public ServantAchievement GetData(int generalTypeCode)
        {
            ServantAchievement ret = null;

            if (this.datas.TryGetValue(generalTypeCode, out ret) == false)
                return null;

            return ret;
        }

        /// <summary>
        /// A new list of every row, in file order.
        /// </summary>
        public List<ServantAchievement> GetDataList()
        {
            // Each call builds a new list, so adding to or removing from it leaves the table
            // unchanged. The ServantAchievement objects in it are still the ones the table holds.
            return this.datas.Values.ToList();
        }

        public int Count
        {
            get { return this.datas.Count; }
        }

        /// <summary>
        /// A repeated generalTypeCode throws on Add.
        /// </summary>
        private void PostParse(List<ServantAchievement> container)
        {
            foreach (ServantAchievement data in container)
                this.datas.Add(data.generalTypeCode, data);
        }
    }
}
