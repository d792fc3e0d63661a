/*
 * Reads semicolon-separated RiftStage rows into a flat list and hands it to the callback given at
 * construction. Each non-blank line becomes one RiftStage whose thirty fields are filled column by
 * column. The columns mix integers, single-precision floats and one boolean, each read by its
 * matching parse helper. No grouping or duplicate check is done, so the list follows the line
 * order.
 */
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	/// <sumary>
	/// RiftStage 스크립트 로더입니다.
	/// </sumary>
	[System.Serializable]
	public sealed class RiftStageLoaderScsv : LoaderScsv
	{
		/// <sumary>스크립트가 파싱된 직후 호출될 콜백입니다.</sumary>
		private ParseCallback postCallback;

		/// <summary>
		/// A null callback is allowed, in which case the parsed list is discarded.
		/// </summary>
		public RiftStageLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}

		protected override void Parse(string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return;
			}

			// The outer Trim removes blank lines at both ends, and the per-line Trim strips the
			// '\r' of CRLF endings.
			string[] splitText = text.Trim().Split('\n');
			List<RiftStage> container = new List<RiftStage>(splitText.Length);

			foreach (string line in splitText)
			{
				ParseRow(container, line.Trim());
			}

			if (postCallback != null)
			{
				postCallback.Invoke(container);
			}
		}

		private void ParseRow(List<RiftStage> container, string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return;
			}

			// All thirty reads advance i in order, so adding or moving a column means changing
			// every following read. A row with fewer than thirty fields throws
			// IndexOutOfRangeException.
			string[] split = text.Split(';');

			int i = 0;

			RiftStage target = new RiftStage();
			target.generalTypeCode = ParseInt(split[i++]);
			target.stageType = ParseInt(split[i++]);
			target.grade = ParseInt(split[i++]);
			target.waveNumberLv = ParseInt(split[i++]);
			// The attack and defence ratios and limitTimeSecond are read as floats, while the
			// other numeric columns are integers.
			target.atkRatio = ParseSingle(split[i++]);
			target.defRatio = ParseSingle(split[i++]);
			target.stageExp = ParseInt(split[i++]);
			target.guardianExp = ParseInt(split[i++]);
			target.stageGold = ParseInt(split[i++]);
			target.autoConnectionSkillGold = ParseInt(split[i++]);
			target.bgmIndex = ParseInt(split[i++]);
			target.limitTimeSecond = ParseSingle(split[i++]);
			target.recommendLevel = ParseInt(split[i++]);
			target.nextStageCode = ParseInt(split[i++]);
			target.rewardGeneralCode = ParseInt(split[i++]);
			target.rewardCountMin = ParseInt(split[i++]);
			target.rewardCountMax = ParseInt(split[i++]);
			// The second reward triple mirrors the first and is read straight after it, so the two
			// sets occupy adjacent columns.
			target.rewardGeneralCode1 = ParseInt(split[i++]);
			target.rewardCountMin1 = ParseInt(split[i++]);
			target.rewardCountMax1 = ParseInt(split[i++]);
			target.entryCostType = ParseInt(split[i++]);
			target.entryCostAmount = ParseInt(split[i++]);
			// entryLimitType is the only boolean column, parsed by ParseBool.
			target.entryLimitType = ParseBool(split[i++]);
			target.entryLimitCount = ParseInt(split[i++]);
			target.bossMonsterCode = ParseInt(split[i++]);
			target.monsterLevel = ParseInt(split[i++]);
			target.stageDescriptionKey = ParseInt(split[i++]);
			target.nameTextKey = ParseInt(split[i++]);
			target.autoSkillCost = ParseInt(split[i++]);
			target.addRewardGroupCode = ParseInt(split[i++]);

			container.Add(target);
		}

		public delegate void ParseCallback(System.Collections.Generic.List<RiftStage> container);
	}
}
