/*
 * Groups semicolon-separated rows into AvatarUpgrade objects keyed by group id and passes the list
 * to the constructor's callback. Each non-blank row supplies five integer columns. The first
 * column picks or creates the group. The other four form a Unit, which is added to that group's
 * unitList unless an identical Unit is already there. Groups appear in the order their id is first
 * seen.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	/// <summary>
	/// AvatarUpgrade 원본 데이터 로더
	/// </summary>
	[Serializable]
	public sealed class AvatarUpgradeLoaderScsv : LoaderScsv
	{
		public delegate void ParseCallback(List<AvatarUpgrade> container);
		private ParseCallback postCallback = null;

		public AvatarUpgradeLoaderScsv(ParseCallback postCallback)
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
			List<AvatarUpgrade> container = new List<AvatarUpgrade>(rows.Length);

			foreach (string text_row in rows)
			{
				ParseRow(container, text_row.Trim());
			}

			if (this.postCallback != null)
			{
				this.postCallback(container);
			}
		}

		private void ParseRow(List<AvatarUpgrade> container, string text)
		{
			if (string.IsNullOrEmpty(text) == true)
			{
				return;
			}

			string[] fields = text.Split(';');

			int fieldIndex = 0;
			int avatarUpgradeGroupId = ParseInt(fields[fieldIndex++]);
			int textAvatarButton = ParseInt(fields[fieldIndex++]);
			int avatarEnchantType = ParseInt(fields[fieldIndex++]);
			int materialItemCode1 = ParseInt(fields[fieldIndex++]);
			int materialWeight = ParseInt(fields[fieldIndex++]);

			// The lookup is a linear scan of the groups found so far, so parsing cost grows with
			// the number of rows times the number of groups.
			AvatarUpgrade _element = container.FirstOrDefault(target =>
				true &&
				target.avatarUpgradeGroupId == avatarUpgradeGroupId &&
				true
			);
			if (_element == null)
			{
				_element = new AvatarUpgrade();
				_element.avatarUpgradeGroupId = avatarUpgradeGroupId;

				container.Add(_element);
			}
			if (_element.unitList == null)
			{
				_element.unitList = new List<AvatarUpgrade.Unit>();
			}
			// For example, the rows "7;1;2;3;4", "7;1;2;3;5" and "7;1;2;3;4" give one group 7 with
			// two units, because the third row matches the first on all four values and is
			// dropped.
			AvatarUpgrade.Unit _row = _element.unitList.FirstOrDefault(target =>
				true &&
				target.textAvatarButton == textAvatarButton &&
				target.avatarEnchantType == avatarEnchantType &&
				target.materialItemCode1 == materialItemCode1 &&
				target.materialWeight == materialWeight &&
				true
			);
			if (_row == null)
			{
				_row = new AvatarUpgrade.Unit();
				_row.textAvatarButton = textAvatarButton;
				_row.avatarEnchantType = avatarEnchantType;
				_row.materialItemCode1 = materialItemCode1;
				_row.materialWeight = materialWeight;

				_element.unitList.Add(_row);
			}
		}
	}
}
