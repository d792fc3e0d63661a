/*
 * Parses semicolon-separated Servant rows into a flat list and hands it to the callback given at
 * construction. Each non-blank line becomes one Servant whose twenty-nine fields are filled in
 * column order. The fields are integer codes, one integer-list column, two grade enums and a run
 * of float stats. No grouping or duplicate check is done, so the list matches the line order.
 */
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	/// <sumary>
	/// Servant 스크립트 로더입니다.
	/// </sumary>
	[System.Serializable]
	public sealed class ServantLoaderScsv : LoaderScsv
	{
		/// <sumary>스크립트가 파싱된 직후 호출될 콜백입니다.</sumary>
		private ParseCallback postCallback;

		public ServantLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}

		protected override void Parse(string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return;
			}

			// Trimming the text and each line removes blank edge lines and per-line CR characters.
			string[] splitText = text.Trim().Split('\n');
			List<Servant> container = new List<Servant>(splitText.Length);

			foreach (string line in splitText)
			{
				ParseRow(container, line.Trim());
			}

			if (postCallback != null)
			{
				postCallback.Invoke(container);
			}
		}

		private void ParseRow(List<Servant> container, string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return;
			}

			// Columns are consumed through i++, so the read order defines the layout. A row with
			// fewer than twenty-nine fields throws IndexOutOfRangeException.
			string[] split = text.Split(';');

			int i = 0;

			Servant target = new Servant();
			target.generalTypeCode = ParseInt(split[i++]);
			target.targetTypeCode = ParseInt(split[i++]);
			target.nameTextKey = ParseInt(split[i++]);
			target.servantDescriptionKey = ParseInt(split[i++]);
			target.iconImageCode = ParseInt(split[i++]);
			target.pieceTypeCode = ParseInt(split[i++]);
			// This one column is turned into a list of integers by ParseIntList, so the list's
			// separator must differ from ';' or the row would split into extra columns.
			target.pieceGainRoot = ParseIntList(split[i++]);
			// summonGrade and maxGrade use the same enum type but come from separate columns.
			target.summonGrade = (TableEnum.eSummonGrade)ParseEnum(split[i++], typeof(TableEnum.eSummonGrade));
			target.coolTime = ParseSingle(split[i++]);
			target.summonCount = ParseInt(split[i++]);
			target.maxGrade = (TableEnum.eSummonGrade)ParseEnum(split[i++], typeof(TableEnum.eSummonGrade));
			target.iconImageCodeBig = ParseInt(split[i++]);
			target.iconImageCodeNormal = ParseInt(split[i++]);
			target.iconImageCodeIngame = ParseInt(split[i++]);
			// The remaining thirteen columns, from hp to dkFrc, are all read as floats.
			target.hp = ParseSingle(split[i++]);
			target.hpRegenerationPer5Sec = ParseSingle(split[i++]);
			target.stmChrg = ParseSingle(split[i++]);
			target.attkPow = ParseSingle(split[i++]);
			target.attkSpd = ParseSingle(split[i++]);
			target.crtRt = ParseSingle(split[i++]);
			target.ctrPow = ParseSingle(split[i++]);
			target.crtPowDecr = ParseSingle(split[i++]);
			target.dmgDecr = ParseSingle(split[i++]);
			target.dfsPow = ParseSingle(split[i++]);
			target.avdRt = ParseSingle(split[i++]);
			target.accr = ParseSingle(split[i++]);
			target.stReg = ParseSingle(split[i++]);
			target.mvSpd = ParseSingle(split[i++]);
			target.dkFrc = ParseSingle(split[i++]);

			container.Add(target);
		}

		public delegate void ParseCallback(System.Collections.Generic.List<Servant> container);
	}
}
