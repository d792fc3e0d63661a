/*
 * Parses shop admission purchase rows into ShopAdmissionBuy records and passes them, in file
 * order, to the callback supplied when the loader was made. Each line needs at least twelve
 * semicolon-separated fields. ParseRow maps them in order to ints, an eEquipType price type and a
 * final bool.
 */
using System.Collections.Generic;
using UnityEngine;
using PelveBex.EvilOfDarkness.Define;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[System.Serializable]
	public sealed class ShopAdmissionBuyLoaderScsv : LoaderScsv
	{
		public delegate void ParseCallback(List<ShopAdmissionBuy> container);
		private ParseCallback postCallback = null;

		public ShopAdmissionBuyLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}

		protected override void Parse(string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return;
			}

			string[] rows = text.Trim().Split(
				new char[] {'\n'}
			);

			List<ShopAdmissionBuy> result = new List<ShopAdmissionBuy>(rows.Length);
			foreach (string row in rows)
			{
				ParseRow(result, row.Trim());
			}

			// The callback runs even when every row was rejected, and then it receives an empty
			// list.
			if (postCallback != null)
				postCallback(result);
		}

		private void ParseRow(List<ShopAdmissionBuy> container, string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return;
			}

			string[] keys = text.Split(
				new char[] {';'}
			);

			// Twelve matches the number of fields read below. Shorter rows are dropped and extra
			// trailing fields are ignored.
			if (keys.Length < 12)
			{
				string log = "{0} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : 12, [실제 탐지된 개수] : " + keys.Length + "\r\n[내용] : " + text;
				return;
			}

			int i = 0;
			ShopAdmissionBuy unit = new ShopAdmissionBuy();
			unit.generalTypeCode = ParseInt(keys[i++]);
			unit.nameTextKey = ParseInt(keys[i++]);
			unit.descriptionTextCode = ParseInt(keys[i++]);
			unit.description2TextCode = ParseInt(keys[i++]);
			unit.iconImageCode = ParseInt(keys[i++]);
			unit.priceType = (eEquipType)ParseEnum(keys[i++], typeof(eEquipType));
			unit.price = ParseInt(keys[i++]);
			unit.exchageTypeCode = ParseInt(keys[i++]);
			unit.exchageAmount = ParseInt(keys[i++]);
			unit.freeGachaDelayTime = ParseInt(keys[i++]);
			unit.freeGachaMaxCount = ParseInt(keys[i++]);
			// The last column read, the twelfth, is parsed as a bool for isShopShow.
			unit.isShopShow = ParseBool(keys[i++]);

			container.Add(unit);
		}
	}
}
