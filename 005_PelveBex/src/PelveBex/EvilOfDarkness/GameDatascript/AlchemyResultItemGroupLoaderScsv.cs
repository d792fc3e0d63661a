/*
 * Groups semicolon-separated result rows by gachaItemGroupCode into AlchemyResultItemGroup objects
 * and passes the list to the callback. Each row contributes one Unit, made of item code, count,
 * class, equip type and a float groupRate, to its group. Units that repeat an existing one on all
 * five values are dropped. Groups appear in the order their codes first occur, and units follow
 * row order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[Serializable]
	public sealed class AlchemyResultItemGroupLoaderScsv : LoaderScsv
	{	
		private ParseCallback postCallback;

		public AlchemyResultItemGroupLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}

		protected override void Parse(string text)
		{
			if(string.IsNullOrEmpty(text))
				return;

			var trimmedText = text.Trim();
			var rows = trimmedText.Split('\n');

			var container = new List<AlchemyResultItemGroup>(rows.Length);
			foreach(var t in rows)
				ParseRow(container, t.Trim());

			if(postCallback != null)
				postCallback(container);
		}

		private void ParseRow(List<AlchemyResultItemGroup> container, string text)
		{
			if(string.IsNullOrEmpty(text))
				return;
			
			var fields = text.Split(';');
			var fieldCount = (fields != null ? fields.Length : 0);
			// Rows with fewer than 6 fields are skipped silently; extra fields are ignored.
			if(fieldCount < 6) {
				var exceptionContent = string.Format("{{0}} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : {0}, [실제 탐지된 개수] : {1}\r\n[내용] : {2}", 6, fieldCount, text);
				return;
			}

			var fieldIndex = 0;
			var gachaItemGroupCode = ParseInt(fields[fieldIndex++]);
			var itemCode = ParseInt(fields[fieldIndex++]);
			var itemCount = ParseInt(fields[fieldIndex++]);
			// requiredClass and equipType go through ParseEnum, and each result is cast to its own
			// enum type.
			var requiredClass = (PelveBex.EvilOfDarkness.Define.Character.eClass)ParseEnum(fields[fieldIndex++], typeof(PelveBex.EvilOfDarkness.Define.Character.eClass));
			var equipType = (eEquipType)ParseEnum(fields[fieldIndex++], typeof(eEquipType));
			// groupRate is the only float column, and it takes part in the exact-equality match
			// below.
			var groupRate = ParseSingle(fields[fieldIndex++]);

			// Rows are merged by group code through a linear search of the groups built so far.
			var findTarget = container.FirstOrDefault(target => target.gachaItemGroupCode == gachaItemGroupCode);
			if(findTarget == null) {
				findTarget = new AlchemyResultItemGroup();
				findTarget.gachaItemGroupCode = gachaItemGroupCode;
				container.Add(findTarget);
			}

			// This guards a group whose unitList has not been created yet.
			if(findTarget.unitList == null)
				findTarget.unitList = new List<AlchemyResultItemGroup.Unit>();

			// All five values, including the float groupRate compared with ==, must match for a
			// row to count as a duplicate. For example, the same item with rates 0.5 and 0.25
			// gives two units.
			var findUnit = findTarget.unitList.FirstOrDefault(target => target.itemCode == itemCode && target.itemCount == itemCount && target.requiredClass == requiredClass && target.equipType == equipType && target.groupRate == groupRate);
			if(findUnit == null) {
				findUnit = new AlchemyResultItemGroup.Unit();
				findUnit.itemCode = itemCode;
				findUnit.itemCount = itemCount;
				findUnit.requiredClass = requiredClass;
				findUnit.equipType = equipType;
				findUnit.groupRate = groupRate;
				findTarget.unitList.Add(findUnit);
			}
		}

		public delegate void ParseCallback(List<AlchemyResultItemGroup> container);
	}
}
