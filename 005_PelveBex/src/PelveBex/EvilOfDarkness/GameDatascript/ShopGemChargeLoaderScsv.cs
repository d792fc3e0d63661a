using System;
using System.Collections.Generic;
using UnityEngine;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	/// <summary>
	/// .\Scripts\Game\Datascript\Loader\ShopGemChargeLoaderScsv.cs
	/// 본 문서는 자동 생성된 문서이므로 임의로 수정 하시면 안됩니다.
	/// </summary>
	[Serializable()]
	public sealed class ShopGemChargeLoaderScsv : LoaderScsv
	{
		/// <summary>
		/// 파싱 후 컨테이너 전달 시 참조될 콜백 대리자 입니다.
		/// </summary>
		/// <param name='container'>파싱 된 컨테이너</param>
		public delegate void ParseCallback(List<ShopGemCharge> container);
		
		/// <summary>
		/// 파싱 후 콜백 대리자 멤버 변수 입니다.
		/// </summary>
		private ParseCallback postCallback = null;
		
		/// <summary>
		/// 생성자입니다.
		/// </summary>
		/// <param name='postCallback'>후 대리자</param>
		public ShopGemChargeLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}
		
		/// <summary>
		/// 텍스트 파싱 작업을 수행합니다.
		/// </summary>
		/// <param name='text'>텍스트</param>
		protected override void Parse(string text)
		{
			// Null or empty text returns before the callback, so the callback is never invoked and
			// receives no empty list.
			if (string.IsNullOrEmpty(text))
				return;
			
			// Trimming first drops trailing newlines, so the last row does not yield an empty
			// split entry; a CRLF row keeps its '\r' until the per-row Trim.
			string[] rows = text.Trim().Split('\n');
			// Capacity is the raw row count, an upper bound, because blank rows are skipped.
			List<ShopGemCharge> container = new List<ShopGemCharge>(rows.Length);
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
		private void ParseRow(List<ShopGemCharge> container, string text)
		{
			// Blank lines between rows are skipped rather than parsed.
			if (string.IsNullOrEmpty(text))
				return;
			
			// Columns are read by position; a row with fewer than 26 fields throws
			// IndexOutOfRangeException, and extra fields are ignored.
			string[] cols = text.Split(';');
			
			int col = 0;
			ShopGemCharge item = new ShopGemCharge();
			item.generalTypeCode = this.ParseInt(cols[col++]);
			item.productId = this.ParseString(cols[col++]);
			item.clientKey = this.ParseInt(cols[col++]);
			item.marketType = this.ParseInt(cols[col++]);
			item.nameTextKey = this.ParseInt(cols[col++]);
			item.descriptionTextCode = this.ParseInt(cols[col++]);
			item.description2TextCode = this.ParseInt(cols[col++]);
			item.iconImageCode = this.ParseInt(cols[col++]);
			item.popupImageCode = this.ParseInt(cols[col++]);
			// Price type reuses eEquipType; the boxed cast through object is needed because
			// ParseEnum's return value is unboxed here.
			item.priceType = (eEquipType)(object)this.ParseEnum(cols[col++], typeof(eEquipType));
			// Price is a float here, unlike the integer price of the gold and guild exchanges.
			item.price = this.ParseSingle(cols[col++]);
			item.chargeTypeCode = this.ParseInt(cols[col++]);
			item.chargeAmount = this.ParseInt(cols[col++]);
			item.addAmount = this.ParseInt(cols[col++]);
			item.bonus1TypeCode = this.ParseInt(cols[col++]);
			item.bonus1Amount = this.ParseInt(cols[col++]);
			item.bonus2TypeCode = this.ParseInt(cols[col++]);
			item.bonus2Amount = this.ParseInt(cols[col++]);
			item.bonus3TypeCode = this.ParseInt(cols[col++]);
			item.bonus3Amount = this.ParseInt(cols[col++]);
			item.bonus4TypeCode = this.ParseInt(cols[col++]);
			item.bonus4Amount = this.ParseInt(cols[col++]);
			item.bonus5TypeCode = this.ParseInt(cols[col++]);
			item.bonus5Amount = this.ParseInt(cols[col++]);
			// Column order must match the table exactly, since one shifted field misreads every
			// field after it.
			item.isPopupShow = this.ParseBool(cols[col++]);
			item.isShopShow = this.ParseBool(cols[col++]);
			container.Add(item);
		}
	}
}
