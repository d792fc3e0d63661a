/*
 * Parses store product rows into ServantPieceStoreProduct records and reports the whole list
 * through the callback passed in at construction. Each non-blank line is split on semicolons and
 * its six fields are assigned in column order. Lines with too few fields add no record.
 */
using System.Collections.Generic;
using UnityEngine;
using PelveBex.EvilOfDarkness.Define;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[System.Serializable]
	public sealed class ServantPieceStoreProductLoaderScsv : LoaderScsv
	{
		public delegate void ParseCallback(List<ServantPieceStoreProduct> container);
		private ParseCallback postCallback = null;

		public ServantPieceStoreProductLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}

		protected override void Parse(string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return;
			}

			// Trimming the whole text first keeps a trailing newline from producing an empty last
			// row.
			string[] rows = text.Trim().Split(
				new char[] {'\n'}
			);

			List<ServantPieceStoreProduct> result = new List<ServantPieceStoreProduct>(rows.Length);
			foreach (string row in rows)
			{
				ParseRow(result, row.Trim());
			}

			if (postCallback != null)
				postCallback(result);
		}

		private void ParseRow(List<ServantPieceStoreProduct> container, string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return;
			}

			string[] keys = text.Split(
				new char[] {';'}
			);

			if (keys.Length < 6)
			{
				string log = "{0} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : 6, [실제 탐지된 개수] : " + keys.Length + "\r\n[내용] : " + text;
				return;
			}

			int i = 0;
			ServantPieceStoreProduct unit = new ServantPieceStoreProduct();
			unit.generalTypeCode = ParseInt(keys[i++]);
			unit.productSlot = ParseInt(keys[i++]);
			unit.itemTypeCode = ParseInt(keys[i++]);
			unit.itemCount = ParseInt(keys[i++]);
			// The fifth column is converted by ParseEnum against eEquipType and cast to that type
			// for buyType. The other five columns are ints.
			unit.buyType = (eEquipType)ParseEnum(keys[i++], typeof(eEquipType));
			unit.price = ParseInt(keys[i++]);

			container.Add(unit);
		}
	}
}
