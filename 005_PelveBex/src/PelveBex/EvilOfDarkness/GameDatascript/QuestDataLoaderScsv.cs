/*
 * Turns semicolon-separated quest text, one record per line, into a list of QuestData groups and
 * passes that list to the callback given at construction. Parse splits the text into lines and
 * feeds each trimmed line to ParseRow. ParseRow reads nine columns, finds or creates the QuestData
 * whose questGroupId matches the first column, and adds a Unit built from the other eight unless
 * an identical Unit is already in that group. Each Parse call builds a new list, and only the
 * callback receives it.
 */
using System.Linq;
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	/// <sumary>
	/// QuestData 스크립트 로더입니다.
	/// </sumary>
	[System.Serializable]
	public sealed class QuestDataLoaderScsv : LoaderScsv
	{
		/// <sumary>스크립트가 파싱된 직후 호출될 콜백입니다.</sumary>
		private ParseCallback postCallback;

		/// <summary>
		/// A null callback is accepted. Parse still builds the list in that case, but the result is
		/// then discarded.
		/// </summary>
		public QuestDataLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}

		protected override void Parse(string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return;
			}

			// Trimming the whole text drops leading and trailing blank lines. Trimming each line
			// below also strips the carriage return that a CRLF file leaves at the end of every
			// line.
			string[] splitText = text.Trim().Split('\n');
			List<QuestData> container = new List<QuestData>(splitText.Length);

			foreach (string line in splitText)
			{
				ParseRow(container, line.Trim());
			}

			// The callback runs once, after every line has been merged, so it always sees complete
			// groups.
			if (postCallback != null)
			{
				postCallback.Invoke(container);
			}
		}

		private void ParseRow(List<QuestData> container, string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return;
			}

			// Columns are consumed left to right through i++, so these reads must stay in the
			// file's column order. A row with fewer than nine fields throws
			// IndexOutOfRangeException, and any extra fields are ignored.
			string[] split = text.Split(';');

			int i = 0;

			int questGroupId = ParseInt(split[i++]);

			int generalTypeCode = ParseInt(split[i++]);
			eQuestKindType questType = (eQuestKindType)ParseEnum(split[i++], typeof(eQuestKindType));
			EodWayPoint.eType townPosition = (EodWayPoint.eType)ParseEnum(split[i++], typeof(EodWayPoint.eType));
			int questDialogueId = ParseInt(split[i++]);
			int stageCode = ParseInt(split[i++]);
			int conditionCount = ParseInt(split[i++]);
			eStatePosition tooltipType = (eStatePosition)ParseEnum(split[i++], typeof(eStatePosition));
			int textQuestDescCode = ParseInt(split[i++]);

			// Groups are found by a linear search over the list built so far, so rows with the
			// same questGroupId merge even when they are not adjacent. For example, rows starting
			// 7;a and 7;b give one QuestData with two units, kept in first-seen order.
			QuestData target = container.FirstOrDefault((QuestData candidate) =>
			{
				return
					candidate.questGroupId == questGroupId;
			});
			if (target == null)
			{
				target = new QuestData();
				
				target.questGroupId = questGroupId;
				
				container.Add(target);
			}
			if (target.unitList == null)
			{
				target.unitList = new System.Collections.Generic.List<QuestData.Unit>();
			}

			QuestData.Unit target2 = target.unitList.FirstOrDefault((QuestData.Unit candidate) =>
			{
				// A row whose eight unit columns all equal those of an existing unit is dropped,
				// so an exact duplicate row adds nothing.
				return
					candidate.generalTypeCode == generalTypeCode &&
					candidate.questType == questType &&
					candidate.townPosition == townPosition &&
					candidate.questDialogueId == questDialogueId &&
					candidate.stageCode == stageCode &&
					candidate.conditionCount == conditionCount &&
					candidate.tooltipType == tooltipType &&
					candidate.textQuestDescCode == textQuestDescCode;
			});
			if (target2 == null)
			{
				target2 = new QuestData.Unit();
				
				target2.generalTypeCode = generalTypeCode;
				target2.questType = questType;
				target2.townPosition = townPosition;
				target2.questDialogueId = questDialogueId;
				target2.stageCode = stageCode;
				target2.conditionCount = conditionCount;
				target2.tooltipType = tooltipType;
				target2.textQuestDescCode = textQuestDescCode;
				
				target.unitList.Add(target2);
			}
		}

		public delegate void ParseCallback(System.Collections.Generic.List<QuestData> container);
	}
}
