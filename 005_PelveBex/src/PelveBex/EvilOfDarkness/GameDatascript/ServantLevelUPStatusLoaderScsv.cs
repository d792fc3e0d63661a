/*
 * Loads per-servant level-up stat rows from semicolon-separated text into ServantLevelUPStatus
 * records, one per valid line, and passes the list to the constructor's callback once parsing
 * ends. Parse handles line splitting and trimming. ParseRow checks the column count and fills one
 * int code followed by fifteen float stats.
 */
using System.Collections.Generic;
using UnityEngine;
using PelveBex.EvilOfDarkness.Define;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[System.Serializable]
	public sealed class ServantLevelUPStatusLoaderScsv : LoaderScsv
	{
		public delegate void ParseCallback(List<ServantLevelUPStatus> container);
		private ParseCallback postCallback = null;

		public ServantLevelUPStatusLoaderScsv(ParseCallback postCallback)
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

			List<ServantLevelUPStatus> result = new List<ServantLevelUPStatus>(rows.Length);
			foreach (string row in rows)
			{
				ParseRow(result, row.Trim());
			}

			if (postCallback != null)
				postCallback(result);
		}

		private void ParseRow(List<ServantLevelUPStatus> container, string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return;
			}

			string[] keys = text.Split(
				new char[] {';'}
			);

			// Sixteen is the exact number of fields read below.
			if (keys.Length < 16)
			{
				string log = "{0} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : 16, [실제 탐지된 개수] : " + keys.Length + "\r\n[내용] : " + text;
				return;
			}

			// The first column is parsed as an int and the next fifteen through ParseSingle. The
			// order of these assignments must match the column order of the data exactly, because
			// swapping two lines swaps which stat receives which value.
			int i = 0;
			ServantLevelUPStatus unit = new ServantLevelUPStatus();
			unit.generalTypeCode = ParseInt(keys[i++]);
			unit.hp = ParseSingle(keys[i++]);
			unit.hpRegenerationPer5Sec = ParseSingle(keys[i++]);
			unit.stmChrg = ParseSingle(keys[i++]);
			unit.attkPow = ParseSingle(keys[i++]);
			unit.attkSpd = ParseSingle(keys[i++]);
			unit.crtRt = ParseSingle(keys[i++]);
			unit.ctrPow = ParseSingle(keys[i++]);
			unit.crtPowDecr = ParseSingle(keys[i++]);
			unit.dmgDecr = ParseSingle(keys[i++]);
			unit.dfsPow = ParseSingle(keys[i++]);
			unit.avdRt = ParseSingle(keys[i++]);
			unit.accr = ParseSingle(keys[i++]);
			unit.stReg = ParseSingle(keys[i++]);
			unit.mvSpd = ParseSingle(keys[i++]);
			unit.dkFrc = ParseSingle(keys[i++]);

			container.Add(unit);
		}
	}
}
