/*
 * Converts semicolon-separated RiftStageRiftStoneReward rows into a flat list and passes it to the
 * stored callback. Each non-blank line becomes one object. Its eleven columns are read in the same
 * order and with the same types as in RiftStageRewardLoaderScsv, so a layout change to one file
 * leaves the other unchanged.
 */
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	/// <sumary>
	/// RiftStageRiftStoneReward 스크립트 로더입니다.
	/// </sumary>
	[System.Serializable]
	public sealed class RiftStageRiftStoneRewardLoaderScsv : LoaderScsv
	{
		/// <sumary>스크립트가 파싱된 직후 호출될 콜백입니다.</sumary>
		private ParseCallback postCallback;

		public RiftStageRiftStoneRewardLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}

		protected override void Parse(string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return;
			}

			// The text and each line are trimmed, which drops blank edge lines and CR characters
			// from CRLF files.
			string[] splitText = text.Trim().Split('\n');
			List<RiftStageRiftStoneReward> container = new List<RiftStageRiftStoneReward>(splitText.Length);

			foreach (string line in splitText)
			{
				ParseRow(container, line.Trim());
			}

			if (postCallback != null)
			{
				postCallback.Invoke(container);
			}
		}

		private void ParseRow(List<RiftStageRiftStoneReward> container, string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return;
			}

			// Reads advance i one column at a time. A row with fewer than eleven fields throws
			// IndexOutOfRangeException, and extra fields are ignored.
			string[] split = text.Split(';');

			int i = 0;

			RiftStageRiftStoneReward target = new RiftStageRiftStoneReward();
			target.rewardGeneralCode = ParseInt(split[i++]);
			target.stageGeneralCode = ParseInt(split[i++]);
			target.requiredClass = (PelveBex.EvilOfDarkness.Define.Character.eClass)ParseEnum(split[i++], typeof(PelveBex.EvilOfDarkness.Define.Character.eClass));
			target.act = ParseInt(split[i++]);
			target.stageNo = ParseInt(split[i++]);
			target.generalTypeCode = ParseInt(split[i++]);
			target.itemMinCount = ParseInt(split[i++]);
			target.itemMaxCount = ParseInt(split[i++]);
			target.dropRate = ParseSingle(split[i++]);
			target.equipType = (eEquipType)ParseEnum(split[i++], typeof(eEquipType));
			target.grade = (PelveBex.EvilOfDarkness.Define.Item.eGrade)ParseEnum(split[i++], typeof(PelveBex.EvilOfDarkness.Define.Item.eGrade));

			// Duplicate lines are kept as separate entries, in file order.
			container.Add(target);
		}

		public delegate void ParseCallback(System.Collections.Generic.List<RiftStageRiftStoneReward> container);
	}
}
