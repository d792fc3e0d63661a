using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using PelveBex.EvilOfDarkness.Data;

using PelveBex.EvilOfDarkness.Define;

using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;

using PelveBex.EvilOfDarkness.Protocol.Game;
using static PelveBex.EvilOfDarkness.Protocol.Game.BuyAdmission;
using static PelveBex.EvilOfDarkness.Protocol.Game.BuyGacha;
using static PelveBex.EvilOfDarkness.Protocol.Game.BuyGem;
using static PelveBex.EvilOfDarkness.Protocol.Game.BuyGold;
using static PelveBex.EvilOfDarkness.Protocol.Game.BuyPackage;
using static PelveBex.EvilOfDarkness.Protocol.Game.PurchaseAtGuildShop;

using PelveBex.EvilOfDarkness.Result;

using PelveBex.EvilOfDarkness.GameDatascript;

using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;
using Item = PelveBex.EvilOfDarkness.GameDatascript.Item;

public class EodUIGoodsShopItem : MonoBehaviour
{
	public UIButton buttonPurchase;

	public UILabel labelGoodsName;
	public UILabel labelGoodsInfoTop;
	public UILabel labelGoodsInfoBottom;
	public UILabel labelDateTime;
	public UILabel labelGoodsPrice;

	public UITexture textureGoodsIcon;
	public UITexture textureWorthIcon;

    public BoxCollider colliderBtnPurchase;
    
	public EodUIGoodsShopServiceEvent serviceEventObject;

	private EodUIGoodsShop.eGoodsType goodsType;
	private int productCode;
	
	private string packageName;
	private string orderNumber;
	private string productId;
	private string purchaseToken;

	private EodUIGoodsShop parent;

	private ShopBuyCount purchaseInfo = new ShopBuyCount();

	#region - Continent -
	private ShopAdmissionBuy shopAdmissionData = null;
	private BuyAdmissionEvent buyAdmissionEvent = null;
	private int totalAdmissionExchangeAmount = 0;
	#endregion

	#region - Gacha -
	private ShopGacha shopGachaData = null;
	private bool isFreeGachaEnable = false;
	private BuyGachaEvent buyGachaEvent = null;
	private IEnumerator gachaEnumerator;
	#endregion

	#region - Gem -
	private ShopGemCharge shopGemChargeData = null;
	private BuyGemEvent buyGemEvent = null;
	#endregion

	#region - Gold -
	private ShopGoldExchange shopGoldExchangeData = null;
	private BuyGoldEvent buyGoldEvent = null;
	private int totalGoldExchangeAmount = 0;
	#endregion

	#region - Guild -
	private ShopGuild shopGuildData = null;
	private PurchaseAtGuildShopEvent purchaseAtGuildShopEvent = null;
	#endregion

	#region - Package -
	private ShopPackage shopPackageData = null;
	private BuyPackageEvent buyPackageEvent = null;
	#endregion
	
	void Start ()
	{
	}
	
	void OnEnable()
	{
		if( goodsType == EodUIGoodsShop.eGoodsType.Equipment )
		{
			SetFreeGachaCount();
		}
		if( goodsType == EodUIGoodsShop.eGoodsType.Admission )
		{
			SetFreeAdmissionCount();
		}
	}
	
	private void Initialize()
	{
		InitializeText();
	}
	private void InitializeText()
	{
		labelDateTime.text = string.Empty;
	}

	public void SetEodUIGoodsShopItem<T>( EodUIGoodsShop parent, T shopData, EodUIGoodsShop.eGoodsType goodsType )
	{
		this.parent = parent;

		Initialize();
		
		switch( goodsType )
		{
		case EodUIGoodsShop.eGoodsType.Package:
			SetEodUIGoodsShopItem( shopData as ShopPackage );
			break;
		case EodUIGoodsShop.eGoodsType.Equipment:
			SetEodUIGoodsShopItem( shopData as ShopGacha );
			break;
		case EodUIGoodsShop.eGoodsType.Runestone:
			SetEodUIGoodsShopItem( shopData as ShopGacha );
			break;
		case EodUIGoodsShop.eGoodsType.Gem:
			SetEodUIGoodsShopItem( shopData as ShopGemCharge );
			break;
		case EodUIGoodsShop.eGoodsType.Gold:
			SetEodUIGoodsShopItem( shopData as ShopGoldExchange );
			break;
		case EodUIGoodsShop.eGoodsType.Admission:
			SetEodUIGoodsShopItem( shopData as ShopAdmissionBuy );
			break;
		case EodUIGoodsShop.eGoodsType.Ruby:
			SetEodUIGoodsShopItem( shopData as ShopGacha );
			break;
		case EodUIGoodsShop.eGoodsType.Other:
			SetEodUIGoodsShopItem( shopData as ShopGacha );
			break;
		case EodUIGoodsShop.eGoodsType.GuildCoin:
			SetEodUIGoodsShopItem( shopData as ShopGuild );
			break;
		}
	}

	public void SetPurchaseCount( int generalTypeCode, ShopBuyCount purchaseInfo )
	{
		if( productCode != generalTypeCode )
		{
			return;
		}
		
		this.purchaseInfo = purchaseInfo;
		
		if( goodsType == EodUIGoodsShop.eGoodsType.Equipment )
		{
			SetFreeGachaCount();
		}
		if( goodsType == EodUIGoodsShop.eGoodsType.Admission )
		{
			SetFreeAdmissionCount();
		}
		if( goodsType == EodUIGoodsShop.eGoodsType.Package )
		{
			if( shopPackageData.limitedNum > 0 )
			{
				string tempText = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( shopPackageData.description2TextCode );
				SetGoodsInfoBottom( string.Format( tempText, shopPackageData.limitedNum - purchaseInfo.count, shopPackageData.limitedNum ) );
			}
			else
			{
				SetGoodsInfoBottom( string.Empty );
			}
		}
	}
	
	private void SetCommonGoodsSlot( int nameKey, int iconImageCode, eEquipType priceType, int price )
	{
		SetGoodsName( nameKey );
		SetGoodsImage( iconImageCode );
		SetWorthImage( priceType );
		SetPriceValue( price );
	}
	
	private void SetGoodsName( int nameKey )
	{
		labelGoodsName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( nameKey );
	}
	
	private void SetGoodsImage( int iconImageCode )
	{
		Texture texture = EodUIBase.GetTexture( iconImageCode );
		if( texture == null )
		{
			return;
		}
		
		textureGoodsIcon.mainTexture = texture;
	}
	private void SetWorthImage( eEquipType priceType )
	{
		Item itemData = EodGameDatascriptManager.Get.ItemTable.GetItemType( priceType );
		if( itemData != null )
		{
			Texture texture = EodUIBase.GetTexture( itemData );
			if( texture == null )
			{
				return;
			}
			
			textureWorthIcon.mainTexture = texture;
		}
	}
	private void SetPriceValue( int price )
	{
		labelGoodsPrice.text = string.Format( "{0:#,##0}", price );
	}
	
	private void SetGoodsInfoTop( string text )
	{
		labelGoodsInfoTop.text = text;
	}
	private void SetGoodsInfoBottom( string text )
	{
		labelGoodsInfoBottom.text = text;
	}

	public ShopAdmissionBuy ShopAdmissionData
	{
		get
		{
			return shopAdmissionData;
		}
	}
	//입장권
	private void SetEodUIGoodsShopItem( ShopAdmissionBuy shopData )
	{
		this.shopAdmissionData = shopData;
		this.productCode = shopData.generalTypeCode;
		this.goodsType = EodUIGoodsShop.eGoodsType.Admission;
		
		SetCommonGoodsSlot( shopData.nameTextKey, shopData.iconImageCode, shopData.priceType, shopData.price );
		SetGoodsInfoTop( EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( shopData.descriptionTextCode ) );
		SetGoodsInfoBottom( EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( shopData.description2TextCode ) );
		
		SetAdmissionServiceEvent();
		
		EventDelegate.Add( buttonPurchase.onClick, OnClickPurchaseAdmission );
		
		SetFreeAdmissionCount();
	}
	
	public void CheckFreeAdmissionEnable()
	{
		if( shopAdmissionData.freeGachaMaxCount > 0 )
		{
			if( purchaseInfo.count > 0 )
			{
				DateTime delayTime = purchaseInfo.purchasedDateTime.AddSeconds( shopAdmissionData.freeGachaDelayTime );
				TimeSpan delayTimeValue = delayTime.Subtract( EodGameManager.Get.ServerdateTime );
				
				if( 0 >= delayTimeValue.TotalSeconds )
				{
					isFreeGachaEnable = true;
				}
				else
				{
					isFreeGachaEnable = false;
				}
				
				if( purchaseInfo.count == shopAdmissionData.freeGachaMaxCount )
				{
					isFreeGachaEnable = false;
				}
			}
			else
			{
				isFreeGachaEnable = true;
			}
		}
	}
	private void SetFreeAdmissionCount()
	{
		this.isFreeGachaEnable = false;
		
		if( shopAdmissionData.freeGachaMaxCount > 0 )
		{
			string tempString = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21252 ) + string.Format( "({0}/{1})", shopAdmissionData.freeGachaMaxCount - purchaseInfo.count, shopAdmissionData.freeGachaMaxCount );
			SetGoodsInfoBottom( tempString );
			
			if( purchaseInfo.count > 0 )
			{
				labelGoodsPrice.text = string.Format( "{0:#,##0}", shopAdmissionData.price );
				
				if( parent.toogleGoods[ ( int )EodUIGoodsShop.eGoodsType.Admission ].value )
				{
					StartCoroutine( FreeAdmissionTimeUpdate() );
				}
			}
			else
			{
				labelGoodsPrice.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21252 );
				
				this.isFreeGachaEnable = true;
			}
		}
	}

	private IEnumerator FreeAdmissionTimeUpdate()
	{
		this.isFreeGachaEnable = false;
		
		DateTime delayTime = purchaseInfo.purchasedDateTime.AddSeconds( shopAdmissionData.freeGachaDelayTime );
		
		int hours = delayTime.Subtract( EodGameManager.Get.ServerdateTime ).Hours;
		int minutes = delayTime.Subtract( EodGameManager.Get.ServerdateTime ).Minutes;
		int seconds = delayTime.Subtract( EodGameManager.Get.ServerdateTime ).Seconds;
		
		hours = 0 < hours ? hours : 0;
		minutes = 0 < minutes ? minutes : 0;
		seconds = 0 < seconds ? seconds : 0;
		
		labelDateTime.text = string.Format( " {0:0#} : {1:0#} : {2:0#} ", hours, minutes, seconds ) + EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21253 );//후
		
		if( hours + minutes + seconds == 0 )
		{
			labelDateTime.text = string.Empty;
			
			if( shopAdmissionData.freeGachaMaxCount - purchaseInfo.count != 0 )
			{
				labelGoodsPrice.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21252 );// 무료
				this.isFreeGachaEnable = true;
			}
			yield break;
		}
		
		if( shopAdmissionData.freeGachaMaxCount > 1 && shopAdmissionData.freeGachaMaxCount - purchaseInfo.count == 0 )
		{
			labelDateTime.text = string.Empty;
			this.isFreeGachaEnable = false;
			yield break;
		}
		
		yield return new WaitForSeconds(1);
		
		yield return FreeAdmissionTimeUpdate();
	}
	
	private void SetAdmissionServiceEvent()
	{
		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );
		
		totalAdmissionExchangeAmount = shopAdmissionData.exchageAmount;
		
		PelveBex.EvilOfDarkness.Data.GameServiceData gameServiceData = characterInfo.gameServiceInfo.FindEvent( eGameServiceEventType.AdmissionExchage );
		if( gameServiceData != null )
		{
			double parameter = 1 + PelveBex.MathUtility.PercentToRatio( gameServiceData.parameter );
			int value = ( int )( shopAdmissionData.exchageAmount * parameter );
			
			totalAdmissionExchangeAmount = value;
			
			serviceEventObject.SetEodUIGoodsShopServiceEvent( EodUIGoodsShopServiceEvent.eShopEventType.Extra, gameServiceData.eventType, gameServiceData.parameter, value );
		}
		
		PelveBex.EvilOfDarkness.Data.GameServiceData gameServiceData2 = characterInfo.gameServiceInfo.FindEvent( eGameServiceEventType.AdmissionBuy );
		if( gameServiceData2 != null )
		{
			double parameter = 1 - PelveBex.MathUtility.PercentToRatio( gameServiceData2.parameter );
			int value = ( int )( shopAdmissionData.price * parameter );
			
			serviceEventObject.SetEodUIGoodsShopServiceEvent( EodUIGoodsShopServiceEvent.eShopEventType.Sale, gameServiceData2.eventType, gameServiceData2.parameter, value );
		}
	}
	public void OnClickPurchaseAdmission()
	{
		#if LOG_ALL
		Debug.LogFormat( "[Client] EodUIGoodsShopItem->OnClickPurchaseAdmission()" );
		#endif
		
		if( UnityEngine.Input.touchCount > 1 )
		{
			return;
		}
		
		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );
		
		PelveBex.EvilOfDarkness.Data.GameServiceData gameServiceData = characterInfo.gameServiceInfo.FindEvent( eGameServiceEventType.AdmissionExchage );
		int tempValue = shopAdmissionData.exchageAmount;
		if( gameServiceData != null )
		{
			double parameter = 1 + PelveBex.MathUtility.PercentToRatio( gameServiceData.parameter );
			int value = ( int )( shopAdmissionData.exchageAmount * parameter );
			
			tempValue = value;
		}
		
		string tempString = string.Format( "[FF8C00]열쇠 {0:#,##0}개[-]", tempValue );
		EodStateManager.Get.InState( eStatePosition.OkMessageButton );
		string message = tempString + EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 208 );
		EodUISystemMessage.Get.SetText( EodUISystemMessage.eState.OKCancel, message, CheckMessagePurchaseAdmission );
	}
	private void CheckMessagePurchaseAdmission()
	{
		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );
		
		int ownCount = characterInfo.GetWorthesItemCount( shopAdmissionData.priceType );
		
		PelveBex.EvilOfDarkness.Data.GameServiceData gameServiceData = characterInfo.gameServiceInfo.FindEvent( eGameServiceEventType.AdmissionBuy );
		int tempPrice = shopAdmissionData.price;
		if( gameServiceData != null )//할인
		{
			double parameter = 1 - PelveBex.MathUtility.PercentToRatio( gameServiceData.parameter );
			int value = ( int )( shopAdmissionData.price * parameter );
			tempPrice = value;
		}
		
		if( ownCount < tempPrice && isFreeGachaEnable == false )
		{
			Item itemData = EodGameDatascriptManager.Get.ItemTable.GetItemType( shopAdmissionData.priceType );
			if( itemData != null )
			{
				EodStateManager.Get.InState( eStatePosition.OkMessageButton );
				
				string message = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( itemData.nameTextKey ) + EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 210 );// %s이(가) 부족합니다.
				EodUISystemMessage.Get.SetText( EodUISystemMessage.eState.OK, message );
			}

			return;
		}
		
		Item keyItemData = EodGameDatascriptManager.Get.ItemTable.GetItemType( eEquipType.Key );
		if( keyItemData != null )
		{
			bool isOverFlow = characterInfo.CheckItemStackOverFlow( keyItemData, totalAdmissionExchangeAmount );
			if( isOverFlow == true )
			{
				EodStateManager.Get.InState( eStatePosition.OkMessageButton );
				string message = string.Format( EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 362 ), EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( keyItemData.nameTextKey ) );// %s이(가) 가득차서 구매 아이템을 획득하지 못했습니다. 보유 재화를 사용해주세요.
				EodUISystemMessage.Get.SetText( EodUISystemMessage.eState.OK, message );
				return;
			}
		}
		
		SendNetworkEventBuyAdmission();
	}
	
	private void SendNetworkEventBuyAdmission()
	{
		#if LOG_ALL
		Debug.LogFormat( "[Client] EodUIGoodsShopItem->SendNetworkEventBuyAdmission()" );
		#endif
		
		EodUIManager.Get.CreateWaitingUI( true, true, true );
		
		buyAdmissionEvent = EodNetworkManager.Get.GetEventHandlerTest<BuyAdmissionEvent>( eProtocolCode.BuyAdmissionEvent );
		buyAdmissionEvent.OnTransfer = OnTransferBuyAdmission;
		buyAdmissionEvent.OnComplete = OnCompleteBuyAdmission;
		
		buyAdmissionEvent.Transfer();
	}
	private void OnTransferBuyAdmission( PelveBex.EvilOfDarkness.Protocol.Game.BuyAdmission.Request request )
	{
		#if LOG_ALL
		Debug.LogFormat( "[Client] EodUIGoodsShopItem->OnTransferBuyAdmission()" );
		#endif
        
        CAutoLoginAccount AccoutConfig = new CAutoLoginAccount();
		if ( EodRegistManager.Get.LoadReg_Class( EodRegistManager.ERegID.eAutoLoginAccount, AccoutConfig, PelveBex.EvilOfDarkness.Define.Character.eClass.INVALID ) )
		{
            request.authenticationNumber = ulong.Parse( AccoutConfig.strAutoLoginNumber );
            
			CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );
			if( characterInfo != null )
			{
				request.characterId = characterInfo.CharacterID;
				request.productGTC = productCode;
				request.isFreeRequest = IsFreeGachaEnable;
			}
		}
		else
		{
            #if LOG_ERROR
            Debug.LogError( "[Client] EodUIGoodsShopItem->OnTransferBuyAdmission() - !!!AutoLoginAccount!!!" );
            #endif                
		}
	}
	private void OnCompleteBuyAdmission( int result, PelveBex.EvilOfDarkness.Protocol.Game.BuyAdmission.Response response )
	{
		#if LOG_ALL
		Debug.LogFormat( "[Client] EodUIGoodsShopItem->OnCompleteBuyAdmission()" );
		#endif
		
		EodUIManager.Get.RemoveWaitingUI();
		
		switch( result )
		{
		case 0:
			{
				if( response != null )
				{
					EodGameManager.Get.ServerdateTime = response.nowTime;
					
					CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );
					
					PelveBex.EvilOfDarkness.Data.GameServiceData gameServiceData = characterInfo.gameServiceInfo.FindEvent( eGameServiceEventType.AdmissionExchage );
					int tempAmount = shopAdmissionData.exchageAmount;
					if( gameServiceData != null )
					{
						double parameter = 1 + PelveBex.MathUtility.PercentToRatio( gameServiceData.parameter );
						int value = ( int )( shopAdmissionData.exchageAmount * parameter );
						
						tempAmount = value;
					}
					
                    #region - calc : Ruby Shop Evnet -
                    bool is15RubyPurchase = isFreeGachaEnable;
                    #endregion

					characterInfo.AddWorthesItemCount( eEquipType.Key, tempAmount, false );
					
					PelveBex.EvilOfDarkness.Data.GameServiceData gameServiceData2 = characterInfo.gameServiceInfo.FindEvent( eGameServiceEventType.AdmissionBuy );
					int tempPrice = shopAdmissionData.price;
					if( gameServiceData2 != null )//할인
					{
						double parameter = 1 - PelveBex.MathUtility.PercentToRatio( gameServiceData2.parameter );
						int value = ( int )( shopAdmissionData.price * parameter );
						
						tempPrice = value;
					}
					
					if( isFreeGachaEnable == false )
					{
						characterInfo.AddWorthesItemCount( shopAdmissionData.priceType, -tempPrice, false );
					}
					
					#region - Success Popup -
					Dictionary<int, int> getDictionary = new Dictionary<int, int>();
					
					if( shopAdmissionData.exchageTypeCode != 0 )
					{
						getDictionary.Add( shopAdmissionData.exchageTypeCode, tempAmount );
					}

					EodUIGoodsShopReceivePopup tempPopup = EodUIManager.Get.GenerateUIUnit( "GoodsShopReceivePopup" ) as EodUIGoodsShopReceivePopup;
					if( tempPopup != null )
					{
						EodStateManager.Get.InState( eStatePosition.GoodsShopReceivePopup );
						
						tempPopup.SetVisible( true );
						tempPopup.SetEodUIGoodsShopReceivePopup( getDictionary, EodUIGoodsShopReceivePopup.eGoodsType.Worth );
					}
					#endregion
					
					if( response.shopBuyCount != null )
					{
						if( shopAdmissionData.freeGachaMaxCount > 0 )
						{
							EodDataManager.Get.freeAdmissionRecord = response.shopBuyCount;
						}
						
						this.purchaseInfo = response.shopBuyCount;
					}
					
					SetFreeAdmissionCount();
					
					EodUILobby uiLobby = EodUIManager.Get.GetUIUnit( "Lobby" ) as EodUILobby;
					if( uiLobby != null )
					{
						uiLobby.UpdateGoodsTween();
					}
					
					if( parent != null )
					{
						parent.RefreshNoticeMark();
					}
					
                    int price = shopAdmissionData.price;
                    int characterLevel = ( int )characterInfo.Level;
                    int guardianLevel = ( int )characterInfo.GuardianLevel;
                    
					if( shopAdmissionData.priceType == eEquipType.Gem && is15RubyPurchase == false )
					{
						AnalyticsManager.Instance.LogGemToKey( price, characterLevel, guardianLevel );
					}
				}
				else
				{
					#if LOG_ERROR
					Debug.LogError( "[Client] EodUIGoodsShopItem->OnCompleteBuyAdmission() - response is null" );
					#endif
				}
			}
			break;

		case 3103:
			{
				EodStateManager.Get.InState( eStatePosition.OkMessageButton );
				string message = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 415 );//구매 정보를 가져오지 못했습니다.
				EodUISystemMessage.Get.SetText( EodUISystemMessage.eState.OK, message, parent.SendNetworkEventGetShopBuyCounts );
			}
			break;
		
		default:
			{
				#if LOG_ERROR
				if( PelveBex.EvilOfDarkness.Result.Common.IsValid( result ) )
				{
					Debug.LogFormat( "[Client] EodUIGoodsShopItem->OnCompleteBuyAdmission() - result = {0}", result );
				}
				#endif
			}
			break;
		}
	}
	
	public bool IsFreeGachaEnable
	{
		get
		{
			return isFreeGachaEnable;
		}
	}
	
	public ShopGacha ShopGachaData
	{
		get
		{
			return shopGachaData;
		}
	}
	//뽑기
	private void SetEodUIGoodsShopItem( ShopGacha shopData )
	{
		shopGachaData = shopData;
		productCode = shopData.generalTypeCode;
		goodsType = EodUIGoodsShop.eGoodsType.Equipment;
		
		SetCommonGoodsSlot( shopData.nameTextKey, shopData.iconImageCode, shopData.priceType, shopData.price );
		SetGoodsInfoTop( EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( shopData.descriptionTextCode ) );
		SetGoodsInfoBottom( EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( shopData.description2TextCode ) );
		
		EventDelegate.Add( buttonPurchase.onClick, OnClickPurchaseGacha );
	}
	
	public void CheckFreeGachaEnable()
	{
		if( shopGachaData.freeGachaMaxCount > 0 )
		{
			if( purchaseInfo.count > 0 )
			{
				DateTime delayTime = purchaseInfo.purchasedDateTime.AddSeconds( shopGachaData.freeGachaDelayTime );
				TimeSpan delayTimeValue = delayTime.Subtract( EodGameManager.Get.ServerdateTime );
				
				if( 0 >= delayTimeValue.TotalSeconds )
				{
					isFreeGachaEnable = true;
				}
				else
				{
					isFreeGachaEnable = false;
				}
				
				if( purchaseInfo.count == ShopGachaData.freeGachaMaxCount )
				{
					isFreeGachaEnable = false;
				}
			}
			else
			{
				isFreeGachaEnable = true;
			}
		}
	}
	public void SetFreeGachaCount()
	{
		#if LOG_UI
		Debug.LogFormat( "[Client] EodUIGoodsShopItem->SetFreeGachaCount() > " );
		#endif
		
		bool isActive = parent.toogleGoods[ ( int )EodUIGoodsShop.eGoodsType.Equipment ].value;
		if( false == isActive )
		{
			return;
		}
		
		isFreeGachaEnable = false;
		
		labelDateTime.text = string.Empty;
		
		if( ShopGachaData.freeGachaMaxCount > 0 )
		{
			labelGoodsPrice.text = string.Format("{0:#,##0}", shopGachaData.price);
			labelGoodsInfoBottom.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21252 ) + string.Format( "({0}/{1})", shopGachaData.freeGachaMaxCount - purchaseInfo.count, shopGachaData.freeGachaMaxCount );
		}
		
		if( ShopGachaData.freeGachaMaxCount == 5 )
		{
			DateTime delayTime = purchaseInfo.purchasedDateTime.AddSeconds( shopGachaData.freeGachaDelayTime );
			
			int hours = delayTime.Subtract( EodGameManager.Get.ServerdateTime ).Hours;
			int minutes = delayTime.Subtract( EodGameManager.Get.ServerdateTime ).Minutes;
			int seconds = delayTime.Subtract( EodGameManager.Get.ServerdateTime ).Seconds;
			
			hours = 0 < hours ? hours : 0;
			minutes = 0 < minutes ? minutes : 0;
			seconds = 0 < seconds ? seconds : 0;
			
			if( 0 != hours + minutes + seconds && shopGachaData.freeGachaMaxCount - purchaseInfo.count != 0 && purchaseInfo.count > 0 )
			{
				if( gachaEnumerator != null )
				{
					StopCoroutine( gachaEnumerator );
					gachaEnumerator = null;
				}
				gachaEnumerator = FreeGachaTimeUpdate();
				StartCoroutine( gachaEnumerator );
			}
			else
			{
				labelGoodsPrice.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21252 );
				isFreeGachaEnable = true;
				
				if( shopGachaData.freeGachaMaxCount - purchaseInfo.count == 0 )
				{
					labelGoodsPrice.text = shopGachaData.price.ToString("#,##0");
					labelDateTime.text = string.Empty;
					isFreeGachaEnable = false;
				}
			}
		}
		
		if( ShopGachaData.freeGachaMaxCount == 1 )
		{
			if( ShopGachaData.freeGachaMaxCount - purchaseInfo.count == 0 )
			{
				if( gachaEnumerator != null )
				{
					StopCoroutine( gachaEnumerator );
					gachaEnumerator = null;
				}
				gachaEnumerator = FreeGachaTimeUpdate();
				StartCoroutine( gachaEnumerator );
			}
			else
			{
				labelGoodsPrice.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21252 );
				isFreeGachaEnable = true;
			}
		}
	}
	private IEnumerator FreeGachaTimeUpdate()
	{
		isFreeGachaEnable = false;
		
		DateTime delayTime = purchaseInfo.purchasedDateTime.AddSeconds( shopGachaData.freeGachaDelayTime );
		
		int hours = delayTime.Subtract( EodGameManager.Get.ServerdateTime ).Hours;
		int minutes = delayTime.Subtract( EodGameManager.Get.ServerdateTime ).Minutes;
		int seconds = delayTime.Subtract( EodGameManager.Get.ServerdateTime ).Seconds;
		
		if(shopGachaData.freeGachaMaxCount == 1)
		{
			EodDataManager.Get.specialGachaRecord.purchasedDateTime = purchaseInfo.purchasedDateTime;
		}

		hours = 0 < hours ? hours : 0;
		minutes = 0 < minutes ? minutes : 0;
		seconds = 0 < seconds ? seconds : 0;
		
		labelDateTime.text = string.Format( " {0:0#} : {1:0#} : {2:0#} ", hours, minutes, seconds ) + EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21253 );//후
		
		if( hours + minutes + seconds == 0 )
		{
			labelDateTime.text = string.Empty;
			
			parent.IsGetShopBuyCountsComplete = true;
			if( parent.IsGetShopBuyCountsComplete == true )
			{
				parent.SendNetworkEventGetShopBuyCounts();
			}
			
			EodUIManager.Get.RemoveWaitingUI();

			yield break;
		}
		
		yield return new WaitForSeconds(1);
		
		gachaEnumerator = FreeGachaTimeUpdate();
		StartCoroutine( gachaEnumerator );
	}
	public void OnClickPurchaseGacha()
	{
		if( UnityEngine.Input.touchCount > 1 )
		{
			return;
		}
		
		EodStateManager.Get.InState( eStatePosition.OkMessageButton );
		string message = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( shopGachaData.nameTextKey ).Replace( "\n", string.Empty ) + EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 208 );
		EodUISystemMessage.Get.SetText( EodUISystemMessage.eState.OKCancel, message, CheckMessagePurchaseGacha );
	}
	private void CheckMessagePurchaseGacha()
	{
		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );
		
		int ownCount = characterInfo.GetWorthesItemCount( shopGachaData.priceType );
		
		if( ownCount < shopGachaData.price && isFreeGachaEnable == false )
		{
			Item itemData = EodGameDatascriptManager.Get.ItemTable.GetItemType( shopGachaData.priceType );
			if( itemData != null )
			{
				EodStateManager.Get.InState( eStatePosition.OkMessageButton );
				
				string message = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( itemData.nameTextKey ) + EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 210 );// %s이(가) 부족합니다.
				EodUISystemMessage.Get.SetText( EodUISystemMessage.eState.OK, message );
			}
			return;
		}
		
		SendNetworkEventBuyGacha();
	}
	
	private void SendNetworkEventBuyGacha()
	{
		#if LOG_ALL
		Debug.LogFormat( "[Client] EodUIGoodsShopItem->SendNetworkEventBuyGacha()" );
		#endif
		
		EodUIManager.Get.CreateWaitingUI( true, true, true );
		
		buyGachaEvent = EodNetworkManager.Get.GetEventHandlerTest<BuyGachaEvent>( eProtocolCode.BuyGachaEvent );
		buyGachaEvent.OnTransfer = OnTransferBuyGacha;
		buyGachaEvent.OnComplete = OnCompleteBuyGacha;
		
		buyGachaEvent.Transfer();
	}
	private void OnTransferBuyGacha( PelveBex.EvilOfDarkness.Protocol.Game.BuyGacha.Request request )
	{
		#if LOG_ALL
		Debug.LogFormat( "[Client] EodUIGoodsShopItem->OnTransferBuyGacha()" );
		#endif
        
        CAutoLoginAccount AccoutConfig = new CAutoLoginAccount();
		if ( EodRegistManager.Get.LoadReg_Class( EodRegistManager.ERegID.eAutoLoginAccount, AccoutConfig, PelveBex.EvilOfDarkness.Define.Character.eClass.INVALID ) )
		{
            request.authenticationNumber = ulong.Parse( AccoutConfig.strAutoLoginNumber );
			
			CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );
			if( characterInfo != null )
			{
				request.characterId = characterInfo.CharacterID;
				request.productCode = productCode;
				request.onceMore = false;
				request.isFreeRequest = isFreeGachaEnable;
			}
		}
		else
		{
            #if LOG_ERROR
            Debug.LogError( "[Client] EodUIGoodsShopItem->OnTransferBuyGacha() - !!!AutoLoginAccount!!!" );
            #endif                
		}
	}
	private void OnCompleteBuyGacha( int result, PelveBex.EvilOfDarkness.Protocol.Game.BuyGacha.Response response )
	{
		#if LOG_ALL
		Debug.LogFormat( "[Client] EodUIGoodsShopItem->OnCompleteBuyGacha()" );
		#endif
		
		EodUIManager.Get.RemoveWaitingUI();
		
		switch( result )
		{
		case 0:
			{
				if( response != null )
				{
					EodGameManager.Get.ServerdateTime = response.nowTime;
					
					CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );
					
					if( shopGachaData.freeGachaMaxCount > 0 )
					{
						if( isFreeGachaEnable == false )
						{
							characterInfo.AddWorthesItemCount( shopGachaData.priceType, -shopGachaData.price, false );
						}
						else
						{
							EodQuestManager.Get.SetState( eQuestKindType.ParticularGoodsPurchase, EodQuestEvent.eQuestState.Completed );
						}
					}
					else
					{
						characterInfo.AddWorthesItemCount( shopGachaData.priceType, -shopGachaData.price, false );
					}
					
					bool is15RuyPurchase = isFreeGachaEnable;
					
					EodUILobby uiLobby = EodUIManager.Get.GetUIUnit( "Lobby" ) as EodUILobby;
					if( uiLobby != null )
					{
						uiLobby.UpdateGoodsTween();
					}
					
					if( response.shopBuyCount != null )
					{
						if( shopGachaData.freeGachaMaxCount == 5 )
						{
							EodDataManager.Get.normalGachaRecord = response.shopBuyCount;
						}
						if(shopGachaData.freeGachaMaxCount == 1)
						{
							EodDataManager.Get.specialGachaRecord = response.shopBuyCount;
						}

						this.purchaseInfo = response.shopBuyCount;
					}

					SetFreeGachaCount();
					
					//result popup
					if( shopGachaData.shopGachaResultType == eShopGachaResultType.Popup )
					{
						Dictionary<int, int> getDictionary = new Dictionary<int, int>();
						
						if( response.worthes != null )
						{
							foreach( Worth iter in response.worthes )
							{
								getDictionary.Add( iter.worthCode, iter.amount );
								
								characterInfo.AddWorthesItemCount( iter.worthCode, iter.amount, false );
							}
						}
						
						EodUIGoodsShopReceivePopup tempPopup = EodUIManager.Get.GenerateUIUnit( "GoodsShopReceivePopup" ) as EodUIGoodsShopReceivePopup;
						if( tempPopup != null )
						{
							EodStateManager.Get.InState( eStatePosition.GoodsShopReceivePopup );
							
							tempPopup.SetVisible( true );
							tempPopup.SetEodUIGoodsShopReceivePopup( getDictionary, EodUIGoodsShopReceivePopup.eGoodsType.None );
						}
					}
					//result gacha popup
					else if( shopGachaData.shopGachaResultType == eShopGachaResultType.Gacha )
					{
						if( response.bonusEquipmentItems != null &&
						    response.equipmentItems != null && response.equipmentItems.Length > 0 )
						{
							List<EquipmentItem> tempList = response.equipmentItems.ToList();
							tempList.InsertRange( tempList.Count, response.bonusEquipmentItems );
							
							response.equipmentItems = tempList.ToArray();
						}
						
						if( response.bonusWorthes != null &&
						    response.worthes != null && response.worthes.Length > 0 )
						{
							List<Worth> tempList = response.worthes.ToList();
							tempList.InsertRange( tempList.Count, response.bonusWorthes );
							
							response.worthes = tempList.ToArray();
						}
						
						EodUIGoodsShopGachaResultPopup tempPopup = EodUIManager.Get.GenerateUIUnit( "GoodsShopGachaResultPopup" ) as EodUIGoodsShopGachaResultPopup;
						if( tempPopup != null )
						{
							EodStateManager.Get.InState( eStatePosition.GoodsShopGachaResultPopup );
							
							tempPopup.SetVisible( true );
							tempPopup.SetEodUIGoodsShopGachaResultPopup( response.equipmentItems, response.worthes, shopGachaData );
						}
					}
					
					characterInfo.noticeStateInfo.SetNotice( response.playerNotice, response.playerCharacterNotice );
					characterInfo.noticeStateInfo.UpdateLobbyNotice();
					
					if( parent != null )
					{
						parent.RefreshNoticeMark();
					}
					
					int price = shopGachaData.price;
					int earnedRuby = shopGachaData.price;
					int characterLevel = ( int )characterInfo.Level;
					int guardianLevel = ( int )characterInfo.GuardianLevel;
					
					if( false == is15RuyPurchase )
					{
						if( shopGachaData.shopGachaDisplayType == eShopGachaDisplayType.Equipment )
						{
							if( shopGachaData.priceType == eEquipType.Gem )
							{
								AnalyticsManager.Instance.LogGemToItem( earnedRuby, characterLevel, guardianLevel );
							}
							else if( shopGachaData.priceType == eEquipType.Gold )
							{
								AnalyticsManager.Instance.LogGoldToItem( price, characterLevel, guardianLevel );
							}
						}
						else if( shopGachaData.shopGachaDisplayType == eShopGachaDisplayType.RuneStone )
						{
							if( shopGachaData.priceType == eEquipType.Gem )
							{
								AnalyticsManager.Instance.LogGemToRune( earnedRuby, characterLevel, guardianLevel );
							}
							else if( shopGachaData.priceType == eEquipType.Gold )
							{
								AnalyticsManager.Instance.LogGoldToRune( price, characterLevel, guardianLevel );
							}
						}
						
						if( shopGachaData.priceType == eEquipType.Ruby )
						{
							AnalyticsManager.Instance.LogUseRuby( characterInfo.ClassType.ToString(), EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( shopGachaData.nameTextKey ), shopGachaData.price );
						}
					}
					
					if(ShopGachaData.gachaType == eGachaType.Special)
					{
						AnalyticsManager.Instance.LogGemToSubname( ShopGachaData.price, characterLevel, guardianLevel );
					}
				}
				else
				{
					#if LOG_ERROR
					Debug.LogError( "[Client] EodUIGoodsShopItem->OnCompleteBuyGacha() - response is null" );
					#endif
				}
			}
			break;

		case 3103:
			{
				EodStateManager.Get.InState( eStatePosition.OkMessageButton );
				string message = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 415 );//구매 정보를 가져오지 못했습니다.
				EodUISystemMessage.Get.SetText( EodUISystemMessage.eState.OK, message, parent.SendNetworkEventGetShopBuyCounts );
			}
			break;
		
		case 3101:
			{
				EodStateManager.Get.InState( eStatePosition.OkMessageButton );
				EodUISystemMessage.Get.SetText( EodUISystemMessage.eState.OK, "뽑기 시스템에 문제가 발생하였습니다.\n게임이용에 불편을 드려 죄송합니다.\n비용은 차감되지 않습니다." );
			}
			break;
		
		default:
			{
				#if LOG_ERROR
				if( PelveBex.EvilOfDarkness.Result.Common.IsValid( result ) )
				{
					Debug.LogFormat( "[Client] EodUIGoodsShopItem->OnCompleteBuyGacha() - result = {0}", result );
				}
				#endif
			}
			break;
		}
	}
	
	//Gem 충전
	private void SetEodUIGoodsShopItem( ShopGemCharge shopData )
	{
		shopGemChargeData = shopData;
		productCode = shopData.generalTypeCode;
		productId = shopData.productId;
		goodsType = EodUIGoodsShop.eGoodsType.Gem;
		
		SetCommonGoodsSlot( shopData.nameTextKey, shopData.iconImageCode, shopData.priceType, ( int )shopData.price );
		SetGoodsInfoTop( EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( shopData.descriptionTextCode ) );
		SetGoodsInfoBottom( EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( shopData.description2TextCode ) );
		
		EventDelegate.Add( buttonPurchase.onClick, OnClickPurchaseGemCharge );
		
		SetRemainMonthlyReward();
	}
    
    private void SetRemainMonthlyReward()
    {
		ShopGemCharge firstShopGemChargeTableData = EodGameDatascriptManager.Get.ShopGemChargeTable.GetDataFirst();
    	if(shopGemChargeData == firstShopGemChargeTableData)
    	{
    		if (EodDataManager.Get.RemainMonthlyRewardCount > 7 )		
    		{
                labelGoodsPrice.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21254 );// 보상 중
                colliderBtnPurchase.enabled = false;
    		}
    	}
    }
	
	public void OnClickPurchaseGemCharge()
	{
		if( UnityEngine.Input.touchCount > 1 )
		{
			return;
		}
		
		EodStateManager.Get.InState( eStatePosition.OkMessageButton );
		string message = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( shopGemChargeData.nameTextKey ).Replace( "\n", string.Empty ) + EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 208 );
		EodUISystemMessage.Get.SetText( EodUISystemMessage.eState.OKCancel, message, SendMarketBuyGem );
	}
	
	public void SendMarketBuyGem()
	{
		#if LOG_ALL
		EodLogManager.Get.LogToGUI( "SendMarketBuyGem -> productId : " + productId, this );
		#endif
		
		switch( ( int )EodGameManager.Get.MarketType )
		{
		case ( int )eMarketType.INVALID:
			SendNetworkEventBuyGem();
			break;
		
		case ( int )eMarketType.Google:
			IapManager.Instance.CallPaymentRequest( productId, OnMarketBuyGemResult );
			break;
		
		case ( int )eMarketType.OneStore:
			break;
		
		case ( int )eMarketType.Ios:
			if( Application.platform == RuntimePlatform.IPhonePlayer )
			{
	            if(IapManager.Instance != null)
	            {
	                Resources.UnloadUnusedAssets();
	                System.GC.Collect();
	                EodDataManager.Get.SavePurchaseData( true, shopGemChargeData.generalTypeCode, eProductType.BuyGem );
	                IapManager.Instance.CallPaymentRequest (productId, OnMarketBuyGemResult);
	            }
	            else
	            {
	                #if LOG_ERROR
	                Debug.LogError( "IapManager.Instance is null!!!" );
	                #endif
	            }
			}
			else
			{
				#if LOG_ERROR
				Debug.LogError( "IapManager.Instance is null!!!" );
				#endif
			}
			break;
		}
	}
	
	public void OnMarketBuyGemResult( string pid, string txid, string signdata )
	{
		#if LOG_ALL
		EodLogManager.Get.LogToGUI( "OnMarketBuyGemResult -> " + pid + ":" + txid, this );
		#endif
		
		packageName = EodDataManager.Get.PackageName;
		orderNumber = txid;
		purchaseToken = signdata;
		
		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );
		
		if( !string.IsNullOrEmpty( orderNumber ) &&
		    !string.IsNullOrEmpty( purchaseToken ) )
		{
			SendNetworkEventBuyGem();
		}
		else
		{
			EodStateManager.Get.InState( eStatePosition.OkMessageButton );
			string message = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 372 );//결재 실패했습니다.
			EodUISystemMessage.Get.SetText( EodUISystemMessage.eState.OK, message );
		}
		
		EodDataManager.Get.SavePurchaseData( false, 0 );
	}
	
	public void OnMarketBuyGemPurchase( string strResult )
	{
		EodLogManager.Get.LogToGUI( "OnMarketBuyGemPurchase -> " + strResult, this );
	}
	
	private void SendNetworkEventBuyGem()
	{
		EodLogManager.Get.LogToGUI( "SendNetworkEventBuyGem()" , this);
		
		EodUIManager.Get.CreateWaitingUI( true, true, true );
		
		buyGemEvent = EodNetworkManager.Get.GetEventHandlerTest<BuyGemEvent>( eProtocolCode.BuyGemEvent );
		buyGemEvent.OnTransfer = OnTransferBuyGem;
		buyGemEvent.OnComplete = OnCompleteBuyGem;
		
		buyGemEvent.Transfer();
	}
	
	private void OnTransferBuyGem( PelveBex.EvilOfDarkness.Protocol.Game.BuyGem.Request request )
	{
		#if LOG_ALL
		EodLogManager.Get.LogToGUI( "OnTransferBuyGem()" , this);
		#endif
		
        CAutoLoginAccount AccoutConfig = new CAutoLoginAccount();
		if ( EodRegistManager.Get.LoadReg_Class( EodRegistManager.ERegID.eAutoLoginAccount, AccoutConfig, PelveBex.EvilOfDarkness.Define.Character.eClass.INVALID ) )
		{
            request.authenticationNumber = ulong.Parse( AccoutConfig.strAutoLoginNumber );
            
			request.marketType = EodGameManager.Get.MarketType;
			request.packageName = packageName;
			request.orderNumber = orderNumber;
			request.productId = productId;
			request.purchaseToken = purchaseToken;
			
			EodLogManager.Get.LogToGUI( "marketType : " + EodGameManager.Get.MarketType , this);
			EodLogManager.Get.LogToGUI( "packageName : " + packageName , this);
			EodLogManager.Get.LogToGUI( "orderNumber : " + orderNumber , this);
			EodLogManager.Get.LogToGUI( "productId : " + productId , this);
			EodLogManager.Get.LogToGUI( "purchaseToken : " + ( string.IsNullOrEmpty( purchaseToken ) ? "empty" : "received" ) , this);
			
			CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );
			if( characterInfo != null )
			{
				request.characterId = characterInfo.CharacterID;
			}
		}
		else
		{
            #if LOG_ERROR
            Debug.LogError( "[Client] EodUIGoodsShopItem->OnTransferBuyGem() - !!!AutoLoginAccount!!!" );
            #endif                
		}
	}
	
	private void OnCompleteBuyGem( int result, PelveBex.EvilOfDarkness.Protocol.Game.BuyGem.Response response )
	{
		EodLogManager.Get.LogToGUI( "OnCompleteBuyGem - result : " + result + ", response : " + response , this);
		
		EodUIManager.Get.RemoveWaitingUI();
		
		switch( result )
		{
		case 0:
			{
				if( response != null )
				{
					CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );
					characterInfo.AddWorthesItemCount( eEquipType.Gem, shopGemChargeData.chargeAmount + shopGemChargeData.addAmount, false );
					
					AnalyticsManager.Instance.LogTransaction( productId , EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( shopGemChargeData.nameTextKey ), orderNumber, shopGemChargeData.price, ( int )characterInfo.Level, ( int )characterInfo.GuardianLevel );
					
					#region - Success Popup -
					Dictionary<int, int> getDictionary = new Dictionary<int, int>();
					if( shopGemChargeData.chargeTypeCode != 0 )
					{
						getDictionary.Add( shopGemChargeData.chargeTypeCode, shopGemChargeData.chargeAmount + shopGemChargeData.addAmount );
					}
					if( shopGemChargeData.bonus1TypeCode != 0 )
					{
						getDictionary.Add( shopGemChargeData.bonus1TypeCode, shopGemChargeData.bonus1Amount );
					}
					if( shopGemChargeData.bonus2TypeCode != 0 )
					{
						getDictionary.Add( shopGemChargeData.bonus2TypeCode, shopGemChargeData.bonus2Amount );
					}
					if( shopGemChargeData.bonus3TypeCode != 0 )
					{
						getDictionary.Add( shopGemChargeData.bonus3TypeCode, shopGemChargeData.bonus3Amount );
					}
					if( shopGemChargeData.bonus4TypeCode != 0 )
					{
						getDictionary.Add( shopGemChargeData.bonus4TypeCode, shopGemChargeData.bonus4Amount );
					}
					if( shopGemChargeData.bonus5TypeCode != 0 )
					{
						getDictionary.Add( shopGemChargeData.bonus5TypeCode, shopGemChargeData.bonus5Amount );
					}
					
					EodUIGoodsShopReceivePopup tempPopup = EodUIManager.Get.GenerateUIUnit( "GoodsShopReceivePopup" ) as EodUIGoodsShopReceivePopup;
					if( tempPopup != null )
					{
						EodStateManager.Get.InState( eStatePosition.GoodsShopReceivePopup );
						
						tempPopup.SetVisible( true );
						tempPopup.SetEodUIGoodsShopReceivePopup( getDictionary, EodUIGoodsShopReceivePopup.eGoodsType.Worth );
					}
					#endregion
					// 매달 성장 지원 체크
					ShopGemCharge firstShopGemChargeTableData = EodGameDatascriptManager.Get.ShopGemChargeTable.GetDataFirst();
					if(firstShopGemChargeTableData != null && firstShopGemChargeTableData.generalTypeCode == response.productCode )
					{
						EodDataManager.Get.RemainMonthlyRewardCount += 29;
					}
					SetRemainMonthlyReward();
					
					EodUILobby uiLobby = EodUIManager.Get.GetUIUnit( "Lobby" ) as EodUILobby;
					if( uiLobby != null )
					{
						uiLobby.UpdateGoodsTween();
					}

					int reward = shopGemChargeData.chargeAmount + shopGemChargeData.addAmount;
					int characterLevel = ( int )characterInfo.Level;
					int guardianLevel = ( int )characterInfo.GuardianLevel;
					AnalyticsManager.Instance.LogIAPGetGem( reward, characterLevel, guardianLevel );
				}
				else
				{
					#if LOG_ERROR
					Debug.LogError( "[Client] EodUIGoodsShopItem->OnCompleteBuyGem() - response is null" );
					#endif
				}
			}
			break;

		case 4011:
			{
				EodStateManager.Get.InState( eStatePosition.OkMessageButton );
				string message = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 373 );//비정상적인 결재 상태 입니다.
				EodUISystemMessage.Get.SetText( EodUISystemMessage.eState.OK, message );
			}
			break;
		
		default:
			{
				#if LOG_ERROR
				if( PelveBex.EvilOfDarkness.Result.Common.IsValid( result ) )
				{
					Debug.LogFormat( "[Client] EodUIGoodsShopItem->OnCompleteBuyGem() - result = {0}", result );
				}
				#endif
			}
			break;
		}
	}
	
	//Gold 교환
	private void SetEodUIGoodsShopItem( ShopGoldExchange shopData )
	{
		shopGoldExchangeData = shopData;
		productCode = shopData.generalTypeCode;
		goodsType = EodUIGoodsShop.eGoodsType.Gold;
		
		SetCommonGoodsSlot( shopData.nameTextKey, shopData.iconImageCode, shopData.priceType, shopData.price );
		SetGoodsInfoTop( EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( shopData.descriptionTextCode ) );
		SetGoodsInfoBottom( EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( shopData.description2TextCode ) );
		
		SetGoldChargeServiceEvent();
		
		EventDelegate.Add( buttonPurchase.onClick, OnClickPurchaseGoldExchange );
	}
	
	private void SetGoldChargeServiceEvent()
	{
		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );
		
		totalGoldExchangeAmount = shopGoldExchangeData.exchageAmount;
		
		PelveBex.EvilOfDarkness.Data.GameServiceData gameServiceData = characterInfo.gameServiceInfo.FindEvent( eGameServiceEventType.GoldExchage );
		if( gameServiceData != null )
		{
			double parameter = 1 + PelveBex.MathUtility.PercentToRatio( gameServiceData.parameter );
			int value = ( int )( shopGoldExchangeData.exchageAmount * parameter );
			
			totalGoldExchangeAmount = value;
			
			serviceEventObject.SetEodUIGoodsShopServiceEvent( EodUIGoodsShopServiceEvent.eShopEventType.Extra, gameServiceData.eventType, gameServiceData.parameter, value );
		}
		
		PelveBex.EvilOfDarkness.Data.GameServiceData gameServiceData2 = characterInfo.gameServiceInfo.FindEvent( eGameServiceEventType.GoldBuy );
		if( gameServiceData2 != null )
		{
			double parameter = 1 - PelveBex.MathUtility.PercentToRatio( gameServiceData2.parameter );
			int value = ( int )( shopGoldExchangeData.price * parameter );
			
			serviceEventObject.SetEodUIGoodsShopServiceEvent( EodUIGoodsShopServiceEvent.eShopEventType.Sale, gameServiceData2.eventType, gameServiceData2.parameter, value );
		}
	}
	
	public void OnClickPurchaseGoldExchange()
	{
		#if LOG_ALL
		Debug.LogFormat( "[Client] EodUIGoodsShopItem->OnClickPurchaseGoldExchange()" );
		#endif
		
		if( UnityEngine.Input.touchCount > 1 )
		{
			return;
		}
		
		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );
		
		PelveBex.EvilOfDarkness.Data.GameServiceData gameServiceData = characterInfo.gameServiceInfo.FindEvent( eGameServiceEventType.GoldExchage );
		int tempValue = shopGoldExchangeData.exchageAmount;
		if( gameServiceData != null )
		{
			double parameter = 1 + PelveBex.MathUtility.PercentToRatio( gameServiceData.parameter );
			int value = ( int )( shopGoldExchangeData.exchageAmount * parameter );
			
			tempValue = value;
		}
		
		string tempString = string.Format( "[FF8C00]{0:#,##0} Gold[-]", tempValue );
		EodStateManager.Get.InState( eStatePosition.OkMessageButton );
		string message = tempString + EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 208 );//을 구매하시겠습니까?
		EodUISystemMessage.Get.SetText( EodUISystemMessage.eState.OKCancel, message, CheckMessagePurchaseGoldExchange );
	}
	private void CheckMessagePurchaseGoldExchange()
	{
		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );
		
		int ownCount = characterInfo.GetWorthesItemCount( shopGoldExchangeData.priceType );
		
		PelveBex.EvilOfDarkness.Data.GameServiceData gameServiceData = characterInfo.gameServiceInfo.FindEvent( eGameServiceEventType.GoldBuy );
		int tempPrice = shopGoldExchangeData.price;
		if( gameServiceData != null )//할인
		{
			double parameter = 1 - PelveBex.MathUtility.PercentToRatio( gameServiceData.parameter );
			int value = ( int )( shopGoldExchangeData.price * parameter );
			tempPrice = value;
		}
		
		if( ownCount < tempPrice )
		{
			Item itemData = EodGameDatascriptManager.Get.ItemTable.GetItemType( shopGoldExchangeData.priceType );
			if( itemData != null )
			{
				EodStateManager.Get.InState( eStatePosition.OkMessageButton );
				
				string message = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( itemData.nameTextKey ) + EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 210 );// %s이(가) 부족합니다.
				EodUISystemMessage.Get.SetText( EodUISystemMessage.eState.OK, message );
				
				return;
			}
		}
		
		Item goldItemData = EodGameDatascriptManager.Get.ItemTable.GetItemType( eEquipType.Gold );
		if( goldItemData != null )
		{
			bool isOverFlow = characterInfo.CheckItemStackOverFlow( goldItemData, totalGoldExchangeAmount );
			if( isOverFlow == true )
			{
				EodStateManager.Get.InState( eStatePosition.OkMessageButton );
				string message = string.Format( EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 362 ), EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( goldItemData.nameTextKey ) );// %s이(가) 가득차서 구매 아이템을 획득하지 못했습니다. 보유 재화를 사용해주세요.
				EodUISystemMessage.Get.SetText( EodUISystemMessage.eState.OK, message );
				return;
			}
		}
		
		SendNetworkEventBuyGold();
	}
	
	private void SendNetworkEventBuyGold()
	{
		#if LOG_ALL
		Debug.LogFormat( "[Client] EodUIGoodsShopItem->SendNetworkEventBuyGold()" );
		#endif
		
		EodUIManager.Get.CreateWaitingUI( true, true, true );
		
		buyGoldEvent = EodNetworkManager.Get.GetEventHandlerTest<BuyGoldEvent>( eProtocolCode.BuyGoldEvent );
		buyGoldEvent.OnTransfer = OnTransferBuyGold;
		buyGoldEvent.OnComplete = OnCompleteBuyGold;
		
		buyGoldEvent.Transfer();
	}
	private void OnTransferBuyGold( PelveBex.EvilOfDarkness.Protocol.Game.BuyGold.Request request )
	{
		#if LOG_ALL
		Debug.LogFormat( "[Client] EodUIGoodsShopItem->OnTransferBuyGold()" );
		#endif
        
        CAutoLoginAccount AccoutConfig = new CAutoLoginAccount();
		if ( EodRegistManager.Get.LoadReg_Class( EodRegistManager.ERegID.eAutoLoginAccount, AccoutConfig, PelveBex.EvilOfDarkness.Define.Character.eClass.INVALID ) )
		{
            request.authenticationNumber = ulong.Parse( AccoutConfig.strAutoLoginNumber );
			
			CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );
			if( characterInfo != null )
			{
				request.characterId = characterInfo.CharacterID;
				request.productGTC = productCode;
			}
		}
		else
		{
            #if LOG_ERROR
            Debug.LogError( "[Client] EodUIGoodsShopItem->OnTransferBuyGold() - !!!AutoLoginAccount!!!" );
            #endif                
		}
	}
	private void OnCompleteBuyGold( int result, PelveBex.EvilOfDarkness.Protocol.Game.BuyGold.Response response )
	{
		#if LOG_ALL
		Debug.LogFormat( "[Client] EodUIGoodsShopItem->OnCompleteBuyGold()" );
		#endif
		
		EodUIManager.Get.RemoveWaitingUI();
		
		switch( result )
		{
		case 0:
			{
				if( response != null )
				{
					CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );
					
					PelveBex.EvilOfDarkness.Data.GameServiceData gameServiceData = characterInfo.gameServiceInfo.FindEvent( eGameServiceEventType.GoldExchage );
					int tempAmount = shopGoldExchangeData.exchageAmount;
					if( gameServiceData != null )
					{
						double parameter = 1 + PelveBex.MathUtility.PercentToRatio( gameServiceData.parameter );
						int value = ( int )( shopGoldExchangeData.exchageAmount * parameter );
						
						tempAmount = value;
					}
					
					characterInfo.AddWorthesItemCount( eEquipType.Gold, tempAmount, false );
					
					PelveBex.EvilOfDarkness.Data.GameServiceData gameServiceData2 = characterInfo.gameServiceInfo.FindEvent( eGameServiceEventType.GoldBuy );
					int tempPrice = shopGoldExchangeData.price;
					if( gameServiceData2 != null )//할인
					{
						double parameter = 1 - PelveBex.MathUtility.PercentToRatio( gameServiceData2.parameter );
						int value = ( int )( shopGoldExchangeData.price * parameter );
						
						tempPrice = value;
					}
					
					characterInfo.AddWorthesItemCount( shopGoldExchangeData.priceType, -tempPrice, false );
					
					#region - Success Popup -
					Dictionary<int, int> getDictionary = new Dictionary<int, int>();
					
					if( shopGoldExchangeData.exchageTypeCode != 0 )
					{
						getDictionary.Add( shopGoldExchangeData.exchageTypeCode, tempAmount );
					}

					EodUIGoodsShopReceivePopup tempPopup = EodUIManager.Get.GenerateUIUnit( "GoodsShopReceivePopup" ) as EodUIGoodsShopReceivePopup;
					if( tempPopup != null )
					{
						EodStateManager.Get.InState( eStatePosition.GoodsShopReceivePopup );
						
						tempPopup.SetVisible( true );
						tempPopup.SetEodUIGoodsShopReceivePopup( getDictionary, EodUIGoodsShopReceivePopup.eGoodsType.Worth );
					}
					#endregion
					
					EodUILobby uiLobby = EodUIManager.Get.GetUIUnit( "Lobby" ) as EodUILobby;
					if( uiLobby != null )
					{
						uiLobby.UpdateGoodsTween();
					}
					
					AnalyticsManager.Instance.LogGemToGold( shopGoldExchangeData.price, shopGoldExchangeData.exchageAmount , ( int )characterInfo.Level, ( int )characterInfo.GuardianLevel );
				}
				else
				{
					#if LOG_ERROR
					Debug.LogError( "[Client] EodUIGoodsShopItem->OnCompleteBuyGold() - response is null" );
					#endif
				}
			}
			break;
		
		default:
			{
				#if LOG_ERROR
				if( PelveBex.EvilOfDarkness.Result.Common.IsValid( result ) )
				{
					Debug.LogFormat( "[Client] EodUIGoodsShopItem->OnCompleteBuyGold() - result = {0}", result );
				}
				#endif
			}
			break;
		}
	}
	
	private void SetEodUIGoodsShopItem( ShopGuild shopData )
	{
		shopGuildData = shopData;
		productCode = shopData.generalTypeCode;
		goodsType = EodUIGoodsShop.eGoodsType.GuildCoin;
		
		SetCommonGoodsSlot( shopData.nameTextKey, shopData.iconImageCode, shopData.priceType, shopData.price );
		SetGoodsInfoTop( EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( shopData.descriptionTextCode ) );
		SetGoodsInfoBottom( EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( shopData.description2TextCode ) );
		
		
		EventDelegate.Add( buttonPurchase.onClick, OnClickPurchaseGuildCoin );
	}
	
	public void OnClickPurchaseGuildCoin()
	{
		if( UnityEngine.Input.touchCount > 1 )
		{
			return;
		}
		
		EodStateManager.Get.InState( eStatePosition.OkMessageButton );
		string message = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( shopGuildData.nameTextKey ).Replace( "\n", string.Empty ) + EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 208 );
		EodUISystemMessage.Get.SetText( EodUISystemMessage.eState.OKCancel, message, CheckMessagepurchaseGuildCoin );
	}
	private void CheckMessagepurchaseGuildCoin()
	{
		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );
		
		int ownCount = characterInfo.GetWorthesItemCount( shopGuildData.priceType );
		
		PelveBex.EvilOfDarkness.Data.GameServiceData gameServiceData = characterInfo.gameServiceInfo.FindEvent( eGameServiceEventType.GoldBuy );
		int tempPrice = shopGuildData.price;
		
		if( ownCount < tempPrice )
		{
			Item itemData = EodGameDatascriptManager.Get.ItemTable.GetItemType( shopGuildData.priceType );
			if( itemData != null )
			{
				EodStateManager.Get.InState( eStatePosition.OkMessageButton );
				
				string message = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( itemData.nameTextKey ) + EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 210 );// %s이(가) 부족합니다.
				EodUISystemMessage.Get.SetText( EodUISystemMessage.eState.OK, message );
				
				return;
			}
		}
		
		SendNetworkEventPurchaseAtGuildShop();
	}
	
	private void SendNetworkEventPurchaseAtGuildShop()
	{
		#if LOG_ALL
		Debug.LogFormat( "[Client] EodUIGoodsShopItem->SendNetworkEventPurchaseAtGuildShop()" );
		#endif
		
		EodUIManager.Get.CreateWaitingUI( true, true, true );
		
		purchaseAtGuildShopEvent = EodNetworkManager.Get.GetEventHandlerTest<PurchaseAtGuildShopEvent>( eProtocolCode.PurchaseAtGuildShopEvent );
		purchaseAtGuildShopEvent.OnTransfer = OnTransferBuyGuildCoin;
		purchaseAtGuildShopEvent.OnComplete = OnCompleteGuildCoin;
		
		purchaseAtGuildShopEvent.Transfer();
	}
	private void OnTransferBuyGuildCoin( PelveBex.EvilOfDarkness.Protocol.Game.PurchaseAtGuildShop.Request request )
	{
		#if LOG_ALL
		Debug.LogFormat( "[Client] EodUIGoodsShopItem->OnTransferBuyGuildCoin()" );
		#endif
        
        CAutoLoginAccount AccoutConfig = new CAutoLoginAccount();
		if ( EodRegistManager.Get.LoadReg_Class( EodRegistManager.ERegID.eAutoLoginAccount, AccoutConfig, PelveBex.EvilOfDarkness.Define.Character.eClass.INVALID ) )
		{
            request.authenticationNumber = ulong.Parse( AccoutConfig.strAutoLoginNumber );
			
			CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );
			if( characterInfo != null )
			{
				request.characterId = characterInfo.CharacterID;
				request.productGTC = productCode;
			}
		}
		else
		{
            #if LOG_ERROR
            Debug.LogError( "[Client] EodUIGoodsShopItem->OnTransferBuyGuildCoin() - !!!AutoLoginAccount!!!" );
            #endif                
		}
	}
	private void OnCompleteGuildCoin( int result, PelveBex.EvilOfDarkness.Protocol.Game.PurchaseAtGuildShop.Response response )
	{
		#if LOG_ALL
		Debug.LogFormat( "[Client] EodUIGoodsShopItem->OnCompleteGuildCoin()" );
		#endif
		
		EodUIManager.Get.RemoveWaitingUI();
		
		switch( result )
		{
		case 0:
			{
				if( response != null )
				{
					CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );
					
					Item exchangeData = EodGameDatascriptManager.Get.ItemTable.GetData( shopGuildData.exchageTypeCode );
					if( exchangeData != null )
					{
						characterInfo.AddWorthesItemCount( exchangeData.generalTypeCode, shopGuildData.exchageAmount, false );
					}
					
					characterInfo.AddWorthesItemCount( shopGuildData.priceType, -shopGuildData.price, false );
					
					#region - Success Popup -
					Dictionary<int, int> getDictionary = new Dictionary<int, int>();
					
					if( shopGuildData.exchageTypeCode != 0 )
					{
						getDictionary.Add( shopGuildData.exchageTypeCode, shopGuildData.exchageAmount );
					}

					EodUIGoodsShopReceivePopup tempPopup = EodUIManager.Get.GenerateUIUnit( "GoodsShopReceivePopup" ) as EodUIGoodsShopReceivePopup;
					if( tempPopup != null )
					{
						EodStateManager.Get.InState( eStatePosition.GoodsShopReceivePopup );
						
						tempPopup.SetVisible( true );
						tempPopup.SetEodUIGoodsShopReceivePopup( getDictionary, EodUIGoodsShopReceivePopup.eGoodsType.Worth );
					}
					#endregion
					
					EodUILobby uiLobby = EodUIManager.Get.GetUIUnit( "Lobby" ) as EodUILobby;
					if( uiLobby != null )
					{
						uiLobby.UpdateGoodsTween();
					}
					
					AnalyticsManager.Instance.LogGemToGold( shopGuildData.price , shopGuildData.exchageAmount , ( int )characterInfo.Level, ( int )characterInfo.GuardianLevel );
				}
				else
				{
					#if LOG_ERROR
					Debug.LogError( "[Client] EodUIGoodsShopItem->OnCompleteGuildCoin() - response is null" );
					#endif
				}
			}
			break;
		
		default:
			{
				#if LOG_ERROR
				if( PelveBex.EvilOfDarkness.Result.Common.IsValid( result ) )
				{
					Debug.LogFormat( "[Client] EodUIGoodsShopItem->OnCompleteGuildCoin() - result = {0}", result );
				}
				#endif
			}
			break;
		}
	}
	//Package
	private void SetEodUIGoodsShopItem( ShopPackage shopData )
	{
		shopPackageData = shopData;
		productCode = shopData.generalTypeCode;
		productId = shopData.productId;
		goodsType = EodUIGoodsShop.eGoodsType.Package;
		
		SetCommonGoodsSlot( shopData.nameTextKey, shopData.iconImageCode, shopData.priceType, ( int )shopData.price );
		SetGoodsInfoTop( EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( shopData.descriptionTextCode ) );
		if( shopData.limitedNum > 0 )
		{
			SetGoodsInfoBottom( string.Format( EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( shopData.description2TextCode ), shopData.limitedNum, shopData.limitedNum ) );
		}
		else
		{
			SetGoodsInfoBottom( string.Empty );
		}

		EventDelegate.Add( buttonPurchase.onClick, OnClickPurchasePackage );
	}
	
	public void OnClickPurchasePackage()
	{
		if( UnityEngine.Input.touchCount > 1 )
		{
			return;
		}
		
		EodStateManager.Get.InState( eStatePosition.OkMessageButton );
		string message = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( shopPackageData.nameTextKey ).Replace( "\n", string.Empty ) + EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 208 );
		EodUISystemMessage.Get.SetText( EodUISystemMessage.eState.OKCancel, message, CheckMessagePurchasePackage );
	}
	private void CheckMessagePurchasePackage()
	{
		//limited num
		if( shopPackageData.limitedNum > 0 && purchaseInfo.count >= shopPackageData.limitedNum )
		{
			EodStateManager.Get.InState( eStatePosition.OkMessageButton );
			string message = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 209 );// 구매 가능 횟수가 초과되었습니다.
			EodUISystemMessage.Get.SetText( EodUISystemMessage.eState.OK, message );
			return;
		}
		//price
		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );
		
		if( shopPackageData.priceType != eEquipType.Money )
		{
			int ownCount = characterInfo.GetWorthesItemCount( shopPackageData.priceType );
			
			if( ownCount < shopPackageData.price )
			{
				Item itemData = EodGameDatascriptManager.Get.ItemTable.GetItemType( shopPackageData.priceType );
				if( itemData != null )
				{
					EodStateManager.Get.InState( eStatePosition.OkMessageButton );
					
					string message = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( itemData.nameTextKey ) + EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 210 );// %s이(가) 부족합니다.
					EodUISystemMessage.Get.SetText( EodUISystemMessage.eState.OK, message );
				}
				
				return;
			}
		}
		
		Item goldItemData = EodGameDatascriptManager.Get.ItemTable.GetItemType( eEquipType.Gold );
		if( goldItemData != null )
		{
			bool isOverFlow = characterInfo.CheckItemStackOverFlow( goldItemData, shopPackageData.product2Amount );
			if( isOverFlow == true )
			{
				EodStateManager.Get.InState( eStatePosition.OkMessageButton );
				string message = string.Format( EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 362 ), EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( goldItemData.nameTextKey ) );// %s이(가) 가득차서 구매 아이템을 획득하지 못했습니다. 보유 재화를 사용해주세요.
				EodUISystemMessage.Get.SetText( EodUISystemMessage.eState.OK, message );
				return;
			}
		}
		//send event
		SendMarketBuyPackage();
	}
	
	public void SendMarketBuyPackage()
	{
		#if LOG_ALL
		EodLogManager.Get.LogToGUI( "SendMarketBuyPackage -> productId : " + productId, this );
		#endif
		
		switch( ( int )EodGameManager.Get.MarketType )
		{
		case ( int )eMarketType.INVALID:
			SendNetworkEventBuyPackage();
			break;
		
		case ( int )eMarketType.Google:
			Resources.UnloadUnusedAssets();
			System.GC.Collect();
			EodDataManager.Get.SavePurchaseData( true, productCode, eProductType.CommonPackage );
			IapManager.Instance.CallPaymentRequest( productId, OnMarketBuyPackageResult );
			break;
		
		case ( int )eMarketType.OneStore:
			break;
		
		case ( int )eMarketType.Ios:
			Resources.UnloadUnusedAssets();
			System.GC.Collect();
			EodDataManager.Get.SavePurchaseData( true, productCode, eProductType.CommonPackage );
			IapManager.Instance.CallPaymentRequest( productId, OnMarketBuyPackageResult );
			
			break;
		}
	}
	
	public void OnMarketBuyPackageResult( string pid, string txid, string signdata )
	{
		#if LOG_ALL
		EodLogManager.Get.LogToGUI( "OnMarketBuyPackageResult -> " + pid + ":" + txid, this );
		#endif
		
		packageName = EodDataManager.Get.PackageName;
		orderNumber = txid;
		purchaseToken = signdata;
		
		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );
		
		if( !string.IsNullOrEmpty( orderNumber ) &&
		    !string.IsNullOrEmpty( purchaseToken ) )
		{
			SendNetworkEventBuyPackage();
		}
		else
		{
			EodStateManager.Get.InState( eStatePosition.OkMessageButton );
			string message = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 372 );//결재 실패했습니다.
			EodUISystemMessage.Get.SetText( EodUISystemMessage.eState.OK, message );
		}
		
		EodDataManager.Get.SavePurchaseData( false, 0 );
	}
	
	public void OnMarketBuyPackagePurchase( string strResult )
	{
		EodLogManager.Get.LogToGUI( "OnMarketBuyPackagePurchase -> " + strResult, this );
	}
	
	private void SendNetworkEventBuyPackage()
	{
		EodLogManager.Get.LogToGUI( "SendNetworkEventBuyPackage()" , this);
		
		EodUIManager.Get.CreateWaitingUI( true, true, true );
		
		buyPackageEvent = EodNetworkManager.Get.GetEventHandlerTest<BuyPackageEvent>( eProtocolCode.BuyPackageEvent );
		buyPackageEvent.OnTransfer = OnTransferBuyEventPackage;
		buyPackageEvent.OnComplete = OnCompleteBuyEventPackage;
		
		buyPackageEvent.Transfer();
	}
	
	private void OnTransferBuyEventPackage( PelveBex.EvilOfDarkness.Protocol.Game.BuyPackage.Request request )
	{
		#if LOG_ALL
		EodLogManager.Get.LogToGUI( "OnTransferBuyEventPackage()" , this);
		#endif
		
		CAutoLoginAccount AccoutConfig = new CAutoLoginAccount();
		if ( EodRegistManager.Get.LoadReg_Class( EodRegistManager.ERegID.eAutoLoginAccount, AccoutConfig, PelveBex.EvilOfDarkness.Define.Character.eClass.INVALID ) )
		{
            request.authenticationNumber = ulong.Parse( AccoutConfig.strAutoLoginNumber );
			
			request.productCode = productCode;
			request.packageName = packageName;
			request.orderNumber = orderNumber;
			request.purchaseToken = purchaseToken;
			request.marketType = EodGameManager.Get.MarketType == eMarketType.INVALID ? eMarketType.Google : EodGameManager.Get.MarketType;
			
			CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );
			if( characterInfo != null )
			{
				request.characterId = characterInfo.CharacterID;
			}
			
			EodLogManager.Get.LogToGUI( "productCode : " + productCode , this);
			EodLogManager.Get.LogToGUI( "marketType : " + EodGameManager.Get.MarketType , this);
			EodLogManager.Get.LogToGUI( "packageName : " + packageName , this);
			EodLogManager.Get.LogToGUI( "orderNumber : " + orderNumber , this);
			EodLogManager.Get.LogToGUI( "productId : " + productId , this);
			EodLogManager.Get.LogToGUI( "purchaseToken : " + ( string.IsNullOrEmpty( purchaseToken ) ? "empty" : "received" ) , this);
		}
		else
		{
            #if LOG_ERROR
            Debug.LogError( "[Client] EodUIGoodsShopItem->OnTransferBuyEventPackage() - !!!AutoLoginAccount!!!" );
            #endif                
		}
	}
	
	private void OnCompleteBuyEventPackage( int result, PelveBex.EvilOfDarkness.Protocol.Game.BuyPackage.Response response )
	{
		EodLogManager.Get.LogToGUI( "OnCompleteBuyEventPackage - result : " + result + ", response : " + response , this);
		
		EodUIManager.Get.RemoveWaitingUI();
		
		switch( result )
		{
		case 0:
			{
				if( response != null )
				{
					CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );
					
					characterInfo.noticeStateInfo.SetNotice( response.playerNotice, response.playerCharacterNotice );
					characterInfo.noticeStateInfo.UpdateLobbyNotice();
					
					if( shopPackageData.product1TypeCode != 0 )
					{
						characterInfo.AddWorthesItemCount( eEquipType.Gem, shopPackageData.product1Amount, false );
					}
					if( shopPackageData.product2TypeCode != 0 )
					{
						characterInfo.AddWorthesItemCount( eEquipType.Gold, shopPackageData.product2Amount, false );
					}
					
					AnalyticsManager.Instance.LogTransaction( productId , EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( shopPackageData.nameTextKey ), orderNumber, shopPackageData.price, ( int )characterInfo.Level, ( int )characterInfo.GuardianLevel );
					
					#region - Success Popup -
					Dictionary<int, int> getDictionary = new Dictionary<int, int>();
					if( GeneralTypeCode.IsValid( shopPackageData.product1TypeCode ) )
					{
						getDictionary.Add( shopPackageData.product1TypeCode, shopPackageData.product1Amount );
					}
					if( GeneralTypeCode.IsValid( shopPackageData.product2TypeCode ) )
					{
						getDictionary.Add( shopPackageData.product2TypeCode, shopPackageData.product2Amount );
					}
					if( GeneralTypeCode.IsValid( shopPackageData.product3TypeCode ) )
					{
						getDictionary.Add( shopPackageData.product3TypeCode, shopPackageData.product3Amount );
					}
					if( GeneralTypeCode.IsValid( shopPackageData.product4TypeCode ) )
					{
						getDictionary.Add( shopPackageData.product4TypeCode, shopPackageData.product4Amount );
					}
					if( GeneralTypeCode.IsValid( shopPackageData.product5TypeCode ) )
					{
						getDictionary.Add( shopPackageData.product5TypeCode, shopPackageData.product5Amount );
					}
					if( GeneralTypeCode.IsValid( shopPackageData.product6TypeCode ) )
					{
						getDictionary.Add( shopPackageData.product6TypeCode, shopPackageData.product6Amount );
					}

					EodUIGoodsShopReceivePopup tempPopup = EodUIManager.Get.GenerateUIUnit( "GoodsShopReceivePopup" ) as EodUIGoodsShopReceivePopup;
					if( tempPopup != null )
					{
						EodStateManager.Get.InState( eStatePosition.GoodsShopReceivePopup );
						
						tempPopup.SetVisible( true );
						tempPopup.SetEodUIGoodsShopReceivePopup( getDictionary, EodUIGoodsShopReceivePopup.eGoodsType.Package );
					}
					#endregion
					
					if( shopPackageData.priceType != eEquipType.Money )
					{
						characterInfo.AddWorthesItemCount( shopPackageData.priceType, -( int )shopPackageData.price, false );
					}
					
					purchaseInfo.count++;
					SetPurchaseCount( shopPackageData.generalTypeCode, purchaseInfo );
					
					EodUILobby uiLobby = EodUIManager.Get.GetUIUnit( "Lobby" ) as EodUILobby;
					if( uiLobby != null )
					{
						uiLobby.UpdateGoodsTween();
					}
				}
				else
				{
					#if LOG_ERROR
					Debug.LogError( "[Client] EodUIGoodsShopItem->OnCompleteBuyEventPackage() - response is null" );
					#endif
				}
			}
			break;
		
		case 4011:
			{
				EodStateManager.Get.InState( eStatePosition.OkMessageButton );
				string message = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 373 );//비정상적인 결재 상태 입니다.
				EodUISystemMessage.Get.SetText( EodUISystemMessage.eState.OK, message );
			}
			break;
		
		default:
			{
				#if LOG_ERROR
				if( PelveBex.EvilOfDarkness.Result.Common.IsValid( result ) )
				{
					Debug.LogFormat( "[Client] EodUIGoodsShopItem->OnCompleteBuyEventPackage() - result = {0}", result );
				}
				#endif
			}
			break;
		}
	}
}
