/*
 * Groups semicolon-separated material rows by alchemyMaterialGroupId into AlchemyMaterial objects
 * and passes the list to the callback. Each row adds one material Unit, holding a type code and a
 * count, to its group. A row that repeats an existing unit exactly is dropped.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[Serializable]
	public sealed class AlchemyMaterialLoaderScsv : LoaderScsv
	{	
		private ParseCallback postCallback;

		public AlchemyMaterialLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}

		protected override void Parse(string text)
		{
			if(string.IsNullOrEmpty(text))
				return;

			var trimmedText = text.Trim();
			var rows = trimmedText.Split('\n');

			var container = new List<AlchemyMaterial>(rows.Length);
			foreach(var t in rows)
				ParseRow(container, t.Trim());

			if(postCallback != null)
				postCallback(container);
		}

		private void ParseRow(List<AlchemyMaterial> container, string text)
		{
			if(string.IsNullOrEmpty(text))
				return;
			
			var fields = text.Split(';');
			var fieldCount = (fields != null ? fields.Length : 0);
			// Rows with fewer than 3 fields are skipped; extra fields are ignored.
			if(fieldCount < 3) {
				var exceptionContent = string.Format("{{0}} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : {0}, [실제 탐지된 개수] : {1}\r\n[내용] : {2}", 3, fieldCount, text);
				return;
			}

			var fieldIndex = 0;
			var alchemyMaterialGroupId = ParseInt(fields[fieldIndex++]);
			var materialItemTypeCode = ParseInt(fields[fieldIndex++]);
			var materialItemCount = ParseInt(fields[fieldIndex++]);

			// Rows are merged by group id through a linear search. For example, rows "5;100;2",
			// "5;101;1" and "5;100;2" give group 5 with units (100,2) and (101,1); the third row
			// adds nothing.
			var findTarget = container.FirstOrDefault(target => target.alchemyMaterialGroupId == alchemyMaterialGroupId);
			if(findTarget == null) {
				findTarget = new AlchemyMaterial();
				findTarget.alchemyMaterialGroupId = alchemyMaterialGroupId;
				container.Add(findTarget);
			}

			// This guards a group whose unitList has not been created yet.
			if(findTarget.unitList == null)
				findTarget.unitList = new List<AlchemyMaterial.Unit>();

			// A unit matches only when both the type code and the count match, so the same
			// material with a different count becomes a second unit.
			var findUnit = findTarget.unitList.FirstOrDefault(target => target.materialItemTypeCode == materialItemTypeCode && target.materialItemCount == materialItemCount);
			if(findUnit == null) {
				findUnit = new AlchemyMaterial.Unit();
				findUnit.materialItemTypeCode = materialItemTypeCode;
				findUnit.materialItemCount = materialItemCount;
				findTarget.unitList.Add(findUnit);
			}
		}

		public delegate void ParseCallback(List<AlchemyMaterial> container);
	}
}
