/*
 * Holds guardian-raid reward rows keyed by rewardGeneralCode and converts the ones for a stage and
 * class into CRewardItemData. Rows come from PostParse, which the loader created on first load is
 * given, or from AddData; both insert with Dictionary.Add, so a repeated reward code throws.
 * Search returns a new, possibly empty, list of matching rows, which ConvertToRewardItems accepts
 * directly.
 */
using System.Collections.Generic;
using System.Linq;
using PelveBex.EvilOfDarkness.Data;
using static PelveBex.EvilOfDarkness.Define.Character;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    public sealed class GuardianRaidRewardTable : DataTable
    {
        private GuardianRaidRewardLoaderScsv loaderSCSV = null;  
        private Dictionary<int, GuardianRaidReward> datas = new Dictionary<int, GuardianRaidReward>();

        //-------------------------------------------------------------
		public GuardianRaidRewardTable()
        {
        }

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
                loaderSCSV = new GuardianRaidRewardLoaderScsv(PostParse);
            }

            loaderSCSV.Load(filePath);
        }

        public void AddData(int generalTypeCode, GuardianRaidReward data)
        {
            datas.Add(generalTypeCode, data);
        }

        public GuardianRaidReward GetData(int generalTypeCode)
        {
            GuardianRaidReward pGuardianRaidReward = null;
            if (false == datas.TryGetValue(generalTypeCode, out pGuardianRaidReward))
            {
                return null;
            }

            return pGuardianRaidReward;
        }

        public List<GuardianRaidReward> Search(int stageCode, eClass classType)
        {
            // Full scan; a row passes when its stageGeneralCode equals stageCode and its
            // requiredClass either equals classType or casts to -2, which lets it pass for every
            // class.
            return datas.Values.Where(target =>
            {
                bool ret1 = target.stageGeneralCode == stageCode;
                bool ret2 = (target.requiredClass == classType || (int)target.requiredClass == -2);

                return (ret1 && ret2);
            }).ToList();
        }

        public List<CRewardItemData> ConvertToRewardItems(List<GuardianRaidReward> rewards)
        {
            // Null in gives null out; an empty list gives an empty list, not null.
            if(rewards == null) return null;
            List<CRewardItemData> temp = new List<CRewardItemData>(rewards.Count);

            foreach (GuardianRaidReward target in rewards)
            {
                // One CRewardItemData per reward, in the same order as the input list.
                CRewardItemData item = new CRewardItemData(target);
                temp.Add(item);
            }

            return temp;
        }

        //-------------------------------------------------------------
        public int Count
        {
            get { return datas.Count; }
        }
      

        //-------------------------------------------------------------
        private void PostParse(List<GuardianRaidReward> container)
        {
            foreach (GuardianRaidReward target in container)
            {
                // Keyed by rewardGeneralCode, so rows for the same stage need distinct reward
                // codes or the load throws.
                datas.Add(target.rewardGeneralCode, target);
            }
        }
    }
}
