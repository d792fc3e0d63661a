/*
 * Loads servant level-up status rows from an SCSV file into a dictionary keyed by generalTypeCode.
 * LoadBySCSV hands the file to a loader built on first use, the loader gives the parsed rows to
 * PostParse, and GetData and Count read the result.
 */
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    /// <summary>
    /// ServantLevelUPStatus rows keyed by generalTypeCode, in file order.
    /// </summary>
    public sealed class ServantLevelUPStatusTable : DataTable
    {
        private ServantLevelUPStatusLoaderScsv loaderSCSV = null;

        private Dictionary<int, ServantLevelUPStatus> datas = new Dictionary<int, ServantLevelUPStatus>();

        public ServantLevelUPStatusTable()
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
                this.loaderSCSV = new ServantLevelUPStatusLoaderScsv(new ServantLevelUPStatusLoaderScsv.ParseCallback(this.PostParse));

            this.loaderSCSV.Load(filePath);
        }

        /// <summary>
        /// Returns null rather than throwing when the code has no row.
        /// </summary>
        public ServantLevelUPStatus GetData(int generalTypeCode)
        {
            ServantLevelUPStatus ret = null;

            if (this.datas.TryGetValue(generalTypeCode, out ret) == false)
                return null;

            return ret;
        }

        public int Count
        {
            get { return this.datas.Count; }
        }

        /// <summary>
        /// A repeated generalTypeCode throws on Add.
        /// </summary>
        private void PostParse(List<ServantLevelUPStatus> container)
        {
            foreach (ServantLevelUPStatus data in container)
                this.datas.Add(data.generalTypeCode, data);
        }
    }
}
