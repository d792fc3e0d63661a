/*
 * Builds CharacterGuardianLevel records from semicolon-separated text, one per non-blank line,
 * each made of six integer columns, and passes the list to the constructor's callback. Parse
 * handles the rows and the list, and ParseRow handles a single row.
 */
using System;
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	/// <summary>
	/// CharacterGuardianLevel 원본 데이터 로더
	/// </summary>
	[Serializable]
	public sealed class CharacterGuardianLevelLoaderScsv : LoaderScsv
	{
		public delegate void ParseCallback(List<CharacterGuardianLevel> container);
		private ParseCallback postCallback = null;

		public CharacterGuardianLevelLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}

		protected override void Parse(string text)
		{
			if (string.IsNullOrEmpty(text) == true)
			{
				return;
			}

			string[] rows = text.Trim().Split('\n');
			// The capacity equals the number of raw rows, which can exceed the final count when
			// some rows are blank.
			List<CharacterGuardianLevel> container = new List<CharacterGuardianLevel>(rows.Length);

			foreach (string text_row in rows)
			{
				ParseRow(container, text_row.Trim());
			}

			if (this.postCallback != null)
			{
				this.postCallback(container);
			}
		}

		private void ParseRow(List<CharacterGuardianLevel> container, string text)
		{
			if (string.IsNullOrEmpty(text) == true)
			{
				return;
			}

			string[] fields = text.Split(';');

			int fieldIndex = 0;
			CharacterGuardianLevel _element = new CharacterGuardianLevel();
			// Columns are taken strictly by position, so a row shorter than six fields throws.
			// Each row is read on its own, with no check of its values against other rows.
			_element.guardianlevel = ParseInt(fields[fieldIndex++]);
			_element.gAccumulationExp = ParseInt(fields[fieldIndex++]);
			_element.gNeedNextExp = ParseInt(fields[fieldIndex++]);
			_element.gSkillDision = ParseInt(fields[fieldIndex++]);
			_element.gRewardSkillPoint = ParseInt(fields[fieldIndex++]);
			_element.nicknameEmblem = ParseInt(fields[fieldIndex++]);

			container.Add(_element);
		}
	}
}
