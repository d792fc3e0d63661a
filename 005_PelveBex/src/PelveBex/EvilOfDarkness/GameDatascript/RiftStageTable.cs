/*
 * Loads rift stages from an SCSV file into a dictionary keyed by generalTypeCode, through a loader
 * built on first use that calls PostParse with the parsed rows. GetData looks a stage up by code,
 * while GetDataByWaveLevel and GetDataFirst scan the dictionary's values instead.
 */
using System.Collections.Generic;
using System.Linq;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    /// <summary>
    /// Holds rift stages keyed by general type code. The wave level is read from waveNumberLv.
    /// </summary>
    public sealed class RiftStageTable : DataTable
    {
        private RiftStageLoaderScsv loaderSCSV = null;

        private Dictionary<int, RiftStage> datas = new Dictionary<int, RiftStage>();

        public RiftStageTable()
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
                this.loaderSCSV = new RiftStageLoaderScsv(new RiftStageLoaderScsv.ParseCallback(this.PostParse));

            this.loaderSCSV.Load(filePath);
        }

        public RiftStage GetData(int generalTypeCode)
        {
            RiftStage ret = null;

            if (this.datas.TryGetValue(generalTypeCode, out ret) == false)
                return null;

            return ret;
        }

        /// <summary>
        /// The first stage of the wave level, or null.
        /// </summary>
        public RiftStage GetDataByWaveLevel(int waveLevel)
        {
            // This is a linear scan over all stages. Where several stages share one waveNumberLv,
            // the one enumerated first is returned.
            return this.datas.Values.FirstOrDefault(target => target.waveNumberLv == waveLevel);
        }

        public RiftStage GetDataFirst()
        {
            // Returns null when the table is empty, for example before any load or after Clear.
            return this.datas.Values.FirstOrDefault();
        }

        public int Count
        {
            get { return this.datas.Count; }
        }

        private void PostParse(List<RiftStage> container)
        {
            foreach (RiftStage data in container)
                this.datas.Add(data.generalTypeCode, data);
        }
    }
}
