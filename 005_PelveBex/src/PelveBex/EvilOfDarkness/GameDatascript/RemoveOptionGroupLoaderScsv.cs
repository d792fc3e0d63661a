/*
 * Builds RemoveOptionGroup entries from semicolon-separated lines, keyed by a long group id, and
 * hands the list to the stored callback. ParseRow reads three columns per line, finds or creates
 * the group for the first column, and adds a Unit of optionDivision and tecDesc unless that pair
 * is already in the group. Each Parse call builds a new list.
 */
using System.Linq;
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	/// <sumary>
	/// RemoveOptionGroup 스크립트 로더입니다.
	/// </sumary>
	[System.Serializable]
	public sealed class RemoveOptionGroupLoaderScsv : LoaderScsv
	{
		/// <sumary>스크립트가 파싱된 직후 호출될 콜백입니다.</sumary>
		private ParseCallback postCallback;

		public RemoveOptionGroupLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}

		protected override void Parse(string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return;
			}

			// Trimming removes blank lines at both ends and per-line CR characters before rows are
			// parsed.
			string[] splitText = text.Trim().Split('\n');
			List<RemoveOptionGroup> container = new List<RemoveOptionGroup>(splitText.Length);

			foreach (string line in splitText)
			{
				ParseRow(container, line.Trim());
			}

			if (postCallback != null)
			{
				postCallback.Invoke(container);
			}
		}

		private void ParseRow(List<RemoveOptionGroup> container, string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return;
			}

			// Columns are taken in order. A row with fewer than three fields throws
			// IndexOutOfRangeException, and extra fields are ignored.
			string[] split = text.Split(';');

			int i = 0;

			long removeOptionGroup = ParseLong(split[i++]);
			int optionDivision = ParseInt(split[i++]);
			string tecDesc = ParseString(split[i++]);

			// A linear search over the groups built so far merges rows with the same id, even when
			// they are not adjacent.
			RemoveOptionGroup target = container.FirstOrDefault((RemoveOptionGroup candidate) =>
			{
				return
					candidate.removeOptionGroup == removeOptionGroup;
			});
			if (target == null)
			{
				target = new RemoveOptionGroup();
				
				target.removeOptionGroup = removeOptionGroup;
				
				container.Add(target);
			}
			if (target.unitList == null)
			{
				target.unitList = new System.Collections.Generic.List<RemoveOptionGroup.Unit>();
			}

			RemoveOptionGroup.Unit target2 = target.unitList.FirstOrDefault((RemoveOptionGroup.Unit candidate) =>
			{
				// String == compares the text, so two rows with the same division and identical
				// tecDesc text collapse into one unit.
				return
					candidate.optionDivision == optionDivision &&
					candidate.tecDesc == tecDesc;
			});
			if (target2 == null)
			{
				target2 = new RemoveOptionGroup.Unit();
				
				target2.optionDivision = optionDivision;
				target2.tecDesc = tecDesc;
				
				target.unitList.Add(target2);
			}
		}

		public delegate void ParseCallback(System.Collections.Generic.List<RemoveOptionGroup> container);
	}
}
