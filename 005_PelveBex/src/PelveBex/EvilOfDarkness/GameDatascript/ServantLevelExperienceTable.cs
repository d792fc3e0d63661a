/*
 * Loads servant level experience rows from an SCSV file into a dictionary keyed by level, via a
 * loader built on first load that calls PostParse. GetData returns the row for one level.
 */
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    /// <summary>
    /// Servant level rows keyed by level; the row count is the level cap.
    /// </summary>
    public sealed class ServantLevelExperienceTable : DataTable
    {
        private ServantLevelExperienceLoaderScsv loaderSCSV = null;

        private Dictionary<int, ServantLevelExperience> datas = new Dictionary<int, ServantLevelExperience>();

        public ServantLevelExperienceTable()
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
                this.loaderSCSV = new ServantLevelExperienceLoaderScsv(new ServantLevelExperienceLoaderScsv.ParseCallback(this.PostParse));

            this.loaderSCSV.Load(filePath);
        }

        /// <summary>
        /// Returns null for any level that has no row, so a caller stepping past the last loaded
        /// level gets null rather than an exception.
        /// </summary>
        public ServantLevelExperience GetData(int level)
        {
            ServantLevelExperience ret = null;

            if (this.datas.TryGetValue(level, out ret) == false)
                return null;

            return ret;
        }

        public int Count
        {
            get { return this.datas.Count; }
        }

        /// <summary>
        /// A repeated level throws on Add.
        /// </summary>
        private void PostParse(List<ServantLevelExperience> container)
        {
            foreach (ServantLevelExperience data in container)
                this.datas.Add(data.level, data);
        }
    }
}
