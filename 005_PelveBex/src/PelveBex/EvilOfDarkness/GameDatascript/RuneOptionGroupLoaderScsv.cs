/*
 * Groups semicolon-separated rune option rows by a long runeOptionGroupId and hands the finished
 * list to the stored callback. Parse splits the text into trimmed lines. ParseRow reads nine
 * columns, merges each row into the group matching its first column, and adds a Group entry built
 * from the other eight unless an identical entry already exists. Groups keep the order in which
 * their ids first appear, and entries keep their line order within each group.
 */
using System.Linq;
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	/// <sumary>
	/// RuneOptionGroup 스크립트 로더입니다.
	/// </sumary>
	[System.Serializable]
	public sealed class RuneOptionGroupLoaderScsv : LoaderScsv
	{
		/// <sumary>스크립트가 파싱된 직후 호출될 콜백입니다.</sumary>
		private ParseCallback postCallback;

		public RuneOptionGroupLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}

		protected override void Parse(string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return;
			}

			// Outer and per-line trimming remove blank edge lines and the '\r' of CRLF endings
			// before parsing.
			string[] splitText = text.Trim().Split('\n');
			List<RuneOptionGroup> container = new List<RuneOptionGroup>(splitText.Length);

			foreach (string line in splitText)
			{
				ParseRow(container, line.Trim());
			}

			if (postCallback != null)
			{
				postCallback.Invoke(container);
			}
		}

		private void ParseRow(List<RuneOptionGroup> container, string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return;
			}

			// The nine reads consume columns in order. A row with fewer fields throws
			// IndexOutOfRangeException.
			string[] split = text.Split(';');

			int i = 0;

			long runeOptionGroupId = ParseLong(split[i++]);
			int optionDivision = ParseInt(split[i++]);
			eEquipType equipType = (eEquipType)ParseEnum(split[i++], typeof(eEquipType));
			int optionAdjustType = ParseInt(split[i++]);
			eOptionDataType optionDataType = (eOptionDataType)ParseEnum(split[i++], typeof(eOptionDataType));
			// The minimum, maximum and interval columns are floats, and they take part in the
			// duplicate check below.
			float optionValueMin = ParseSingle(split[i++]);
			float optionValueMax = ParseSingle(split[i++]);
			float interval = ParseSingle(split[i++]);
			int optionRate = ParseInt(split[i++]);

			// Groups are found by linear search, so rows with the same id merge even when they are
			// far apart in the text.
			RuneOptionGroup target = container.FirstOrDefault((RuneOptionGroup candidate) =>
			{
				return
					candidate.runeOptionGroupId == runeOptionGroupId;
			});
			if (target == null)
			{
				target = new RuneOptionGroup();
				
				target.runeOptionGroupId = runeOptionGroupId;
				
				container.Add(target);
			}
			if (target.groupList == null)
			{
				target.groupList = new System.Collections.Generic.List<RuneOptionGroup.Group>();
			}

			RuneOptionGroup.Group target2 = target.groupList.FirstOrDefault((RuneOptionGroup.Group candidate) =>
			{
				// The float fields are compared with exact equality, so a row counts as a
				// duplicate only when all eight values match exactly.
				return
					candidate.optionDivision == optionDivision &&
					candidate.equipType == equipType &&
					candidate.optionAdjustType == optionAdjustType &&
					candidate.optionDataType == optionDataType &&
					candidate.optionValueMin == optionValueMin &&
					candidate.optionValueMax == optionValueMax &&
					candidate.interval == interval &&
					candidate.optionRate == optionRate;
			});
			if (target2 == null)
			{
				target2 = new RuneOptionGroup.Group();
				
				target2.optionDivision = optionDivision;
				target2.equipType = equipType;
				target2.optionAdjustType = optionAdjustType;
				target2.optionDataType = optionDataType;
				target2.optionValueMin = optionValueMin;
				target2.optionValueMax = optionValueMax;
				target2.interval = interval;
				target2.optionRate = optionRate;
				
				target.groupList.Add(target2);
			}
		}

		public delegate void ParseCallback(System.Collections.Generic.List<RuneOptionGroup> container);
	}
}
