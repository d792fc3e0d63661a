/*
 * Lets the player choose a slot and lane for an already selected skill, sends a ToggleSkill
 * request to the server and applies the reply to the local character data. The character has to be
 * supplied first through SetVisible(visible, charInfo), because opening the window runs
 * Initialize, which hands characterInfo and this window to every slot item. SetSelectSkillInfo
 * stores the chosen skill and shows or hides the check marks on all slots. SelectSkillEquip
 * records the target index and lane and sends the request only while a skill is selected.
 * OnTransferSelectSkill builds the request from those fields, and OnCompleteSelectSkill unequips
 * whatever occupied the target, marks the new skill, then refreshes the slots and the parent's
 * battle power and notice marks.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using static PelveBex.EvilOfDarkness.Protocol.Game.ToggleSkill;
using static PelveBex.EvilOfDarkness.TableEnum;
using System.Collections.Generic;
using UnityEngine;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;
using Skill = PelveBex.EvilOfDarkness.GameDatascript.Skill;
using Character = PelveBex.EvilOfDarkness.Define.Character;

/// <summary>
/// 스킬 적용 윈도우
/// </summary>
public sealed class EodUISkillEquipWindow : EodUIBase
{
    /// <summary>
    /// Owning skill UI; after a successful equip it is told to advance the tutorial state,
    /// recompute battle power and refresh notice marks.
    /// </summary>
    public EodUISkill parent;

    /// <summary>
    /// Every item here receives characterInfo and this window on Initialize, has its check mark
    /// toggled as a group, and is refreshed with EquipSlotInfoUpdate after a successful equip.
    /// </summary>
    public List<EodUISkillEquipSlotItem> EquipSlotList = new List<EodUISkillEquipSlotItem>();

    public UILabel labelWarning;

    private Skill skillInfo;                    //스킬 정보    
    private CharacterInfo characterInfo;        //캐릭터 정보

    /// <summary>
    /// Target chosen by the last SelectSkillEquip call; OnTransferSelectSkill narrows it to sbyte,
    /// so only values from -128 to 127 arrive unchanged.
    /// </summary>
    private int slotIndex;                      //스킬 장착 인덱스
    private int slotLane;                       //스킬 레인

    /// <summary>
    /// Handler fetched anew on each send, with its callbacks rebound to this instance before
    /// Transfer.
    /// </summary>
    private ToggleSkillEvent toggleSkillEvent;  //스킬 적용 이벤트 객체

    #region Built-in methods

    private void Awake()
    {

    }

    private void Start()
    {

    }

    private void Update()
    {

    }

    #endregion

    /// <summary>
    /// Only showing the window triggers Initialize; hiding it leaves slot state untouched.
    /// </summary>
    public override void SetVisible(bool visible)
    {
        base.SetVisible(visible);

        if (visible)
        {
            Initialize();
        }
    }

    /// <summary>
    /// 체크 캐릭터 정보 추가
    /// </summary>
    public void SetVisible(bool visible, CharacterInfo charInfo)
    {
        // Stored before SetVisible because Initialize passes characterInfo to the slot items.
        characterInfo = charInfo;
        SetVisible(visible);
    }

    /// <summary>
    /// 선택한 스킬 정보값 가짐.
    /// </summary>
    public void SetSelectSkillInfo(Skill skill)
    {
        // A non-null skill shows the check mark on every slot, and null hides them all.
        skillInfo = skill;

        //스킬 체크
        if (skillInfo != null)
            VisibleSlotCheckMark(true);
        else
        {
            VisibleSlotCheckMark(false);
        }
    }

    /// <summary>
    /// 선택한 스킬 레벨 체크
    /// </summary>
    public bool SkillLevelCheck()
    {
        //스킬이 넘어옴
        if (skillInfo != null)
        {
            //버튼 활성화가 뜨면 레벨 검사 실시
            if (skillInfo.openLevel > characterInfo.Level)
            {
                // The level gate is checked before the type gate. With openLevel 20 and character
                // level 15, an OK message formatted with 20 is shown and false is returned.
                // characterInfo must be set because its Level is read.
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(97), skillInfo.openLevel));

                return false;
            }
            else if(skillInfo.skillType == PelveBex.EvilOfDarkness.TableEnum.eSkillType.PASSIVE || skillInfo.skillType == PelveBex.EvilOfDarkness.TableEnum.eSkillType.GUARDIAN)
            {
                // Passive and guardian skills are rejected here, so only other skill types can
                // return true.
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(98));
                return false;
            }
            else return true;
        }
        else
        {
            // With no selected skill, the same text as the type rejection is shown and false is
            // returned.
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(98));
            return false;
        }
    }

    /// <summary>
    /// 적용할 슬롯에 대한 인덱스 값.
    /// </summary>
    public void SelectSkillEquip(int index, int lane)
    {
        // Index and lane are stored even when no skill is selected, but the request is sent only
        // when one is.
        slotIndex = index;
        slotLane = lane;

        if (skillInfo == null)
            return;

        SendNetworkISelectSkill();
    }

    /// <summary>
    /// 스킬 장착창 초기화
    /// </summary>
    private void Initialize()
    {
        // Slots are refreshed with the current character first, then every check mark is hidden,
        // so a reopened window shows no selection marks.
        ActiveEquipSlot();                          //스킬 슬롯이 장착된 상태 초기화
        VisibleSlotCheckMark(false);                //장착 슬롯에 대한 체크 마크 초기화
    }

    /// <summary>
    /// 장착창 스킬 슬롯에 대한 장착 체크 마크 열림, 닫힘
    /// </summary>
    private void VisibleSlotCheckMark(bool visible)
    {
        foreach (var item in EquipSlotList)
            item.SetVisibleSlotCheckMark(visible);
    }

    /// <summary>
    /// 장착창 스킬 슬롯에 정보값 전송함.
    /// </summary>
    private void ActiveEquipSlot()
    {
        foreach(var item in EquipSlotList)
        {
            item.SetVisible(characterInfo, this);
        }
    }

    /// <summary>
    /// 네트워크 - 스킬 적용
    /// </summary>
    public void SendNetworkISelectSkill()
    {
        // The waiting UI is removed at the start of OnCompleteSelectSkill.
        EodUIManager.Get.CreateWaitingUI();

        toggleSkillEvent = EodNetworkManager.Get.GetEventHandlerTest<ToggleSkillEvent>(eProtocolCode.ToggleSkill);
        toggleSkillEvent.OnTransfer = OnTransferSelectSkill;
        toggleSkillEvent.OnComplete = OnCompleteSelectSkill;
        toggleSkillEvent.Transfer();
    }

    private void OnTransferSelectSkill(Request request)
    {
        // The authentication number comes from the stored auto-login registry entry and is parsed
        // as a ulong. The request fields are filled only when that entry loads.
        CAutoLoginAccount autoLoginData = new CAutoLoginAccount();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginData, Character.eClass.INVALID))
        {
            request.authenticationNumber = ulong.Parse(autoLoginData.strAutoLoginNumber);
            request.characterId = characterInfo.CharacterID;
            request.slotIndex = (sbyte)slotIndex;
            request.skillLane = (sbyte)slotLane;
            request.skillCode = skillInfo.generalTypeCode;
        }
        else
        {
            // 파일 자동로그인 정보 읽기 실패
        }
    }

    private void OnCompleteSelectSkill(int result, Response response)
    {
        // Removed before any other check, so it goes away for null responses too.
        EodUIManager.Get.RemoveWaitingUI();

        if (response != null)
        {
            // For any non-null response, the tutorial state is advanced and the SkillRegistration
            // quest is marked completed, even when the equipped skill cannot be found locally.
            parent.SetTutorialState();

            // The skill that held the same slot and lane is cleared first. Index -1 and lane 0 are
            // the values this code treats as empty.
            SkillInfo beforeSkillinfo = characterInfo.FindBeforeSkillInfo(response.slotIndex, response.skillLane);
            if (beforeSkillinfo != null)
            {
                //있을 경우에만 리셋
                beforeSkillinfo.IsEquip = false;
                beforeSkillinfo.SkillLaneIndex = -1;
                beforeSkillinfo.SkillEquipeLane = 0;
            }

            //장착 스킬 찾아서 인덱스 넣어줌.
            SkillInfo equipInfo = characterInfo.FindActiveSkillByCode(response.skillCode);
            // Refreshing the slots, battle power and notice marks happens only when the character
            // owns the returned skill code.
            if (equipInfo != null)
            {
                // The server's slot and lane are copied as they are, even when they denote empty.
                equipInfo.SkillLaneIndex = response.slotIndex;
                equipInfo.SkillEquipeLane = response.skillLane;

                // The skill counts as equipped only when lane is non-zero and index is not -1. For
                // example, lane 0 or index -1 marks the skill as unequipped.
                if (response.skillLane != 0 && response.slotIndex != -1)
                    equipInfo.IsEquip = true;
                else
                    equipInfo.IsEquip = false;

                //슬룻 셋팅
                foreach (EodUISkillEquipSlotItem obj in EquipSlotList)
                    obj.EquipSlotInfoUpdate();

                //전투력 갱신
                parent.SetBattlePowerChanged(eCombatPowerChangeType.Skill);

                //각종 알림
                parent.RefreshNoticeMark();
            }
            else
            {
                // 스킬 정보를 찾을 수 없음.
            }

            //퀘스트
            EodQuestManager.Get.SetState(eQuestKindType.SkillRegistration, EodQuestEvent.eQuestState.Completed);
        }
        else
        {
            // 스킬 적용 실패
        }
    }
}
