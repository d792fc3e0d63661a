using System.Collections.Generic;
using System.Linq;

using PelveBex.EvilOfDarkness.Data;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    /// <summary>
    /// Holds rift stage rewards in file order; many rewards may share a stage.
    /// </summary>
    public sealed class RiftStageRewardTable : DataTable
    {
        private RiftStageRewardLoaderScsv loaderSCSV = null;

        private List<RiftStageReward> datas = new List<RiftStageReward>();

        public RiftStageRewardTable()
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
                this.loaderSCSV = new RiftStageRewardLoaderScsv(new RiftStageRewardLoaderScsv.ParseCallback(this.PostParse));

            this.loaderSCSV.Load(filePath);
        }

        /// <summary>
        /// This stage's rewards for this class or for all classes; no match gives an empty list.
        /// </summary>
        public List<RiftStageReward> Search(int stageCode, Define.Character.eClass classType)
        {
            return this.datas.Where(target => target.stageGeneralCode == stageCode
                && (target.requiredClass == classType || target.requiredClass == Define.Character.eClass.All)).ToList();
        }

        /// <summary>
        /// A null input gives null. Otherwise there is one CRewardItemData per reward, in input
        /// order.
        /// </summary>
        public List<CRewardItemData> ConvertToRewardItems(List<RiftStageReward> rewards)
        {
            if (rewards == null)
                return null;

            List<CRewardItemData> retList = new List<CRewardItemData>(rewards.Count);
            foreach (RiftStageReward data in rewards)
                retList.Add(new CRewardItemData(data));

            return retList;
        }

        public int Count
        {
            get { return this.datas.Count; }
        }

        private void PostParse(List<RiftStageReward> container)
        {
            this.datas.AddRange(container);
        }
    }
}
