namespace PelveBex.EvilOfDarkness.GameDatascript {
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	/// <summary>
	/// ItemSet모델에 대한 외부 데이터 로더
	/// </summary>
	[System.Serializable]
	public sealed class ItemSetLoaderScsv : LoaderScsv {
		public delegate void ParseCallback( List<ItemSet> container );
		private ParseCallback postCallback = null;


		public ItemSetLoaderScsv( ParseCallback postCallback ) {
			this.postCallback = postCallback;
		}


		protected override void Parse( string text ) {
			if ( string.IsNullOrEmpty( text ) == true ) {
				return;
			}

			string scriptText = text.Trim();
			string[] row = scriptText.Split( '\n' );
			List<ItemSet> container = new List<ItemSet>( row.Length );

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
		private void ParseRow( List<ItemSet> container, string text ) {
			if ( string.IsNullOrEmpty( text ) == true ) {
				return;
			}

			string[] columns = text.Split( ';' );
			int GridListCount = 12;

			if ( columns.Length < GridListCount ) {
#if SF_EOD_DEBUG
				Debug.LogErrorFormat( "{0} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : {1}, [실제 탐지된 개수] : {2}\r\n[내용] : {3}", this.GetType().Name, GridListCount, columns.Length, text );
#endif
				return;
			}


			// 리플렉션 실행가보다 그리드별 실행문 입력이 훨씬 작음. 그리드 개수에 따라 큰 차이가 있게됨.
			int currentCursor = 0;
			ItemSet element = new ItemSet();
			element.generalTypeCode = this.ParseInt( columns[currentCursor++] );
			element.setCount1 = this.ParseInt( columns[currentCursor++] );
			element.optionDivision1 = this.ParseInt( columns[currentCursor++] );
			element.optionValue1 = this.ParseInt( columns[currentCursor++] );
			element.setCount2 = this.ParseInt( columns[currentCursor++] );
			element.optionDivision2 = this.ParseInt( columns[currentCursor++] );
			element.optionValue2 = this.ParseInt( columns[currentCursor++] );
			element.setCount3 = this.ParseInt( columns[currentCursor++] );
			element.optionDivision3 = this.ParseInt( columns[currentCursor++] );
			element.optionValue3 = this.ParseInt( columns[currentCursor++] );
			element.nameTextKey = this.ParseInt( columns[currentCursor++] );
			element.iconImageCode = this.ParseInt( columns[currentCursor++] );

			container.Add( element );
		}
	}
}
