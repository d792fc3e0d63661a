/*
 * Parses semicolon-separated RandomOptionChange rows into a flat list, one object per non-blank
 * line, and gives the list to the callback once every line is read. No grouping or duplicate check
 * is done, so the list order matches the line order in the text.
 */
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	/// <sumary>
	/// RandomOptionChange 스크립트 로더입니다.
	/// </sumary>
	[System.Serializable]
	public sealed class RandomOptionChangeLoaderScsv : LoaderScsv
	{
		/// <sumary>스크립트가 파싱된 직후 호출될 콜백입니다.</sumary>
		private ParseCallback postCallback;

		public RandomOptionChangeLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}

		protected override void Parse(string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return;
			}

			// The whole text is trimmed before splitting, and each line is trimmed in the loop, so
			// leading and trailing blank lines and CR characters do not reach ParseRow.
			string[] splitText = text.Trim().Split('\n');
			List<RandomOptionChange> container = new List<RandomOptionChange>(splitText.Length);

			foreach (string line in splitText)
			{
				ParseRow(container, line.Trim());
			}

			if (postCallback != null)
			{
				postCallback.Invoke(container);
			}
		}

		private void ParseRow(List<RandomOptionChange> container, string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return;
			}

			// Fifteen columns are consumed in order through i++. A short row throws
			// IndexOutOfRangeException.
			string[] split = text.Split(';');

			int i = 0;

			RandomOptionChange target = new RandomOptionChange();
			target.randomOptionChangeCode = ParseInt(split[i++]);
			// This column is read as a long, unlike its neighbours, so it can hold ids beyond the
			// int range.
			target.optionRandomGroupId = ParseLong(split[i++]);
			target.equipType = (eEquipType)ParseEnum(split[i++], typeof(eEquipType));
			target.itemDivision = ParseInt(split[i++]);
			target.itemGrade = ParseInt(split[i++]);
			target.grade = (PelveBex.EvilOfDarkness.Define.Item.eGrade)ParseEnum(split[i++], typeof(PelveBex.EvilOfDarkness.Define.Item.eGrade));
			target.gemNeedItem1 = ParseInt(split[i++]);
			target.gemItemCount1 = ParseInt(split[i++]);
			target.chargeCost = ParseInt(split[i++]);
			target.runeNeedItem1 = ParseInt(split[i++]);
			target.runeItemCount1 = ParseInt(split[i++]);
			target.runeNeedItem2 = ParseInt(split[i++]);
			target.runeItemCount2 = ParseInt(split[i++]);
			target.runeNeedItem3 = ParseInt(split[i++]);
			target.runeItemCount3 = ParseInt(split[i++]);

			container.Add(target);
		}

		public delegate void ParseCallback(System.Collections.Generic.List<RandomOptionChange> container);
	}
}
