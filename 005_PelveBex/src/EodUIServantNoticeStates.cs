/*
 * Drives the two notice marks of the servant screen: a local check of the servant rack for a
 * possible summon or upgrade, and a server query for pending collection rewards.
 * SetEodUIServantNoticeStates resets and evaluates the servant mark, then triggers the reward
 * query. A waiting UI is shown while that query runs, and
 * OnCompleteGetServantCollectionRewardInfos handles its reply. Marks are looked up by casting
 * eServantNotice to an index, so noticeMarks must be ordered to match the enum. CloseServant only
 * recomputes the lobby notice.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Define;
using static PelveBex.EvilOfDarkness.TableEnum;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Result;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using static PelveBex.EvilOfDarkness.Protocol.Game.CheckPlayingStates;
using CheckPlayingStates = PelveBex.EvilOfDarkness.Protocol.Game.CheckPlayingStates;
using static PelveBex.EvilOfDarkness.Protocol.Game.GetServantCollectionRewardInfos;
using GetServantCollectionRewardInfos = PelveBex.EvilOfDarkness.Protocol.Game.GetServantCollectionRewardInfos;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;

//========================================================================================================
/** 부하 확인 상태 UI 
*/
public sealed class EodUIServantNoticeStates : MonoBehaviour
{
	[Serializable]
	public sealed class NoticeMark
	{
		public GameObject spriteMark;
		public eServantNotice noticeType;
	}
	
	/// <summary>
	/// Values double as indices into noticeMarks: Servant is 0 and ServantAchievement is 1.
	/// </summary>
	public enum eServantNotice
	{
		Servant,	// 부하
		ServantAchievement,	// 부하도감
	}
	
	/// <summary>
	/// Grade-filtered views of the servant rack. They are built once, on the first successful
	/// reward reply, and reused on later replies.
	/// </summary>
	List<ServantInfo> normalServants;
	List<ServantInfo> superiorServants;
	List<ServantInfo> rareServants;
	
	CheckPlayingStatesEvent checkedNoticeEvent;
	GetServantCollectionRewardInfosEvent getServantCollectionRewardInfosEvent;
	
	public List<NoticeMark> noticeMarks = new List<NoticeMark>();
	
	#region Awake, Start, Update

	void Awake()
	{
		
	}

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public void SetEodUIServantNoticeStates()
	{
		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		
		// The mark starts hidden. The first servant that qualifies turns it on, and the break then
		// ends the scan.
		noticeMarks[(int)eServantNotice.Servant].spriteMark.SetActive(false);
		
		// 부하
		foreach(ServantInfo item in characterInfo.ServantRack)
		{
			// Only servants holding at least their base summon piece count are considered further.
			if(item.PieceCount >= item.ServantData.summonCount)
			{
				eSummonGrade maxGrade = item.ServantData.summonGrade;
				DefaultValue summonCount = null;
				// The threshold is a DefaultValueTable entry chosen by the servant's current
				// grade. Grades without a case leave summonCount null, and that servant is
				// skipped.
				switch(item.eGrade)
				{
				case eSummonGrade.ePriceAttack:
					summonCount = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1005001);
					break;
				case eSummonGrade.ePriceCapture:
					summonCount = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1005002);
					break;
				case eSummonGrade.ePriceProtect:
					summonCount = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1005003);
					break;
				case eSummonGrade.ePriceProduct:
					summonCount = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1005004);
					break;
				case eSummonGrade.ePriceDevil:
					summonCount = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1005021);
					break;
				}
				
				if(summonCount != null)
				{
					// An already summoned servant qualifies only if its current grade is below the
					// data's summonGrade and it holds at least the table value. An unsummoned one
					// qualifies on the base count, which the outer check has already met.
					if(item.IsSummonCheck)
					{
						if(item.eGrade < maxGrade && item.PieceCount >= summonCount.value)
						{
							noticeMarks[(int)eServantNotice.Servant].spriteMark.SetActive(true);
							break;
						}
					}
					else
					{
						if(item.PieceCount >= item.ServantData.summonCount)
						{
							noticeMarks[(int)eServantNotice.Servant].spriteMark.SetActive(true);
							break;
						}
					}
				}
			}
		}
		
		// Runs after the local check, so the network reply sets the achievement mark later rather
		// than here.
		UpdateServantAchievementNotice();
	}
	
	void UpdateServantAchievementNotice()
	{
		SendNetworkEventGetServantCollectionRewardInfos();
	}
	
	public void CloseServant()
	{
		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		characterInfo.noticeStateInfo.UpdateLobbyNotice();
	}
	#endregion
	
	#region Protocol
	private void SendNetworkEventCheckPlayingStates()
	{
		checkedNoticeEvent = EodNetworkManager.Get.GetEventHandlerTest<CheckPlayingStatesEvent>(eProtocolCode.GAME_CHECK_PLAYINGSTATES);
		checkedNoticeEvent.OnTransfer = OnTransferCheckPlayingStates;
		checkedNoticeEvent.OnComplete = OnCompleteCheckPlayingStates;
		checkedNoticeEvent.Transfer();
	}
	
	void OnTransferCheckPlayingStates(CheckPlayingStates.Request request)
	{
		CAutoLoginAccount autoLogin = new CAutoLoginAccount();
		if(EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLogin))
		{
			// Parse throws if the stored number text is not a valid unsigned integer. If the
			// record fails to load, the request fields are left unset.
			request.authenticationNumber = UInt64.Parse(autoLogin.strAutoLoginNumber);
			
			CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
			if(characterInfo != null)
			{
				request.characterId = characterInfo.CharacterID;
				
				// Both the player and character checked flags carry the Servant notice converted
				// by ToNoticeState.
				request.checkedPlayerNotice = PelveBex.EvilOfDarkness.Define.Player.ToNoticeState(eNoticeState.Servant);
				request.checkedCharacterNotice = PelveBex.EvilOfDarkness.Define.Player.ToNoticeState(eNoticeState.Servant);
			}
		}
		else
		{
		}
	}
	
	void OnCompleteCheckPlayingStates(int result, CheckPlayingStates.Response response)
	{
		switch(result)
		{
		case 0:
			if(response != null)
			{
				CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
				
				if(characterInfo != null)
				{
					characterInfo.noticeStateInfo.SetNotice(response.playerNotice, response.playerCharacterNotice);
					characterInfo.noticeStateInfo.UpdateLobbyNotice();
				}
			}
			else
			{
			}
			break;
		default:
			if(!PelveBex.EvilOfDarkness.Result.Common.IsValid(result))
			{
			}
			break;
		}
	}
	
	private void SendNetworkEventGetServantCollectionRewardInfos()
	{
		// The waiting UI opened here is removed at the start of the completion handler, whatever
		// the result.
		EodUIManager.Get.CreateWaitingUI(true, true, true);
		
		getServantCollectionRewardInfosEvent = EodNetworkManager.Get.GetEventHandlerTest<GetServantCollectionRewardInfosEvent>(eProtocolCode.GAME_GET_SERVANT_COLLECTION_REWARD_INFOS);
		getServantCollectionRewardInfosEvent.OnTransfer = OnTransferGetServantCollectionRewardInfos;
		getServantCollectionRewardInfosEvent.OnComplete = OnCompleteGetServantCollectionRewardInfos;
		getServantCollectionRewardInfosEvent.Transfer();
	}
	
	void OnTransferGetServantCollectionRewardInfos(GetServantCollectionRewardInfos.Request request)
	{
		CAutoLoginAccount autoLogin = new CAutoLoginAccount();
		if(EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLogin))
		{
			request.authenticationNumber = UInt64.Parse(autoLogin.strAutoLoginNumber);
			
			CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
			if(characterInfo != null)
			{
				request.characterId = characterInfo.CharacterID;
			}
		}
		else
		{
		}
	}
	
	void OnCompleteGetServantCollectionRewardInfos(int result, GetServantCollectionRewardInfos.Response response)
	{
		EodUIManager.Get.RemoveWaitingUI();
		switch(result)
		{
		case 0:
			if(response != null)
			{
				CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo();
				
				if(normalServants == null)
					normalServants = characterInfo.ServantRack.FindAll(target => target.ServantData.summonGrade == eSummonGrade.ePriceAttack);
				
				if(superiorServants == null)
					superiorServants = characterInfo.ServantRack.FindAll(target => target.ServantData.summonGrade == eSummonGrade.ePriceCapture);
				
				if(rareServants == null)
					rareServants = characterInfo.ServantRack.FindAll(target => target.ServantData.summonGrade == eSummonGrade.ePriceProtect);
				
				Dictionary<eSummonGrade, ServantCollectionRewardInfo> infos = new Dictionary<eSummonGrade, ServantCollectionRewardInfo>();
				// The flag passed to each constructor is true when every servant of that grade has
				// IsSummonCheck set. For example, 4 normal servants with 3 summoned gives false,
				// and an empty grade gives 0 == 0, which is true.
				infos.Add(eSummonGrade.ePriceAttack, new ServantCollectionRewardInfo(eSummonGrade.ePriceAttack, normalServants.Count == normalServants.FindAll(target=> target.IsSummonCheck).Count));
				infos.Add(eSummonGrade.ePriceCapture, new ServantCollectionRewardInfo(eSummonGrade.ePriceCapture, superiorServants.Count == superiorServants.FindAll(target=> target.IsSummonCheck).Count));
				infos.Add(eSummonGrade.ePriceProtect, new ServantCollectionRewardInfo(eSummonGrade.ePriceProtect, rareServants.Count == rareServants.FindAll(target=> target.IsSummonCheck).Count));
				
				if(response.rewardeds != null)
				{
					foreach(ServantCollectionRewardInfo item in response.rewardeds)
					{
						if(infos.ContainsKey((eSummonGrade)item.grade))
						{
							// For grades listed in the reply, isRewarded becomes the negation of
							// the server's flag, so it ends true when the server reports that
							// grade as not yet rewarded. Grades outside the three keys are
							// ignored, and unlisted grades are left as constructed.
							infos[(eSummonGrade)item.grade].isRewarded = !item.isRewarded;
						}
					}
				}
				
				// The achievement mark is shown if any of the three grades ends with isRewarded
				// true.
				ServantCollectionRewardInfo info = infos.Values.FirstOrDefault(target => target.isRewarded == true);
				noticeMarks[(int)eServantNotice.ServantAchievement].spriteMark.SetActive(info != null);
			}
			else
			{
			}
			break;
		default:
			if(!PelveBex.EvilOfDarkness.Result.Common.IsValid(result))
			{
			}
			break;
		}
	}
	#endregion
}
