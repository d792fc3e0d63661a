/*
 * Maps each semicolon-separated row onto one AlchemyData object and passes the resulting list to
 * the callback. Columns are read in a fixed order that mixes ints, enums, a bool and an int list.
 * Rows that are blank or have fewer than 15 fields are skipped, and no merging takes place.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[Serializable]
	public sealed class AlchemyDataLoaderScsv : LoaderScsv
	{	
		private ParseCallback postCallback;

		public AlchemyDataLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}

		protected override void Parse(string text)
		{
			if(string.IsNullOrEmpty(text))
				return;

			var trimmedText = text.Trim();
			var rows = trimmedText.Split('\n');

			var container = new List<AlchemyData>(rows.Length);
			foreach(var t in rows)
				ParseRow(container, t.Trim());

			if(postCallback != null)
				postCallback(container);
		}

		private void ParseRow(List<AlchemyData> container, string text)
		{
			if(string.IsNullOrEmpty(text))
				return;
			
			var fields = text.Split(';');
			var fieldCount = (fields != null ? fields.Length : 0);
			// Rows with fewer than 15 fields are dropped; extra fields are ignored.
			if(fieldCount < 15) {
				var exceptionContent = string.Format("{{0}} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : {0}, [실제 탐지된 개수] : {1}\r\n[내용] : {2}", 15, fieldCount, text);
				return;
			}

			var fieldIndex = 0;
			var item = new AlchemyData();
			item.alchemyId = ParseInt(fields[fieldIndex++]);
			// Enum columns are cast from ParseEnum's result to the matching enum type, so the type
			// passed to ParseEnum and the cast must stay in agreement.
			item.alchemyType = (eAlchemyType)ParseEnum(fields[fieldIndex++], typeof(eAlchemyType));
			// This single column yields a whole list through ParseIntList, so the inner separator
			// it uses must differ from ';' or the field count would shift.
			item.possibleConversionType = ParseIntList(fields[fieldIndex++]);
			item.itemDivision = ParseInt(fields[fieldIndex++]);
			item.equipType = (eEquipType)ParseEnum(fields[fieldIndex++], typeof(eEquipType));
			item.itemSetType = (eSetItemType)ParseEnum(fields[fieldIndex++], typeof(eSetItemType));
			item.inventoryType = (TableEnum.eTargetInventoryType)ParseEnum(fields[fieldIndex++], typeof(TableEnum.eTargetInventoryType));
			// The lorvitorItem column is read as a bool.
			item.lorvitorItem = ParseBool(fields[fieldIndex++]);
			item.grade = (PelveBex.EvilOfDarkness.Define.Item.eGrade)ParseEnum(fields[fieldIndex++], typeof(PelveBex.EvilOfDarkness.Define.Item.eGrade));
			item.itemUpgradeLevel = ParseInt(fields[fieldIndex++]);
			item.alchemyGoldCost = ParseInt(fields[fieldIndex++]);
			item.alchemyMaterialGroupId = ParseInt(fields[fieldIndex++]);
			item.needGuardianStoneCount = ParseInt(fields[fieldIndex++]);
			item.guardianStoneLv = ParseInt(fields[fieldIndex++]);
			item.resultItemGroupId = ParseInt(fields[fieldIndex++]);
			// Every accepted row appends a new entry in file order, and duplicates are kept.
			container.Add(item);
		}

		public delegate void ParseCallback(List<AlchemyData> container);
	}
}
