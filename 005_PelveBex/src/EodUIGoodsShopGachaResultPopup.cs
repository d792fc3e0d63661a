/*
 * Shows the outcome of a gacha purchase as a popup of animated icons and offers to buy the same
 * gacha again. SetEodUIGoodsShopGachaResultPopup is the entry point: it stores the ShopGacha data,
 * starts the popup animation, builds one icon per received equipment and currency item at the slot
 * positions under iconRoot, and fills the bonus and price labels. Each icon builder starts a
 * coroutine that sets isAnimating while icons appear; both buttons ignore clicks until it ends,
 * and then the best new equipment of each listed type goes to CheckAutoEquipmentItem. "One more"
 * checks the balance and sends a BuyGacha request; on success it deducts the price, merges bonus
 * items, destroys the old icons and runs the setup again.
 */
using System.Collections.Generic;
using System.Linq;
using PelveBex.EvilOfDarkness.Data;
using static PelveBex.EvilOfDarkness.Define.Character;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using static PelveBex.EvilOfDarkness.Protocol.Game.BuyGacha;
using ResultCommon = PelveBex.EvilOfDarkness.Result.Common;
using ResultOther = PelveBex.EvilOfDarkness.Result.Other;
using BuyGachaRequest = PelveBex.EvilOfDarkness.Protocol.Game.BuyGacha.Request;
using BuyGachaResponse = PelveBex.EvilOfDarkness.Protocol.Game.BuyGacha.Response;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;
using PelveBex;
using System.Collections;
using UnityEngine;

public class EodUIGoodsShopGachaResultPopup : EodUIBase
{
    #region public 변수

    /// <summary>
    /// <para> 아이콘들의 부모 </para>
    /// </summary>
    public GameObject iconRoot;

    /// <summary>
    /// <para> 아이콘 등장 간격(초) </para>
    /// </summary>
    public float addDelayTime = 0.5f;

    /// <summary>
    /// <para> 보너스 아이템 </para>
    /// </summary>
    public UITexture textureBonusItemIcon;

    /// <summary>
    /// <para> 한번 더 아이콘 </para>
    /// </summary>
    public UITexture textureOneMoreIcon;

    /// <summary>
    /// <para> 버튼(확인) 라벨 </para>
    /// </summary>
    public UILabel labelBtnOK;

    /// <summary>
    /// <para> 보너스_라벨 </para>
    /// </summary>
    public UILabel labelBonus;

    /// <summary>
    /// <para> 보너스 아이템의 수량 </para>
    /// </summary>
    public UILabel labelBonusItemAmount;

    /// <summary>
    /// <para> 한번더 가격 라벨 </para>
    /// </summary>
    public UILabel labelOneMoreValue;

    #endregion public 변수

    #region Unity_Class_Variable
    /// <summary>
    /// <para> 뽑기 결과 보여줄 팝업 애니메이션 </para>
    /// </summary>
    public Animator animator;
    #endregion Unity_Class_Variable

    #region Class 변수

    /// <summary>
    /// <para> 결과 아이콘을 담는 변수 </para>
    /// </summary>
    private List<EodUIGoodsShopGachaResultIcon> resultIcons = new List<EodUIGoodsShopGachaResultIcon>();

    /// <summary>
    /// <para> 결과 아이템을 담는 변수 </para>
    /// </summary>
    private List<ItemInfo> resultEquipmentItems = new List<ItemInfo>();

    /// <summary>
    /// <para> 아이콘 등장 애니메이션 중인지 확인 </para>
    /// </summary>
    private bool isAnimating = false;

    /// <summary>
    /// <para> BuyGachaEvent </para>
    /// </summary>
    private BuyGachaEvent buyGachaEvent;

    /// <summary>
    /// <para> 뽑기 데이터 </para>
    /// </summary>
    private ShopGacha shopGachaData;

    #endregion Class 변수

    #region Method

    /// <summary>
    /// Showing the popup also runs Initialize; the icons and labels are filled only by
    /// SetEodUIGoodsShopGachaResultPopup, which callers invoke separately.
    /// </summary>
    public override void SetVisible(bool visible)
    {
        base.SetVisible(visible);

        if(visible)
            Initialize();
    }

    /// <summary>
    /// <para>초기화</para>
    /// </summary>
    private void Initialize()
    {
    }

    /// <summary>
    /// <para> 텍스트를 초기화 </para>
    /// </summary>
    private void InitializeText()
    {
        this.labelBonus.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21249);
        this.labelBtnOK.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21085);
    }

    /// <summary>
    /// <para> 뽑기 팝업 세팅</para>
    /// </summary>
    /// <param name="responseEquipItems"> 서버응답 장비 아이템 </param>
    /// <param name="responseWorthItems"> 서버응답 재화 아이템 </param>
    /// <param name="gachaData"> 뽑기 데이터 </param>
    public void SetEodUIGoodsShopGachaResultPopup(EquipmentItem[] responseEquipItems, Worth[] responseWorthItems, ShopGacha gachaData)
    {
        this.shopGachaData = gachaData;

        // A null gachaData leaves the popup as it was, with no animation, icons or labels set,
        // because every step below reads shopGachaData.
        if (this.shopGachaData != null)
        {
            // Each icon builder counts slot indices and appearance delays from zero on its own, so
            // equipment icons and currency icons start at slot 0 and animate in parallel.
            this.SetAnimation();
            CreateEquipItemIcons(responseEquipItems);
            CreateWorthItemIcons(responseWorthItems);
            SetBonusItem();
            SetOneMorePrice();
        }                
    }

    /// <summary>
    /// <para> 장비아이템 아이콘 생성 </para>
    /// </summary>
    /// <param name="responseEquipItems"> 서버응답 장비 아이템 </param>
    private void CreateEquipItemIcons(EquipmentItem[] responseEquipItems)
    {
        if (responseEquipItems == null)
            return;

        // The returned object is the template that NGUITools.AddChild clones for each icon;
        // without it no icons are made and no delay coroutine starts.
        GameObject uiGachaResultIcon = EodUIManager.Get.CreateSubUI("GoodsShopGachaResultIcon");
        if (uiGachaResultIcon == null)
            return;

        // Slot children are captured before any icon is added under iconRoot, so their positions
        // can be copied onto the new icons by index.
        Transform[] iconRootTransforms = new Transform[iconRoot.transform.childCount];
        for (int i = 0; i < iconRoot.transform.childCount; ++i)
        {
            Transform tf = iconRoot.transform.GetChild(i);
            iconRootTransforms[i] = tf;

            UISprite slot = tf.gameObject.GetComponent<UISprite>();  //슬롯이미지는 비활성화 시킨다. 
            if (slot != null)
                slot.enabled = false;
        }


        float delay = 0.0f;
        for (int j = 0; j < responseEquipItems.Length; ++j)
        {
            // Each item is recorded before the slot check, so with 10 slots and 11 items all 11
            // are recorded for auto-equip but only 10 icons are made.
            var itemInfo = new ItemInfo(responseEquipItems[j]);
            itemInfo.IsNewItem = true;
            resultEquipmentItems.Add(itemInfo);                        

            if (j >= iconRootTransforms.Length)
                break;

            GameObject icon = NGUITools.AddChild(iconRoot, uiGachaResultIcon);
            // A single result keeps the position AddChild gives it rather than taking slot 0's
            // position.
            if (responseEquipItems.Length > 1)
            {
                icon.transform.localPosition = iconRootTransforms[j].localPosition;
            }

            EodUIGoodsShopGachaResultIcon resultIcon = icon.GetComponent<EodUIGoodsShopGachaResultIcon>();
            resultIcon.SetEodUIGoodsShopGachaResultIcon(responseEquipItems[j]);
            // Icons appear one after another: with addDelayTime 0.5 the first three start at 0,
            // 0.5 and 1.0 seconds, leaving delay at 1.5.
            resultIcon.SetAnimation(delay);
            delay += addDelayTime;

            resultIcons.Add(resultIcon);

            switch (itemInfo.EquipType)
            {
                case eEquipType.Wpn:
                case eEquipType.Arm:
                case eEquipType.Hed:
                case eEquipType.Foot:
                case eEquipType.Gaunt:
                case eEquipType.Necklace:
                case eEquipType.Accessory:
                case eEquipType.Costume:
                case eEquipType.Shield:
                    // Only wearable slots qualify for the rare-find notice, and only at goldCard
                    // grade or above or when the item is flagged lorvitorItem.
                    if (itemInfo.Grade >= (int)eItemGrade.goldCard || itemInfo.ItemData.lorvitorItem)
                    {
                        // The localized text and the item go to the chat server manager as a
                        // notice.
                        string notice = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21367);
                        EodChatServerManager.Get.SetNoticeMessageInfo(itemInfo, notice);
                    }
                    break;
            }

            // Analytics is logged for every item that received an icon, whether or not it met the
            // notice rule above.
            AnalyticsManager.Instance.LogGetItemInShop((int)itemInfo.Grade, itemInfo.ItemData.lorvitorItem, (itemInfo.EquipType == eEquipType.Costume));
        }


        // A non-zero delay means at least one icon was made; a total below 0.3 seconds is raised
        // to 0.3, so with addDelayTime 0.2 and one icon the wait still uses 0.3.
        if (delay != 0)
            StartCoroutine(AnimationDelayTime(delay < 0.3f ? 0.3f : delay));

    }

    /// <summary>
    /// <para> 재화아이템 아이콘 생성 </para>
    /// </summary> 
    /// <param name="responseWorthItems"> 서버응답 재화 아이템 </param>
    private void CreateWorthItemIcons(Worth[] responseWorthItems)
    {
        if (responseWorthItems == null)
            return;

        GameObject uiGachaResultIcon = EodUIManager.Get.CreateSubUI("GoodsShopGachaResultIcon");
        if (uiGachaResultIcon == null)
            return;

        Transform[] iconRootTransforms = new Transform[this.iconRoot.transform.childCount];
        for (int i = 0; i < iconRoot.transform.childCount; ++i)
        {
            Transform tf = this.iconRoot.transform.GetChild(i);
            iconRootTransforms[i] = tf;

            UISprite slot = tf.gameObject.GetComponent<UISprite>();  //슬롯이미지는 비활성화 시킨다. 
            if (slot != null)
                slot.enabled = false;
        }

        // The received amounts are added to the selected character's currency counts before any
        // icon is shown.
        CharacterInfo charInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        var splitWorthes = new List<Worth>();
        for (int i = 0; i < responseWorthItems.Length; ++i)
        {
            //서버응답 정보로 데이터에 아이템생성(+추가)
            ItemInfo item = charInfo.AddWorthesItemCount(responseWorthItems[i].worthCode, responseWorthItems[i].amount);

            //뽑기 결과모습형태가 룬스톤화면일 때 서버 응답에 몇 개가 들어오건.. 하나짜리 아이콘을 동일 개수 만큼 보여줘야함
            if (shopGachaData.shopGachaDisplayType == eShopGachaDisplayType.RuneStone)
            {
                // With amount 3, the same Worth entry is added three times, giving three icons; an
                // amount of 0 or less adds none.
                for (int j = 0; j < responseWorthItems[i].amount; ++j)
                {
                    splitWorthes.Add(responseWorthItems[i]);
                }
            }
            else
            {
                //서버응답 재화 정보 다시 보여주기
                splitWorthes.Add(responseWorthItems[i]);
            }
        }

        //최종적으로 생성된 데이터기준으로 GoldTween 업데이트
        EodDataManager.Get.UpdateWorthesTween();

        float delay = 0.0f;       
        for (int j = 0; j < splitWorthes.Count; ++j)
        {
            // Unlike the equipment loop, nothing is recorded past the slot limit; extra entries
            // are dropped.
            if (j >= iconRootTransforms.Length)
                break;            

            GameObject icon = NGUITools.AddChild(iconRoot, uiGachaResultIcon);
            // In RuneStone mode one Worth with amount 5 still gives a count of 5, so its icons
            // take slot positions.
            if (splitWorthes.Count > 1)
            {
                icon.transform.localPosition = iconRootTransforms[j].localPosition; //iconRoot의 자식들(Slot0, Slot1 등...)의 위치로 이동
            }

            EodUIGoodsShopGachaResultIcon resultIcon = icon.GetComponent<EodUIGoodsShopGachaResultIcon>();
            // The currency overload also receives the gacha data, unlike the equipment overload.
            resultIcon.SetEodUIGoodsShopGachaResultIcon(splitWorthes[j], shopGachaData);
            resultIcon.SetAnimation(delay);
            delay += addDelayTime;

            resultIcons.Add(resultIcon);
        }
        

        // When both builders make icons, two of these coroutines run; each sets isAnimating and
        // clears it when its own wait ends.
        if (delay != 0)
            StartCoroutine(AnimationDelayTime(delay < 0.3f ? 0.3f : delay));

    }

    /// <summary>
    /// <para> 뽑기 결과 팝업 애니메이션을 시작합니다 </para>
    /// </summary>
    public void SetAnimation()
    {
        StartCoroutine(StartAnimation());
    }

    IEnumerator StartAnimation()
    {
        // Layer 0 is polled every frame until its current state's normalizedTime reaches 1.5, that
        // is, one and a half lengths of its clip, before switching to Idle.
        animator.SetTrigger("GoodShopGachaResult_11EA");
        while (animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.5f)
        {
            yield return null;
        }

        animator.SetTrigger("Idle");
    }

    /// <summary> 
    /// <para> 아이콘 등장 지연 시간 후 상태를 변경합니다 </para>
    /// </summary>
    /// <param name="delay"> 지연(딜레이) 시간 </param>
    private IEnumerator AnimationDelayTime(float delay)
    {
        // While this is true, OnClickOK and OnClickOneMore return without acting.
        this.isAnimating = true;
        
        // The wait is (delay + 0.5) * 2 seconds: three icons at 0.5 apart give delay 1.5 and a 4
        // second wait; the 0.3 minimum gives 1.6 seconds.
        yield return new WaitForSeconds((delay + 0.5f) * 2);

        isAnimating = false;

        var charInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        // Each call passes the highest-ability new item of one type, or null when no new item of
        // that type was received.
        charInfo.CheckAutoEquipmentItem(HighestItemAbility(eEquipType.Costume));
        charInfo.CheckAutoEquipmentItem(HighestItemAbility(eEquipType.Wpn));
        charInfo.CheckAutoEquipmentItem(HighestItemAbility(eEquipType.Arm));
        charInfo.CheckAutoEquipmentItem(HighestItemAbility(eEquipType.Foot));
        charInfo.CheckAutoEquipmentItem(HighestItemAbility(eEquipType.Gaunt));
        charInfo.CheckAutoEquipmentItem(HighestItemAbility(eEquipType.Hed));
        charInfo.CheckAutoEquipmentItem(HighestItemAbility(eEquipType.Shield));
        charInfo.CheckAutoEquipmentItem(HighestItemAbility(eEquipType.Necklace));
    }

    private ItemInfo HighestItemAbility(eEquipType equipType)
    {
        // OrderByDescending is a stable sort, so among items with equal ImprovedAbility the
        // earliest in resultEquipmentItems is chosen.
        return resultEquipmentItems.Where(target => target.EquipType == equipType)
            .OrderByDescending(target => target.ImprovedAbility).FirstOrDefault();
    }

    /// <summary>
    /// <para> 보너스 아이템 정보 세팅 </para>
    /// </summary>
    private void SetBonusItem()
    {
        // A code of -1 means no bonus: the icon and both bonus labels are cleared, whereas an
        // unknown code below leaves them as they were.
        if (shopGachaData.addRewardItemCode == -1)
        {
            textureBonusItemIcon.mainTexture = null;
            labelBonusItemAmount.text = string.Empty;
            labelBonus.text = string.Empty;
            return;
        }

        var bonusItem = EodGameDatascriptManager.Get.ItemTable.GetData(shopGachaData.addRewardItemCode);
        if (bonusItem != null)
        {
            textureBonusItemIcon.mainTexture = GetTexture(bonusItem); //아이콘 텍스쳐
            // The bonus count is placed into the localized format text.
            labelBonusItemAmount.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21250), shopGachaData.addRewardItemCount); //보너스 수량
        }
    }

    /// <summary>
    /// <para> 한번 더 가격 세팅 </para>
    /// </summary>
    private void SetOneMorePrice()
    {
        // The price is grouped by thousands, so 1500 shows as 1,500 under a culture that groups
        // with commas.
        labelOneMoreValue.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21251), shopGachaData.price.ToString("#,##0")); //수량

        var worth = EodGameDatascriptManager.Get.ItemTable.GetItemType(shopGachaData.priceType);  //재화타입
        if (worth != null)
            textureOneMoreIcon.mainTexture = GetTexture(worth);  //재화 아이콘
    }

    /// <summary> 
    /// <para> 버튼 클릭 이벤트(확인) </para>
    /// </summary>
    public void OnClickOK()
    {
        // Taps made while more than one finger touches the screen are ignored.
        if (Input.touchCount > 1)
            return;
      
        if (this.isAnimating)
            return;
        
        // Leaving the state closes the popup.
        EodStateManager.Get.OutState();
    }

    /// <summary> 
    /// <para> 버튼 클릭 이벤트(한번 더) </para>
    /// </summary>
    public void OnClickOneMore()
    {
        if (Input.touchCount > 1)
            return;

        if (this.isAnimating)
            return;
        
        //뽑기 요청 (또뽑기요청)
        CharacterInfo charInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);        
        // The balance is only checked here; the price is deducted locally after the server reports
        // success.
        int count = charInfo.GetWorthesItemCount(shopGachaData.priceType);
        var worth = EodGameDatascriptManager.Get.ItemTable.GetItemType(shopGachaData.priceType);  //재화타입

        // With price 300 and a balance of 250 no request is sent and the shortage message is shown
        // instead.
        if (count >= shopGachaData.price)
        {
            SendNetworkEventBuyGacha();
        }
        else
        {
            // The message names the currency through its localized name text.
            string notice = string.Format("{0}이(가) 부족합니다.", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(worth.nameTextKey));
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, notice);
            return;
        }     
    }

    /// <summary>
    /// <para>뽑기 정보요청</para>
    /// </summary>
    private void SendNetworkEventBuyGacha()
    {
        // The waiting UI shown here is removed in OnCompleteBuyGacha for every result.
        EodUIManager.Get.CreateWaitingUI(true, true);

        // 뽑기 정보 요청
        buyGachaEvent = EodNetworkManager.Get.GetEventHandlerTest<BuyGachaEvent>(eProtocolCode.Game_BuyGachaReq);
        // Both callbacks are set before Transfer, so OnTransferBuyGacha fills the request and
        // OnCompleteBuyGacha handles the reply.
        buyGachaEvent.OnTransfer = this.OnTransferBuyGacha;
        buyGachaEvent.OnComplete = this.OnCompleteBuyGacha;
        buyGachaEvent.Transfer();
    }

    /// <summary>
    /// <para> 전송 전 파라미터 세팅 </para>
    /// </summary>
    /// <param name="request"> 세팅할 Request 인스턴스 </param>
    private void OnTransferBuyGacha(BuyGachaRequest request)
    {
        // 자동로그인 넘버
        CAutoLoginAccount regAutoLoginAccount = new CAutoLoginAccount();
        // The request fields are set only when the stored auto-login data loads and the selected
        // character exists; otherwise they are left unset here.
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, regAutoLoginAccount, (eClass)(-1)))
        {
            request.authenticationNumber = ulong.Parse(regAutoLoginAccount.strAutoLoginNumber);

            // 캐릭터 아이디
            CharacterInfo charInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if (charInfo != null)
            {
                request.characterId = charInfo.CharacterID;
                request.productCode = shopGachaData.generalTypeCode;
                // This path always sends onceMore as true and isFreeRequest as false.
                request.onceMore = true;
                request.isFreeRequest = false;
            }
        }
    }

    /// <summary>
    /// <para> 응답 확인된 후 처리 작업을 실행합니다 </para> 
    /// </summary>
    /// <param name="result"> 응답에서받은 결과 </param>
    /// <param name="response"> 서버에서 받은 응답 </param>
    private void OnCompleteBuyGacha(int result, BuyGachaResponse response)
    {
        EodUIManager.Get.RemoveWaitingUI();

        switch (result)
        {
            case ResultCommon.Success:
                {
                    if (response != null)
                    {
                        //리스폰스 완료 수신시 캐릭터의 재화 차감
                        CharacterInfo charInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
                        // The price is deducted locally only on success: a balance of 500 and
                        // price 300 leave 200.
                        charInfo.AddWorthesItemCount(shopGachaData.priceType, -shopGachaData.price);

                        EodUILobby uiLobby = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
                        if (uiLobby != null)
                            uiLobby.UpdateGoodsTween();

                        // Bonus items are appended after the main items, so 10 items plus 1 bonus
                        // form an 11-element array whose last icon is the bonus; with no main
                        // items the bonus is not merged.
                        if (response.bonusEquipmentItems != null && response.equipmentItems != null && response.equipmentItems.Length > 0)
                        {
                            var equipItemList = response.equipmentItems.ToList();
                            equipItemList.InsertRange(equipItemList.Count, response.bonusEquipmentItems);
                            response.equipmentItems = equipItemList.ToArray();
                        }

                        if (response.bonusWorthes != null && response.worthes != null && response.worthes.Length > 0)
                        {
                            var worthItemList = response.worthes.ToList();
                            worthItemList.InsertRange(worthItemList.Count, response.bonusWorthes);
                            response.worthes = worthItemList.ToArray();
                        }

                        // The previous results are cleared so auto-equip considers only the new
                        // draw.
                        resultEquipmentItems.Clear();
                        // DestroyImmediate removes the old icons from iconRoot's children at once,
                        // so the rebuild below sees only the slot children and not icons that
                        // Destroy would leave until the frame ends.
                        resultIcons.ForEach(target => DestroyImmediate(target.gameObject));
                        resultIcons.Clear();
                        this.SetEodUIGoodsShopGachaResultPopup(response.equipmentItems, response.worthes, shopGachaData);
                       
                        // These values are passed to the analytics calls below.
                        int diaCost = this.shopGachaData.price;
                        int levelUseGem = this.shopGachaData.price;
                        int levelSpendGem = (int)charInfo.Level;
                        int swordsmanSpendGem = (int)charInfo.GuardianLevel;

                        // Analytics is chosen by display type and currency; only Dia and Gold
                        // prices are logged here.
                        if (shopGachaData.shopGachaDisplayType == eShopGachaDisplayType.Equipment) //보석/장비뽑기 결과 팝업
                        {
                            if (shopGachaData.priceType == eEquipType.Dia)
                            {
                                AnalyticsManager.Instance.LogGemToItem(levelUseGem, levelSpendGem, swordsmanSpendGem);
                            }
                            else if (shopGachaData.priceType == eEquipType.Gold)
                            {
                                AnalyticsManager.Instance.LogGoldToItem(diaCost, levelSpendGem, swordsmanSpendGem);
                            }
                        }
                        else if (shopGachaData.shopGachaDisplayType == eShopGachaDisplayType.RuneStone) //룬스톤
                        {
                            if (shopGachaData.priceType == eEquipType.Dia)
                            {
                                AnalyticsManager.Instance.LogGemToRune(levelUseGem, levelSpendGem, swordsmanSpendGem);
                            }
                            else if (shopGachaData.priceType == eEquipType.Gold)
                            {
                                AnalyticsManager.Instance.LogGoldToRune(diaCost, levelSpendGem, swordsmanSpendGem);
                            }
                        }

                        // Ruby spending is logged regardless of the display type.
                        if (shopGachaData.priceType == eEquipType.Ruby)
                        {
                            AnalyticsManager.Instance.LogUseRuby(charInfo.ClassType.ToString(), EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(shopGachaData.nameTextKey), shopGachaData.price);
                        }
                    }
                    break;
                }
            // On this result the local balance is left untouched and an OK message is shown.
            case ResultOther.BuyGachaFail:
                {
                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                    EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, "뽑기 시스템에 문제가 발생하였습니다.\n게임이용에 불편을 드려 죄송합니다.\n비용은 차감되지 않습니다.");
                    break;
                }
            // Other results only remove the waiting UI above; the popup stays as it was.
            default:
                {
                    if (ResultCommon.IsValid(result))
                    {

                    }
                    break;
                }
        }
    }

    #endregion Method
}
