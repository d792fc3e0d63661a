namespace PelveBex.EvilOfDarkness.GameDatascript {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using UnityEngine;

	/// <summary>
	/// ItemTrans모델에 대한 외부 데이터 로더
	/// </summary>
	[System.Serializable]
	public sealed class ItemTransLoaderScsv : LoaderScsv {
		public delegate void ParseCallback( List<ItemTrans> container );
		private ParseCallback postCallback = null;


		public ItemTransLoaderScsv( ParseCallback postCallback ) {
			this.postCallback = postCallback;
		}


		protected override void Parse( string text ) {
			if ( string.IsNullOrEmpty( text ) == true ) {
				return;
			}

			string scriptText = text.Trim();
			string[] row = scriptText.Split( '\n' );
			List<ItemTrans> container = new List<ItemTrans>( row.Length );

			foreach ( string columns in row ) {
				ParseRow( container, columns.Trim() );
			}


			// We call back into the client code after parsing so they can post-process each of the
			// data objects if they wish.
			if ( this.postCallback != null ) {
				this.postCallback( container );
			}
		}

		/// <summary>
		/// 파싱된 스트링의 한줄(1행1열)을 읽어서 데이터를 파싱한다.
		/// </summary>
		/// <param name="container">파싱된 데이터를 추가할 컨테이너를 지정</param>
		/// <param name="text">파싱할 텍스트</param>
		private void ParseRow( List<ItemTrans> container, string text ) {
			if ( string.IsNullOrEmpty( text ) == true ) {
				return;
			}

			string[] columns = text.Split( ';' );
			int GridListCount = 6;

			if ( columns.Length < GridListCount ) {
#if SF_EOD_DEBUG
				Debug.LogErrorFormat( "{0} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : {1}, [실제 탐지된 개수] : {2}\r\n[내용] : {3}", this.GetType().Name, GridListCount, columns.Length, text );
#endif
				return;
			}


			// 리플렉션 실행가보다 그리드별 실행문 입력이 훨씬 작음. 그리드 개수에 따라 큰 차이가 있게됨.
			int currentCursor = 0;
			int transGroupId = this.ParseInt( columns[currentCursor++] );
			int transType = this.ParseInt( columns[currentCursor++] );
			int conItemId = this.ParseInt( columns[currentCursor++] );
			int itemCount = this.ParseInt( columns[currentCursor++] );
			int getRate = this.ParseInt( columns[currentCursor++] );
			int getRank = this.ParseInt( columns[currentCursor++] );

			ItemTrans element = container.FirstOrDefault( ( target ) => { return ( target.transGroupId == transGroupId ) ? true : false; } );

			if ( element == null ) {
				element = new ItemTrans();
				element.transGroupId = transGroupId;

				container.Add( element );
			}

			if ( element.varietyList == null ) {
				element.varietyList = new List<ItemTrans.Variety>();
			}

			//먼지 확률 테이블 리스트
			ItemTrans.Variety tmepVariety = element.varietyList.FirstOrDefault( ( target ) => { return ( target.transType == transType ) && ( target.conItemId == conItemId ) && ( target.itemCount == itemCount ) && ( target.getRate == getRate ) && ( target.getRank == getRank ) ? true : false; } );

			if ( tmepVariety == null ) {
				tmepVariety = new ItemTrans.Variety();
				tmepVariety.transType = transType;
				tmepVariety.conItemId = conItemId;
				tmepVariety.itemCount = itemCount;
				tmepVariety.getRate = getRate;
				tmepVariety.getRank = getRank;

				element.varietyList.Add( tmepVariety );
			}
		}
	}
}
