/*
 * Parses guild war reward lines, nine semicolon-separated columns each, into GuildWarReward
 * records that reach the caller through the constructor's callback.
 */
using System;
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    [ Serializable ]
	public sealed class GuildWarRewardLoaderScsv : LoaderScsv
	{
		public delegate void ParseCallback(List<GuildWarReward> container);
		private ParseCallback postCallback;

		public GuildWarRewardLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}

		protected override void Parse(string text)
		{
			if(string.IsNullOrEmpty(text))
				return;

			string[] rows = text.Trim().Split('\n');
			List<GuildWarReward> container = new List<GuildWarReward>(rows.Length);
			foreach(string row in rows)
			    ParseRow(container, row.Trim());

			if(postCallback != null)
				postCallback(container);
		}

		private void ParseRow(List<GuildWarReward> container, string text)
		{
			if(string.IsNullOrEmpty(text))
				return;

			string[] fields = text.Split(';');

			int index = 0;
			GuildWarReward t = new GuildWarReward();

            // This table starts with the reward type enum and puts the reward code second, the
            // reverse of the ranking table's first two columns.
            t.rewardType = (eGuildRewardType)ParseEnum(fields[index++], typeof(eGuildRewardType));
			t.rewardGeneralCode = ParseInt(fields[index++]);
			t.stageGeneralCode = ParseInt(fields[index++]);
			t.rankGrade = ParseInt(fields[index++]);
			// requiredClass is parsed against the nested Define.Character.eClass enum type and
			// cast back.
			t.requiredClass = (Define.Character.eClass)ParseEnum(fields[index++], typeof(Define.Character.eClass));
			t.generalTypeCode = ParseInt(fields[index++]);
			t.itemMinCount = ParseInt(fields[index++]);
			t.itemMaxCount = ParseInt(fields[index++]);
			// dropRate is the only float column; the item counts stay integers.
			t.dropRate = ParseSingle(fields[index++]);
			container.Add(t);
		}
	}
}
