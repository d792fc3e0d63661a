/*
 * Loads gacha shop entries into ShopGacha records, one per line with at least eighteen
 * semicolon-separated fields, and sends the list to the callback stored by the constructor.
 * ParseRow reads ints for codes, counts and price, four enums for gacha, display, result and price
 * type, and a closing bool for shop visibility.
 */
using System.Collections.Generic;
using UnityEngine;
using PelveBex.EvilOfDarkness.Define;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[System.Serializable]
	public sealed class ShopGachaLoaderScsv : LoaderScsv
	{
		public delegate void ParseCallback(List<ShopGacha> container);
		private ParseCallback postCallback = null;

		public ShopGachaLoaderScsv(ParseCallback postCallback)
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

			List<ShopGacha> result = new List<ShopGacha>(rows.Length);
			foreach (string row in rows)
			{
				ParseRow(result, row.Trim());
			}

			if (postCallback != null)
				postCallback(result);
		}

		private void ParseRow(List<ShopGacha> container, string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return;
			}

			string[] keys = text.Split(
				new char[] {';'}
			);

			// Eighteen is the number of fields consumed below.
			if (keys.Length < 18)
			{
				string log = "{0} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : 18, [실제 탐지된 개수] : " + keys.Length + "\r\n[내용] : " + text;
				return;
			}

			int i = 0;
			ShopGacha unit = new ShopGacha();
			unit.generalTypeCode = ParseInt(keys[i++]);
			unit.nameTextKey = ParseInt(keys[i++]);
			unit.descriptionTextCode = ParseInt(keys[i++]);
			unit.description2TextCode = ParseInt(keys[i++]);
			unit.iconImageCode = ParseInt(keys[i++]);
			unit.pullCount = ParseInt(keys[i++]);
			// Three consecutive enum columns follow the pull count, each with its own enum type,
			// and the eEquipType price type comes after them.
			unit.gachaType = (eGachaType)ParseEnum(keys[i++], typeof(eGachaType));
			unit.shopGachaDisplayType = (eShopGachaDisplayType)ParseEnum(keys[i++], typeof(eShopGachaDisplayType));
			unit.shopGachaResultType = (eShopGachaResultType)ParseEnum(keys[i++], typeof(eShopGachaResultType));
			unit.priceType = (eEquipType)ParseEnum(keys[i++], typeof(eEquipType));
			unit.price = ParseInt(keys[i++]);
			// gachaGradeGroupCode and bonusGachaGradeGroupCode hold int codes with the same name
			// as the key that ShopGachaGradeGroupLoaderScsv groups its rows by.
			unit.gachaGradeGroupCode = ParseInt(keys[i++]);
			unit.bonusGachaGradeGroupCode = ParseInt(keys[i++]);
			unit.addRewardItemCode = ParseInt(keys[i++]);
			unit.addRewardItemCount = ParseInt(keys[i++]);
			unit.freeGachaDelayTime = ParseInt(keys[i++]);
			unit.freeGachaMaxCount = ParseInt(keys[i++]);
			unit.isShopShow = ParseBool(keys[i++]);

			container.Add(unit);
		}
	}
}
