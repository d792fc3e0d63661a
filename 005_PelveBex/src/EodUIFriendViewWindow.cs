/*
 * Shows another player's profile and their characters in a full-screen view with a 3D model,
 * equipment slots and a friend add or delete button. A caller first runs SetEodUIFriendViewWindow
 * with the player's cache and character list. That call fills the profile labels, hides the
 * surrounding UI, builds the equipment slots and masks the class tabs that have no character.
 * Picking a class tab goes through SetSelectCharacter, which rebuilds the model, its parts and the
 * slots from the playerCharacters entry for that class. The friend button sends a delete or a
 * request through the network manager; its transfer and complete callbacks fill the request and
 * then update isFriend or isAlreadyRequest. OnClose undoes the hiding and removes the window by
 * name.
 */
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Client.Entity;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Define;
using static PelveBex.EvilOfDarkness.Define.Character;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using static PelveBex.EvilOfDarkness.Protocol.Game.DeleteFriend;
using static PelveBex.EvilOfDarkness.Protocol.Game.RequestFriend;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The public fields are never assigned in this class, so they must be set before use, typically in
/// the inspector; the private state lives only as long as this window.
/// </summary>
public sealed class EodUIFriendViewWindow : EodUIBase
{
    /// <summary>
    /// Chooses the title text and whether the friend button is shown: Friend shows it, GuildMember
    /// hides it.
    /// </summary>
    public enum eUserType
    {
        Friend,
        GuildMember
    }

    public EodUIFriendCharacterInfo friendCharacterInfo;
    public GameObject entityRoot;
    public GameObject buttonFriendAddOrDelte;
    public UITable tableButtons;
    public UILabel labelTitleName;
    public UILabel labelClassType;
    public UILabel labelDescription;
    public UILabel labelPlayerNickname;
    public UILabel labelCharacterLevel;
    public UILabel labelPlayerGuardianLevel;
    public UILabel labelPlayerGuildName;
    public UILabel labelPvPRanking;
    public UILabel labelBtnBack;
    public UILabel labelBtnFriendAddOrDelete;
    public UIGrid gridItemEquipSlot;
    public UIToggle toggleBerserker;
    public UIToggle toggleDemonhunter;
    public UIToggle toggleArchon;
    public UIToggle toggleKnight;
    public UISprite[] spriteBlockedMasks;

    /// <summary>
    /// One entry per class the viewed player owns, filled from the response array. Every lookup by
    /// currentClassType assumes that class is present, which SetSelectCharacter checks before it
    /// sets currentClassType.
    /// </summary>
    private Dictionary<eClass, PlayerCharacter.Basic> playerCharacters = new Dictionary<eClass, PlayerCharacter.Basic>();
    /// <summary>
    /// Slots created by CreateEquipItemSlot in its fixed equip-type order; SetEquipItemSlot refills
    /// the same slots on each class change.
    /// </summary>
    private List<EodUIFriendViewEquipItemSlot> equipSlots = new List<EodUIFriendViewEquipItemSlot>();
    private eClass currentClassType;
    private PlayerCache playerCache;
    /// <summary>
    /// Model currently shown under entityRoot; LoadCharacterEntity destroys the previous one before
    /// creating the next, and the slots receive it along with their item data.
    /// </summary>
    public EodEntity entity;
    private bool isFriend;
    private string guildName;
    /// <summary>
    /// Becomes true only after a successful friend request from this window; after that,
    /// AddFriendCheck shows a message instead of sending again.
    /// </summary>
    private bool isAlreadyRequest;
    private eUserType userType;
    private DeleteFriendEvent deleteFriendEvent;
    private RequestFriendEvent requestFriendEvent;
    /// <summary>
    /// Position of entityRoot recorded by Initailize. LoadCharacterEntity scales its x from this
    /// value rather than from the current position, so repeated loads do not shrink the offset step
    /// by step.
    /// </summary>
    private Vector3 originalEntityPosition;

    /// <summary>
    /// Showing the window runs Initailize; hiding it only calls the base.
    /// </summary>
    public override void SetVisible(bool visible)
    {
        base.SetVisible(visible);

        if (visible)
        {
            Initailize();
        }
    }

    /// <summary>
    /// Records the root position and turns off the map light, which OnClose turns back on. It runs
    /// from both SetVisible(true) and SetEodUIFriendViewWindow, so a caller that does both records
    /// the position twice.
    /// </summary>
    private void Initailize()
    {
        originalEntityPosition = entityRoot.transform.localPosition;
        InitailizeText();

        EodSceneManager.Get.CurrentScene.GetMap().ActiveMapLight(false);
    }

    /// <summary>
    /// No text is set here; the labels are filled by the Set methods further down.
    /// </summary>
    private void InitailizeText()
    {
        return;
    }

    /// <summary>
    /// Entry point for the viewed player's data. Profile labels come from playerCache and the class
    /// list from responsePlayerCharacters; either may be null, and the matching part is then
    /// skipped.
    /// </summary>
    public void SetEodUIFriendViewWindow(eUserType userType, PlayerCharacter.Basic[] responsePlayerCharacters, PlayerCache playerCache, string guildName, bool isFriend)
    {
        Initailize();

        this.userType = userType;
        this.playerCache = playerCache;
        this.isFriend = isFriend;
        this.guildName = guildName;

        if (playerCache != null)
        {
            // This runs before responsePlayerCharacters are added below, so its ContainsKey check
            // sees only classes already stored in playerCharacters.
            SetLastSelectCharacter();
            SetPlayerNickName();
            SetPlayerGuardianLevel();
            SetPlayerGuildName();
            SetPvPRanking();
            SetTitleName();
            SetButtonFriendAddOrDelete();
            // Fills the info panel from the cache; SetSelectCharacter later fills it again for
            // each class, this time with the model.
            friendCharacterInfo.SetEodUIFriendCharacterInfo(playerCache);
        }

        if (responsePlayerCharacters != null)
        {
            // The surrounding UI is hidden only when a character list is given.
            HideOthersUI();
            CreateEquipItemSlot();
            // Dictionary.Add throws ArgumentException if two entries share a class or if a class
            // is already stored from an earlier call.
            foreach (PlayerCharacter.Basic playerCharacter in responsePlayerCharacters)
            {
                playerCharacters.Add((eClass)playerCharacter.characterClass, playerCharacter);
            }

            // Mask i belongs to the class whose numeric value is i; it is hidden when the player
            // owns that class and shown otherwise. For example, with four masks and a player who
            // owns only the class at value 2, masks 0, 1 and 3 turn on.
            for (int i = 0; i < spriteBlockedMasks.Length; i++)
            {
                if (playerCharacters.ContainsKey((eClass)i))
                {
                    spriteBlockedMasks[i].gameObject.SetActive(false);
                }
                else
                {
                    spriteBlockedMasks[i].gameObject.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Selecting a class the player does not own leaves the current model and labels unchanged. The
    /// model is built first because the info panel and the slots are handed the new entity.
    /// </summary>
    private void SetSelectCharacter(eClass classType)
    {
        // eClass.None is not a real class and has no toggle, model or labels, so it is ignored.
        if (classType == eClass.None)
        {
            return;
        }

        if (playerCharacters.ContainsKey(classType) == false)
        {
            return;
        }
        currentClassType = classType;

        LoadCharacterEntity();

        SetCharacterType();
        SetDescriptionText();
        SetCharacterLevel();

        friendCharacterInfo.SetEodUIFriendCharacterInfo(playerCharacters[currentClassType], entity);

        SetEquipItemSlot();
    }

    /// <summary>
    /// Hides the friend list, player names, lobby parts, chat and any visible dungeon entrance,
    /// plus the state two steps back unless that state is the Lobby. OnClose reverses most of this
    /// but uses the state one step back.
    /// </summary>
    private void HideOthersUI()
    {
        EodUIManager.Get.SetVisible("FriendWindow", false);
        EodUserNameManager.Get.AllVisible(false);
        EodUILobby lobby = (EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby);
        if (lobby != null)
        {
            lobby.VisibleStateLobbyUI(false);
            lobby.SetVisibleLobbyWorthesUI(false);
        }

        EodUIChatting chatting = (EodUIManager.Get.GetUIUnit("Chatting") as EodUIChatting);
        if (chatting != null)
        {
            chatting.SetVisible(false);
        }

        // This one is obtained with GenerateUIUnit rather than GetUIUnit, and it is hidden only if
        // it is already visible.
        EodUIDungeonEntrance dungeonEntrance = (EodUIManager.Get.GenerateUIUnit("DungeonEntrance", null) as EodUIDungeonEntrance);
        if (dungeonEntrance.Visible)
        {
            dungeonEntrance.SetVisible(false);
        }

        if (EodStateManager.Get.GetTowTimeOldState() != eStatePosition.Lobby)
        {
            EodStateManager.Get.SetHideVisibleOldState(EodStateManager.Get.GetTowTimeOldState(), false);
        }
    }

    /// <summary>
    /// Restores the map light, the previous state, the lobby extras, chat, the friend window and
    /// player names, then removes this window by its name. The friend window is reactivated through
    /// its GameObject rather than through SetVisible.
    /// </summary>
    public void OnClose()
    {
        EodSceneManager.Get.CurrentScene.GetMap().ActiveMapLight(true);
        if (EodStateManager.Get.GetOneTimeOldState() != eStatePosition.Lobby)
        {
            EodStateManager.Get.SetHideVisibleOldState(EodStateManager.Get.GetOneTimeOldState(), true);
        }

        EodUILobby lobby = (EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby);
        if (lobby != null)
        {
            lobby.SetVisibleLobbyWorthesUI(true);
        }

        EodUIChatting chatting = (EodUIManager.Get.GetUIUnit("Chatting") as EodUIChatting);
        if (chatting != null)
        {
            chatting.SetVisible(true);
        }

        EodUIFriendWindow window = (EodUIManager.Get.GetUIUnit("FriendWindow") as EodUIFriendWindow);
        if (window != null)
        {
            window.gameObject.SetActive(true);
        }
        EodUserNameManager.Get.AllVisible(true);
        EodUIManager.Get.RemoveUI("FriendViewWindow");
    }

    /// <summary>
    /// Builds one slot per equip type from the FriendViewEquipItemSlot template under the grid.
    /// Existing children are only deactivated, not destroyed. If the template cannot be created, no
    /// slots are made and SetEquipItemSlot has nothing to fill.
    /// </summary>
    private void CreateEquipItemSlot()
    {
        // 기존의 자식 Object 모두 비활성화
        for (int i = 0; i < gridItemEquipSlot.transform.childCount; i++)
        {
            gridItemEquipSlot.transform.GetChild(i).gameObject.SetActive(false);
        }

        GameObject slotObject = EodUIManager.Get.CreateSubUI("FriendViewEquipItemSlot");
        if (slotObject == null)
        {
            return;
        }

        // The list order sets the slot order in the grid. A type left out here gets no slot, even
        // if the player has an item of that type.
        List<eEquipType> equipType = new List<eEquipType>();
        equipType.Add(eEquipType.Head);
        equipType.Add(eEquipType.Weapon);
        equipType.Add(eEquipType.Body);
        equipType.Add(eEquipType.Special);
        equipType.Add(eEquipType.Ring);
        equipType.Add(eEquipType.Wing);
        equipType.Add(eEquipType.Necklace);
        equipType.Add(eEquipType.TalismanStone);
        foreach (eEquipType type in equipType)
        {
            var slotOj = NGUITools.AddChild(gridItemEquipSlot.gameObject, slotObject);
            EodUIFriendViewEquipItemSlot slot = slotOj.GetComponent<EodUIFriendViewEquipItemSlot>();
            slot.SetEodUIFriendViewEquipItemSlot(type);
            equipSlots.Add(slot);
        }
        // Asks the grid to lay out the new children on its next update.
        gridItemEquipSlot.repositionNow = true;

    }

    /// <summary>
    /// Marks which class toggle starts active: the cache's current class if it is stored in
    /// playerCharacters, otherwise the representative class. A class outside the four cases leaves
    /// every toggle unchanged; the selection itself happens in the OnToggle handlers.
    /// </summary>
    private void SetLastSelectCharacter()
    {
        eClass lastCharacterClass = (eClass)playerCache.characterClass;
        if (!playerCharacters.ContainsKey(lastCharacterClass))
        {
            lastCharacterClass = (eClass)playerCache.representativeCharacterClass;
        }

        switch (lastCharacterClass)
        {
            case eClass.Berserker:
                toggleBerserker.startsActive = true;
                break;
            case eClass.DemonHunter:
                toggleDemonhunter.startsActive = true;
                break;
            case eClass.Archon:
                toggleArchon.startsActive = true;
                break;
            case eClass.Knight:
                toggleKnight.startsActive = true;
                break;
        }
    }

    /// <summary>
    /// The title uses fixed literal text for each user type instead of the text table.
    /// </summary>
    private void SetTitleName()
    {
        if (userType == eUserType.Friend)
        {
            labelTitleName.text = "친구 정보";
        }
        else
        {
            labelTitleName.text = "길드원 정보";
        }
    }

    /// <summary>
    /// Friends get the button, with a label chosen by isFriend; guild members get no button. The
    /// table is repositioned because the number of visible buttons can change.
    /// </summary>
    private void SetButtonFriendAddOrDelete()
    {
        if (userType == eUserType.Friend)
        {
            buttonFriendAddOrDelte.gameObject.SetActive(true);
            labelBtnFriendAddOrDelete.text = isFriend ? EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21270) : EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21214);
        }
        else
        {
            buttonFriendAddOrDelte.gameObject.SetActive(false);
        }
        tableButtons.repositionNow = true;
    }

    /// <summary>
    /// A press with more than one finger on screen is ignored; otherwise the current state is left
    /// through the state manager.
    /// </summary>
    public void OnClickBack()
    {
        if (Input.touchCount > 1) return;

        EodStateManager.Get.OutState();
    }

    /// <summary>
    /// Routes by isFriend: delete when already friends, request otherwise. OnCompleteDeleteFriend
    /// sets isFriend to false, so the next press sends a request.
    /// </summary>
    public void OnClickFriendAddOrDelete()
    {
        if (Input.touchCount > 1) return;

        if (isFriend)
        {
            DeleteFriendCheck();
        }
        else
        {
            AddFriendCheck();
        }
    }

    /// <summary>
    /// With no deletions left today, only an OK message is shown. Otherwise an OK/Cancel message is
    /// shown and SendNetworkDeleteFriend is passed to it as the callback.
    /// </summary>
    private void DeleteFriendCheck()
    {
        if(EodDataManager.Get.TodayDeletableFriendCount == 0)
        {
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(198), null, null, null);
            return;
        }
        // Argument 0 of the format text is the nickname and argument 1 is the remaining count; for
        // a player with 3 deletions left, those two places get the nickname and 3.
        string message = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(191), playerCache.nickname, EodDataManager.Get.TodayDeletableFriendCount);
        EodStateManager.Get.InState(eStatePosition.OkMessageButton);
        EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OKCancel, message, SendNetworkDeleteFriend, null, null);
    }

    /// <summary>
    /// A second request from the same window never reaches the network once one has succeeded.
    /// </summary>
    private void AddFriendCheck()
    {
        if (!isAlreadyRequest)
        {
            SendNetworkRequestFriend();
        }
        else
        {
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            string text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(224);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, text, null, null, null);

            return;
        }
    }

    /// <summary>
    /// Each toggle handler acts only when its toggle turns on, so the off event of the previously
    /// selected toggle does nothing.
    /// </summary>
    public void OnToggleBerserker()
    {
        if (toggleBerserker.value)
        {
            SetSelectCharacter(eClass.Berserker);
        }
    }

    public void OnToggleDemonhunter()
    {
        if (toggleDemonhunter.value)
        {
            SetSelectCharacter(eClass.DemonHunter);
        }
    }

    public void OnToggleArchon()
    {
        if (toggleArchon.value)
        {
            SetSelectCharacter(eClass.Archon);
        }
    }

    public void OnToggleKnight()
    {
        if (toggleKnight.value)
        {
            SetSelectCharacter(eClass.Knight);
        }
    }

    /// <summary>
    /// Replaces the shown model with a new one for currentClassType, sized to the screen and
    /// dressed by ChangeCharacterParts; ActivatePlayer turns it on once loading ends.
    /// </summary>
    private void LoadCharacterEntity()
    {
        // 기존의 entity 삭제
        if (entity != null)
        {
            Destroy(entity.gameObject);
        }

        // 뷰포트 비율에 비례하여 Entity Scale Rate 재계산 (GUI 가로 세로 비율 : 16 / 9)
        float viewportHeightRate = Screen.height / (float)Screen.width;
        float guiHeightRate = 0.5625f;
        // The scale is 0.5625 divided by height/width, capped at 1. At 1920x1080 the ratio is
        // 0.5625, so the scale is 1. At 2400x1080 it is 0.45, giving 1.25, which is capped to 1.
        // At 1024x768 it is 0.75, giving 0.75, so the model and the root's x offset shrink by a
        // quarter.
        float guiScaleRate = (guiHeightRate / viewportHeightRate);
        guiScaleRate = guiScaleRate > 1 ? 1 : guiScaleRate;

        // Entity Root 위치 비율 재설정
        entityRoot.transform.localPosition = new Vector3(originalEntityPosition.x * guiScaleRate,
            entityRoot.transform.localPosition.y, entityRoot.transform.localPosition.z);

        // The new model is parented, centred and scaled before its parts are applied.
        entity = EntityBuilder.CreateCharacterUIPlayer(currentClassType, 0, false);
        entity.transform.parent = entityRoot.transform;
        entity.transform.localPosition = Vector3.zero;
        entity.transform.localRotation = new Quaternion(0, 180, 0, 0);
        entity.transform.localScale = new Vector3(guiScaleRate, guiScaleRate, guiScaleRate);
        Animator animator = entity.GetComponentInChildren<Animator>();
        if (animator != null)
        {
            // Root motion is off so that animations do not move the model away from the root.
            animator.applyRootMotion = false;
        }
        ChangeCharacterParts();
        StartCoroutine(ActivatePlayer(entity));
    }

    /// <summary>
    /// Builds the parts set in three layers, where later layers win: the class's default avatar
    /// set, then the model of the equipped weapon, then each equipped avatar item in array order.
    /// subWeapon follows the weapon for DemonHunter and Knight and stays -1 for the other classes.
    /// The finished set is sent to the entity as an EquipItems event.
    /// </summary>
    private void ChangeCharacterParts()
    {
        var equipItemsInfo = new EquipmentSetInfo();
        equipItemsInfo.weapon = SetDefaultAvatar(eEquipType.Weapon);
        equipItemsInfo.subWeapon = (currentClassType == eClass.DemonHunter || currentClassType == eClass.Knight) ? SetDefaultAvatar(eEquipType.Weapon) : -1;
        equipItemsInfo.head = SetDefaultAvatar(eEquipType.Head);
        equipItemsInfo.body = SetDefaultAvatar(eEquipType.Body);
        equipItemsInfo.special = SetDefaultAvatar(eEquipType.Special);

        // Among the equipped items, only the weapon changes the model; FirstOrDefault takes the
        // first weapon entry.
        if (playerCharacters[currentClassType].equippedItems != null && playerCharacters[currentClassType].equippedItems.Length > 0)
        {
            //기본 아바타 셋팅 : 장착 중인 무기로 설정
            EquipmentItem weaponItem = playerCharacters[currentClassType].equippedItems.FirstOrDefault(target => target.equipType == (int)eEquipType.Weapon);
            if (weaponItem != null)
            {
                PelveBex.EvilOfDarkness.GameDatascript.Item data = EodGameDatascriptManager.Get.ItemTable.GetData(weaponItem.itemCode);
                if (data != null)
                {
                    equipItemsInfo.weapon = data.partModelCode;
                    equipItemsInfo.subWeapon = (currentClassType == eClass.DemonHunter || currentClassType == eClass.Knight) ? data.partModelCode : equipItemsInfo.subWeapon;
                }
            }
        }

        // Avatar items of types other than the four handled cases are ignored, and if two items
        // share a type the later one wins.
        if (playerCharacters[currentClassType].equippedAvatarItems != null)
        {
            foreach (AvatarItem avatarItem in playerCharacters[currentClassType].equippedAvatarItems)
            {
                PelveBex.EvilOfDarkness.GameDatascript.Avatar data = EodGameDatascriptManager.Get.AvatarTable.GetData(avatarItem.avatarItemCode);
                if (data != null)
                {
                    switch (data.equipType)
                    {
                        case eEquipType.Weapon:
                            equipItemsInfo.weapon = data.avatarPartsGeneralCode;
                            equipItemsInfo.subWeapon = (currentClassType == eClass.DemonHunter || currentClassType == eClass.Knight) ? data.avatarPartsGeneralCode : equipItemsInfo.subWeapon;
                            break;
                        case eEquipType.Head:
                            equipItemsInfo.head = data.avatarPartsGeneralCode;
                            break;
                        case eEquipType.Body:
                            equipItemsInfo.body = data.avatarPartsGeneralCode;
                            break;
                        case eEquipType.Special:
                            equipItemsInfo.special = data.avatarPartsGeneralCode;
                            break;
                    };
                }
            }
        }

        EquipItems ev = EquipItems.Create();
        ev.equipItemsInfo = equipItemsInfo;
        entity.SendEvent(ev);
    }

    /// <summary>
    /// Looks up the class's avatar set with second key 1 and returns the parts code of its avatar
    /// for the given type. It returns 0 when that avatar is missing or when the type is not one of
    /// the four cases.
    /// </summary>
    private int SetDefaultAvatar(eEquipType equipType)
    {
        AvatarSet data = EodGameDatascriptManager.Get.AvatarSetTable.GetData(currentClassType, 1);

        switch (equipType)
        {
            case eEquipType.Weapon:
                PelveBex.EvilOfDarkness.GameDatascript.Avatar avatarWeapon = EodGameDatascriptManager.Get.AvatarTable.GetData(data.avatarIndexWeapon);
                if (avatarWeapon != null)
                {
                    return avatarWeapon.avatarPartsGeneralCode;
                }
                break;
            case eEquipType.Head:
                PelveBex.EvilOfDarkness.GameDatascript.Avatar avatarHead = EodGameDatascriptManager.Get.AvatarTable.GetData(data.avatarIndexHead);
                if (avatarHead != null)
                {
                    return avatarHead.avatarPartsGeneralCode;
                }
                break;
            case eEquipType.Body:
                PelveBex.EvilOfDarkness.GameDatascript.Avatar avatarBody = EodGameDatascriptManager.Get.AvatarTable.GetData(data.avatarIndexBody);
                if (avatarBody != null)
                {
                    return avatarBody.avatarPartsGeneralCode;
                }
                break;
            case eEquipType.Special:
                PelveBex.EvilOfDarkness.GameDatascript.Avatar avatarSpecial = EodGameDatascriptManager.Get.AvatarTable.GetData(data.avatarIndexSpecial);
                if (avatarSpecial != null)
                {
                    return avatarSpecial.avatarPartsGeneralCode;
                }
                break;
        }
        return 0;
    }

    /// <summary>
    /// Waits one frame at a time while the resource manager reports async loading, then activates
    /// the model in its Win state. It keeps the entity it was started with, not whatever the field
    /// later holds.
    /// </summary>
    private IEnumerator ActivatePlayer(EodEntity player)
    {
        while (EodResourceManager.Get.HasResourceAsyncLoad)
        {
            yield return null;
        }

        player.gameObject.SetActive(true);
        player.ActivateEntity(EodEntity.eState.Win, false);
    }

    /// <summary>
    /// Gives each slot the equipped item whose type matches it. List.Find returns null when nothing
    /// matches, so that slot gets a null item. If equippedItems is null, every slot gets null for
    /// both the item and the entity.
    /// </summary>
    private void SetEquipItemSlot()
    {
        if (playerCharacters[currentClassType].equippedItems == null)
        {
            foreach (EodUIFriendViewEquipItemSlot slot in equipSlots)
            {
                slot.SetEquipItemData(this, null, null);
            }
            return;
        }

        List<EquipmentItem> equipItems = playerCharacters[currentClassType].equippedItems.ToList<EquipmentItem>();
        foreach (EodUIFriendViewEquipItemSlot slot in equipSlots)
        {
            EquipmentItem items = equipItems.Find(target => target.equipType == (int)slot.SlotEquipType);
            slot.SetEquipItemData(this, items, this.entity);
        }
    }

    /// <summary>
    /// Sets the class name label; class values outside the four cases leave the label unchanged.
    /// </summary>
    private void SetCharacterType()
    {
        switch (currentClassType)
        {
            case eClass.Berserker:
                labelClassType.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21262); //버서커
                break;
            case eClass.DemonHunter:
                labelClassType.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21263); //데몬헌터
                break;
            case eClass.Archon:
                labelClassType.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21264); //아콘
                break;
            case eClass.Knight:
                labelClassType.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21265); // 나이트
                break;
        }
    }

    /// <summary>
    /// Sets the class description label using the same four cases as the class name label.
    /// </summary>
    private void SetDescriptionText()
    {
        switch (currentClassType)
        {
            case eClass.Berserker:
                labelDescription.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(1007);
                break;
            case eClass.DemonHunter:
                labelDescription.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(1008);
                break;
            case eClass.Archon:
                labelDescription.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(1009);
                break;
            case eClass.Knight:
                labelDescription.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(1010);
                break;
        }
    }

    /// <summary>
    /// Levels of 0 or below are shown as 1: level 0 fills the format text with 1, while level 12
    /// fills it with 12.
    /// </summary>
    private void SetCharacterLevel()
    {
        if (playerCharacters[currentClassType].level <= 0)
        {
            labelCharacterLevel.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21259), 1);
        }
        else
        {
            labelCharacterLevel.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21259), playerCharacters[currentClassType].level);
        }
    }

    private void SetPlayerNickName()
    {
        labelPlayerNickname.text = playerCache.nickname;
    }

    /// <summary>
    /// A guardian level of 0 or below is shown as "-" instead of a number.
    /// </summary>
    private void SetPlayerGuardianLevel()
    {
        if (playerCache.guardianLevel <= 0)
        {
            labelPlayerGuardianLevel.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21260), "-");
        }
        else
        {
            labelPlayerGuardianLevel.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21260), playerCache.guardianLevel);
        }
    }
    /// <summary>
    /// A null or empty guild name uses a text-table entry; otherwise a fixed literal prefix is
    /// combined with the name.
    /// </summary>
    private void SetPlayerGuildName()
    {
        if (string.IsNullOrEmpty(guildName))
        {
            labelPlayerGuildName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21266);
        }
        else
        {
            labelPlayerGuildName.text = string.Format("길드 : {0}", guildName);
        }
    }

    /// <summary>
    /// Always shows "-"; no ranking value is read.
    /// </summary>
    private void SetPvPRanking()
    {
        //랭킹 데이터 없음
        labelPvPRanking.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21261), "-");
    }

    /// <summary>
    /// Shows the waiting UI, then hands the work to the network event: OnTransfer fills the request
    /// and OnComplete removes the waiting UI. The handler is stored in deleteFriendEvent.
    /// </summary>
    private void SendNetworkDeleteFriend()
    {
        EodUIManager.Get.CreateWaitingUI();

        deleteFriendEvent = EodNetworkManager.Get.GetEventHandlerTest<DeleteFriendEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.DELETE_FRIEND);
        deleteFriendEvent.OnTransfer = OnTransferDeleteFriend;
        deleteFriendEvent.OnComplete = OnCompleteDeleteFriend;
        deleteFriendEvent.Transfer();
    }

    /// <summary>
    /// The authentication number is set only when the stored auto-login entry loads, and the
    /// character id only when the selected character's info exists. The friend's user id always
    /// comes from playerCache.
    /// </summary>
    private void OnTransferDeleteFriend(PelveBex.EvilOfDarkness.Protocol.Game.DeleteFriend.Request request)
    {
        CAutoLoginAccount regAutoLogin = new CAutoLoginAccount();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, regAutoLogin, eClass.None))
        {
            request.authenticationNumber = ulong.Parse(regAutoLogin.strAutoLoginNumber);
        }

        PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (characterInfo != null)
        {
            request.characterId = characterInfo.CharacterID;
        }
        request.friendUserId = playerCache.userId;
    }

    /// <summary>
    /// The result code is not read; any non-null response counts as success. The server's remaining
    /// deletion count replaces the local one, the friend list drops the slot at once, and the
    /// button switches to its request form.
    /// </summary>
    private void OnCompleteDeleteFriend(int result, PelveBex.EvilOfDarkness.Protocol.Game.DeleteFriend.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();

        if (response != null)
        {
            EodDataManager.Get.TodayDeletableFriendCount = response.deletableFriendCount;
            EodUIFriendWindow window = (EodUIManager.Get.GetUIUnit("FriendWindow") as EodUIFriendWindow);
            if (window != null)
            {
                window.m_gameFriendManager.DeleteImmediateGameFriendSlot(playerCache.userId);
            }

            isFriend = false;
            SetButtonFriendAddOrDelete();
        }
    }

    /// <summary>
    /// Follows the same pattern as the delete request, using the request-friend event.
    /// </summary>
    private void SendNetworkRequestFriend()
    {
        EodUIManager.Get.CreateWaitingUI();
        requestFriendEvent = EodNetworkManager.Get.GetEventHandlerTest<RequestFriendEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.REQUEST_FRIEND);
        requestFriendEvent.OnTransfer = OnTransferRequestFriend;
        requestFriendEvent.OnComplete = OnCompleteRequestFriend;
        requestFriendEvent.Transfer();
    }

    /// <summary>
    /// Fills the same fields as the delete transfer, except that the target goes in
    /// requestFriendUserId.
    /// </summary>
    private void OnTransferRequestFriend(PelveBex.EvilOfDarkness.Protocol.Game.RequestFriend.Request request)
    {
        CAutoLoginAccount regAutoLogin = new CAutoLoginAccount();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, regAutoLogin, eClass.None))
        {
            request.authenticationNumber = ulong.Parse(regAutoLogin.strAutoLoginNumber);
        }

        PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (characterInfo != null)
        {
            request.characterId = characterInfo.CharacterID;
        }
        request.requestFriendUserId = playerCache.userId;
    }

    /// <summary>
    /// Result 0 with a response removes the player from the friend window's proposal and
    /// recommendation list, sets isAlreadyRequest and shows a confirmation text. The three listed
    /// nonzero codes each show a fixed literal message; any other code only removes the waiting UI.
    /// </summary>
    private void OnCompleteRequestFriend(int result, PelveBex.EvilOfDarkness.Protocol.Game.RequestFriend.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();

        switch (result)
        {
            case 0:
                if (response != null)
                {
                    EodUIFriendWindow window = (EodUIManager.Get.GetUIUnit("FriendWindow") as EodUIFriendWindow);
                    if (window != null)
                    {
                        window.m_addFriendManager.DeleteImmediateProposalRecommendationFriendSlot(playerCache.userId);
                    }

                    isAlreadyRequest = true;
                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                    string text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(223);
                    EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, text, null, null, null);
                }
                break;
            case 5011:
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, "이미 친구 상태입니다.", null, null, null);
                break;
            case 5012:
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, "이미 친구 요청을 보낸 상태입니다.", null, null, null);
                break;
            case 5006:
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, "상대방의 친구 목록이 가득 찼거나, 더 이상 친구 요청을 보낼 수 없습니다.", null, null, null);
                break;
        }
    }
}
