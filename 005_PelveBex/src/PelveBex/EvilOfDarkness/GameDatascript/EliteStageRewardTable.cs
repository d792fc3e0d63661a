/*
 * Holds elite-stage reward rows keyed by rewardGeneralCode and turns the ones for a stage and
 * class into CRewardItemData objects. Rows come in through PostParse, the callback of the loader
 * built on first load, or through AddData, both via Dictionary.Add, so a repeated reward code
 * throws. Search scans all rows and returns a new list, empty when nothing matches. Its result can
 * be passed straight to ConvertToRewardItems, which wraps each row.
 */
using System.Collections.Generic;
using System.Linq;
using PelveBex.EvilOfDarkness.Data;
using static PelveBex.EvilOfDarkness.Define.Character;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    public sealed class EliteStageRewardTable : DataTable
    {
        private EliteStageRewardLoaderScsv loaderSCSV = null;  
        private Dictionary<int, EliteStageReward> datas = new Dictionary<int, EliteStageReward>();

        //-------------------------------------------------------------
		public EliteStageRewardTable()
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
                loaderSCSV = new EliteStageRewardLoaderScsv(PostParse);
            }

            loaderSCSV.Load(filePath);
        }

        public void AddData(int generalTypeCode, EliteStageReward data)
        {
            datas.Add(generalTypeCode, data);
        }

        public EliteStageReward GetData(int generalTypeCode)
        {
            EliteStageReward pEliteStageReward = null;
            if (false == datas.TryGetValue(generalTypeCode, out pEliteStageReward))
            {
                return null;
            }

            return pEliteStageReward;
        }

        public List<EliteStageReward> Search(int stageCode, eClass classType)
        {
            return datas.Values.Where(target =>
            {
                bool ret1 = target.stageGeneralCode == stageCode;
                // A row whose requiredClass casts to -2 passes this test for any classType;
                // otherwise the class must match exactly. Example: stageCode 10 with class X
                // returns the rows for stage 10 whose class is X or -2.
                bool ret2 = (target.requiredClass == classType || (int)target.requiredClass == -2);

                return (ret1 && ret2);
            }).ToList();
        }

        public List<CRewardItemData> ConvertToRewardItems(List<EliteStageReward> rewards)
        {
            // A null list gives null, while an empty list gives an empty result, so callers must
            // handle both.
            if(rewards == null) return null;
            // Sized to the input so the loop adds one item per reward without the list growing.
            List<CRewardItemData> temp = new List<CRewardItemData>(rewards.Count);

            foreach (EliteStageReward target in rewards)
            {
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
        private void PostParse(List<EliteStageReward> container)
        {
            foreach (EliteStageReward target in container)
            {
                // Keyed by rewardGeneralCode, so several rows for one stage can coexist as long as
                // their reward codes differ.
                datas.Add(target.rewardGeneralCode, target);
            }
        }
    }
}
