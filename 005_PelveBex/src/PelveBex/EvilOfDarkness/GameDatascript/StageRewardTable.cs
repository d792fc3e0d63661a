/*
 * Stores stage reward rows keyed by rewardGeneralCode and turns them into reward item data for
 * callers. Search filters rows by stage and class. Its result can go to ConvertToRewardItems,
 * which wraps each row in a CRewardItemData in the same order. Rows come from the loader's
 * PostParse callback or from AddData, and all queries read the one dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.Data;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    public sealed class StageRewardTable : DataTable
    {
        private StageRewardLoaderScsv loaderSCSV = null;

        private Dictionary<int, StageReward> datas = new Dictionary<int, StageReward>();

        public StageRewardTable()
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
                this.loaderSCSV = new StageRewardLoaderScsv(new StageRewardLoaderScsv.ParseCallback(this.PostParse));

            this.loaderSCSV.Load(filePath);
        }

        public void AddData(int generalTypeCode, StageReward data)//Data만들어서 넣기
        {
            this.datas.Add(generalTypeCode, data);
        }

        public StageReward GetData(int generalTypeCode)//Data 가져오기
        {
            StageReward ret = null;

            if (this.datas.TryGetValue(generalTypeCode, out ret) == false)
                return null;

            return ret;
        }
        /////------------------------------------------------------------------

        public List<StageReward> Search(int stageCode, global::PelveBex.EvilOfDarkness.Define.Character.eClass classType)
        {
            // A row matches when it belongs to the stage and either names the class or is marked
            // All. Example: for stage 5 with rows for Mage, All and Warrior, asking for Mage
            // returns the Mage and All rows.
            return this.datas.Values.Where(target =>
            {
                bool isStage = (target.stageGeneralCode == stageCode) ? true : false;
                bool isType = (target.requiredClass == classType || target.requiredClass == Define.Character.eClass.All) ? true : false;

                return (isStage && isType) ? true : false;
            }).ToList();
        }

        public List<CRewardItemData> ConvertToRewardItems(List<StageReward> rewards)
        {
            // A null list gives null while an empty list gives an empty list, so callers must tell
            // the two apart.
            if (rewards == null)
                return null;

            // Capacity is set to the input count because each reward yields exactly one item.
            List<CRewardItemData> retList = new List<CRewardItemData>(rewards.Count);

            foreach (StageReward data in rewards)
            {
                CRewardItemData rewardItemData = new CRewardItemData(data);

                retList.Add(rewardItemData);
            }

            return retList;
        }
        public int Count
        {
            get { return this.datas.Count; }
        }

        private void PostParse(List<StageReward> container)
        {
            Dictionary<int, StageReward> target = null;

            for (int i = 0; i < container.Count; i++)
            {
                StageReward data = container[i];

                target = this.datas;

                // Keyed by reward code rather than stage code, so many rewards may share one
                // stage. A repeated reward code throws ArgumentException.
                target.Add(data.rewardGeneralCode, data);
            }
        }
    }
}
