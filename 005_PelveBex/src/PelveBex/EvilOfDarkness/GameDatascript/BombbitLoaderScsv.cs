/*
 * Loads Bombbit definitions from semicolon-separated text, one per non-blank line, and passes the
 * resulting list to the callback given at construction. ParseRow reads eleven columns in a fixed
 * order: integer codes, a monster grade enum, float values for ability, ranges and speed, a target
 * count and a prefab string.
 */
using System;
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	/// <summary>
	/// Bombbit 원본 데이터 로더
	/// </summary>
	[Serializable]
	public sealed class BombbitLoaderScsv : LoaderScsv
	{
		public delegate void ParseCallback(List<Bombbit> container);
		private ParseCallback postCallback = null;

		public BombbitLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}

		protected override void Parse(string text)
		{
			if (string.IsNullOrEmpty(text) == true)
			{
				return;
			}

			// Rows are split on '\n' only; a trailing '\r' from Windows line endings is removed by
			// the per-row Trim below.
			string[] rows = text.Trim().Split('\n');
			List<Bombbit> container = new List<Bombbit>(rows.Length);

			foreach (string text_row in rows)
			{
				ParseRow(container, text_row.Trim());
			}

			if (this.postCallback != null)
			{
				this.postCallback(container);
			}
		}

		private void ParseRow(List<Bombbit> container, string text)
		{
			if (string.IsNullOrEmpty(text) == true)
			{
				return;
			}

			string[] fields = text.Split(';');

			int fieldIndex = 0;
			Bombbit _element = new Bombbit();
			// Eleven fields are needed per row: missing ones throw IndexOutOfRangeException, and
			// extra ones are ignored.
			_element.generalTypeCode = ParseInt(fields[fieldIndex++]);
			_element.nameTextKey = ParseInt(fields[fieldIndex++]);
			_element.monsterGradeType = (TableEnum.eMonsterGrade)ParseEnum(fields[fieldIndex++], typeof(TableEnum.eMonsterGrade));
			_element.bombbitBalseAbility = ParseSingle(fields[fieldIndex++]);
			_element.levelPerBombbitAbility = ParseSingle(fields[fieldIndex++]);
			_element.limitBombbitAbility = ParseSingle(fields[fieldIndex++]);
			_element.damageRange = ParseSingle(fields[fieldIndex++]);
			_element.searchRange = ParseSingle(fields[fieldIndex++]);
			_element.damageTargetCount = ParseInt(fields[fieldIndex++]);
			_element.moveSpeed = ParseSingle(fields[fieldIndex++]);
			_element.prefab = ParseString(fields[fieldIndex++]);

			container.Add(_element);
		}
	}
}
