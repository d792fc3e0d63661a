/*
 * Parses semicolon-separated RiftStageReward rows into a flat list, one object per non-blank line,
 * and passes it to the stored callback after the last line. Its eleven-column layout, including
 * the class, equip-type and grade enums and a float drop rate, is read in the same order as
 * RiftStageRiftStoneRewardLoaderScsv.
 */
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	/// <sumary>
	/// RiftStageReward 스크립트 로더입니다.
	/// </sumary>
	[System.Serializable]
	public sealed class RiftStageRewardLoaderScsv : LoaderScsv
	{
		/// <sumary>스크립트가 파싱된 직후 호출될 콜백입니다.</sumary>
		private ParseCallback postCallback;

		public RiftStageRewardLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}

		protected override void Parse(string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return;
			}

			// Trimming removes surrounding blank lines and CR characters so that ParseRow sees
			// only record text.
			string[] splitText = text.Trim().Split('\n');
			List<RiftStageReward> container = new List<RiftStageReward>(splitText.Length);

			foreach (string line in splitText)
			{
				ParseRow(container, line.Trim());
			}

			if (postCallback != null)
			{
				postCallback.Invoke(container);
			}
		}

		private void ParseRow(List<RiftStageReward> container, string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return;
			}

			// Columns are consumed in order through i++. A row with fewer than eleven fields
			// throws IndexOutOfRangeException.
			string[] split = text.Split(';');

			int i = 0;

			RiftStageReward target = new RiftStageReward();
			target.rewardGeneralCode = ParseInt(split[i++]);
			target.stageGeneralCode = ParseInt(split[i++]);
			target.requiredClass = (PelveBex.EvilOfDarkness.Define.Character.eClass)ParseEnum(split[i++], typeof(PelveBex.EvilOfDarkness.Define.Character.eClass));
			target.act = ParseInt(split[i++]);
			target.stageNo = ParseInt(split[i++]);
			target.generalTypeCode = ParseInt(split[i++]);
			target.itemMinCount = ParseInt(split[i++]);
			target.itemMaxCount = ParseInt(split[i++]);
			// dropRate is the only float column, and the three enum columns are cast from
			// ParseEnum's result.
			target.dropRate = ParseSingle(split[i++]);
			target.equipType = (eEquipType)ParseEnum(split[i++], typeof(eEquipType));
			target.grade = (PelveBex.EvilOfDarkness.Define.Item.eGrade)ParseEnum(split[i++], typeof(PelveBex.EvilOfDarkness.Define.Item.eGrade));

			// Rows are appended without any duplicate check.
			container.Add(target);
		}

		public delegate void ParseCallback(System.Collections.Generic.List<RiftStageReward> container);
	}
}
