namespace PelveBex.EvilOfDarkness.GameDatascript {
	using static PelveBex.EvilOfDarkness.Define.Character;
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	/// <summary>
	/// Item모델에 대한 외부 데이터 로더
	/// </summary>
	[System.Serializable]
	public sealed class ItemLoaderScsv : LoaderScsv {
		public delegate void ParseCallback( List<Item> container );
		private ParseCallback postCallback = null;


		public ItemLoaderScsv( ParseCallback postCallback ) {
			this.postCallback = postCallback;
		}


		protected override void Parse( string text ) {
			if ( string.IsNullOrEmpty( text ) == true ) {
				return;
			}

			string scriptText = text.Trim();
			string[] row = scriptText.Split( '\n' );
			List<Item> container = new List<Item>( row.Length );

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
		private void ParseRow( List<Item> container, string text ) {
			if ( string.IsNullOrEmpty( text ) == true ) {
				return;
			}

			string[] columns = text.Split( ';' );
			int GridListCount = 52;

			if ( columns.Length < GridListCount ) {
#if SF_EOD_DEBUG
				Debug.LogErrorFormat( "{0} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : {1}, [실제 탐지된 개수] : {2}\r\n[내용] : {3}", this.GetType().Name, GridListCount, columns.Length, text );
#endif
				return;
			}


			// 리플렉션 실행가보다 그리드별 실행문 입력이 훨씬 작음. 그리드 개수에 따라 큰 차이가 있게됨.
			int currentCursor = 0;
			Item element = new Item();
			element.generalTypeCode = this.ParseInt( columns[currentCursor++] );
			element.nameTextKey = this.ParseInt( columns[currentCursor++] );
			element.descriptionTextCode = this.ParseInt( columns[currentCursor++] );
			element.equipable = this.ParseBool( columns[currentCursor++] );
			element.requiredClass = (eClass)this.ParseEnum( columns[currentCursor++], typeof( eClass ) );
			element.itemSetType = (global::eSetItemType)this.ParseEnum( columns[currentCursor++], typeof( global::eSetItemType ) );
			element.itemEnable = this.ParseInt( columns[currentCursor++] );
			element.needClass = this.ParseInt( columns[currentCursor++] );
			element.itemGrade = this.ParseInt( columns[currentCursor++] );
			element.grade = (Define.Item.eGrade)this.ParseEnum( columns[currentCursor++], typeof( Define.Item.eGrade ) );
			element.itemGroup = this.ParseInt( columns[currentCursor++] );
			element.itemDivision = (TableEnum.eItemDivision)this.ParseEnum( columns[currentCursor++], typeof( TableEnum.eItemDivision ) );
			element.weaponType = this.ParseInt( columns[currentCursor++] );
			element.equipType = (global::eEquipType)this.ParseEnum( columns[currentCursor++], typeof( global::eEquipType ) );
			element.equipSlot = this.ParseInt( columns[currentCursor++] );
			element.decompositionState = this.ParseBool( columns[currentCursor++] );
			element.decompositionCode = this.ParseInt( columns[currentCursor++] );
			element.upgradeEnable = this.ParseInt( columns[currentCursor++] );
			element.upgradeLimit = this.ParseInt( columns[currentCursor++] );
			element.requiredLevel = this.ParseInt( columns[currentCursor++] );
			element.optionDivision = this.ParseInt( columns[currentCursor++] );
			element.ibAttkPowConstant = this.ParseInt( columns[currentCursor++] );
			element.ibDfsPowConstant = this.ParseInt( columns[currentCursor++] );
			element.ibHpConstant = this.ParseInt( columns[currentCursor++] );
			element.ibStReg = this.ParseInt( columns[currentCursor++] );
			element.itemValue = this.ParseInt( columns[currentCursor++] );
			element.targetInventoryType = (TableEnum.eTargetInventoryType)this.ParseEnum( columns[currentCursor++], typeof( TableEnum.eTargetInventoryType ) );
			element.enableToSell = (global::eEnableToSellType)this.ParseEnum( columns[currentCursor++], typeof( global::eEnableToSellType ) );
			element.storeSalePrice = this.ParseInt( columns[currentCursor++] );
			element.storable = this.ParseBool( columns[currentCursor++] );
			element.stackType = (global::eStackType)this.ParseEnum( columns[currentCursor++], typeof( global::eStackType ) );
			element.stackLimitPerSlot = this.ParseInt( columns[currentCursor++] );
			element.possesionCountLimit = this.ParseInt( columns[currentCursor++] );
			element.itemStack = this.ParseInt( columns[currentCursor++] );
			element.consumable = this.ParseBool( columns[currentCursor++] );
			element.consumeUnit = this.ParseInt( columns[currentCursor++] );
			element.cooldownTime = this.ParseSingle( columns[currentCursor++] );
			element.skillLinkId = this.ParseInt( columns[currentCursor++] );
			element.randomOptionGroup = this.ParseLong( columns[currentCursor++] );
			element.randomOptionCount = this.ParseInt( columns[currentCursor++] );
			element.setGroupId = this.ParseInt( columns[currentCursor++] );
			element.fixedOptionGroup = this.ParseLong( columns[currentCursor++] );
			element.transGroupId = this.ParseInt( columns[currentCursor++] );
			element.socketCount = this.ParseInt( columns[currentCursor++] );
			element.iconImageCode = this.ParseInt( columns[currentCursor++] );
			element.partModelCode = this.ParseInt( columns[currentCursor++] );
			element.promotionItemCode = this.ParseInt( columns[currentCursor++] );
			element.fusionGroupId = this.ParseInt( columns[currentCursor++] );
			element.runeOptionGroupId = this.ParseInt( columns[currentCursor++] );
			element.occupationItemSettingLv = this.ParseInt( columns[currentCursor++] );
			element.lorvitorItem = this.ParseBool( columns[currentCursor++] );
			element.materialsGainRoot = this.ParseIntList( columns[currentCursor++] ); // 아이템 소재 파싱

			container.Add( element );
		}
	}
}
