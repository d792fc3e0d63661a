/*
 * Maps semicolon-separated guild war ranking lines onto GuildWarRanking records and passes the
 * list to the constructor's callback. Each line needs 21 columns: reward code, reward type, grade,
 * name key, point min and max, count min and max, rate min and max, five reward code and count
 * pairs, and an icon code.
 */
using System;
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    [ Serializable ]
	public sealed class GuildWarRankingLoaderScsv : LoaderScsv
	{
		public delegate void ParseCallback(List<GuildWarRanking> container);
		private ParseCallback postCallback;

		public GuildWarRankingLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}

		protected override void Parse(string text)
		{
			if(string.IsNullOrEmpty(text))
				return;

			string[] rows = text.Trim().Split('\n');
			List<GuildWarRanking> container = new List<GuildWarRanking>(rows.Length);
			foreach(string row in rows)
			    ParseRow(container, row.Trim());

			if(postCallback != null)
				postCallback(container);
		}

		private void ParseRow(List<GuildWarRanking> container, string text)
		{
			if(string.IsNullOrEmpty(text))
				return;

			string[] fields = text.Split(';');

			int index = 0;
			GuildWarRanking t = new GuildWarRanking();

            t.rewardGeneralCode = ParseInt(fields[index++]);
			// Only the second column is an enum; every other column here, the rates included, goes
			// through ParseInt.
			t.rewardType = (eGuildRewardType)ParseEnum(fields[index++], typeof(eGuildRewardType));
			t.rankGrade = ParseInt(fields[index++]);
			t.nameTextKey = ParseInt(fields[index++]);
			t.requirePointMin = ParseInt(fields[index++]);
			t.requirePointMax = ParseInt(fields[index++]);
			t.minCount = ParseInt(fields[index++]);
			t.maxCount = ParseInt(fields[index++]);
			t.minRate = ParseInt(fields[index++]);
			t.maxRate = ParseInt(fields[index++]);
			// The five reward pairs alternate code then count in columns 10 to 19, counting from
			// zero, so the first pair's count is column 11.
			t.seasonItemRewardGtc = ParseInt(fields[index++]);
			t.seasonItemRewardCount = ParseInt(fields[index++]);
			t.seasonItemReward2gtc = ParseInt(fields[index++]);
			t.seasonItemReward2Count = ParseInt(fields[index++]);
			t.seasonItemReward3gtc = ParseInt(fields[index++]);
			t.seasonItemReward3Count = ParseInt(fields[index++]);
			t.seasonItemReward4gtc = ParseInt(fields[index++]);
			t.seasonItemReward4Count = ParseInt(fields[index++]);
			t.seasonItemReward5gtc = ParseInt(fields[index++]);
			t.seasonItemReward5Count = ParseInt(fields[index++]);
			// Column 20 is the last one read.
			t.iconImageCode = ParseInt(fields[index++]);
			container.Add(t);
		}
	}
}
