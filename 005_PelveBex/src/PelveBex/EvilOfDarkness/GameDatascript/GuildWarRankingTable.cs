/*
 * Keeps guild war ranking rows keyed by rewardGeneralCode, the field PostParse uses. GetData's
 * argument is therefore matched against rewardGeneralCode, whatever its parameter is called. Two
 * queries split the rows by rewardType into season-ranking and contribution lists. Rows of any
 * other rewardType are reachable only through GetData. The loader is created on first load and
 * kept, and a second load without Clear throws on the first repeated rewardGeneralCode.
 */
using System.Collections.Generic;
using System.Linq;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    #region Table

    public sealed class GuildWarRankingTable : DataTable
    {
        private GuildWarRankingLoaderScsv loaderSCSV = null;
        private Dictionary<int, GuildWarRanking> datas = new Dictionary<int, GuildWarRanking>();

        public GuildWarRankingTable()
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
                loaderSCSV = new GuildWarRankingLoaderScsv(this.PostParse);
            }

            loaderSCSV.Load(filePath);
        }

        public void AddData(int generalTypeCode, GuildWarRanking data)
        {
            // AddData stores under the key it is given, which need not equal the row's
            // rewardGeneralCode.
            datas.Add(generalTypeCode, data);
        }

        public GuildWarRanking GetData(int generalTypeCode)
        {
            GuildWarRanking results = null;
            if (false == datas.TryGetValue(generalTypeCode, out results))
            {
                // Null when nothing is stored under that code.
                return null;
            }

            return results;
        }

        /// <summary>
        /// Rows whose rewardType is SeasonReward (the ranking reward); empty list when there are none. Order follows
        /// dictionary enumeration.
        /// </summary>
        public List<GuildWarRanking> GetGuildRankingReward()
        {
            return (from target in datas.Values
                    where target.rewardType == eGuildRewardType.SeasonReward
                    select target).ToList();
        }

        /// <summary>
        /// The same scan for ContributeReward rows.
        /// </summary>
        public List<GuildWarRanking> GetContributeReward()
        {
            return (from target in datas.Values
                    where target.rewardType == eGuildRewardType.ContributeReward
                    select target).ToList();
        }

        public int Count
        {
            get
            {
                return datas.Count;
            }
        }

		private void PostParse(List<GuildWarRanking> container)
		{
			foreach (var item in container)
			{
				// Two rows that share a rewardGeneralCode make Add throw ArgumentException. That
				// code must be unique across the file even when rewardType differs.
				datas.Add(item.rewardGeneralCode, item);
			}
		}
	}

    #endregion //Table
}
