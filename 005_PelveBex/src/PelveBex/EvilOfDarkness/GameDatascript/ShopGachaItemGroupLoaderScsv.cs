/*
 * Collects gacha item rows into ShopGachaItemGroup lists keyed by gachaItemGroupCode. Each line
 * gives a group code, item code, item count, required character class and a float rate. ParseRow
 * finds or creates the group for the code and adds an ItemGroup entry unless one with the same
 * four values is already there. Groups keep first-seen order, and the full list goes to the
 * constructor's callback.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PelveBex.EvilOfDarkness.Define;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[System.Serializable]
	public sealed class ShopGachaItemGroupLoaderScsv : LoaderScsv
	{
		public delegate void ParseCallback(List<ShopGachaItemGroup> container);
		private ParseCallback postCallback = null;

		public ShopGachaItemGroupLoaderScsv(ParseCallback postCallback)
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

			List<ShopGachaItemGroup> result = new List<ShopGachaItemGroup>(rows.Length);
			foreach (string row in rows)
			{
				ParseRow(result, row.Trim());
			}

			if (postCallback != null)
				postCallback(result);
		}

		private void ParseRow(List<ShopGachaItemGroup> container, string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return;
			}

			string[] keys = text.Split(
				new char[] {';'}
			);

			if (keys.Length < 5)
			{
				string log = "{0} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : 5, [실제 탐지된 개수] : " + keys.Length + "\r\n[내용] : " + text;
				return;
			}

			int i = 0;
			int gachaItemGroupCode = ParseInt(keys[i++]);
			int itemCode = ParseInt(keys[i++]);
			int itemCount = ParseInt(keys[i++]);
			// The enum type is written fully qualified because only the Define namespace is
			// imported, not Define.Character.
			PelveBex.EvilOfDarkness.Define.Character.eClass requiredClass = (PelveBex.EvilOfDarkness.Define.Character.eClass)ParseEnum(keys[i++], typeof(PelveBex.EvilOfDarkness.Define.Character.eClass));
			float groupRate = ParseSingle(keys[i++]);
			{
				ShopGachaItemGroup find = container.FirstOrDefault(target => target.gachaItemGroupCode == gachaItemGroupCode);
				if (find == null)
				{
					find = new ShopGachaItemGroup();
					find.gachaItemGroupCode = gachaItemGroupCode;
					container.Add(find);
				}

				if(find.itemGroupList == null)
				{
					find.itemGroupList = new List<ShopGachaItemGroup.ItemGroup>();
				}

				// A row counts as a duplicate only when all four values match. Two rows for item
				// 900 in group 3 that differ only in count both become entries, while an exact
				// repeat is ignored.
				ShopGachaItemGroup.ItemGroup subFind = find.itemGroupList.FirstOrDefault(target => target.itemCode == itemCode && target.itemCount == itemCount && target.requiredClass == requiredClass && target.groupRate == groupRate);
				if(subFind == null)
				{
					subFind = new ShopGachaItemGroup.ItemGroup();
					subFind.itemCode = itemCode;
					subFind.itemCount = itemCount;
					subFind.requiredClass = requiredClass;
					subFind.groupRate = groupRate;
					find.itemGroupList.Add(subFind);
				}
			}
		}
	}
}
