using System;
using System.Collections.Generic;
using UnityEngine;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	/// <summary>
	/// .\Scripts\Game\Datascript\Loader\ShopPackageLoaderScsv.cs
	/// 본 문서는 자동 생성된 문서이므로 임의로 수정 하시면 안됩니다.
	/// </summary>
	[Serializable()]
	public sealed class ShopPackageLoaderScsv : LoaderScsv
	{
		/// <summary>
		/// 파싱 후 컨테이너 전달 시 참조될 콜백 대리자 입니다.
		/// </summary>
		/// <param name='container'>파싱 된 컨테이너</param>
		public delegate void ParseCallback(List<ShopPackage> container);
		
		/// <summary>
		/// 파싱 후 콜백 대리자 멤버 변수 입니다.
		/// </summary>
		private ParseCallback postCallback = null;
		
		/// <summary>
		/// 생성자입니다.
		/// </summary>
		/// <param name='postCallback'>후 대리자</param>
		public ShopPackageLoaderScsv(ParseCallback postCallback)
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
			List<ShopPackage> container = new List<ShopPackage>(rows.Length);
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
		private void ParseRow(List<ShopPackage> container, string text)
		{
			// Blank rows are skipped.
			if (string.IsNullOrEmpty(text))
				return;
			
			// Fields are positional; a row needs at least 24 columns or indexing throws.
			string[] cols = text.Split(';');
			
			int col = 0;
			ShopPackage item = new ShopPackage();
			item.generalTypeCode = this.ParseInt(cols[col++]);
			item.productId = this.ParseString(cols[col++]);
			item.clientKey = this.ParseInt(cols[col++]);
			item.marketType = this.ParseInt(cols[col++]);
			item.nameTextKey = this.ParseInt(cols[col++]);
			item.descriptionTextCode = this.ParseInt(cols[col++]);
			// Unlike the level-up and premium tables, this layout has description2TextCode and
			// iconImageCode but no popupImageCode.
			item.description2TextCode = this.ParseInt(cols[col++]);
			item.iconImageCode = this.ParseInt(cols[col++]);
			item.priceType = (eEquipType)(object)this.ParseEnum(cols[col++], typeof(eEquipType));
			item.price = this.ParseSingle(cols[col++]);
			item.limitedNum = this.ParseInt(cols[col++]);
			// Six product type and amount pairs follow in fixed order, type first.
			item.product1TypeCode = this.ParseInt(cols[col++]);
			item.product1Amount = this.ParseInt(cols[col++]);
			item.product2TypeCode = this.ParseInt(cols[col++]);
			item.product2Amount = this.ParseInt(cols[col++]);
			item.product3TypeCode = this.ParseInt(cols[col++]);
			item.product3Amount = this.ParseInt(cols[col++]);
			item.product4TypeCode = this.ParseInt(cols[col++]);
			item.product4Amount = this.ParseInt(cols[col++]);
			item.product5TypeCode = this.ParseInt(cols[col++]);
			item.product5Amount = this.ParseInt(cols[col++]);
			item.product6TypeCode = this.ParseInt(cols[col++]);
			item.product6Amount = this.ParseInt(cols[col++]);
			item.isShopShow = this.ParseBool(cols[col++]);
			container.Add(item);
		}
	}
}
