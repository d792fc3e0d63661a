namespace PelveBex.EvilOfDarkness.GameDatascript {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using UnityEngine;

	/// <summary>
	/// MainAI모델에 대한 외부 데이터 로더
	/// </summary>
	[System.Serializable]
	public sealed class MainAILoaderScsv : LoaderScsv {
		public delegate void ParseCallback( List<MainAI> container );
		private ParseCallback postCallback = null;


		public MainAILoaderScsv( ParseCallback postCallback ) {
			this.postCallback = postCallback;
		}


		protected override void Parse( string text ) {
			if ( string.IsNullOrEmpty( text ) == true ) {
				return;
			}

			string scriptText = text.Trim();
			string[] row = scriptText.Split( '\n' );
			List<MainAI> container = new List<MainAI>( row.Length );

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
		private void ParseRow( List<MainAI> container, string text ) {
			if ( string.IsNullOrEmpty( text ) == true ) {
				return;
			}

			string[] columns = text.Split( ';' );
			int GridListCount = 18;

			if ( columns.Length < GridListCount ) {
#if SF_EOD_DEBUG
				Debug.LogErrorFormat( "{0} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : {1}, [실제 탐지된 개수] : {2}\r\n[내용] : {3}", this.GetType().Name, GridListCount, columns.Length, text );
#endif
				return;
			}


			// 리플렉션 실행가보다 그리드별 실행문 입력이 훨씬 작음. 그리드 개수에 따라 큰 차이가 있게됨.
			int currentCursor = 0;
			int mainAiIndex = this.ParseInt( columns[currentCursor++] );
			int applyAi = this.ParseInt( columns[currentCursor++] );
			int applyRank = this.ParseInt( columns[currentCursor++] );
			int count = this.ParseInt( columns[currentCursor++] );
			int rate = this.ParseInt( columns[currentCursor++] );
			float applyCooltime = this.ParseSingle( columns[currentCursor++] );
			int selfStatus = this.ParseInt( columns[currentCursor++] );
			float judgeRange = this.ParseSingle( columns[currentCursor++] );
			int judgeTarget = this.ParseInt( columns[currentCursor++] );
			int judgeTargetSub = this.ParseInt( columns[currentCursor++] );
			int judgeType = this.ParseInt( columns[currentCursor++] );
			TableEnum.JudgeDataType judgeDataType = (TableEnum.JudgeDataType)this.ParseEnum( columns[currentCursor++], typeof( TableEnum.JudgeDataType ) );
			int judgeTypeSub = this.ParseInt( columns[currentCursor++] );
			int judgeTypeValue = this.ParseInt( columns[currentCursor++] );
			int judgeTargetStatus = this.ParseInt( columns[currentCursor++] );
			int judgeTargetProp = this.ParseInt( columns[currentCursor++] );
			int applyTargetType = this.ParseInt( columns[currentCursor++] );
			int applyTarget = this.ParseInt( columns[currentCursor++] );

			MainAI element = container.FirstOrDefault( ( target ) => { return ( target.mainAiIndex == mainAiIndex ) ? true : false; } );

			if ( element == null ) {
				element = new MainAI();
				element.mainAiIndex = mainAiIndex;

				container.Add( element );
			}

			if ( element.mainIndexList == null ) {
				element.mainIndexList = new List<MainAI.MainIndex>();
			}

			MainAI.MainIndex tmepMainIndex = element.mainIndexList.FirstOrDefault( ( target ) => { return ( target.applyAi == applyAi ) && ( target.applyRank == applyRank ) && ( target.count == count ) && ( target.rate == rate ) && ( target.applyCooltime == applyCooltime ) && ( target.selfStatus == selfStatus ) && ( target.judgeRange == judgeRange ) && ( target.judgeTarget == judgeTarget ) && ( target.judgeTargetSub == judgeTargetSub ) && ( target.judgeType == judgeType ) && ( target.judgeDataType == judgeDataType ) && ( target.judgeTypeSub == judgeTypeSub ) && ( target.judgeTypeValue == judgeTypeValue ) && ( target.judgeTargetStatus == judgeTargetStatus ) && ( target.judgeTargetProp == judgeTargetProp ) && ( target.applyTargetType == applyTargetType ) && ( target.applyTarget == applyTarget ) ? true : false; } );

			if ( tmepMainIndex == null ) {
				tmepMainIndex = new MainAI.MainIndex();
				tmepMainIndex.applyAi = applyAi;
				tmepMainIndex.applyRank = applyRank;
				tmepMainIndex.count = count;
				tmepMainIndex.rate = rate;
				tmepMainIndex.applyCooltime = applyCooltime;
				tmepMainIndex.selfStatus = selfStatus;
				tmepMainIndex.judgeRange = judgeRange;
				tmepMainIndex.judgeTarget = judgeTarget;
				tmepMainIndex.judgeTargetSub = judgeTargetSub;
				tmepMainIndex.judgeType = judgeType;
				tmepMainIndex.judgeDataType = judgeDataType;
				tmepMainIndex.judgeTypeSub = judgeTypeSub;
				tmepMainIndex.judgeTypeValue = judgeTypeValue;
				tmepMainIndex.judgeTargetStatus = judgeTargetStatus;
				tmepMainIndex.judgeTargetProp = judgeTargetProp;
				tmepMainIndex.applyTargetType = applyTargetType;
				tmepMainIndex.applyTarget = applyTarget;

				element.mainIndexList.Add( tmepMainIndex );
			}
		}
	}
}
