/*
 * Stores weekly stage rewards keyed by reward code, selects the rewards that apply to a stage and
 * class, and wraps a selection as CRewardItemData objects. Rows come from AddData or from the SCSV
 * loader's PostParse. Both use Dictionary.Add, so duplicate codes throw.
 */
using System.Collections.Generic;
using System.Linq;
using PelveBex.EvilOfDarkness.Data;
using static PelveBex.EvilOfDarkness.Define.Character;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    public sealed class WeeklyStageRewardTable : DataTable
    {
        private Dictionary<int, WeeklyStageReward>  datas = new Dictionary<int, WeeklyStageReward>();
        private WeeklyStageRewardLoaderScsv         loaderSCSV;

        public WeeklyStageRewardTable() { }

        public override void Clear()
        {
            if (datas != null)
            {
                datas.Clear();
            }
        }

        protected override void LoadBySCSV(string filePath)
        {
            if (loaderSCSV == null)
            {
                loaderSCSV = new WeeklyStageRewardLoaderScsv(PostParse);
            }

            loaderSCSV.Load(filePath);
        }

        public void AddData(int generalTypeCode, WeeklyStageReward data)
        {
            datas.Add(generalTypeCode, data);
        }

        public WeeklyStageReward GetData(int generalTypeCode)
        {
            WeeklyStageReward reval = null;

            if (!datas.TryGetValue(generalTypeCode, out reval))
            {
                return null;
            }
            return reval;
        }

        /// <summary>
        /// Returns every reward whose stage code equals stageCode and whose required class equals
        /// classType or is -2. A row marked -2 is therefore returned for any class. The result is
        /// an empty list, not null, when nothing matches.
        /// </summary>
        public List<WeeklyStageReward> Search(int stageCode, eClass classType)
        {
            return datas.Values.Where(target =>
            {
                bool bCheckStageGeneralCode = target.stageGeneralCode == stageCode;
                bool bCheckClassCode = target.requiredClass == classType || (int)target.requiredClass == -2 ? true : false;

                return bCheckStageGeneralCode && bCheckClassCode ? true : false;

            }).ToList();
        }

        /// <summary>
        /// Null input gives null, and an empty list gives an empty list. Otherwise the result holds
        /// one CRewardItemData per reward, in the same order, with capacity preset to the input
        /// count.
        /// </summary>
        public List<CRewardItemData> ConvertToRewardItems(List<WeeklyStageReward> rewards)
        {
            if (rewards == null)
            {
                return null;
            }

            List<CRewardItemData> results = new List<CRewardItemData>(rewards.Count);

            foreach (WeeklyStageReward reward in rewards)
            {
                CRewardItemData data = new CRewardItemData(reward);

                results.Add(data);
            }

            return results;
        }

        public int Count
        {
            get { return datas.Count; }
        }

        private void PostParse(List<WeeklyStageReward> container)
        {
            foreach (var data in container)
            {
                // Keyed by rewardGeneralCode, the same key that GetData looks up.
                datas.Add(data.rewardGeneralCode, data);
            }
        }

       
    }
}
