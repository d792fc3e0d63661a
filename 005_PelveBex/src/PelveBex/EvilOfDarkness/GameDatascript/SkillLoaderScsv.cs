using System;
using System.Collections.Generic;
using UnityEngine;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	/// <summary>
	/// .\Scripts\Game\Datascript\Loader\SkillLoaderScsv.cs
	/// 본 문서는 자동 생성된 문서이므로 임의로 수정 하시면 안됩니다.
	/// </summary>
	[Serializable()]
	public sealed class SkillLoaderScsv : LoaderScsv
	{
		/// <summary>
		/// 파싱 후 컨테이너 전달 시 참조될 콜백 대리자 입니다.
		/// </summary>
		/// <param name='container'>파싱 된 컨테이너</param>
		public delegate void ParseCallback(List<Skill> container);
		
		/// <summary>
		/// 파싱 후 콜백 대리자 멤버 변수 입니다.
		/// </summary>
		private ParseCallback postCallback = null;
		
		/// <summary>
		/// 생성자입니다.
		/// </summary>
		/// <param name='postCallback'>후 대리자</param>
		public SkillLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}
		
		/// <summary>
		/// 텍스트 파싱 작업을 수행합니다.
		/// </summary>
		/// <param name='text'>텍스트</param>
		protected override void Parse(string text)
		{
			// Null or empty text returns without invoking the callback.
			if (string.IsNullOrEmpty(text))
				return;
			
			// Trim removes trailing newlines so no empty final row is produced.
			string[] rows = text.Trim().Split('\n');
			List<Skill> container = new List<Skill>(rows.Length);
			foreach (var row in rows)
			{
				this.ParseRow(container, row.Trim());
			}
			
			if (postCallback != null)
				postCallback(container);
		}
		/// <summary>
		/// 줄 파싱 작업을 수행합니다.
		/// </summary>
		/// <param name='container'>파싱 된 컨테이너</param>
		/// <param name='text'>텍스트</param>
		private void ParseRow(List<Skill> container, string text)
		{
			// Blank rows are skipped.
			if (string.IsNullOrEmpty(text))
				return;
			
			// Fields are positional; a row needs at least 19 columns or indexing throws.
			string[] cols = text.Split(';');
			
			int col = 0;
			Skill item = new Skill();
			item.generalTypeCode = this.ParseInt(cols[col++]);
			item.skillGroupCode = this.ParseInt(cols[col++]);
			item.skillNameTextCode = this.ParseInt(cols[col++]);
			item.skillDescTextCode = this.ParseInt(cols[col++]);
			item.characterCode = this.ParseInt(cols[col++]);
			item.iconImageCode = this.ParseInt(cols[col++]);
			item.openState = this.ParseBool(cols[col++]);
			item.openLevel = this.ParseInt(cols[col++]);
			item.index = this.ParseInt(cols[col++]);
			// Enums are unboxed through object because ParseEnum's return value is boxed.
			item.skillAffiliation = (eSkillAffiliation)(object)this.ParseEnum(cols[col++], typeof(eSkillAffiliation));
			// skillType uses the nested TableEnum type, while skillAffiliation uses a top-level
			// enum.
			item.skillType = (TableEnum.eSkillType)(object)this.ParseEnum(cols[col++], typeof(TableEnum.eSkillType));
			// actionName and cameraTrigger are kept as raw strings.
			item.actionName = this.ParseString(cols[col++]);
			item.skillActionTime = this.ParseSingle(cols[col++]);
			item.subSkillStartTime = this.ParseSingle(cols[col++]);
			item.range = this.ParseSingle(cols[col++]);
			item.isCombo = this.ParseBool(cols[col++]);
			item.comboResetDelay = this.ParseSingle(cols[col++]);
			item.rotateToNearEnemy = this.ParseBool(cols[col++]);
			item.cameraTrigger = this.ParseString(cols[col++]);
			container.Add(item);
		}
	}
}
