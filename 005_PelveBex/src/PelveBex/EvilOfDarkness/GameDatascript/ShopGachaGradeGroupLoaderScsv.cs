/*
 * Builds gacha grade groups from rows of group code, item group code and rate. ParseRow merges
 * every line into the ShopGachaGradeGroup whose gachaGradeGroupCode matches, creating that group
 * the first time its code appears, and appends a GradeGroup entry unless an identical one exists.
 * The list therefore holds one element per distinct group code, in first-seen order, and is handed
 * to the constructor's callback.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PelveBex.EvilOfDarkness.Define;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[System.Serializable]
	public sealed class ShopGachaGradeGroupLoaderScsv : LoaderScsv
	{
		public delegate void ParseCallback(List<ShopGachaGradeGroup> container);
		private ParseCallback postCallback = null;

		public ShopGachaGradeGroupLoaderScsv(ParseCallback postCallback)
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

			List<ShopGachaGradeGroup> result = new List<ShopGachaGradeGroup>(rows.Length);
			foreach (string row in rows)
			{
				ParseRow(result, row.Trim());
			}

			if (postCallback != null)
				postCallback(result);
		}

		private void ParseRow(List<ShopGachaGradeGroup> container, string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return;
			}

			string[] keys = text.Split(
				new char[] {';'}
			);

			if (keys.Length < 3)
			{
				string log = "{0} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : 3, [실제 탐지된 개수] : " + keys.Length + "\r\n[내용] : " + text;
				return;
			}

			int i = 0;
			int gachaGradeGroupCode = ParseInt(keys[i++]);
			int gachaItemGroupCode = ParseInt(keys[i++]);
			// The rate is parsed as a double here, whereas the item group loader reads its rate as
			// a float.
			double groupRate = ParseDouble(keys[i++]);
			{
				ShopGachaGradeGroup find = container.FirstOrDefault(target => target.gachaGradeGroupCode == gachaGradeGroupCode);
				if (find == null)
				{
					find = new ShopGachaGradeGroup();
					find.gachaGradeGroupCode = gachaGradeGroupCode;
					container.Add(find);
				}

				if(find.gradeGroupList == null)
				{
					find.gradeGroupList = new List<ShopGachaGradeGroup.GradeGroup>();
				}

				// An entry counts as a duplicate only when both the item group code and the rate
				// are exactly equal, so rows "1;5;0.25" and "1;5;0.5" both stay in group 1.
				ShopGachaGradeGroup.GradeGroup subFind = find.gradeGroupList.FirstOrDefault(target => target.gachaItemGroupCode == gachaItemGroupCode && target.groupRate == groupRate);
				if(subFind == null)
				{
					subFind = new ShopGachaGradeGroup.GradeGroup();
					subFind.gachaItemGroupCode = gachaItemGroupCode;
					subFind.groupRate = groupRate;
					find.gradeGroupList.Add(subFind);
				}
			}
		}
	}
}
