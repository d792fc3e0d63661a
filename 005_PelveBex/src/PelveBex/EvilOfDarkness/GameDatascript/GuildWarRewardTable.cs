/*
 * Holds guild war reward rows keyed by rewardGeneralCode and answers lookups by that code. One
 * query picks out the rows that carry a single fixed code. The loader is created lazily with
 * PostParse and reused. Reloading without Clear fails on the first repeated code.
 */
using System.Collections.Generic;
using System.Linq;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    #region Table

    public sealed class GuildWarRewardTable : DataTable
    {
        private GuildWarRewardLoaderScsv loaderSCSV = null;
        private Dictionary<int, GuildWarReward> datas = new Dictionary<int, GuildWarReward>();

        public GuildWarRewardTable()
        {

        }

        public override void Clear()
        {
            if (null != datas)
            {
                datas.Clear();
            }
        }

        protected override void LoadBySCSV(string filePath)
        {
            if (null == loaderSCSV)
            {
                loaderSCSV = new GuildWarRewardLoaderScsv(this.PostParse);
            }

            loaderSCSV.Load(filePath);
        }

        public void AddData(int generalTypeCode, GuildWarReward data)
        {
            datas.Add(generalTypeCode, data);
        }

        public GuildWarReward GetData(int generalTypeCode)
        {
            GuildWarReward results = null;
            if (false == datas.TryGetValue(generalTypeCode, out results))
            { 
                // Returns null for an unknown code instead of throwing.
                return null;
            }

            return results;
        }

        public int Count
        {
            get
            {
                return datas.Count;
            }
        }

        public List<GuildWarReward> GetContributeDatas()
        {
            // PostParse also keys on rewardGeneralCode, so at most one loaded row carries this
            // code. The list is empty when that row is absent, and it can hold more only if
            // AddData stored such rows under other keys.
            return (from i in datas.Values
                    where i.rewardGeneralCode == 15611002
                    select i).ToList();
        }

        private void PostParse(List<GuildWarReward> container)
		{
			foreach (var item in container)
			{
				// A repeated rewardGeneralCode throws ArgumentException.
				datas.Add(item.rewardGeneralCode, item);
			}
		}
	}


	#endregion // Table
}
