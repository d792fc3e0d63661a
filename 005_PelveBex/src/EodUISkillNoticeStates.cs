/*
 * Toggles the notice marks on the skill tabs from the selected character's skill points.
 * SetEodUISkillNoticeStates lights the Guardian mark from guardian points and the Active and
 * Passive marks from normal points. When no normal points remain, CheckUnEquippedActiveSkill
 * lights the Active mark if more active skills are unlocked than equipped. CloseSkill either sends
 * a CheckPlayingStates request when the leader-skill-point notice flag is set, then applies the
 * server's notices and refreshes the lobby, or refreshes the lobby notice directly.
 */
using UnityEngine;
using System.Collections.Generic;

using PelveBex.EvilOfDarkness.Data;
using static PelveBex.EvilOfDarkness.TableEnum;

public sealed class EodUISkillNoticeStates : MonoBehaviour
{
    /// <summary>
    /// Kinds of notice mark. Each NoticeMark in noticeMarks is paired with one of these kinds.
    /// </summary>
    public enum eSkillNotice
    {
        Active,             //기본기    
        Passive,            //장신구
        GuardianPassive,    //가디언
    }
	
	[System.Serializable]
	public sealed class NoticeMark
	{
		public GameObject				spriteMark = null;
		public eSkillNotice				noticeType;
	}
	
	/// <summary>
	/// Expected to hold a mark for each eSkillNotice value. Find returns null for a missing type,
	/// and accessing spriteMark on it would throw.
	/// </summary>
	public List<NoticeMark>				noticeMarks = new List<NoticeMark>();
	
	
	
	 private CheckPlayingStatesEvent checkedNoticeEvent = null;
	 
	public EodUISkillNoticeStates()
	{}
    private void Awake()
    {
	}
    private void Start()
    {
	}
	private void Update ()
	{
	}
	
	public void SetEodUISkillNoticeStates()
	{
		
			 CharacterInfo myCharacter = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		
			 // Each mark is looked up by type and shown when the related skill-point count is
			 // above zero.
			 noticeMarks.Find(target =>
            {
                return target.noticeType == eSkillNotice.GuardianPassive;
            }).spriteMark.SetActive( myCharacter.CurrentGuardianSkillPoint > 0 ? true:false);
                    
			 noticeMarks.Find(target =>
            {
                return target.noticeType == eSkillNotice.Active;
            }).spriteMark.SetActive(myCharacter.CurrentNormalSkillPoint > 0 ? true : false);
              
			 // Passive also follows the normal skill point count, so the Active and Passive marks
			 // turn on together.
			 noticeMarks.Find(target =>
            {
                return target.noticeType == eSkillNotice.Passive;
            }).spriteMark.SetActive( myCharacter.CurrentNormalSkillPoint > 0 ? true : false);
             
		     // With normal points left, the Active mark is already on. With none, the Active mark
		     // is recomputed from unlocked versus equipped active skills.
		     if (myCharacter.CurrentNormalSkillPoint > 0) return;
                CheckUnEquippedActiveSkill();

	  
	}
	
    private void CheckUnEquippedActiveSkill()                                        
    {
		
        CharacterInfo myCharacter = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		
        // Counts Active skills whose open level the character has reached, capped at 8. If 10 are
        // unlocked the count is 8: with 6 equipped the mark shows, and with 8 it hides.
        int openActiveSkillCount = myCharacter.ActiveSkillRack.FindAll(target =>
        {
            return target.OpenLevel <= myCharacter.Level && target.SkillType == PelveBex.EvilOfDarkness.TableEnum.eSkillType.Active;
        }).Count;
		
		if (openActiveSkillCount > 8) openActiveSkillCount = 8;
		
        int equipedActiveSkillCount = myCharacter.ActiveSkillRack.FindAll(target =>
        {
            return target.IsEquip && target.SkillType == PelveBex.EvilOfDarkness.TableEnum.eSkillType.Active;
        }).Count;

        NoticeMark mark = noticeMarks.Find(target =>
        {
            return target.noticeType == eSkillNotice.Active;
        });
		
		///장착해제가능한 Active스킬(=기본기)이 장착했던 스킬 수보다 현재 많으면 (달성레벨이 올랐으면) 장착가능한 것을 알림
		///장착중인 스킬수 = 0개, 달성레벨시 획득 Active스킬 = 2개인 경우
		///'<'가 아니라 '>'를 쓴 이유 (새스킬 가능 여부만 알림)
        mark.spriteMark.SetActive(openActiveSkillCount > equipedActiveSkillCount ? true : false);
    }
    /// <summary>
    /// Reads the LeaderGiveActiveSkillPoint notice flag. When set, the server is told the notice
    /// was checked. Otherwise only the lobby notice is refreshed locally.
    /// </summary>
    public void CloseSkill()
    {
        CharacterInfo myCharacter = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        bool checkNoticeRemainTime1Hour = myCharacter.noticeStateInfo.GetNoticeCheckValue(eNoticeState.LeaderGiveActiveSkillPoint);
        if (checkNoticeRemainTime1Hour)
        {
            SendNetworkEventCheckPlayingStates();
        }
        else
        {
            myCharacter.noticeStateInfo.UpdateLobbyNotice();
        }
        
    }
    private void SendNetworkEventCheckPlayingStates()
    {
        // The callbacks are assigned before Transfer so the request fill and the reply both reach
        // this component.
        checkedNoticeEvent = EodNetworkManager.Get.GetEventHandlerTest<CheckPlayingStatesEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.CheckPlayingStates);
        checkedNoticeEvent.OnTransfer = OnTransferCheckPlayingStates;
        checkedNoticeEvent.OnComplete = OnCompleteCheckPlayingStates;
        checkedNoticeEvent.Transfer();
    }
	
    /// <summary>
    /// Fills the request only when the saved auto-login account loads and the selected character
    /// exists. Otherwise the request is left unfilled.
    /// </summary>
    private void OnTransferCheckPlayingStates(PelveBex.EvilOfDarkness.Protocol.Game.CheckPlayingStates.Request request)
    {
        CAutoLoginAccount autoLogInAccount = new CAutoLoginAccount();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLogInAccount) == true)
        {
            request.authenticationNumber = System.UInt64.Parse(autoLogInAccount.strAutoLoginNumber);
            CharacterInfo myCharacter = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if( myCharacter != null )
            {
                request.characterId = myCharacter.CharacterID;
                // Both player and character notice fields carry the same
                // LeaderGiveActiveSkillPoint state.
                request.checkedPlayerNotice = PelveBex.EvilOfDarkness.Define.Player.ToNoticeState(eNoticeState.LeaderGiveActiveSkillPoint);
                request.checkedCharacterNotice = PelveBex.EvilOfDarkness.Define.Player.ToNoticeState(eNoticeState.LeaderGiveActiveSkillPoint);
            }
        }
        else
        {
            return;
        }
    }
    /// <summary>
    /// Only a successful reply with a response changes anything: the server's player and character
    /// notices are stored, then the lobby notice is refreshed. Other results have no effect.
    /// </summary>
    private void OnCompleteCheckPlayingStates(int result, PelveBex.EvilOfDarkness.Protocol.Game.CheckPlayingStates.Response response)
    {
        switch(result)
        {
            case PelveBex.EvilOfDarkness.Result.Common.SUCCEED:
                if (response != null)
                {
                    CharacterInfo myCharacter = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
                    if( myCharacter != null )
                    {
                        myCharacter.noticeStateInfo.SetNotice(response.playerNotice, response.playerCharacterNotice);
                        myCharacter.noticeStateInfo.UpdateLobbyNotice();
                    }
                }
                else
                {
                }
                break;

            default:
                if (PelveBex.EvilOfDarkness.Result.Common.IsValid(result))
                {

                }
                else
                {   
                }
                break;
        }
    }

}
