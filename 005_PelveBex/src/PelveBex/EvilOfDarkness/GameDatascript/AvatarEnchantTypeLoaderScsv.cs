/*
 * Reads one AvatarEnchantType per non-blank line of semicolon-separated text and passes the
 * finished list to the constructor's callback. Parse owns the list and splits the rows, while
 * ParseRow maps twelve positional columns onto a new object and appends it; one of those columns,
 * the success ratio, is read as a float.
 */
using System;
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	/// <summary>
	/// AvatarEnchantType 원본 데이터 로더
	/// </summary>
	[Serializable]
	public sealed class AvatarEnchantTypeLoaderScsv : LoaderScsv
	{
		public delegate void ParseCallback(List<AvatarEnchantType> container);
		private ParseCallback postCallback = null;

		public AvatarEnchantTypeLoaderScsv(ParseCallback postCallback)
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
			// The capacity is the raw row count, which is an upper bound because blank rows add
			// nothing.
			List<AvatarEnchantType> container = new List<AvatarEnchantType>(rows.Length);

			foreach (string text_row in rows)
			{
				ParseRow(container, text_row.Trim());
			}

			// Without a callback the parsed list is dropped, since nothing else keeps a reference
			// to it.
			if (this.postCallback != null)
			{
				this.postCallback(container);
			}
		}

		private void ParseRow(List<AvatarEnchantType> container, string text)
		{
			if (string.IsNullOrEmpty(text) == true)
			{
				return;
			}

			string[] fields = text.Split(';');

			int fieldIndex = 0;
			AvatarEnchantType _element = new AvatarEnchantType();
			// A row shorter than twelve fields throws IndexOutOfRangeException at the first
			// missing column, and moving an assignment here shifts every later column.
			_element.avatarEnchantIndex = ParseInt(fields[fieldIndex++]);
			_element.avatarEnchantType = ParseInt(fields[fieldIndex++]);
			_element.currentEnchantLevel = ParseInt(fields[fieldIndex++]);
			_element.nextEnchantLevel = ParseInt(fields[fieldIndex++]);
			_element.enchantSuccessRatio = ParseSingle(fields[fieldIndex++]);
			_element.materialNeedsCount = ParseInt(fields[fieldIndex++]);
			_element.successEnchantMin = ParseInt(fields[fieldIndex++]);
			_element.successEnchantMax = ParseInt(fields[fieldIndex++]);
			_element.avatarWeaponAbility = ParseInt(fields[fieldIndex++]);
			_element.avatarHelmAbility = ParseInt(fields[fieldIndex++]);
			_element.avatarAmorAbility = ParseInt(fields[fieldIndex++]);
			_element.avatarSpecialAbility = ParseInt(fields[fieldIndex++]);

			container.Add(_element);
		}
	}
}
