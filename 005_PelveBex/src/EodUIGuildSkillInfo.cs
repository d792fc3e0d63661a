/*
 * Shows the selected guild skill's details and the guild's remaining skill points, and sends
 * enhance and reset requests for that skill. SetEodUIGuildSkillInfo stores the guild data and the
 * table entry, then fills the labels. The point total computed in SetGuildSkillPoint is kept in
 * guildSkillPoint and gates both click handlers. After a successful server reply, the local
 * guildData.skills is changed to match, points are recomputed, and the guild skill window found
 * through EodUIManager is rebuilt from the same guildData object.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Protocol;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using static PelveBex.EvilOfDarkness.Protocol.Game.EnhanceGuildSkill;
using static PelveBex.EvilOfDarkness.Protocol.Game.ResetGuildSkill;
using PelveBex.EvilOfDarkness.Result;
using PelveBex.EvilOfDarkness.GameDatascript;
using static PelveBex.EvilOfDarkness.Define.Item;

public sealed class EodUIGuildSkillInfo : MonoBehaviour
{
	public UILabel labelGuildSkillResetPrice;
	public UILabel labelGuildName;
	public UILabel labelGuildLevelDesc;
	public UILabel labelGuildSkillPointDesc;
	public UILabel labelGuildLevelValue;
	public UILabel labelGuildSkillPointValue;
	public UILabel labelNeedGuildLevelDesc;
	public UILabel labelNeedSkillPointDesc;
	public UILabel labelNeedGuildLevelValue;
	public UILabel labelNeedSkillPointValue;
	public UILabel labelGuildSkillName;
	public UILabel labelGuildAbiliy;
	public UILabel labelSkillLevel;
	public UITexture textureSkillIcon;

	/// <summary>
	/// Guild level minus all points spent on learned skills; it is valid only after
	/// SetGuildSkillPoint has run.
	/// </summary>
	private int guildSkillPoint;
	private PelveBex.EvilOfDarkness.Protocol.Common.Data.Guild guildData;
	private PelveBex.EvilOfDarkness.GameDatascript.GuildSkill guildSkillData;
	private EnhanceGuildSkillEvent enhanceGuildSkillEvent;
	private ResetGuildSkillEvent resetGuildSkillEvent;

	#region SetEodUIGuildSkillInfo
	public void SetEodUIGuildSkillInfo(PelveBex.EvilOfDarkness.Protocol.Common.Data.Guild guildData, PelveBex.EvilOfDarkness.GameDatascript.GuildSkill guildSkillData)
	{
		this.guildData = guildData;
		this.guildSkillData = guildSkillData;

		// The labels are filled only when both arguments are present; otherwise guildSkillPoint
		// keeps its previous value.
		if (guildData != null && guildSkillData != null)
		{
			SetGuildInformation();
			SetSelectedSkillInformation();
			SetGuildSkillPoint();
			SetGuildSkillResetPrice();
		}
	}

	void SetGuildInformation()
	{
		labelGuildName.text = guildData.name;
		labelGuildLevelValue.text = guildData.level.ToString();
	}

	void SetGuildSkillPoint()
	{
		// Each learned skill costs the table's useGuildlSkillPoint for every level from 0 up to
		// its current level, inclusive. For example, guild level 10 with one skill at level 2,
		// whose levels 0, 1 and 2 cost 1, 1 and 2, leaves 10 - 4 = 6 points.
		int point = 0;
		if (guildData != null && guildData.skills != null)
		{
			System.Array.ForEach(guildData.skills, delegate (PelveBex.EvilOfDarkness.Protocol.Common.Data.GuildSkill skill)
			{
				for (int i = 0; i < skill.skill.level + 1; i++)
				{
					PelveBex.EvilOfDarkness.GameDatascript.GuildSkill data = EodGameDatascriptManager.Get.GuildSkillTable.GetData(skill.skill.skillCode, i);
					// Levels with no table row add nothing to the total.
					if (data != null)
					{
						point += data.useGuildlSkillPoint;
					}
				}
			});
		}

		// The guild level is the total point budget.
		guildSkillPoint = guildData.level - point;
		labelGuildSkillPointValue.text = guildSkillPoint.ToString();
	}

	void SetSelectedSkillInformation()
	{
		textureSkillIcon.mainTexture = EodUIBase.GetTexture(guildSkillData.iconImageCode);
		labelSkillLevel.text = string.Format("Lv.{0}", guildSkillData.skillEnchant);

		labelNeedGuildLevelValue.text = guildSkillData.recommendGuildLevel.ToString();
		labelNeedSkillPointValue.text = guildSkillData.useGuildlSkillPoint.ToString();

		// The ability line is rewritten only when the option code has a parameter row.
		OptionParameter optionParameterData = EodGameDatascriptManager.Get.OptionParameterTable.GetData(guildSkillData.optionCode);
		if (optionParameterData != null)
		{
			// Rate options get a percent sign, so an option value of 5 with the Rate type shows as
			// +5%.
			labelGuildAbiliy.text = string.Format("캐릭터 {0} +{1}{2}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(optionParameterData.optionTextCode),
				guildSkillData.optionValue, optionParameterData.optionDataType == eOptionDataType.Rate ? "%" : string.Empty);
		}
	}

	void SetGuildSkillResetPrice()
	{
		// 1002016 길드 스킬 초기화 가격
		PelveBex.EvilOfDarkness.GameDatascript.DefaultValue defaultValue = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1002016);
		if (defaultValue != null)
		{
			// The price is formatted with group separators, for example 12345 as 12,345 where the
			// culture uses commas.
			labelGuildSkillResetPrice.text = defaultValue.value.ToString("#,##0");
		}
	}
	#endregion

	#region OnClick
	public void OnClickResetGuildSkill()
	{
		if (Input.touchCount > 1) return;
		

		// Only the guild master, matched by user ID against the current player, may reset.
		if (guildData.masterPlayer.userId != EodDataManager.Get.PlayerID)
		{
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, "길드 스킬 초기화는 길드장 권한이 필요합니다.");
		}
		else if (guildSkillPoint >= guildData.level)
		{
			// Reached when the remaining points are not below the guild level, meaning the spent
			// total is zero or less and there is nothing to reset.
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(234));
		}
		else
		{
			// The price falls back to 100 when default value row 1002016 is missing; the table
			// value is cast to int for the dialog.
			int nowMoney = 100;
			PelveBex.EvilOfDarkness.GameDatascript.DefaultValue defaultValue = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1002016);
			if (defaultValue != null)
			{
				nowMoney = (int)defaultValue.value;
			}
			EodStateManager.Get.InState(eStatePosition.ConsnumMessage);
			// The reset request is not sent here; SendNetworkEventResetGuildSkill is handed to the
			// consume dialog as its callback.
			EodUIConsumeMessage.Get.SetText(eEquipType.Money, nowMoney, "길드 스킬 초기화를 진행하시겠습니까?", SendNetworkEventResetGuildSkill);
		}
	}

	public void OnClickUpgradeGuildSkill()
	{
		if (Input.touchCount > 1) return;

		// Enhancing is also limited to the guild master.
		if (guildData.masterPlayer.userId != EodDataManager.Get.PlayerID)
		{
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, "길드 스킬 강화는 길드장 권한이 필요합니다.");
		}
		else if (guildSkillData.useGuildlSkillPoint > guildSkillPoint)
		{
			// Rejected when this entry's point cost is more than the points left, for example a
			// cost of 3 with 2 points left.
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, "길드 스킬 포인트가 부족합니다.");
		}
		else
		{
			// The learned skill is matched by the entry's optionCode, which is the same code sent
			// to the server as skillCode.
			PelveBex.EvilOfDarkness.Protocol.Common.Data.GuildSkill guildSkill = guildData.skills == null ? null : System.Array.Find(guildData.skills, delegate (PelveBex.EvilOfDarkness.Protocol.Common.Data.GuildSkill target)
			{
				return target.skill.skillCode == guildSkillData.optionCode;
			});

			// A skill not learned yet always passes this check; a skill already at the table's
			// maximum level for its code is refused.
			if (guildSkill != null && guildSkill.skill.level >= EodGameDatascriptManager.Get.GuildSkillTable.SkillMaxLevel(guildSkillData.optionCode))
			{
				EodStateManager.Get.InState(eStatePosition.OkMessageButton);
				EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, "해당 길드 스킬을 더 이상 강화할 수 없습니다.");
			}
			else
			{
				SendNetworkEventEnhanceGuildSkill();
			}

		}

	}
	#endregion

	#region SendNetworkEventEnhanceGuildSkill
	/// <summary>
	/// 서버로 길드 스킬 강화 이벤트 메시지 전송
	/// </summary>
	void SendNetworkEventEnhanceGuildSkill()
	{
		EodUIManager.Get.CreateWaitingUI(true, true, true);

		enhanceGuildSkillEvent = EodNetworkManager.Get.GetEventHandlerTest<EnhanceGuildSkillEvent>(eProtocolCode.EnhanceGuildSkillRequest);
		enhanceGuildSkillEvent.OnTransfer = new EnhanceGuildSkillEvent.CallbackTransfer(OnTransferEnhanceGuildSkill);
		enhanceGuildSkillEvent.OnComplete = new EnhanceGuildSkillEvent.CallbackComplete(OnCompleteEnhanceGuildSkill);
		enhanceGuildSkillEvent.Transfer();
	}

	/// <summary>
	/// 서버에 이벤트 메시지를 전송하기 전에 호출
	/// </summary>
	/// <param name="request"> 서버에 보낼 네트워크 송신 메시지</param>
	private void OnTransferEnhanceGuildSkill(PelveBex.EvilOfDarkness.Protocol.Game.EnhanceGuildSkill.Request request)
	{
		CAutoLoginAccount obj = new CAutoLoginAccount();
		// As in the other requests, fields are filled only when the saved auto-login account loads
		// and the selected character exists.
		if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, obj))
		{
			request.authenticationNumber = ulong.Parse(obj.strAutoLoginNumber);
			PelveBex.EvilOfDarkness.Data.CharacterInfo pinfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
			if (pinfo != null)
			{
				request.characterId = pinfo.CharacterID;
				request.skillCode = guildSkillData.optionCode;
				// Each request raises the skill by exactly one level, and the local update on
				// success mirrors that.
				request.addEnhancePoint = 1;
			}
		}
	}

	/// <summary>
	/// 서버에 이벤트 메시지를 전송후, 응답이 오면 결과정보와 함께 호출.
	/// </summary>
	/// <param name="result"> 결과(Result.cs 참조)</param>
	/// <param name="response"> 서버에서 받은 네트워크 메시지</param>
	private void OnCompleteEnhanceGuildSkill(int result, PelveBex.EvilOfDarkness.Protocol.Game.EnhanceGuildSkill.Response response)
	{
		// The waiting UI is removed before the result is checked, so the one created on send is
		// always cleared.
		EodUIManager.Get.RemoveWaitingUI();

		switch (result)
		{
			case 0:
				if (response != null)
				{
					System.Text.StringBuilder sb = new System.Text.StringBuilder();

					PelveBex.EvilOfDarkness.Protocol.Common.Data.GuildSkill skill = guildData.skills == null ? null : System.Array.Find(guildData.skills, delegate (PelveBex.EvilOfDarkness.Protocol.Common.Data.GuildSkill target)
					{
						return target.skill.skillCode == response.targetSkill;
					});

					// A learned skill is raised by one locally to match the single level that was
					// requested.
					if (skill != null)
					{
						skill.skill.level += 1;
					}
					else
					{
						// A skill the guild had not learned yet is added at the level the server applied.
						System.Array.Resize(ref guildData.skills, guildData.skills == null ? 1 : guildData.skills.Length + 1);
						guildData.skills[guildData.skills.Length - 1] = new PelveBex.EvilOfDarkness.Protocol.Common.Data.GuildSkill(response.targetSkill, response.enhanceLevel);
					}

					// Points are recomputed from the updated levels before the skill window is
					// rebuilt.
					SetGuildSkillPoint();

					// The window is looked up by name and rebuilt only if the registered unit is
					// an EodUIGuildSkillWindow.
					EodUIGuildSkillWindow guildSkillWindow = EodUIManager.Get.GetUIUnit("GuildSkillWindow") as EodUIGuildSkillWindow;
					if (guildSkillWindow != null)
					{
						guildSkillWindow.SetEodUIGuildSkillWindow(guildData);
					}
				}
				break;
			default:
				if (PelveBex.EvilOfDarkness.Result.Common.IsValid(result))
				{
					
				}
				break;
		}
	}
	#endregion

	#region SendNetworkEventResetGuildSkill
	/// <summary>
	/// 서버로 길드 스킬 초기화 이벤트 메시지 전송
	/// </summary>
	void SendNetworkEventResetGuildSkill()
	{
		EodUIManager.Get.CreateWaitingUI(true, true, true);

		resetGuildSkillEvent = EodNetworkManager.Get.GetEventHandlerTest<ResetGuildSkillEvent>(eProtocolCode.ResetGuildSkillRequest);
		resetGuildSkillEvent.OnTransfer = new ResetGuildSkillEvent.CallbackTransfer(OnTransferResetGuildSkill);
		resetGuildSkillEvent.OnComplete = new ResetGuildSkillEvent.CallbackComplete(OnCompleteResetGuildSkill);
		resetGuildSkillEvent.Transfer();
	}

	/// <summary>
	/// 서버에 이벤트 메시지를 전송하기 전에 호출
	/// </summary>
	/// <param name="request"> 서버에 보낼 네트워크 송신 메시지</param>
	private void OnTransferResetGuildSkill(PelveBex.EvilOfDarkness.Protocol.Game.ResetGuildSkill.Request request)
	{
		CAutoLoginAccount obj = new CAutoLoginAccount();
		if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, obj))
		{
			request.authenticationNumber = ulong.Parse(obj.strAutoLoginNumber);
            PelveBex.EvilOfDarkness.Data.CharacterInfo pinfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
			if (pinfo != null)
			{
				request.characterId = pinfo.CharacterID;			
			}
		}
	}

	/// <summary>
	/// 서버에 이벤트 메시지를 전송후, 응답이 오면 결과정보와 함께 호출.
	/// </summary>
	/// <param name="result"> 결과(Result.cs 참조)</param>
	/// <param name="response"> 서버에서 받은 네트워크 메시지</param>
	private void OnCompleteResetGuildSkill(int result, PelveBex.EvilOfDarkness.Protocol.Game.ResetGuildSkill.Response response)
	{
		EodUIManager.Get.RemoveWaitingUI();

		switch (result)
		{
			case 0:
				if (response != null)
				{
					PelveBex.EvilOfDarkness.Data.CharacterInfo chr = EodDataManager.Get.GetCharacterInfo();
					PelveBex.EvilOfDarkness.GameDatascript.DefaultValue data = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1002016);
					if(data != null)
					{
						// The reset price is deducted locally from the character's money, using
						// the same default value row the dialog showed; if that row is missing,
						// nothing is deducted.
						chr.AddWorthesItemCount(eEquipType.Money, -(int)data.value);
					}
					// Levels are set to 0 rather than the entries being removed, so level-0 costs
					// from the table still count in SetGuildSkillPoint.
					System.Array.ForEach(guildData.skills, delegate (PelveBex.EvilOfDarkness.Protocol.Common.Data.GuildSkill skill)
					{
						skill.skill.level = 0;
					});
					SetGuildSkillPoint();

					EodUIGuildSkillWindow guildSkillWindow = EodUIManager.Get.GetUIUnit("GuildSkillWindow") as EodUIGuildSkillWindow;
					if (guildSkillWindow != null)
					{
						guildSkillWindow.SetEodUIGuildSkillWindow(guildData);
					}
					// Called last so the currency display follows the deduction made above.
					EodDataManager.Get.UpdateWorthesTween();
				}
				break;
			default:
				if (PelveBex.EvilOfDarkness.Result.Common.IsValid(result))
				{
					
				}
				break;
		}
	}
	#endregion
}
