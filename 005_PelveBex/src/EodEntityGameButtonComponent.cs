/*
 * Wires the in-game button bar to the owning entity. Awake creates the GameButtons UI and, in wave
 * and PVF modes with at least one friend on record, hooks up the friend-summon button. When the
 * entity's data loads, it asks the entity for its equipped skills and puts each equipped, unlocked
 * rack entry onto a main, sub or dash button. A friend summon picks a random friend and stores it
 * in m_pFriendData, then sends a call-friend request whose transfer and completion callbacks both
 * read that stored friend. On a usable reply it spawns the friend as an AI ally beside the player.
 */
using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Client.Entity;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Define;
using static PelveBex.EvilOfDarkness.Protocol.Game.CallFriendInStage;
using Skill = PelveBex.EvilOfDarkness.Client.Skill;
using System;
using System.Collections.Generic;
using UnityEngine;

public sealed class EodEntityGameButtonComponent : EodEntityComponent
{
    /// <summary>
    /// Button bar created in Awake; every other method here dereferences it, so Awake must have run
    /// first.
    /// </summary>
    private EodUIGameButtons uiGamePlayButtons;
    private EodEntity friendEntity;
    private CallFriendInStageEvent eventHandlerCallFriendInStageEvent;
    /// <summary>
    /// Friend chosen by SendNetworkFriendInfo, kept so the later request and response callbacks can
    /// read its ID and cached player data.
    /// </summary>
    private CFriendInfoData m_pFriendData;

    protected override void Awake()
    {
        base.Awake();

        uiGamePlayButtons = EodUIManager.Get.GenerateUIUnit("GameButtons") as EodUIGameButtons;
        uiGamePlayButtons.OnAutoPlay += OnAutoPlay;

        switch (EodSceneManager.Get.m_eInGameMode)
        {
            case TableEnum.eInGameMode.WAVE_MODE:
            case TableEnum.eInGameMode.PVF1_MODE:
            case TableEnum.eInGameMode.PVF2_MODE:
                {
                    // With no friends on record the summon handler is never attached, so the
                    // button does nothing in these modes; the other modes never attach it at all.
                    if (EodDataManager.Get.m_firendInfoDataList.Count <= 0)
                        break;

                    uiGamePlayButtons.OnFriendSummon += OnFriendSummon;
                }
                break;

            case TableEnum.eInGameMode.PVP_MODE:
            case TableEnum.eInGameMode.PVE_MODE:
            case TableEnum.eInGameMode.BOSSRAID_MODE:
                break;

            case TableEnum.eInGameMode.DARKTEMPLE_MODE:
            case TableEnum.eInGameMode.DARKTEMPLE_2F_MODE:
            case TableEnum.eInGameMode.WORLDBOSS_MODE:
                break;
        }
    }

    public void Start()
    {
        switch (EodSceneManager.Get.m_eInGameMode)
        {
            case TableEnum.eInGameMode.PVF1_MODE:
            case TableEnum.eInGameMode.PVF2_MODE:
                break;

            case TableEnum.eInGameMode.PVE_MODE:
            case TableEnum.eInGameMode.WAVE_MODE:
            case TableEnum.eInGameMode.BOSSRAID_MODE:
            case TableEnum.eInGameMode.PVP_MODE:
                break;

            case TableEnum.eInGameMode.DARKTEMPLE_MODE:
            case TableEnum.eInGameMode.DARKTEMPLE_2F_MODE:
            case TableEnum.eInGameMode.WORLDBOSS_MODE:
                break;
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        // Do nothing
    }

    /// <summary>
    /// Linear search that returns the first skill whose data generalTypeCode equals the given code,
    /// or null when none matches or the list is empty; a null result leaves the target button
    /// without a skill.
    /// </summary>
    private Skill GetButtonSkill(List<Skill> lstSkills, int SkillIndex)
    {
        foreach (var skill in lstSkills)
        {
            if (skill.Data.generalTypeCode == SkillIndex)
            {
                return skill;
            }
        }

        return null;
    }

    /// <summary>
    /// Returns false when the bar has no matrix button; otherwise the button decides from the
    /// owning entity whether matrix mode can start.
    /// </summary>
    public bool CheckUsableMatrix()
    {
        bool Usable = false;
        if (uiGamePlayButtons.matrixButton!= null)
        {

            Usable = uiGamePlayButtons.matrixButton.CheckStartMatrixMode(entity);
            return Usable;
        }

        return Usable;
    }

    public void OnDataLoaded(OnDataLoaded entityEvent)
    {
        // The event is sent to the entity and its skills list is read back after SendEvent
        // returns; rack entries are matched against that list by type code.
        GetEquipSkills getEquipSkills = GetEquipSkills.Create();
        entity.SendEvent(getEquipSkills);
        var lstSkills = getEquipSkills.skills;

        //RebuildSkillList
        uiGamePlayButtons.skill1Button.SetSkill(null, null);
        uiGamePlayButtons.skill2Button.SetSkill(null, null);
        uiGamePlayButtons.skill3Button.SetSkill(null, null);
        uiGamePlayButtons.skill4Button.SetSkill(null, null);

        // Sub buttons are cleared the same way as the main ones, so any lane with no equipped
        // entry ends up empty instead of keeping a skill from an earlier load.
        uiGamePlayButtons.subSkill1Button.SetSkill(null, null);
        uiGamePlayButtons.subSkill2Button.SetSkill(null, null);
        uiGamePlayButtons.subSkill3Button.SetSkill(null, null);
        uiGamePlayButtons.subSkill4Button.SetSkill(null, null);

        var basePlayerStatus =
            EodGameDatascriptManager.Get.PlayerBaseStatusTable.GetDataPerLevel(entity.CharacterInfo.GeneralTypeCode,
                entity.Level);
            

        // The matrix button is set up only when the base status table has a row for this
        // character's type code and level; otherwise it is left as it was.
        if (basePlayerStatus != null)
        {
            uiGamePlayButtons.matrixButton.SetMatrix(true, basePlayerStatus, uiGamePlayButtons.matrixButton.GetComponentInChildren<UITexture>());
        }
        else
        { }

        foreach (var activeSkill in entity.CharacterInfo.ActiveSkillRack)
        {
            // Only entries that are equipped and whose OpenLevel is at or below the character's
            // level reach a button; for example OpenLevel 10 at level 9 is skipped.
            if (activeSkill.IsEquip==true && activeSkill.OpenLevel <= entity.CharacterInfo.Level)
            {
                // SkillLaneIndex 0 to 3 picks a button pair and 4 picks the dash button; any other
                // index is ignored. Within a pair, SkillEquipeLane 1 selects the main button and
                // sprite and any other value selects the sub button, so lane 2 with
                // SkillEquipeLane 1 fills skill3Button with spritSkill_3.
                switch (activeSkill.SkillLaneIndex)
                {
                    case 0: //0번레인
                        {
                            if(activeSkill.SkillEquipeLane == 1)
                                uiGamePlayButtons.skill1Button.SetSkill(GetButtonSkill(lstSkills, activeSkill.GeneralTypeCode), uiGamePlayButtons.spritSkill_1);
                            else
                                uiGamePlayButtons.subSkill1Button.SetSkill(GetButtonSkill(lstSkills, activeSkill.GeneralTypeCode), uiGamePlayButtons.subSpritSkill_1);
                        }
                        break;
                    case 1: //1번레인
                        {
                            if (activeSkill.SkillEquipeLane == 1)
                                uiGamePlayButtons.skill2Button.SetSkill(GetButtonSkill(lstSkills, activeSkill.GeneralTypeCode), uiGamePlayButtons.spritSkill_2);
                            else
                                uiGamePlayButtons.subSkill2Button.SetSkill(GetButtonSkill(lstSkills, activeSkill.GeneralTypeCode), uiGamePlayButtons.subSpritSkill_2);
                        }
                        break;
                    case 2: //2번레인
                        {
                            if (activeSkill.SkillEquipeLane == 1)
                                uiGamePlayButtons.skill3Button.SetSkill(GetButtonSkill(lstSkills, activeSkill.GeneralTypeCode), uiGamePlayButtons.spritSkill_3);
                            else
                                uiGamePlayButtons.subSkill3Button.SetSkill(GetButtonSkill(lstSkills, activeSkill.GeneralTypeCode), uiGamePlayButtons.subSpritSkill_3);
                        }
                        break;
                    case 3: //3번레인
                        {
                            if (activeSkill.SkillEquipeLane == 1)
                                uiGamePlayButtons.skill4Button.SetSkill(GetButtonSkill(lstSkills, activeSkill.GeneralTypeCode), uiGamePlayButtons.spritSkill_4);
                            else
                                uiGamePlayButtons.subSkill4Button.SetSkill(GetButtonSkill(lstSkills, activeSkill.GeneralTypeCode), uiGamePlayButtons.subSpritSkill_4);
                        }
                        break;
                    case 4: //대쉬
                        {
                            // The dash button is given no sprite.
                            uiGamePlayButtons.skillDash.SetSkill(GetButtonSkill(lstSkills, activeSkill.GeneralTypeCode), null);
                        }
                        break;
                }
            }
        }

        uiGamePlayButtons.subSkill1Button.LockSillHide();
        uiGamePlayButtons.subSkill2Button.LockSillHide();
        uiGamePlayButtons.subSkill3Button.LockSillHide();
        uiGamePlayButtons.subSkill4Button.LockSillHide();
    }

    private void OnAutoPlay(bool flag)
    {
        // Do nothing
    }

    /// <summary>
    /// Button handler; a dead player cannot summon.
    /// </summary>
    private void OnFriendSummon()
    {
        if (entity.IsDead)
            return;

        SendNetworkFriendInfo();
    }

    /// <summary>
    /// Tries up to 10 random points around vPos and returns the first one EodMap can place on land.
    /// The random unit vector is scaled by radius and its y is dropped, so each candidate lies on
    /// the XZ plane no farther than radius from vPos. If all 10 fail, it falls back to EodMap's
    /// land position for vPos itself.
    /// </summary>
    public Vector3 GetRandomLandPosition(Vector3 vPos, float radius)
    {
        for(int i=0;i<10;++i)
        {
            Vector3 vRandom = UnityEngine.Random.onUnitSphere * radius;

            vRandom.y = 0.0f;
            Vector3 vTestPos = vPos + vRandom;


            if(EodMap.TryGetLandPosition(ref vTestPos))
            {
                return vTestPos;
            }
        }
        
        return EodMap.GetLandPosition(vPos);
    }

    private void SendNetworkFriendInfo()
    {
        m_pFriendData = null;
        m_pFriendData = EodDataManager.Get.GetRandomFriendInfo();

        // No request is sent when no friend is available, and m_pFriendData stays null.
        if(m_pFriendData == null)
        {
            return;
        }
        

        // Both callbacks are attached before Transfer so this component fills in the request and
        // handles the reply.
        eventHandlerCallFriendInStageEvent = EodNetworkManager.Get.GetEventHandlerTest<CallFriendInStageEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.GAME_CALL_FRIENDINSTAGE);
        eventHandlerCallFriendInStageEvent.OnTransfer = OnTransferCallFriendInStage;
        eventHandlerCallFriendInStageEvent.OnComplete = OnCompleteCallFriendInStage;

        eventHandlerCallFriendInStageEvent.Transfer();
    }

    private void OnTransferCallFriendInStage(Request request)
    {
        CAutoLoginAccount pAutoLoginAccount = new CAutoLoginAccount();

        // The authentication number is set only when the saved auto-login account loads; otherwise
        // the field keeps its default, and characterId is likewise left unset when the selected
        // character has no info.
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, pAutoLoginAccount, Character.eClass.INVALID) == true)
        {
            request.authenticationNumber = ulong.Parse(pAutoLoginAccount.strAutoLoginNumber);
        }
        else
        {
        }

        var character = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        if (character != null)
        {
            request.characterId = character.CharacterID;
        }
        else
        {
        }

        // Reads the friend stored by SendNetworkFriendInfo, which returns before sending if that
        // friend is null.
        request.friendCharacter = m_pFriendData.friendID;
    }

    private void OnCompleteCallFriendInStage(int result, PelveBex.EvilOfDarkness.Protocol.Game.CallFriendInStage.Response response)
    {
        // The waiting UI is removed whatever the result, before the response is checked.
        EodUIManager.Get.RemoveWaitingUI();

        if (response != null && response.friendCharacter != null)
        {
            var characterData = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            // The server's remaining call count replaces the local one.
            characterData.m_nRemainCallFreindCount = response.remainCallCount;

            var friendCharacterData = response.friendCharacter;
            
            // Combines the stored friend's cached player data with the returned character; a null
            // result ends the summon with nothing spawned.
            var characterInfo = EodDataManager.Get.ConvertToCharacterInfo(this.m_pFriendData.playerCache, response.friendCharacter);

            if(characterInfo == null)
            {
                return;
            }

            var myEntity = EodSceneManager.Get.CurrentScene.GetMyEntity();
          

            // The friend is created on the Blue force, and if it has the friend AI component the
            // player's own entity becomes its Leader.
            friendEntity = EntityBuilder.CreateFriendGamePlayer(characterInfo, EodEntity.eForce.Blue);

            if (friendEntity.GetComponent<EodEntityFriendPlayerAIComponent>() != null)
            {
                friendEntity.GetComponent<EodEntityFriendPlayerAIComponent>().Leader = myEntity;
            }

            friendEntity.ActivateEntityState(EodEntity.eState.Spawn);
            // 50/100 places the friend within 0.5 units of the player, on land when one of the
            // random tries succeeds; the next line gives it the player's facing.
            friendEntity.Position = GetRandomLandPosition(myEntity.Position, 50.0f / 100.0f);
            friendEntity.RotateToEulerAngles(myEntity.Rotation.eulerAngles);
            friendEntity.ActivateEntityState(EodEntity.eState.Spawn);
            friendEntity.UseAI(true, 2);
        }
    }
}
