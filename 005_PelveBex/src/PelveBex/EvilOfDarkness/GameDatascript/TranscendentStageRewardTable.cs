/*
 * Stores transcendent stage reward rows keyed by rewardGeneralCode and converts selected rows into
 * reward item data. Search narrows rows to one stage and a class, counting rows marked All as
 * fitting any class. ConvertToRewardItems wraps each selected row in a CRewardItemData and keeps
 * their order. Rows come from the loader's PostParse callback or from AddData, and every query
 * reads the same dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.Data;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    public sealed class TranscendentStageRewardTable : DataTable
    {
        private TranscendentStageRewardLoaderScsv loaderSCSV = null;

        private Dictionary<int, TranscendentStageReward> datas = new Dictionary<int, TranscendentStageReward>();

        public TranscendentStageRewardTable()
            : base()
        {
        }

        public override void Clear()
        {
            if (this.datas != null)
                this.datas.Clear();
        }

        protected override void LoadBySCSV(string filePath)//기획자가 만든 scsv 파일 읽기
        {
            if (this.loaderSCSV == null)
                this.loaderSCSV = new TranscendentStageRewardLoaderScsv(new TranscendentStageRewardLoaderScsv.ParseCallback(this.PostParse));

            this.loaderSCSV.Load(filePath);
        }

        public void AddData(int generalTypeCode, TranscendentStageReward data)//Data만들어서 넣기
        {
            this.datas.Add(generalTypeCode, data);
        }

        public TranscendentStageReward GetData(int generalTypeCode)//Data 가져오기
        {
            TranscendentStageReward ret = null;

            if (this.datas.TryGetValue(generalTypeCode, out ret) == false)
                return null;

            return ret;
        }
        /////------------------------------------------------------------------

        public List<TranscendentStageReward> Search(int stageCode, global::PelveBex.EvilOfDarkness.Define.Character.eClass classType)
        {
            // Example: for stage 7 with rewards for Warrior and All, asking for Warrior returns
            // both rows, while asking for Mage returns only the All row.
            return this.datas.Values.Where(target =>
            {
                bool isStage = (target.stageGeneralCode == stageCode) ? true : false;
                bool isType = (target.requiredClass == classType || target.requiredClass == Define.Character.eClass.All) ? true : false;

                return (isStage && isType) ? true : false;
            }).ToList();
        }

        public List<CRewardItemData> ConvertToRewardItems(List<TranscendentStageReward> rewards)
        {
            // Null input gives null, while an empty list gives an empty list.
            if (rewards == null)
                return null;

            // Each reward becomes one item, so the capacity matches the input size.
            List<CRewardItemData> retList = new List<CRewardItemData>(rewards.Count);

            foreach (TranscendentStageReward data in rewards)
            {
                // Uses the CRewardItemData constructor that accepts a transcendent reward row.
                CRewardItemData rewardItemData = new CRewardItemData(data);

                retList.Add(rewardItemData);
            }

            return retList;
        }
        public int Count
        {
            get { return this.datas.Count; }
        }

        private void PostParse(List<TranscendentStageReward> container)
        {
            Dictionary<int, TranscendentStageReward> target = null;

            for (int i = 0; i < container.Count; i++)
            {
                TranscendentStageReward data = container[i];

                target = this.datas;

                // Keyed by reward code, so several rewards may share a stage, and a repeated
                // reward code throws ArgumentException.
                target.Add(data.rewardGeneralCode, data);
            }
        }
    }
}
