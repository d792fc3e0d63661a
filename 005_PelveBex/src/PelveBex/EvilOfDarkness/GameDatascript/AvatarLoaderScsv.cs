/*
 * Builds a list of Avatar records from line-based, semicolon-separated text and delivers it
 * through the callback supplied to the constructor. Parse trims and splits the rows and owns the
 * list. ParseRow reads fourteen columns in a fixed order, mixing integers, enums and one boolean,
 * into a new Avatar for each non-blank row.
 */
using System;
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	/// <summary>
	/// Avatar 원본 데이터 로더
	/// </summary>
	[Serializable]
	public sealed class AvatarLoaderScsv : LoaderScsv
	{
		public delegate void ParseCallback(List<Avatar> container);
		private ParseCallback postCallback = null;

		public AvatarLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}

		/// <summary>
		/// When the text is null or empty the method returns early and the callback never runs.
		/// </summary>
		protected override void Parse(string text)
		{
			if (string.IsNullOrEmpty(text) == true)
			{
				return;
			}

			string[] rows = text.Trim().Split('\n');
			List<Avatar> container = new List<Avatar>(rows.Length);

			foreach (string text_row in rows)
			{
				ParseRow(container, text_row.Trim());
			}

			if (this.postCallback != null)
			{
				this.postCallback(container);
			}
		}

		private void ParseRow(List<Avatar> container, string text)
		{
			// Blank lines are skipped without adding an entry, including lines that held only
			// whitespace before trimming.
			if (string.IsNullOrEmpty(text) == true)
			{
				return;
			}

			string[] fields = text.Split(';');

			int fieldIndex = 0;
			Avatar _element = new Avatar();
			// fieldIndex advances once per column, so each assignment consumes the next field.
			// Fourteen fields are required per row, and any extra fields are ignored.
			_element.avatarIndex = ParseInt(fields[fieldIndex++]);
			_element.classType = (PelveBex.EvilOfDarkness.Define.Character.eClass)ParseEnum(fields[fieldIndex++], typeof(PelveBex.EvilOfDarkness.Define.Character.eClass));
			_element.equipType = (eEquipType)ParseEnum(fields[fieldIndex++], typeof(eEquipType));
			_element.avatarPartsGeneralCode = ParseInt(fields[fieldIndex++]);
			_element.iconImageCode = ParseInt(fields[fieldIndex++]);
			_element.priceType = (eEquipType)ParseEnum(fields[fieldIndex++], typeof(eEquipType));
			_element.price = ParseInt(fields[fieldIndex++]);
			_element.nameTextKey = ParseInt(fields[fieldIndex++]);
			_element.isShopShow = ParseBool(fields[fieldIndex++]);
			_element.avatarUpgradeGroupId = ParseInt(fields[fieldIndex++]);
			_element.avatarUpgradeLevel = ParseInt(fields[fieldIndex++]);
			_element.avatarLevelLimit = ParseInt(fields[fieldIndex++]);
			_element.avatarOptionDivision = ParseInt(fields[fieldIndex++]);
			_element.avatarOptionAbility = ParseInt(fields[fieldIndex++]);

			container.Add(_element);
		}
	}
}
