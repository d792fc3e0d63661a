/*
 * Shows one servant-collection achievement and lets the player claim its reward. The first
 * SetEodUIServantRootWindowAchieve overload stores the achievement and reward info. It then fills
 * the name, description and reward-count labels and builds one icon per owned servant of the
 * achievement's summon grade, counting how many are summoned. Finally it sets the claimed sprite
 * and the reward button state. The parameterless overload and OnClickAchievemnetReward both read
 * the stored achievement data, so the first overload has to run before either of them. A click
 * sends a RewardServantCollection request, and its completion callback marks the reward claimed,
 * refreshes this window, shows a reward popup, adds the reward to the character and refreshes the
 * lobby and servant windows.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Data;
using static PelveBex.EvilOfDarkness.Protocol.Game.RewardServantCollection;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Result;
using PelveBex.EvilOfDarkness;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;
using Servant = PelveBex.EvilOfDarkness.GameDatascript.Servant;

/// <summary>
/// 수호자 도감에서 수호자 모음집 업적 정보창
/// </summary>
public sealed class EodUIServantAchievementSummon : MonoBehaviour 
{
	public GameObject buttonReward;
	public GameObject buttonInActiveCover;
	public UILabel labelAchievementName;
	public UILabel labelAchievementDesc;
	public UILabel labelAchieveCount;
	public UILabel labelReward;
	public UILabel labelBtnReward;
	public UISprite spriteAchievementComplete;
	public UITexture TextureAchievementRewardItemIcon;
	public UILabel labelAchievementRewardItemCount;
	public UIGrid uiGrid;

	/// <summary>
	/// Counts the displayed icons whose servant is summoned. CreateServantIcon resets and
	/// recomputes it, and both the click handler and the button check compare it with summonCount.
	/// </summary>
	private int servantSummonCount = 0;
	private ServantAchievement servantAchievementData;
	private ServantCollectionRewardInfo reward;
	private RewardServantCollectionEvent rewardServantCollectionEvent;
	private List<EodUIServantIcon> servantIcons = new List<EodUIServantIcon>();

	void Awake()
	{
	}
	
	void Start() 
	{
	
	}
	
	void Update() 
	{
	
	}

	private void Initialize()
	{

		
	}

	public void SetEodUIServantRootWindowAchieve(ServantAchievement servantAchievementData, ServantCollectionRewardInfo reward)
	{	
		this.servantAchievementData = servantAchievementData;
		this.reward = reward;

		// A null reward is replaced by a fresh instance, so the refresh methods take their
		// non-null branch and read isRewarded instead of forcing the button off.
		if (this.reward == null)
		{
			this.reward = new ServantCollectionRewardInfo();
		}

		// Without achievement data nothing is filled, and the labels and grid keep their previous
		// content.
		if (this.servantAchievementData != null)
		{				
			Initialize();
			
			SetAchievementName();
			SetAchievementDesc();
			// This has to run before SetButtonActiveCheck, because it recomputes
			// servantSummonCount.
			CreateServantIcon();
			SetAchievementRewardIcon();
			SetRewardCompleteIcon();
			SetButtonActiveCheck();
		}
	}


	/// <summary>
	/// Icons are rebuilt only if the first setup created at least one, so summon changes are
	/// recounted before the button state is re-evaluated.
	/// </summary>
	public void SetEodUIServantRootWindowAchieve()
	{
		if (servantIcons.Count > 0)
		{
			CreateServantIcon();
		}
		SetRewardCompleteIcon();
		SetButtonActiveCheck();
	}




	public void OnClickAchievemnetReward()
	{
		// This repeats the button gating. For example, with summonCount 5 and 3 summoned, nothing
		// happens; with 5 or more summoned and the reward not yet claimed, the request is sent.
		if (servantSummonCount >= servantAchievementData.summonCount)
		{
			if (reward != null && reward.isRewarded == false)
			{
				SendNetworkEventRewardServantCollection();
			}
		}
	}

	private void SetRewardCompleteIcon()
	{
		if (reward == null)
		{
			spriteAchievementComplete.gameObject.SetActive(false);
		}
		else
		{
			spriteAchievementComplete.gameObject.SetActive(reward.isRewarded);
		}
	}

	private void SetButtonActiveCheck()
	{
		// The collider and the cover are set together. A claimed reward, or one still short of the
		// summon target, gets the collider disabled and the cover shown.
		BoxCollider bb = buttonReward.GetComponent<BoxCollider>();

		if (reward == null)
		{
			bb.enabled = false;
			buttonInActiveCover.SetActive(true);
		}
		else
		{
			bb.enabled = !reward.isRewarded;
			buttonInActiveCover.SetActive(reward.isRewarded);

			// A summon shortfall overrides the reward-based state set just above.
			if (servantSummonCount < servantAchievementData.summonCount)
			{
				buttonInActiveCover.SetActive(true);
				bb.enabled = false;
			}
		}
	}

	private void SetAchievementName()
	{
		labelAchievementName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(servantAchievementData.nameTextKey);
	}

	private void SetAchievementDesc()
	{
		labelAchievementDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(servantAchievementData.descriptionKey);
	}	

	private void SetAchievementRewardIcon()
	{
		labelAchievementRewardItemCount.text = servantAchievementData.rewardCount.ToString();
	}

	/// <summary>
	/// Old icons are removed, then the servant table is filtered to the achievement's summon grade.
	/// Only entries present in the selected character's ServantRack get an icon, so the label reads
	/// summoned over owned, for example "3 / 7".
	/// </summary>
	private void CreateServantIcon()
	{
		foreach (EodUIServantIcon servantIcon in servantIcons)
		{
			// DestroyImmediate removes each icon at once rather than at the end of the frame.
			UnityEngine.Object.DestroyImmediate(servantIcon.gameObject);
		}
		servantIcons.Clear();


		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		GameObject obj = EodUIManager.Get.CreateSubUI("ServantIcon");
		servantSummonCount = 0;

		if (obj != null)
		{
			List<Servant> servantDataList = EodGameDatascriptManager.Get.ServantTable.GetDataList();
			// Both grades are compared as sbyte, the same width the reward request sends.
			servantDataList = servantDataList.FindAll(target => (sbyte)target.summonGrade == (sbyte)servantAchievementData.summonGrade);

			foreach (Servant servantData in servantDataList)
			{
				ServantInfo servantInfo = characterInfo.ServantRack.Find(target => target.GeneralTypeCode == servantData.generalTypeCode);

				// Servants of this grade that the character lacks are skipped and count toward
				// neither number.
				if (servantInfo != null)
				{
					GameObject servantIconObject = NGUITools.AddChild(uiGrid.gameObject, obj);
					EodUIServantIcon servantIcon = servantIconObject.GetComponent<EodUIServantIcon>();
					servantIcon.SetEodUIServantIcon(servantInfo, EodUIServantIcon.eIconType.AchievementWindow, null);

					servantIcons.Add(servantIcon);

					if (servantIcon.ServantInfo.IsSummonCheck)
					{
						servantSummonCount++;
					}
				}			
			}
		}
		// Asks the UIGrid to lay out the new children.
		uiGrid.repositionNow = true;

		labelAchieveCount.text = string.Format ("{0} / {1}", servantSummonCount, servantIcons.Count);
	}

	private void SendNetworkEventRewardServantCollection()
	{
		// This waiting UI is removed in OnCompleteRewardServantCollection.
		EodUIManager.Get.CreateWaitingUI(true, true, true);

		rewardServantCollectionEvent = EodNetworkManager.Get.GetEventHandlerTest<RewardServantCollectionEvent>(eProtocolCode.RewardServantCollection);
		// The callbacks are set before Transfer, so the request is filled and the answer is
		// handled by this window.
		rewardServantCollectionEvent.OnTransfer = OnTransferRewardServantCollection;
		rewardServantCollectionEvent.OnComplete = OnCompleteRewardServantCollection;
		rewardServantCollectionEvent.Transfer();
	}

	private void OnTransferRewardServantCollection(Request request)
	{
		CAutoLoginAccount autoLoginAccount = new CAutoLoginAccount();

		// If the stored login account cannot be loaded, the request fields are left unset.
		if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccount, PelveBex.EvilOfDarkness.Define.Character.eClass.eNone))
		{
			request.authenticationNumber = ulong.Parse(autoLoginAccount.strAutoLoginNumber);

			CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

			if (characterInfo != null)
			{
				request.characterId = characterInfo.CharacterID;
				// Sent with the same sbyte cast used to filter the icons.
				request.servantGrade = (sbyte)servantAchievementData.summonGrade;
			}
		}
	}

	private void OnCompleteRewardServantCollection(int result, Response response)
	{
		EodUIManager.Get.RemoveWaitingUI();

		// Only result 0 with a response updates state; any other result just removes the waiting
		// UI.
		if (result == 0)
		{
			if (response != null)
			{
				if (reward != null)
				{
					// Marking the reward claimed locally lets the two refreshes below show the
					// complete sprite and disable the button.
					reward.isRewarded = true;
				}

				SetRewardCompleteIcon();
				SetButtonActiveCheck();

				CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo();

				EodUIServantAchievementRewardPopup popup = EodUIManager.Get.GenerateUIUnit("ServantAchievementRewardPopup", null) as EodUIServantAchievementRewardPopup;

				// The popup state is entered only when the popup exists and the response carries a
				// reward.
				if (popup != null && response.reward != null)
				{
					EodStateManager.Get.InState(eStatePosition.ServantAchievementRewardPopup);
					popup.SetEodUIServantAchievementRewardPopup(response.reward.amount);
				}

				if (response.reward != null)
				{
					// Adds the rewarded amount of the given worth code to the local character.
					characterInfo.AddWorthesItemCount(response.reward.worthCode, response.reward.amount, false);
				}

				EodUILobby lobby = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;

				if (lobby != null)
				{
					lobby.UpdateGoodsTween();
				}

				EodUIServant servantWindow = EodUIManager.Get.GetUIUnit("Servant") as EodUIServant;

				if (servantWindow != null)
				{
					servantWindow.RefreshNoticeMark();
				}
			}
		}
	}
}
