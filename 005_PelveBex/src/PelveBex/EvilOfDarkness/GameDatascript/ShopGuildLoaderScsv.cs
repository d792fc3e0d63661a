using System;
using System.Collections.Generic;
using UnityEngine;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	/// <summary>
	/// .\Scripts\Game\Datascript\Loader\ShopGuildLoaderScsv.cs
	/// 본 문서는 자동 생성된 문서이므로 임의로 수정 하시면 안됩니다.
	/// </summary>
	[Serializable()]
	public sealed class ShopGuildLoaderScsv : LoaderScsv
	{
		/// <summary>
		/// 파싱 후 컨테이너 전달 시 참조될 콜백 대리자 입니다.
		/// </summary>
		/// <param name='container'>파싱 된 컨테이너</param>
		public delegate void ParseCallback(List<ShopGuild> container);
		
		/// <summary>
		/// 파싱 후 콜백 대리자 멤버 변수 입니다.
		/// </summary>
		private ParseCallback postCallback = null;
		
		/// <summary>
		/// 생성자입니다.
		/// </summary>
		/// <param name='postCallback'>후 대리자</param>
		public ShopGuildLoaderScsv(ParseCallback postCallback)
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
			List<ShopGuild> container = new List<ShopGuild>(rows.Length);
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
		private void ParseRow(List<ShopGuild> container, string text)
		{
			// Blank rows are skipped.
			if (string.IsNullOrEmpty(text))
				return;
			
			// Same 10-column positional layout as the gold exchange; fewer columns throws
			// IndexOutOfRangeException.
			string[] cols = text.Split(';');
			
			int col = 0;
			ShopGuild item = new ShopGuild();
			item.generalTypeCode = this.ParseInt(cols[col++]);
			item.nameTextKey = this.ParseInt(cols[col++]);
			item.descriptionTextCode = this.ParseInt(cols[col++]);
			item.description2TextCode = this.ParseInt(cols[col++]);
			item.iconImageCode = this.ParseInt(cols[col++]);
			item.priceType = (eEquipType)(object)this.ParseEnum(cols[col++], typeof(eEquipType));
			// Price is an integer, unlike the float price of paid packages.
			item.price = this.ParseInt(cols[col++]);
			item.exchageTypeCode = this.ParseInt(cols[col++]);
			item.exchageAmount = this.ParseInt(cols[col++]);
			item.isShopShow = this.ParseBool(cols[col++]);
			container.Add(item);
		}
	}
}
