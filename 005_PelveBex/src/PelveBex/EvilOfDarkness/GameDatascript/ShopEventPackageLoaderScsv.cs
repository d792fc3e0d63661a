/*
 * Loads event package shop rows into ShopEventPackage records and delivers the list once through
 * the constructor's callback. Each row has twenty-four semicolon-separated fields: identity and
 * text codes, an eEquipType price type with a float price, a purchase limit, six product
 * type-and-amount pairs, and a final bool for the popup.
 */
using System.Collections.Generic;
using UnityEngine;
using PelveBex.EvilOfDarkness.Define;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[System.Serializable]
	public sealed class ShopEventPackageLoaderScsv : LoaderScsv
	{
		public delegate void ParseCallback(List<ShopEventPackage> container);
		private ParseCallback postCallback = null;

		public ShopEventPackageLoaderScsv(ParseCallback postCallback)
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

			List<ShopEventPackage> result = new List<ShopEventPackage>(rows.Length);
			foreach (string row in rows)
			{
				// One record per well-formed non-blank row, in file order.
				ParseRow(result, row.Trim());
			}

			if (postCallback != null)
				postCallback(result);
		}

		private void ParseRow(List<ShopEventPackage> container, string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return;
			}

			string[] keys = text.Split(
				new char[] {';'}
			);

			if (keys.Length < 24)
			{
				string log = "{0} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : 24, [실제 탐지된 개수] : " + keys.Length + "\r\n[내용] : " + text;
				return;
			}

			int i = 0;
			ShopEventPackage unit = new ShopEventPackage();
			unit.generalTypeCode = ParseInt(keys[i++]);
			// productId is the only column read as a string; the other identifiers here are ints.
			unit.productId = ParseString(keys[i++]);
			unit.clientKey = ParseInt(keys[i++]);
			unit.marketType = ParseInt(keys[i++]);
			unit.nameTextKey = ParseInt(keys[i++]);
			unit.descriptionTextCode = ParseInt(keys[i++]);
			unit.description2TextCode = ParseInt(keys[i++]);
			unit.popupImageCode = ParseInt(keys[i++]);
			unit.priceType = (eEquipType)ParseEnum(keys[i++], typeof(eEquipType));
			// price is read with ParseSingle, unlike the int prices in the other shop loaders, so
			// fractional values are kept.
			unit.price = ParseSingle(keys[i++]);
			unit.limitedNum = ParseInt(keys[i++]);
			// The six product slots are stored as fixed numbered fields, so each pair uses two
			// consecutive columns, from eleven through twenty-two counting from zero.
			unit.product1TypeCode = ParseInt(keys[i++]);
			unit.product1Amount = ParseInt(keys[i++]);
			unit.product2TypeCode = ParseInt(keys[i++]);
			unit.product2Amount = ParseInt(keys[i++]);
			unit.product3TypeCode = ParseInt(keys[i++]);
			unit.product3Amount = ParseInt(keys[i++]);
			unit.product4TypeCode = ParseInt(keys[i++]);
			unit.product4Amount = ParseInt(keys[i++]);
			unit.product5TypeCode = ParseInt(keys[i++]);
			unit.product5Amount = ParseInt(keys[i++]);
			unit.product6TypeCode = ParseInt(keys[i++]);
			unit.product6Amount = ParseInt(keys[i++]);
			unit.isPopupShow = ParseBool(keys[i++]);

			container.Add(unit);
		}
	}
}
