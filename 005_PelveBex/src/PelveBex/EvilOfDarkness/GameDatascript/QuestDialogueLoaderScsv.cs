/*
 * Reads semicolon-separated dialogue text, one record per line, into QuestDialogue groups keyed by
 * questDialogueGroupId and hands the finished list to the stored callback. Parse splits the text
 * into trimmed lines. ParseRow reads eight columns, merges each row into the group matching its
 * first column, and appends a Unit unless one with the same seven values already exists. The
 * list's order follows the first appearance of each group id in the text.
 */
using System.Linq;
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	/// <sumary>
	/// QuestDialogue 스크립트 로더입니다.
	/// </sumary>
	[System.Serializable]
	public sealed class QuestDialogueLoaderScsv : LoaderScsv
	{
		/// <sumary>스크립트가 파싱된 직후 호출될 콜백입니다.</sumary>
		private ParseCallback postCallback;

		/// <summary>
		/// If postCallback is null, parsing still runs but the resulting list goes nowhere.
		/// </summary>
		public QuestDialogueLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}

		protected override void Parse(string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return;
			}

			// The outer Trim removes blank lines at both ends of the text, and the per-line Trim
			// removes a trailing '\r' from CRLF line endings.
			string[] splitText = text.Trim().Split('\n');
			List<QuestDialogue> container = new List<QuestDialogue>(splitText.Length);

			foreach (string line in splitText)
			{
				ParseRow(container, line.Trim());
			}

			if (postCallback != null)
			{
				postCallback.Invoke(container);
			}
		}

		private void ParseRow(List<QuestDialogue> container, string text)
		{
			// Blank lines between records are skipped here without creating a group.
			if (string.IsNullOrEmpty(text))
			{
				return;
			}

			// Each i++ read advances one column, so the read order fixes the column layout. A line
			// with fewer than eight fields throws IndexOutOfRangeException.
			string[] split = text.Split(';');

			int i = 0;

			int questDialogueGroupId = ParseInt(split[i++]);

			int generalTypeCode = ParseInt(split[i++]);
			int charImagePosition = ParseInt(split[i++]);
			int faceType = ParseInt(split[i++]);
			int tutorialCharType = ParseInt(split[i++]);
			eQuestDialogueCharacterType dialogueCharacterType = (eQuestDialogueCharacterType)ParseEnum(split[i++], typeof(eQuestDialogueCharacterType));
			int charNameTextCode = ParseInt(split[i++]);
			int questDialogueTextCode = ParseInt(split[i++]);

			// Groups are matched by a linear scan, so rows with the same id merge wherever they
			// appear. For example, two rows starting 3; build one QuestDialogue with two units.
			QuestDialogue target = container.FirstOrDefault((QuestDialogue candidate) =>
			{
				return
					candidate.questDialogueGroupId == questDialogueGroupId;
			});
			if (target == null)
			{
				target = new QuestDialogue();
				
				target.questDialogueGroupId = questDialogueGroupId;
				
				container.Add(target);
			}
			if (target.unitList == null)
			{
				target.unitList = new System.Collections.Generic.List<QuestDialogue.Unit>();
			}

			QuestDialogue.Unit target2 = target.unitList.FirstOrDefault((QuestDialogue.Unit candidate) =>
			{
				// All seven unit fields must match for a row to count as a repeat. A repeated line
				// is therefore ignored, while a line that differs in any one column becomes a new
				// unit.
				return
					candidate.generalTypeCode == generalTypeCode &&
					candidate.charImagePosition == charImagePosition &&
					candidate.faceType == faceType &&
					candidate.tutorialCharType == tutorialCharType &&
					candidate.dialogueCharacterType == dialogueCharacterType &&
					candidate.charNameTextCode == charNameTextCode &&
					candidate.questDialogueTextCode == questDialogueTextCode;
			});
			if (target2 == null)
			{
				target2 = new QuestDialogue.Unit();
				
				target2.generalTypeCode = generalTypeCode;
				target2.charImagePosition = charImagePosition;
				target2.faceType = faceType;
				target2.tutorialCharType = tutorialCharType;
				target2.dialogueCharacterType = dialogueCharacterType;
				target2.charNameTextCode = charNameTextCode;
				target2.questDialogueTextCode = questDialogueTextCode;
				
				target.unitList.Add(target2);
			}
		}

		public delegate void ParseCallback(System.Collections.Generic.List<QuestDialogue> container);
	}
}
