/*
 * Converts semicolon-separated text, one record per line, into a flat list of QuestTitleInfo
 * objects and passes it to the stored callback. Rows are not grouped or deduplicated: each
 * non-blank line becomes one object, appended in file order.
 */
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	/// <sumary>
	/// QuestTitleInfo 스크립트 로더입니다.
	/// </sumary>
	[System.Serializable]
	public sealed class QuestTitleInfoLoaderScsv : LoaderScsv
	{
		/// <sumary>스크립트가 파싱된 직후 호출될 콜백입니다.</sumary>
		private ParseCallback postCallback;

		public QuestTitleInfoLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}

		protected override void Parse(string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return;
			}

			// Trimming the text and each line removes surrounding blank lines and the '\r' that
			// CRLF endings leave behind.
			string[] splitText = text.Trim().Split('\n');
			List<QuestTitleInfo> container = new List<QuestTitleInfo>(splitText.Length);

			foreach (string line in splitText)
			{
				ParseRow(container, line.Trim());
			}

			if (postCallback != null)
			{
				postCallback.Invoke(container);
			}
		}

		private void ParseRow(List<QuestTitleInfo> container, string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return;
			}

			// The thirteen reads consume columns in order through i++. A line with fewer fields
			// throws IndexOutOfRangeException, and extra fields are ignored.
			string[] split = text.Split(';');

			int i = 0;

			QuestTitleInfo target = new QuestTitleInfo();
			target.generalTypeCode = ParseInt(split[i++]);
			target.questDataGroupId = ParseInt(split[i++]);
			target.actNumber = ParseInt(split[i++]);
			target.stageNumber = ParseInt(split[i++]);
			target.eUiStatePosition = (eStatePosition)ParseEnum(split[i++], typeof(eStatePosition));
			target.rewardItemInfo = ParseInt(split[i++]);
			target.rewardItemCount = ParseInt(split[i++]);
			target.rewardItem2Info = ParseInt(split[i++]);
			target.rewardItem2Count = ParseInt(split[i++]);
			target.textQuestTitleCode = ParseInt(split[i++]);
			target.textQuestDescriptionCode = ParseInt(split[i++]);
			target.questLevel = ParseInt(split[i++]);
			target.questLevelCondition = ParseInt(split[i++]);

			// Duplicate lines are kept as separate entries because nothing here checks for an
			// existing match.
			container.Add(target);
		}

		public delegate void ParseCallback(System.Collections.Generic.List<QuestTitleInfo> container);
	}
}
