/*
 * Popup offering to equip an item. It shows the item's icon, its name, and how far its
 * ImprovedAbility exceeds the currently equipped item of the same type, and it sends a toggle
 * request to the server when the player confirms. On success it moves the equipped flag to the new
 * item and refreshes set effects and quest progress. It then either runs the equipment change in
 * game or leaves the state in the lobby. Items passed to ReserveAutoEquipmentPopup queue up, and
 * OnClose shows the next one instead of closing until the queue is empty.
 */
using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Data;
using static PelveBex.EvilOfDarkness.Define.Item;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using static PelveBex.EvilOfDarkness.Protocol.Game.ToggleItem;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public sealed class EodUIItemAutoEquipmentPopup : EodUIBase
{
    private ItemInfo itemInfo;
    public UnityEngine.GameObject iconRoot;
    public UILabel labelItemName;
    public UILabel labelVariation;

    /// <summary>
    /// Handler from the last send, with this popup's callbacks attached.
    /// </summary>
    private ToggleItemEvent toggleItemEvent;
    /// <summary>
    /// Created on the first draw and reused for later items.
    /// </summary>
    private EodUIInvenItemIcon itemIcon;

    /// <summary>
    /// Items waiting to be shown after the current one, oldest first.
    /// </summary>
    List<ItemInfo> reserveItems = new List<ItemInfo>();

    public EodUIItemAutoEquipmentPopup()
    {
    }

    void Awake()
    {
    }

    void Start()
    {
    }

    void Update()
    {
    }

    //==============================================================
    // Common
    //==============================================================
    public override void SetVisible(bool visible)
    {
        base.SetVisible(visible);

        if (visible)
        {
            Initialize();
        }
    }

    private void Initialize()
    {
    }


    public void SetEodUIItemAutoEquipmentPopup(ItemInfo itemInfo)
    {
        this.itemInfo = itemInfo;

        // A null item is stored but draws nothing, so the previous icon and labels stay in place.
        if (itemInfo != null)
        {
            CreateItemIcon();
            SetVariation();
            SetItemName();
        }
    }

    public void ReserveAutoEquipmentPopup(ItemInfo itemInfo)
    {
        reserveItems.Add(itemInfo);
    }

    private void CreateItemIcon()
    {
        // The first call places the icon prefab next to iconRoot, copying its position and scale
        // and hiding iconRoot as a placeholder. Later calls only reassign the item. If the prefab
        // cannot be created, no icon appears and the next call tries again.
        if (itemIcon == null)
        {
            GameObject prefabUI = EodUIManager.Get.CreateSubUI("InvenItemIcon");
            if (prefabUI == null)
            {
                return;
            }

            GameObject objUI = NGUITools.AddChild(iconRoot.transform.parent.gameObject, prefabUI);
            objUI.transform.localPosition = iconRoot.transform.localPosition;
            objUI.transform.localScale = iconRoot.transform.localScale;
            iconRoot.SetActive(false);

            itemIcon = objUI.GetComponent<EodUIInvenItemIcon>();
            itemIcon.SetEodUIInvenItemIcon(itemInfo);
        }
        else
        {
            itemIcon.SetEodUIInvenItemIcon(itemInfo);
        }
    }

    private void SetItemName()
    {
        // Line breaks in the localized name are removed, so the name renders on a single line.
        labelItemName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(itemInfo.ItemData.nameTextKey).Replace("\n", string.Empty);
    }

    private void SetVariation()
    {
        // The difference is formatted with thousands separators. For example, 1500 against an
        // equipped 1200 shows ▲300, and with nothing equipped the full 1500 shows as ▲1,500. A
        // smaller value prints as a negative number after the arrow.
        var character = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        var item = character.GetEquipItem(itemInfo.EquipType);
        if (item != null)
        {
            this.labelVariation.text = "▲" + (this.itemInfo.ImprovedAbility - item.ImprovedAbility).ToString("#,##0");
        }
        else
        {
            this.labelVariation.text = "▲" + this.itemInfo.ImprovedAbility.ToString("#,##0");
        }
    }

    public IEnumerator ChangeItemParts()
    {
        // Starts the lobby scene's equipment change coroutine, using the avatar version when
        // useAvatar is set. It then leaves the current state without waiting for that coroutine.
        var lobbyScene = EodSceneManager.Get.CurrentScene as EodSceneLobby;
        if (EodGameSettings.Get.useAvatar)
        {
            StartCoroutine(lobbyScene.ChangeCharacterEquipItemAvatar());
        }
        else
        {
            StartCoroutine(lobbyScene.ChangeCharacterEquipItem());
        }

        EodStateManager.Get.OutState();
        yield return null;
    }

    //==============================================================
    // UI Event
    //==============================================================
    public void OnClickClose()
    {
        if (Input.touchCount > 1)
            return;

        EodStateManager.Get.OutState();
    }

    //==============================================================
    // UI Event
    //==============================================================
    public void OnClickEquip()
    {
        if (Input.touchCount > 1)
            return;

        SendNetworkEquipItem();
    }

    public bool OnClose()
    {
        // Returns true when the popup is removed, and false when the popup was refilled with the
        // next reserved item.
        if (reserveItems.Count == 0)
        {
            EodUIManager.Get.RemoveUI("ItemAutoEquipmentPopup");
            return true;
        }
        else
        {
            // Shows the oldest queued item and drops it from the queue.
            ItemInfo info = reserveItems.FirstOrDefault();
            SetEodUIItemAutoEquipmentPopup(info);

            if (info != null)
            {
                reserveItems.Remove(info);
            }

            return false;
        }
    }

    //==============================================================
    // Send Network
    //==============================================================
    public void SendNetworkEquipItem()
    {
        // The waiting UI stays up until OnCompleteEquipItem removes it.
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        toggleItemEvent = EodNetworkManager.Get.GetEventHandlerTest<ToggleItemEvent>(eProtocolCode.ToggleItemRequest);
        toggleItemEvent.OnTransfer = OnTransferEquipItem;
        toggleItemEvent.OnComplete = OnCompleteEquipItem;
        toggleItemEvent.Transfer();
    }

    private void OnTransferEquipItem(PelveBex.EvilOfDarkness.Protocol.Game.ToggleItem.Request request)
    {
        // Fills the request only when the saved auto-login account loads. Its number is parsed as
        // a ulong for authentication, and then the selected character and item ids are added. If
        // the load fails or the character is missing, these fields are left unset.
        CAutoLoginAccount AutoLoginAccountClass = new CAutoLoginAccount();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, AutoLoginAccountClass, PelveBex.EvilOfDarkness.Define.Character.eClass.None) == true)
        {
            request.authenticationNumber = ulong.Parse(AutoLoginAccountClass.strAutoLoginNumber);

            PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

            if (characterInfo != null)
            {
                // 캐릭터 정보
                request.characterId = characterInfo.CharacterID;

                request.itemId = itemInfo.ID;
                request.equip = !itemInfo.IsEquipCheck; // 서버 규칙과 클라 규칙이 반대
            }
        }
    }

    private void OnCompleteEquipItem(int result, PelveBex.EvilOfDarkness.Protocol.Game.ToggleItem.Response response)
    {
        // On success, the item previously equipped in the reported slot is unflagged first. This
        // item is then flagged equipped only if the response carries a valid item id. Because of
        // this order, the slot ends with the new item as its only equipped one.
        if (result == PelveBex.EvilOfDarkness.Result.Common.SUCCESS)
        {
            if (response != null)
            {
                PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

                // 기존 장착중이던 아이템 장착해제
                ItemInfo currentEquipItem = characterInfo.GetEquipItem((eEquipType)response.equipType);
                if (currentEquipItem != null)
                {
                    currentEquipItem.IsEquipCheck = false;
                }

                itemInfo.IsEquipCheck = PelveBex.EvilOfDarkness.Define.Item.IsValid(response.itemId) ? true : false;

                // Recomputes set effects after the flags change, so the quest check below sees the
                // new count.
                characterInfo.SetGroupItemEffect();

                // 퀘스트 조건 장비 장착
                if (EodQuestManager.Get.QuestUnitData != null)
                {
                    // Completes the set-piece quest once the number of active set effects reaches
                    // the quest's condition count.
                    if (characterInfo.SetItemEffectRack.Count >= EodQuestManager.Get.QuestUnitData.conditionCount)
                    {
                        EodQuestManager.Get.SetState(eQuestKindType.ItemSetPiece, PelveBex.EvilOfDarkness.Data.EodQuestEvent.eQuestState.Completed);
                    }
                }

                // 인게임
                if (EodSceneManager.Get.m_eInGameMode == PelveBex.EvilOfDarkness.TableEnum.eInGameMode.InGame)
                {
                    // In game, combat options are refreshed from the new equipment before the
                    // visible parts change; in the lobby, the state is simply left.
                    if (EodEntityManager.Get.MyEntity != null)
                    {
                        EodEntityManager.Get.MyEntity.GetCombateAblility().RefreshOptionMakager(characterInfo);
                        StartCoroutine(ChangeItemParts());
                    }
                }
                // 로비
                else
                {
                    EodStateManager.Get.OutState();
                }
            }
        }

        // Runs on every result, failures included, so the waiting UI never stays up.
        EodUIManager.Get.RemoveWaitingUI();
    }
}
