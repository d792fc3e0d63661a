/*
 * Turns semicolon-separated guild shop lines into GuildShop records, five columns per line, and
 * delivers them through the constructor's callback.
 */
using System;
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    [ Serializable ]
	public sealed class GuildShopLoaderScsv : LoaderScsv
	{
		public delegate void ParseCallback(List<GuildShop> container);
		private ParseCallback postCallback;

		public GuildShopLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}

		protected override void Parse(string text)
		{
			if(string.IsNullOrEmpty(text))
				return;

			string[] rows = text.Trim().Split('\n');
			List<GuildShop> container = new List<GuildShop>(rows.Length);
			foreach(string row in rows)
			    ParseRow(container, row.Trim());

			if(postCallback != null)
				postCallback(container);
		}

		private void ParseRow(List<GuildShop> container, string text)
		{
			if(string.IsNullOrEmpty(text))
				return;

			// Splitting keeps empty columns, so two adjacent semicolons still count as a column.
			string[] fields = text.Split(';');

			int index = 0;
			GuildShop t = new GuildShop();

            t.generalTypeCode = ParseInt(fields[index++]);
			t.nameTextKey = ParseInt(fields[index++]);
			t.useTime = ParseInt(fields[index++]);
			// The fourth column is an eEquipType value read by ParseEnum, sitting between the
			// integer useTime and price columns, so the enum text must be in that slot.
			t.equipType = (eEquipType)ParseEnum(fields[index++], typeof(eEquipType));
			t.price = ParseInt(fields[index++]);
			container.Add(t);
		}
	}
}
