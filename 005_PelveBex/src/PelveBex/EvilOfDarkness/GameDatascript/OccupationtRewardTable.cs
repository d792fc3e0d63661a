namespace PelveBex.EvilOfDarkness.GameDatascript
{
    using System.Collections.Generic;
    using UnityEngine;
    using System.Linq;

    public sealed class OccupationtRewardTable : DataTable
    {
        private Dictionary<int, OccupationtReward> datas = new Dictionary<int, OccupationtReward>();
        private OccupationtRewardLoaderScsv loaderSCSV;

        public OccupationtRewardTable()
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
                loaderSCSV = new OccupationtRewardLoaderScsv(PostParse);
            }


            loaderSCSV.Load(filePath);
        }

        public void AddData(int generalTypeCode, OccupationtReward data)
        {
            datas.Add(generalTypeCode, data);
        }

        public OccupationtReward GetData(int generalTypeCode)
        {
            OccupationtReward data = null;
            if (!datas.TryGetValue(generalTypeCode, out data))
            {
                return null;
            }

            return data;
        }

        public OccupationtReward GetDataOfWinCount(int winCount)
        {
            OccupationtReward data = null;
            // Uses winCount directly as the dictionary key, and PostParse fills that key from
            // rewardGeneralCode, so a hit needs a row whose rewardGeneralCode equals winCount.
            if (!datas.TryGetValue(winCount, out data))
            {
                return null;
            }

            return data;
        }

        public OccupationtReward GetDataWinCountRange(int winCountRange)
        {
            // Both bounds are inclusive, so a row with minimum 1 and maximum 5 matches 1 and 5 but
            // not 6. If ranges overlap, the first row in enumeration order wins, and with no match
            // the result is null.
            return datas.Values.FirstOrDefault(target => target.winCountMinRange <= winCountRange && target.winCountMaxRange >= winCountRange);
        }

        public List<OccupationtReward> GetRewardList(int occupationType)
        {
            // Returns a new list, which is empty when no row has this occupationType.
            return datas.Values.Where(target => 
            {
                var bResult = target.occupationType == occupationType ? true : false;

                return bResult;
            }
            ).ToList();
        }
        
        public int Count
        {
            get { return datas.Count; }
        }

        private void PostParse(List<OccupationtReward> container)
        {
            foreach (var value in container)
            {
                datas.Add(value.rewardGeneralCode, value);
            }
        }
    }
}
