/*
 * Turns the in-game button panel into player input and mode switches. Press and release handlers
 * for base attack, skills, sub-skills, dash and matrix only edit two flag sets, state and
 * subState, and record which group was touched last. The input manager then pulls them through
 * GetInput, which reports that group once per change. Start registers the panel as an input
 * generator, sets texts and tutorial depths, restores or forces the auto-play mode, and shows or
 * hides consumable controls by game mode; OnDestroy unregisters it. The auto-play mode lives in
 * m_attackState, is applied to the player entity through UseAI, and is saved per character slot in
 * the registry by SetAutoPlayState.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PelveBex;
using static PelveBex.EvilOfDarkness.TableEnum;
using PelveBex.EvilOfDarkness.Client;

/// <summary>
/// Implements IEntityInputGenerator, so once Start registers it, EodInputManager can call InitInput
/// and GetInput on it.
/// </summary>
public sealed class EodUIGameButtons : EodUIBase, PelveBex.EvilOfDarkness.Client.IEntityInputGenerator
{
	/// <summary>
	/// Flags combined in state and subState. Each constant is a single bit from 1 to 7, so several
	/// buttons can be held at once; Skill1 plus Dash is 4 | 64 = 68. Bit 0 is never used.
	/// </summary>
	public static class State
	{
		/// <summary>
		/// Zero means no button held; InitInput puts all four flag fields back to this value.
		/// </summary>
		public const uint Normal = 0;
		public const uint BaseAttack = 1 << 1;
		public const uint Skill1 = 1 << 2;
		public const uint Skill2 = 1 << 3;
		public const uint Skill3 = 1 << 4;
		public const uint Skill4 = 1 << 5;
		public const uint Dash = 1 << 6;
		/// <summary>
		/// Added by OnPressedHPPosionButton, which also starts the matrix time control; GetInput
		/// reports it as pressedSkills[5].
		/// </summary>
		public const uint HPPosion = 1 << 7;
	}

	// 坯旨 摹扼
	public EodUIConsumeItem		m_ConsumeItemMng;
	/// <summary>
	/// Shown and hidden together with m_ConsumeItemMng by ActiveConsumeRoot.
	/// </summary>
	public GameObject			m_btnAutoConsume;		// 磷悼锅芭 滚瓢
	public UIPanel 				panelButtons;

	// 碍拜 包访 
	public UIPanel[]  			m_tutorialProgressPanel;
	public GameObject 			m_tutorialMainPanel;
	/// <summary>
	/// Entry n is the highlight that SetButtonState shows when it raises
	/// m_tutorialProgressPanel[n], so it also needs six entries.
	/// </summary>
	public GameObject[] 		m_tutorialSelectObject;

	// 磊悼 傍拜 滚瓢
	public GameObject 			m_AutoButtons;
	/// <summary>
	/// Hidden as soon as OnClickFriendSummon runs; ShowFriendSummonButton shows it only while
	/// friends exist and calls remain.
	/// </summary>
	public UIButton				buttonCallFriendPlayer;

	public UILabel				labelFriendDesc;		// Call Friend 滚瓢狼 汲疙
	public UILabel				m_labelAutoAttack;		// TextGroup AutoAttack
	public UILabel				m_labelAutoSkill;		// TextGroup AutoSkill
	public UILabel				m_labelHandAttack;		// TextGroup HandAttack

	public UILabel				m_LabelFriendUsalbleCount;

	public EodUISkillButton 	baseAttackButton;

	/// <summary>
	/// Main skill buttons for slots 0 to 3. SetSubButtonShow hides the one in a slot while the
	/// sub-skill button of the same slot takes its place.
	/// </summary>
	public EodUISkillButton 	skill1Button;
	public EodUISkillButton 	skill2Button;
	public EodUISkillButton 	skill3Button;
	public EodUISkillButton 	skill4Button;

	/// <summary>
	/// Sub-skill buttons for slots 0 to 3; presses on these go to subState, not state.
	/// </summary>
	public EodUISkillButton 	subSkill1Button;
	public EodUISkillButton 	subSkill2Button;
	public EodUISkillButton 	subSkill3Button;
	public EodUISkillButton 	subSkill4Button;

	public EodUISkillButton		skillDash;

	/// <summary>
	/// Hidden by Start in Sharuan and QuestDefence modes.
	/// </summary>
	public EodUIMatrixButton 	matrixButton;

	// 胶挤 内掉 瘤沥
	public UISprite				spritSkill_Att;
	public UISprite				spritSkill_1;
	public UISprite				spritSkill_2;
	public UISprite				spritSkill_3;
	public UISprite				spritSkill_4;

	public UISprite				subSpritSkill_1;
	public UISprite				subSpritSkill_2;
	public UISprite				subSpritSkill_3;
	public UISprite				subSpritSkill_4;

	public UISprite				spritSkill_Dash;

	/// <summary>
	/// StartAuto checks this only for null before reapplying the AI mode; it does not call the
	/// delegate.
	/// </summary>
	public Action<bool>			OnAutoPlay;
	/// <summary>
	/// Called by OnClickFriendSummon just before the summon button is hidden.
	/// </summary>
	public Action				OnFriendSummon;

	/// <summary>
	/// Disabled by Start in Sharuan and QuestDefence modes.
	/// </summary>
	public UnityEngine.GameObject 	hpPosion;

	public UnityEngine.GameObject	m_BtnManin;				// 皋牢 滚瓢
	/// <summary>
	/// At most one of these three buttons is visible at a time, picked by m_attackState in
	/// SetAutoPlayState.
	/// </summary>
	public UnityEngine.GameObject	m_btnAutoAttack;		// AutoAttack 滚瓢
	public UnityEngine.GameObject	m_btnAutoSkill;			// AutoSkill 滚瓢
	public UnityEngine.GameObject	m_btnHandAttack;		// 荐悼傍拜 滚瓢

	public UnityEngine.Color				m_cUsableMana				= new UnityEngine.Color(53,171,255);
	public UnityEngine.Color				m_cNotUsableMana			= new UnityEngine.Color(255,0,0);

	// 磊悼傍拜 惑怕蔼.
	public int 						m_attackState;			// 磊悼傍拜 惑怕蔼.

	/// <summary>
	/// Main-group flags currently held. Press and release handlers change it, and GetInput compares
	/// it with prevState to decide whether to report.
	/// </summary>
	private uint					state;
	/// <summary>
	/// Main-group value last reported by GetInput. Sub-skill handlers copy it back into state,
	/// which drops main presses not yet reported.
	/// </summary>
	private uint					prevState;
	/// <summary>
	/// Sub-skill flags, using only the Skill1 to Skill4 bits.
	/// </summary>
	private uint					subState;
	/// <summary>
	/// Sub-skill value last reported by GetInput. Main-group handlers copy it back into subState,
	/// which drops sub presses not yet reported.
	/// </summary>
	private uint					subPrevState;

	/// <summary>
	/// Cleared by the first OnChangedAuto call in Sharuan mode, so StartAuto is scheduled at most
	/// once per panel instance.
	/// </summary>
	private bool					_FirstAuto	= true;

	/// <summary>
	/// Set to 1 by base attack, skill and dash handlers and to 2 by sub-skill handlers; GetInput
	/// reports only the group it names. The matrix handler leaves it unchanged.
	/// </summary>
	private int						_ClickSkillEquipType = 1;// 努腐秦农 胶懦 鸥涝 1:林胶懦、2:辑宏胶懦
														// 辑宏胶懦 努腐扁啊 墓樊阑 版快 蔼捞 抗沥登瘤 臼绰 巴阑 规瘤(==)

	// 碍拜 包访 
	[HideInInspector]
	public bool						m_tutorialNextProgress = false;

	/// <summary>
	/// Start runs InitTutorialBaseState through Init, which overwrites both depths with 3 and 530,
	/// so other inspector values don't last past Start.
	/// </summary>
	public int 						m_tutorialBaseDepth = 3;
	public int 						m_tutorialMaxDepth 	= 530;

	/// <summary>
	/// enabled is forced back on after the base call, so Update keeps polling
	/// m_tutorialNextProgress whenever the GameObject itself is active.
	/// </summary>
	public override void SetVisible(bool visible)
	{
		base.SetVisible(visible);

		enabled = true;
	}

	void Start()
	{
		// Paired with UnRegisterGenerator in OnDestroy.
		EodInputManager.Get.RegisterGenerator(this);

		// Must run before the tutorial check, because it resets m_attackState to -1 and puts the
		// tutorial panels back at base depth.
		Init();
		
		SetCharcterSkillImage();

		// 碍拜 眉农
		if(EodTutorialManager.Get.m_nowProgressTutorialData != null &&
		   EodTutorialManager.Get.m_nowProgressTutorialData.tutorialGroutType == eTutorialGroutType.eInGameStart)
		{
			// In-game-start tutorial. If the current act matches actCondition and stageCondition
			// is 1 or 2, the mode is forced from the game mode rather than restored, and
			// consumables are hidden. If the act does not match, no auto-play setup runs here, so
			// m_attackState stays -1 and the buttons stay untouched.
			EodTutorialManager.Get.SetProgressTutorialData();

			int nActNumber		= EodSceneManager.Get.CurrentScene.GetStage().GetActNumber();
			int nStageNumber	= EodSceneManager.Get.CurrentScene.GetStage().GetStageNumberInAct();

			// 泅犁 咯扁(楷眶 瞪 沥焊甫 殿废茄 惑怕)
			if(EodTutorialManager.Get.m_nowProgressTutorialData.actCondition == nActNumber)
			{
				// 檬阐 瞥徘 惑怕
				if(EodTutorialManager.Get.m_nowProgressTutorialData.stageCondition == 1 || 
				   EodTutorialManager.Get.m_nowProgressTutorialData.stageCondition == 2)
				{
					InitAutoPlayButtonState();
					ActiveConsumeRoot(false);

					if(EodTutorialManager.Get.m_nowProgressTutorialData.stageCondition == 1)
					{
						// On stage 1 the player sees none of the three auto-play buttons.
						NGUITools.SetActive(m_btnAutoAttack, false);
						NGUITools.SetActive(m_btnAutoSkill, false);
						NGUITools.SetActive(m_btnHandAttack, false);
					}
				}
				// 檬阐 磊悼傍拜 滚瓢 包访
				else if(EodTutorialManager.Get.m_nowProgressTutorialData.actCondition == nActNumber && 
						EodTutorialManager.Get.m_nowProgressTutorialData.stageCondition == 2)
				{
					SetAutoPlayButtonState();
					ActiveConsumeRoot(false);
				}
			}
		}
		else
		{
			// Without the in-game-start tutorial, the saved per-character mode is restored and the
			// consumable slots are filled.
			SetAutoPlayButtonState();
			m_ConsumeItemMng.SetConsumeItem();
		}

		// Runs after the tutorial branch. In Story, Cathedral, LimitTime, PK_MP, GuildBoss and
		// GuildMaster the consumable root is shown again even if the tutorial hid it; modes not
		// listed keep whatever was set above.
		switch(EodSceneManager.Get.m_eInGameMode)
		{
			case eInGameMode.Story:
			case eInGameMode.Cathedral:
			case eInGameMode.LimitTime:
				ActiveConsumeRoot(true);
				break;
			case eInGameMode.Survival:
			case eInGameMode.Transcendence:
				ActiveConsumeRoot(false);
				break;
			case eInGameMode.PK_MP:
			case eInGameMode.GuildBoss:
			case eInGameMode.GuildMaster:
				ActiveConsumeRoot(true);
				break;
			case eInGameMode.Sharuan:
			case eInGameMode.QuestDefence:
				// These two modes leave the consumable root as it was, but hide the potion and
				// matrix buttons.
				hpPosion.SetActive(false);
				matrixButton.gameObject.SetActive(false);
				break;
		}
	}

	/// <summary>
	/// Binds the scene's player entity to the eight skill buttons, dash and matrix button;
	/// baseAttackButton is not bound here.
	/// </summary>
	public void SetMyEntityButton()
	{
		EodEntity myEntity = EodSceneManager.Get.CurrentScene.GetMyEntity();

		skill1Button.SetEntity(this, myEntity);
		skill2Button.SetEntity(this, myEntity);
		skill3Button.SetEntity(this, myEntity);
		skill4Button.SetEntity(this, myEntity);

		subSkill1Button.SetEntity(this, myEntity);
		subSkill2Button.SetEntity(this, myEntity);
		subSkill3Button.SetEntity(this, myEntity);
		subSkill4Button.SetEntity(this, myEntity);

		skillDash.SetEntity(this, myEntity);

		matrixButton.SetEntity(this, myEntity);
	}

	void Update()
	{
		// One-shot flag, so other code can request the next tutorial step by setting it. The flag
		// is cleared before SetNextTutorialProgress runs, so each request runs once, on the next
		// frame.
		if(m_tutorialNextProgress == true)
		{
			m_tutorialNextProgress = false;
			SetNextTutorialProgress();
		}
    }

	public void ActiveTutorialMainPanel(bool bCheck)
	{
		NGUITools.SetActive(m_tutorialMainPanel, bCheck);
	}

	public void ActiveTutorialSelectObject(bool bCheck)
	{
		// An empty array leaves nothing to toggle.
		foreach(GameObject selectObj in m_tutorialSelectObject)
		{
			NGUITools.SetActive(selectObj, bCheck);
		}
	}

	public void ActiveConsumeRoot(bool bCheck)
	{
		// The consumable manager and the auto-consume button are always switched together.
		NGUITools.SetActive(m_ConsumeItemMng.gameObject, bCheck);
		NGUITools.SetActive(m_btnAutoConsume, bCheck);
	}


	// Init
	private void Init()
	{
		InitText();
		InitTutorialBaseState();
		m_attackState = -1;
	}


	private void InitText()
	{
		// Each label is filled from the text table by numeric key, in the current language, once
		// at Init.
		labelFriendDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21064);

		m_labelAutoAttack.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21063);
		m_labelAutoSkill.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21267);
		m_labelHandAttack.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21268);
	}

	/// <summary>
	/// Ignores recordInput and clears all four flag fields, so GetInput reports nothing until a
	/// button changes state.
	/// </summary>
	public void InitInput(EntityUserInput recordInput)
	{
		prevState				= 0;
		state					= 0;
		subPrevState			= 0;
		subState				= 0;
	}

	public void InitTutorialBaseState()
	{
		// Panel 2 sits one step above the others (4 against 3). The main tutorial panel and every
		// highlight are hidden. Press handlers call this to close a finished tutorial step.
		m_tutorialBaseDepth		= 3;
		m_tutorialMaxDepth 		= 530;

		m_tutorialProgressPanel[0].depth = m_tutorialBaseDepth;
		m_tutorialProgressPanel[1].depth = m_tutorialBaseDepth;
		m_tutorialProgressPanel[2].depth = m_tutorialBaseDepth + 1;
		m_tutorialProgressPanel[3].depth = m_tutorialBaseDepth;
		m_tutorialProgressPanel[4].depth = m_tutorialBaseDepth;
		m_tutorialProgressPanel[5].depth = m_tutorialBaseDepth;

		// 碍拜菩澄 包访
		ActiveTutorialMainPanel(false);
		ActiveTutorialSelectObject(false);
	}

	public void SetNextTutorialProgress()
	{
		// 碍拜菩澄 递厘
		ActiveTutorialMainPanel(false);
		ActiveTutorialSelectObject(false);

		// Completion is sent before EndNowProgressTutorial clears the current tutorial data.
		EodSceneManager.Get.m_progressTutorialCode = -1;
		EodTutorialManager.Get.SendCompleteTutorialCode();
		// 沥焊狼 Index蔼阑 促澜 傅拜秦具窃栏肺 沥焊 厚快霸 虐妨霖促
		EodTutorialManager.Get.EndNowProgressTutorial();
	}

	/// <summary>
	/// Resets every panel to base depth, then lifts only the one for this tutorial type. For
	/// example, eInGameSubSkillCllick lifts panel 2 from 4 to 530 and shows highlight 2. Types not
	/// in the switch leave the main panel shown with nothing lifted.
	/// </summary>
	public void SetButtonState(eTutorialGroutType eType)
	{
		// 碍拜菩澄 包访
		ActiveTutorialMainPanel(true);
		ActiveTutorialSelectObject(false);

		// 扁夯 措扁烙
		m_tutorialProgressPanel[0].depth = m_tutorialBaseDepth;
		m_tutorialProgressPanel[1].depth = m_tutorialBaseDepth;
		m_tutorialProgressPanel[2].depth = m_tutorialBaseDepth + 1;
		m_tutorialProgressPanel[3].depth = m_tutorialBaseDepth;
		m_tutorialProgressPanel[4].depth = m_tutorialBaseDepth;
		m_tutorialProgressPanel[5].depth = m_tutorialBaseDepth;

		switch(eType)
		{
			// 技虫磐甸阑 贸010秦淋
			case eTutorialGroutType.eFirstMonsterKill:
				m_tutorialProgressPanel[0].depth = m_tutorialMaxDepth;
				NGUITools.SetActive(m_tutorialSelectObject[0], true);
				break;

			case eTutorialGroutType.eInGameMainSkillClick:	
				m_tutorialProgressPanel[1].depth = m_tutorialMaxDepth;
				NGUITools.SetActive(m_tutorialSelectObject[1], true);
				break;

			case eTutorialGroutType.eInGameSubSkillCllick:
				m_tutorialProgressPanel[2].depth = m_tutorialMaxDepth;
				NGUITools.SetActive(m_tutorialSelectObject[2], true);
				break;

			case eTutorialGroutType.eInGameMatrixClick:	
				m_tutorialProgressPanel[3].depth = m_tutorialMaxDepth;
				NGUITools.SetActive(m_tutorialSelectObject[3], true);
				break;

			case eTutorialGroutType.eInGameAutoAttack:	
				m_tutorialProgressPanel[4].depth = m_tutorialMaxDepth;
				NGUITools.SetActive(m_tutorialSelectObject[4], true);
				break;

			case eTutorialGroutType.eInGameAutoSkill:			
				m_tutorialProgressPanel[5].depth = m_tutorialMaxDepth;
				NGUITools.SetActive(m_tutorialSelectObject[5], true);
				break;
		}
	}

	/// <summary>
	/// Stops the input manager calling GetInput on a destroyed panel.
	/// </summary>
	void OnDestroy()
	{
		EodInputManager.Get.UnRegisterGenerator(this);
	}

	/// <summary>
	/// Reports only the group last touched (main when _ClickSkillEquipType is 1, sub when it is 2),
	/// and writes to input only when that group changed since the previous call. Otherwise input is
	/// left as it was. After reporting, the other group's pending value is reset to its last
	/// reported value.
	/// </summary>
	public void GetInput(EntityUserInput input)
	{
		if(_ClickSkillEquipType == 1)
		{
			// For example, state 68 against prevState 4 sets pressedSkills[0] and [4]. The loop
			// then leaves LastKeyNumber at 4, the highest pressed index.
			if (prevState != state)
			{
				input.LastKeyNumber				= 0;
				input._SkillType				= 1;
				input.pressedBaseAttack			= BitField.Check(state, State.BaseAttack);
				input.pressedSkills[0]			= BitField.Check(state, State.Skill1);
				input.pressedSkills[1]			= BitField.Check(state, State.Skill2);
				input.pressedSkills[2]			= BitField.Check(state, State.Skill3);
				input.pressedSkills[3]			= BitField.Check(state, State.Skill4);
				input.pressedSkills[4]			= BitField.Check(state, State.Dash);
				input.pressedSkills[5]			= BitField.Check(state, State.HPPosion);

				input.presTeerNumber[0]	= -1;
				input.presTeerNumber[1]	= -1;
				input.presTeerNumber[2]	= -1;
				input.presTeerNumber[3]	= -1;
				input.presTeerNumber[4]	= -1;
				input.presTeerNumber[5]	= -1;

				// Later pressed indexes overwrite earlier ones. With nothing pressed,
				// LastKeyNumber stays 0, the same as a Skill1 press.
				for(int i=0; i<6; ++i)
				{
					if(input.pressedSkills[i] == true)
						input.LastKeyNumber = i;
				}
			}

			// Marks the main group as reported and drops any sub-skill change made since the last
			// call.
			prevState = state;
			subState = subPrevState;
		}
		else
		{
			if(subPrevState != subState)
			{
				input.LastKeyNumber				= 0;
				input._SkillType				= 2;
				// Only indexes 0 to 3 are written. pressedBaseAttack and pressedSkills[4] and [5]
				// keep whatever the input object already held.
				input.pressedSkills[0]			= BitField.Check(subState, State.Skill1);
				input.pressedSkills[1]			= BitField.Check(subState, State.Skill2);
				input.pressedSkills[2]			= BitField.Check(subState, State.Skill3);
				input.pressedSkills[3]			= BitField.Check(subState, State.Skill4);

				input.presTeerNumber[0]	= -1;
				input.presTeerNumber[1]	= -1;
				input.presTeerNumber[2]	= -1;
				input.presTeerNumber[3]	= -1;
				input.presTeerNumber[4]	= -1;
				input.presTeerNumber[5]	= -1;

				for(int i=0; i<4; ++i)
				{
					if(input.pressedSkills[i] == true)
						input.LastKeyNumber = i;
				}
			}

			// Marks the sub group as reported and drops any main change made since the last call.
			subPrevState = subState;
			state = prevState;
		}
	}

	public void InitAutoPlayButtonState()
	{
		// Auto-skill is cleared before the mode is forced, so the character always starts a forced
		// tutorial run without it.
		PelveBex.EvilOfDarkness.Data.CharacterInfo charInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if(charInfo != null)
			charInfo.isAutoSkill = false;

		switch(EodSceneManager.Get.m_eInGameMode)
		{
			case eInGameMode.Story:
			case eInGameMode.Cathedral:
			case eInGameMode.Survival:
			case eInGameMode.LimitTime:
			case eInGameMode.PK_MP:
			case eInGameMode.GuildBoss:
			case eInGameMode.Transcendence:
			case eInGameMode.GuildMaster:
				CAutoPlayState data = new CAutoPlayState();

				// For these modes the mode becomes 0 whichever way the registry load returns.
				// Sharuan starts at 1, and modes not listed keep the current m_attackState.
				if(EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoPlayClass, data) == true)
					m_attackState = 0;
				else
					m_attackState = 0;

				break;
			case eInGameMode.Sharuan:
				m_attackState = 1;
				break;
			case eInGameMode.QuestDefence:
				m_attackState = 0;
				break;
		}

		// SetAutoSkillState runs before SetAutoPlayState, so the flag is in place before UseAI and
		// the save.
		SetAutoSkillState();
		SetAutoPlayState();
	}

	public void SetAutoPlayButtonState()
	{
		// Unlike InitAutoPlayButtonState, this restores the saved mode. Sharuan is included here,
		// and modes not listed keep the current m_attackState.
		switch(EodSceneManager.Get.m_eInGameMode)
		{
			case eInGameMode.Story:
			case eInGameMode.Cathedral:
			case eInGameMode.Survival:
			case eInGameMode.LimitTime:
			case eInGameMode.PK_MP:
			case eInGameMode.Sharuan:
			case eInGameMode.GuildBoss:
			case eInGameMode.Transcendence:
			case eInGameMode.GuildMaster:
				CAutoPlayState data = new CAutoPlayState();

				// Save 冻俊辑 磷悼傍拜 惑怕蔼阑 肺靛
				if(EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoPlayClass, data) == true)
				{
					// Stays -1 when the selected character ID is outside 0 to 4, so that character
					// shows the hand-attack button.
					m_attackState = -1;

					switch(EodDataManager.Get.SelectCharacterID)
					{
						case 0:	m_attackState = data.bSlot_0;	break;
						case 1:	m_attackState = data.bSlot_1;	break;
						case 2:	m_attackState = data.bSlot_2;	break;
						case 3:	m_attackState = data.bSlot_3;	break;
						case 4:	m_attackState = data.bSlot_4;	break;
					}
				}
				// 贸澜 况扁 惑怕
				else
				{
					// No saved data yet, so the mode starts at 0.
					m_attackState = 0;
				}
				break;

			case eInGameMode.QuestDefence:
				m_attackState = 0;
				break;
		}

		SetAutoSkillState();
		SetAutoPlayState();
	}


	// 磊悼捞悼 胶懦 辑舅
	public void SetAutoSkillState()
	{
		// Maps the mode to isAutoSkill: -1 and 0 clear it, 1 and 2 set it. Any other value leaves
		// the flag unchanged, and a missing character info skips the step.
		var charInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if (charInfo != null)
		{
			switch(m_attackState)
			{
				case -1:	charInfo.isAutoSkill = false;	break;
				case 0:		charInfo.isAutoSkill = false;	break;
				case 1:		charInfo.isAutoSkill = true;	break;
				case 2:		charInfo.isAutoSkill = true;	break;
			}
		}
	}

	/// <summary>
	/// m_attackState modes: -1 and 0 run without AI and show m_btnHandAttack, 1 runs AI and shows
	/// m_btnAutoAttack, 2 runs AI and shows m_btnAutoSkill. All three buttons are hidden first, so
	/// any other value leaves none visible.
	/// </summary>
	public void SetAutoPlayState()
	{
		NGUITools.SetActive(m_btnAutoAttack, false);
		NGUITools.SetActive(m_btnAutoSkill, false);
		NGUITools.SetActive(m_btnHandAttack, false);

		switch(m_attackState)
		{
			case -1: NGUITools.SetActive(m_btnHandAttack, true);break;
			case 0: NGUITools.SetActive(m_btnHandAttack, true);break;
			case 1: NGUITools.SetActive(m_btnAutoAttack, true);break;
			case 2: NGUITools.SetActive(m_btnAutoSkill, true);break;
		}

		// With no player entity, UseAI is skipped, but the mode is still saved below.
		var myEntity = EodSceneManager.Get.CurrentScene.GetMyEntity();
		if (myEntity != null)
		{
			if(m_attackState == 0 || m_attackState== -1)
			{
				// Returning on a dead entity also skips the save below, so the registry keeps its
				// previous slot value.
				if (myEntity.IsDead == true)
					return;

				myEntity.UseAI(false, m_attackState, false);
			}
			else
			{
				if (myEntity.IsDead == true)
					return;

				if( EodSceneManager.Get.m_eInGameMode == eInGameMode.Transcendence)
				{
					// In Transcendence the third UseAI argument is true only once IsInGameStarting
					// returns false; every other case passes false.
					myEntity.UseAI( true, m_attackState, !EodSceneManager.Get.CurrentScene.IsInGameStarting());
				}
				else
				{
					myEntity.UseAI(true, m_attackState, false);
				}
			}
		}

		// The existing data is loaded first, so the other characters' slots survive the save. Only
		// the selected character's slot (IDs 0 to 4) is overwritten.
		CAutoPlayState saveData = new CAutoPlayState();
		EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoPlayClass, saveData);

		switch(EodDataManager.Get.SelectCharacterID)
		{
			case 0:	saveData.bSlot_0 = m_attackState;	break;
			case 1:	saveData.bSlot_1 = m_attackState;	break;
			case 2:	saveData.bSlot_2 = m_attackState;	break;
			case 3:	saveData.bSlot_3 = m_attackState;	break;
			case 4:	saveData.bSlot_4 = m_attackState;	break;
		}

		EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eAutoPlayClass, saveData);
	}

	public void SetCharcterSkillImage()
	{
		// classCode comes from the selected character's info, and the class type is read from the
		// character table.
		var charInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

		int classCode = charInfo.GeneralTypeCode;

		var charTalbe = EodGameDatascriptManager.Get.CharacterTable.GetData(classCode);

		// 胶懦烙 林肺 给 汲沥窍扁

		switch (charTalbe.classType)
		{
			case PelveBex.EvilOfDarkness.Define.Character.eClass.Berserker:	spritSkill_Att.spriteName = "Icon_skill_berserker_attack";		break;
			case PelveBex.EvilOfDarkness.Define.Character.eClass.DemonHunter:	spritSkill_Att.spriteName = "Icon_skill_demonhunter_attack";	break;
			case PelveBex.EvilOfDarkness.Define.Character.eClass.Archon:		spritSkill_Att.spriteName = "Icon_skill_archon_attack";		    break;
			case PelveBex.EvilOfDarkness.Define.Character.eClass.Knight:		spritSkill_Att.spriteName = "Icon_skill_knight_attack";		    break;
		}

		// Resizes the sprite to the chosen icon's own pixel size; classes not listed keep the
		// previous sprite name.
		spritSkill_Att.MakePixelPerfect();
	}

	
	// 何劝 葛笼 眉农
	public void ReviveAutoCheck()
	{
		// Reapplies the current mode after revival. Only 0 runs without AI here, so -1 takes the
		// AI branch, and a dead entity is left alone.
		var myEntity = EodSceneManager.Get.CurrentScene.GetMyEntity();

		if (myEntity != null)
		{
			if(m_attackState == 0)
			{
				if (myEntity.IsDead == true)
					return;

				myEntity.UseAI(false, m_attackState, false);
			}
			else
			{
				if (myEntity.IsDead == true)
					return;

				myEntity.UseAI( true, m_attackState, false);
			}
		}
	}

	// 磊悼傍拜 唱赣扁 
	public void OnChangedAuto()
	{
		// 颇捞侩.
		if( EodSceneManager.Get.m_eInGameMode != eInGameMode.Sharuan )
			return;

		// 肚醚 鉴霸 泅犁 措扁 老锭 0.5檬 饶捞 函版茄促.
		if(_FirstAuto )
		{
			// Cleared before scheduling, so later calls do nothing, even before StartAuto has run.
			_FirstAuto = false;
			// Invoke looks the method up by its string name, so renaming StartAuto would quietly
			// stop this call. The delay is 1.5 seconds.
			Invoke("StartAuto", 1.5f);
		}
	}

	// 多俊积 磊悼傍拜 浇吩
	private void StartAuto()
	{
		// 磊悼傍拜 函版 捞亥飘 磊悼 傍拜 浇吩
		if(OnAutoPlay != null)
		{
			// Same mode application as ReviveAutoCheck, run only when OnAutoPlay has a subscriber.
			var myEntity = EodSceneManager.Get.CurrentScene.GetMyEntity();
			if (myEntity != null)
			{
				if(m_attackState == 0)
				{
					if (myEntity.IsDead == true)
						return;

					myEntity.UseAI(false, m_attackState, false);
				}
				else
				{
					if (myEntity.IsDead == true)
						return;

					myEntity.UseAI(true, m_attackState, false);
				}
			}
		}
	}

	public void OnClickFriendSummon()
	{
		if (OnFriendSummon != null)
		{
			// The button hides whether or not a subscriber ran.
			OnFriendSummon();
		}

		buttonCallFriendPlayer.gameObject.SetActive(false);
	}

	public void ShowFriendSummonButton()
	{
		// With zero friends, the button is hidden and the count text cleared without reading the
		// character info.
		if(EodDataManager.Get.GetFriendCount() == 0)
		{
			m_LabelFriendUsalbleCount.text = string.Empty;
			buttonCallFriendPlayer.gameObject.SetActive(false);
			return;
		}

		var charInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

		// A remaining count of 3 shows "3" and the button; 0 or a negative count hides both.
		if(charInfo.m_nRemainCallFreindCount > 0)
		{
			m_LabelFriendUsalbleCount.text = charInfo.m_nRemainCallFreindCount.ToString();
			buttonCallFriendPlayer.gameObject.SetActive(true);
		}
		else
		{
			m_LabelFriendUsalbleCount.text = string.Empty;
			buttonCallFriendPlayer.gameObject.SetActive(false);

		}
		
	}

	public void OnPressedBaseAttackButton()
	{
		// During the two monster-move tutorial steps, the press is ignored entirely.
		if (EodTutorialManager.Get.m_nowProgressTutorialData != null)
		{
			if(EodTutorialManager.Get.m_nowProgressTutorialData.tutorialGroutType == eTutorialGroutType.eFirstMonsterMove ||
				EodTutorialManager.Get.m_nowProgressTutorialData.tutorialGroutType == eTutorialGroutType.eSencondMonsterMove )
				return;
		}

		_ClickSkillEquipType = 1;
		subState = subPrevState;			// 辑宏胶懦 努腐 檬扁拳
		// Held until OnReleaseBaseAttackButton removes the flag; the release is not blocked by the
		// tutorial check.
		state = BitField.Add(state, State.BaseAttack);

		if (EodTutorialManager.Get.m_nowProgressTutorialData != null &&
		   EodTutorialManager.Get.m_nowProgressTutorialData.tutorialGroutType == eTutorialGroutType.eFirstMonsterKill)
		{
			// The first-monster-kill step ends on this press: panels return to base depth, and
			// game time and entity updates resume.
			EodLogManager.Get.LogToGUI("OnPressedBaseAttackButton()::eTutorialGroutType.eFirstMonsterKill", this);
			InitTutorialBaseState();
			
			// 腹捞寸 UI沥瘤
			Time.timeScale = 1.0f;
			EodEntityManager.Get.PauseState = false;
		}
	}

	public void OnReleaseBaseAttackButton()
	{
		_ClickSkillEquipType = 1;
		subState = subPrevState;			// 辑宏胶懦 努腐 檬扁拳
		state = BitField.Subtract(state, State.BaseAttack);
	}

	public void OnPressedSkill1Button()
	{
		// A locked slot ignores presses. Releases have no lock check and always remove the flag.
		if(skill1Button.IsLock())
			return;

		if (EodTutorialManager.Get.m_nowProgressTutorialData != null)
		{
			if(EodTutorialManager.Get.m_nowProgressTutorialData.tutorialGroutType == eTutorialGroutType.eFirstMonsterMove ||
				EodTutorialManager.Get.m_nowProgressTutorialData.tutorialGroutType == eTutorialGroutType.eSencondMonsterMove )
				return;
		}

		_ClickSkillEquipType = 1;
		subState = subPrevState;			// 辑宏胶懦 努腐 檬扁拳
		state = BitField.Add(state, State.Skill1);

		if (EodTutorialManager.Get.m_nowProgressTutorialData != null &&
		   EodTutorialManager.Get.m_nowProgressTutorialData.tutorialGroutType == eTutorialGroutType.eInGameMainSkillClick)
		{
			InitTutorialBaseState();
			
			// 腹捞寸 UI沥瘤
			Time.timeScale = 1.0f;
			// Resumes time and entities, then has the player's animation component run its
			// skill-use tutorial handling.
			EodEntityManager.Get.PauseState = false;

			// 胶懦 荤侩 府家胶 瘤青
			if(EodSceneManager.Get.CurrentScene.GetMyEntity() != null)
				EodSceneManager.Get.CurrentScene.GetMyEntity().GetComponent<EodEntityAnimationComponent>().SetSkillUseTutorial(true);
		}

	}

	public void OnReleaseSkill1Button()
	{
		_ClickSkillEquipType = 1;
		subState = subPrevState;			// 辑宏胶懦 努腐 檬扁拳
		state = BitField.Subtract(state, State.Skill1);
	}

	public void OnPressedSubSkill1Button()
	{
		// A sub-skill press needs the button both unlocked and usable (IsSubButtonUsable true).
		if(subSkill1Button.IsLock())
			return;

		if(subSkill1Button.IsSubButtonUsable() == false)
			return;

		_ClickSkillEquipType = 2;
		// Drops any main press not yet reported, so GetInput sees only the sub group.
		state = prevState;					// 林胶懦 努腐 檬扁拳
		subState = BitField.Add(subState, State.Skill1);

		if (EodTutorialManager.Get.m_nowProgressTutorialData != null &&
		   EodTutorialManager.Get.m_nowProgressTutorialData.tutorialGroutType == eTutorialGroutType.eInGameSubSkillCllick)
		{
			// The sub-skill tutorial step ends on this press, the same way the main-skill step
			// ends in OnPressedSkill1Button.
			InitTutorialBaseState();

			// 腹捞寸 UI沥瘤
			Time.timeScale = 1.0f;
			EodEntityManager.Get.PauseState = false;

			// 胶懦 荤侩 府家胶 瘤青
			if(EodSceneManager.Get.CurrentScene.GetMyEntity() != null)
				EodSceneManager.Get.CurrentScene.GetMyEntity().GetComponent<EodEntityAnimationComponent>().SetSkillUseTutorial(true);
		}
	}
	
	public void OnReleaseSubSkill1Button()
	{
		_ClickSkillEquipType = 2;
		state = prevState;					// 林胶懦 努腐 檬扁拳
		subState = BitField.Subtract(subState, State.Skill1);
	}

	public void OnPressedSkill2Button()
	{
		// Skill2 to Skill4 presses check only the lock, with no tutorial blocking.
		if(skill2Button.IsLock())
			return;

		_ClickSkillEquipType = 1;
		subState = subPrevState;			// 辑宏胶懦 努腐 檬扁拳
		state = BitField.Add(state, State.Skill2);
	}

	public void OnReleaseSkill2Button()
	{
		_ClickSkillEquipType = 1;
		subState = subPrevState;			// 辑宏胶懦 努腐 檬扁拳
		state = BitField.Subtract(state, State.Skill2);
	}

	public void OnPressedSubSkill2Button()
	{
		if(subSkill2Button.IsLock())
			return;

		if(subSkill2Button.IsSubButtonUsable() == false)
			return;

		_ClickSkillEquipType = 2;
		state = prevState;					// 林胶懦 努腐 檬扁拳
		subState = BitField.Add(subState, State.Skill2);
	}

	public void OnReleaseSubSkill2Button()
	{
		_ClickSkillEquipType = 2;
		state = prevState;					// 林胶懦 努腐 檬扁拳
		subState = BitField.Subtract(subState, State.Skill2);
	}

	public void OnPressedSkill3Button()
	{
		if(skill3Button.IsLock())
			return;

		_ClickSkillEquipType = 1;
		subState = subPrevState;			// 辑宏胶懦 努腐 檬扁拳
		state = BitField.Add(state, State.Skill3);
	}

	public void OnReleaseSkill3Button()
	{
		_ClickSkillEquipType = 1;
		subState = subPrevState;			// 辑宏胶懦 努腐 檬扁拳
		state = BitField.Subtract(state, State.Skill3);
	}

	public void OnPressedSubSkill3Button()
	{
		if(subSkill3Button.IsLock())
			return;

		if(subSkill3Button.IsSubButtonUsable() == false)
			return ;

		_ClickSkillEquipType = 2;
		state = prevState;					// 林胶懦 努腐 檬扁拳
		subState = BitField.Add(subState, State.Skill3);
	}

	public void OnReleaseSubSkill3Button()
	{
		_ClickSkillEquipType = 2;
		state = prevState;					// 林胶懦 努腐 檬扁拳
		subState = BitField.Subtract(subState, State.Skill3);
	}

	public void OnPressedSkill4Button()
	{
		if(skill4Button.IsLock())
			return;

		_ClickSkillEquipType = 1;
		subState = subPrevState;			// 辑宏胶懦 努腐 檬扁拳
		state = BitField.Add(state, State.Skill4);
	}

	public void OnReleaseSkill4Button()
	{
		_ClickSkillEquipType = 1;
		subState = subPrevState;			// 辑宏胶懦 努腐 檬扁拳
		state = BitField.Subtract(state, State.Skill4);
	}

	public void OnPressedSubSkill4Button()
	{
		if(subSkill4Button.IsLock())
			return;

		if(subSkill4Button.IsSubButtonUsable() == false)
			return ;

		_ClickSkillEquipType = 2;
		state = prevState;					// 林胶懦 努腐 檬扁拳
		subState = BitField.Add(subState, State.Skill4);
	}

	public void OnReleaseSubSkill4Button()
	{
		_ClickSkillEquipType = 2;
		state = prevState;					// 林胶懦 努腐 檬扁拳
		subState = BitField.Subtract(subState, State.Skill4);
	}

	public void OnPressedBaseDashButton()
	{
		if(skillDash.IsLock())
			return;

		var entity = EodSceneManager.Get.CurrentScene.GetMyEntity();
		// Presses are ignored while the player's camera-focus flag is set.
		if ( entity.cameraenterfocususe == true )
			return;

		if (EodTutorialManager.Get.m_nowProgressTutorialData != null)
		{
			if(EodTutorialManager.Get.m_nowProgressTutorialData.tutorialGroutType == eTutorialGroutType.eFirstMonsterMove ||
			   EodTutorialManager.Get.m_nowProgressTutorialData.tutorialGroutType == eTutorialGroutType.eSencondMonsterMove )
				return;
		}

		_ClickSkillEquipType = 1;
		subState = subPrevState;			// 辑宏胶懦 努腐 檬扁拳
		state = BitField.Add(state, State.Dash);

		// Restarts evasion movement on the AI component when one is attached.
		if (entity.GetComponent<EodEntityBaseAIComponent>() != null)
			entity.GetComponent<EodEntityBaseAIComponent>().InitEvasionMove();
	}

	public void OnReleaseBaseDashkButton()
	{
		var entity = EodSceneManager.Get.CurrentScene.GetMyEntity();
		// The release is also ignored under camera focus, so the Dash flag stays set until a
		// release arrives with focus off.
		if ( entity.cameraenterfocususe == true )
			return;

		_ClickSkillEquipType = 1;
		subState = subPrevState;			// 辑宏胶懦 努腐 檬扁拳
		state = BitField.Subtract(state, State.Dash);
	}

	public void OnPressedHPPosionButton()
	{
		// Blocked during the monster-move steps and the group-kill tutorial step.
		if (EodTutorialManager.Get.m_nowProgressTutorialData != null)
		{
			if(EodTutorialManager.Get.m_nowProgressTutorialData.tutorialGroutType == eTutorialGroutType.eFirstMonsterMove ||
				EodTutorialManager.Get.m_nowProgressTutorialData.tutorialGroutType == eTutorialGroutType.eSencondMonsterMove ||
				EodTutorialManager.Get.m_nowProgressTutorialData.tutorialGroutType == eTutorialGroutType.eThirdMonsterMove ||
				EodTutorialManager.Get.m_nowProgressTutorialData.tutorialGroutType == eTutorialGroutType.eFourdMonsterMove||
				EodTutorialManager.Get.m_nowProgressTutorialData.tutorialGroutType == eTutorialGroutType.eInGameMonsterGroupKill )
			return;
		}

		// Also blocked while the camera is in either trigger-monster focus mode.
		if(EodCamera.Get.Mode == EodCamera.eMode.TriggerMonsterEnterFocus ||
			EodCamera.Get.Mode == EodCamera.eMode.TriggerMonsterReturnFocus)
			return;

		// Added before the entity checks, so the flag stays set even if a later check returns
		// early.
		state = BitField.Add(state, State.HPPosion);

		var entity = EodSceneManager.Get.CurrentScene.GetMyEntity();

		if(entity != null)
		{
			if ( entity.cameraenterfocususe == true )
				return;

			// Time control runs only when the player has a game-button component and
			// CheckUsableMatrix returns true.
			if ( entity.GetComponent<EodEntityGameButtonComponent>() != null && 
				entity.GetComponent<EodEntityGameButtonComponent>().CheckUsableMatrix() == true )
			{
				// The player's own time control starts with its level and false as the second
				// argument.
				EodSceneManager.Get.CurrentScene.GetMyEntity().GetCombateAblility().PlayTimeControl(EodSceneManager.Get.CurrentScene.GetMyEntity().Level, false);
				if( EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence )
				{
					// In multiplayer Transcendence, the start is sent over the network. Each other
					// party member found by name, alive and active, then gets PlayTimeControl with
					// the local player's level and true.
					EodPartyClientManager.Get.SendNetMatrixModeStart( EodSceneManager.Get.CurrentScene.GetMyEntity().Level );

					List<PelveBex.EvilOfDarkness.Data.CharacterMatchingData> GetOtherMatchUser = EodPartyClientManager.Get.GetListAnOtherUser( entity.Name );
					foreach( PelveBex.EvilOfDarkness.Data.CharacterMatchingData userdata in GetOtherMatchUser )
					{
						EodEntity findEntity = EodEntityManager.Get.GetKeyNameEntity( userdata.strName );
						if( findEntity != null && findEntity.IsDead == false  && findEntity.gameObject.active == true )
						{
							findEntity.GetCombateAblility().PlayTimeControl(EodSceneManager.Get.CurrentScene.GetMyEntity().Level, true);
						}
					}
				}

				// The matrix tutorial step ends here and closes the in-game tutorial.
				if (EodTutorialManager.Get.m_nowProgressTutorialData != null &&
				    EodTutorialManager.Get.m_nowProgressTutorialData.tutorialGroutType == eTutorialGroutType.eInGameMatrixClick)
				{
					InitTutorialBaseState();
					
					// 腹捞寸 UI沥瘤
					Time.timeScale = 1.0f;
					EodEntityManager.Get.PauseState = false;
					EodTutorialManager.Get.EndInGameTutorial();
				}
			}
		}
	}

	public void OnReleaseHPPosionButton()
	{
		var entity = EodSceneManager.Get.CurrentScene.GetMyEntity();
		if ( entity.cameraenterfocususe == true )
			return;

		state = BitField.Subtract(state, State.HPPosion);
	}


	// 胶懦滚瓢 1俺父 唱赋 滚瓢狼 胶懦沥焊 荤侩
	private void SetOtherSubSkillButtonHide(int nSlotIndex)
	{
		// skill1Button's sub timer is always stopped, along with the main buttons of the other
		// slots; the three other sub-skill buttons are hidden. Indexes outside 0 to 3 do nothing.
		switch(nSlotIndex)
		{
			case 0:
				skill1Button.SetMainSkillUpdateSubTimeStop();

				skill2Button.SetMainSkillUpdateSubTimeStop();
				skill3Button.SetMainSkillUpdateSubTimeStop();
				skill4Button.SetMainSkillUpdateSubTimeStop();

				subSkill2Button.SetHideSubSkillButton();
				subSkill3Button.SetHideSubSkillButton();
				subSkill4Button.SetHideSubSkillButton();
				break;
			case 1:
				skill1Button.SetMainSkillUpdateSubTimeStop();

				skill3Button.SetMainSkillUpdateSubTimeStop();
				skill4Button.SetMainSkillUpdateSubTimeStop();

				subSkill1Button.SetHideSubSkillButton();
				subSkill3Button.SetHideSubSkillButton();
				subSkill4Button.SetHideSubSkillButton();
				break;
			case 2:
				skill1Button.SetMainSkillUpdateSubTimeStop();

				skill2Button.SetMainSkillUpdateSubTimeStop();
				skill4Button.SetMainSkillUpdateSubTimeStop();

				subSkill1Button.SetHideSubSkillButton();
				subSkill2Button.SetHideSubSkillButton();
				subSkill4Button.SetHideSubSkillButton();
				break;
			case 3:
				skill1Button.SetMainSkillUpdateSubTimeStop();

				skill2Button.SetMainSkillUpdateSubTimeStop();
				skill3Button.SetMainSkillUpdateSubTimeStop();

				subSkill1Button.SetHideSubSkillButton();
				subSkill2Button.SetHideSubSkillButton();
				subSkill3Button.SetHideSubSkillButton();
				break;
		}
	}

	public void SetUsedSubSKillButtonHide(int nSlotIndex)
	{
		EodUISkillButton skillButton = null;

		switch(nSlotIndex)
		{
			// Indexes outside 0 to 3 leave skillButton null, and nothing is hidden.
			case 0: skillButton = subSkill1Button; 	break;
			case 1: skillButton = subSkill2Button; 	break;
			case 2: skillButton = subSkill3Button; 	break;
			case 3: skillButton = subSkill4Button; 	break;
		}

		if(skillButton != null)
		{
			skillButton.SetHideSubSkillButton();
		}
	}

	/// <summary>
	/// Swaps a slot's main button for its sub-skill button. The sub button appears at the main
	/// button's local position and runs for fSubSkillButtonTime. Every other slot's sub button is
	/// then hidden.
	/// </summary>
	public void SetSubButtonShow(int nSlotIndex, float fSubSkillButtonTime)
	{
		EodUISkillButton skillButton = null;
		EodUISkillButton subSkillButton = null;

		Vector3 vPos = Vector3.zero;

		switch(nSlotIndex)
		{
			case 0:	
				skillButton 	= skill1Button;
				subSkillButton	= subSkill1Button;

				vPos = skill1Button.transform.localPosition;
				break;
			case 1:	
				skillButton 	= skill2Button;
				subSkillButton	= subSkill2Button; 

				vPos = skill2Button.transform.localPosition;
				break;
			case 2:	
				skillButton 	= skill3Button;
				subSkillButton	= subSkill3Button; 

				vPos = skill3Button.transform.localPosition;
				break;
			case 3:	
				skillButton 	= skill4Button;
				subSkillButton	= subSkill4Button; 

				vPos = skill4Button.transform.localPosition;
				break;
		}

		if(subSkillButton != null)
		{
			// A locked sub-skill button leaves the main button visible and nothing changes.
			if(subSkillButton.IsLock() == true)
				return;
		}

		SetActiveSkillButton(nSlotIndex, false);
		subSkillButton.ActiveUsable(true, vPos);
		subSkillButton.SetSubButton(nSlotIndex, fSubSkillButtonTime);
	
		SetOtherSubSkillButtonHide(nSlotIndex);

		if (EodTutorialManager.Get.m_nowProgressTutorialData != null &&
		    EodTutorialManager.Get.m_nowProgressTutorialData.tutorialGroutType == eTutorialGroutType.eInGameMainSkillClick)
		{
			// During the main-skill tutorial, the flag is set on the panel registered as
			// "GameButtons" in the UI manager.
			var gameButtons = EodUIManager.Get.GetUIUnit("GameButtons") as EodUIGameButtons;
			if(gameButtons != null)
				gameButtons.SetMainSkillEndTutorial(true);
		}

	}

	public void SetActiveSkillButton(int nSlot, bool bMainActive)
	{
		EodUISkillButton skillButton = null;
		EodUISkillButton subSkillButton = null;

		switch(nSlot)
		{
			case 0:	
				skillButton = skill1Button; 
				subSkillButton = subSkill1Button; 
				break;
			case 1:	
				skillButton = skill2Button; 
				subSkillButton = subSkill2Button; 
				break;
			case 2:	
				skillButton = skill3Button; 
				subSkillButton = subSkill3Button; 
				break;
			case 3:	
				skillButton = skill4Button; 
				subSkillButton = subSkill4Button; 
				break;
		}

		// Only the main button is toggled, through the GameObject's active property.
		if(skillButton != null)
			skillButton.gameObject.active = bMainActive;
	}

	/// <summary>
	/// The three mode buttons form a cycle. The visible one, clicked, moves to the next mode: hand
	/// attack (0 or -1) goes to 1, auto attack (1) to 2, and auto skill (2) back to 0.
	/// </summary>
	public void OnClickBtnAutoAttack()
	{
		// 皋聥屈 撅技促啊 积变促.
		if(Input.touchCount > 1)
			return ;

		// 颇宏农 拱乞惑怕捞扼 滚瓢 摧炼扁
		if(EodSceneManager.Get.AutoButtonUseState == false)
			return;

		/// 碍拜
		if(EodTutorialManager.Get.m_nowProgressTutorialData != null)
		{
			// Clicking this button during the auto-skill tutorial step ends that step and sets
			// AutoButtonUseState to false, so the guard above rejects further clicks.
			if(EodTutorialManager.Get.m_nowProgressTutorialData.tutorialGroutType == eTutorialGroutType.eInGameAutoSkill)
			{
				EodSceneManager.Get.AutoButtonUseState = false;
				InitTutorialBaseState();
				EodTutorialManager.Get.EndInGameTutorial();
			}
		}

		PelveBex.EvilOfDarkness.Data.CharacterInfo charInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if(charInfo != null)
			charInfo.isAutoSkill = true;

		// Mode 2 shows the auto-skill button. isAutoSkill was set above, and SetAutoPlayState
		// applies AI and saves the mode.
		m_attackState = 2;
		SetAutoPlayState();
	}

	public void OnClickBtnAutoSkill()
	{
		// 皋聥屈 撅技促啊 积变促.
		if(Input.touchCount > 1)
			return ;

		// 颇宏农 拱乞惑怕捞扼 滚瓢 摧炼扁
		if(EodSceneManager.Get.AutoButtonUseState == false)
			return;

		PelveBex.EvilOfDarkness.Data.CharacterInfo charInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if(charInfo != null)
			charInfo.isAutoSkill = false;

		// Back to mode 0, without AI; the hand-attack button shows again.
		m_attackState = 0;
		SetAutoPlayState();
	}

	public void OnClickBtnHandAttack()
	{
		// 皋聥屈 撅技促啊 积变促.
		if(Input.touchCount > 1)
			return ;

		// 颇宏农 拱乞惑怕捞扼 滚瓢 摧炼扁
		if(EodSceneManager.Get.AutoButtonUseState == false)
			return;

		/// 碍拜
		if(EodTutorialManager.Get.m_nowProgressTutorialData != null)
		{
			if(EodTutorialManager.Get.m_nowProgressTutorialData.tutorialGroutType == eTutorialGroutType.eInGameAutoAttack)
			{
				EodSceneManager.Get.AutoButtonUseState = false;
				InitTutorialBaseState();
				EodTutorialManager.Get.EndInGameTutorial();
			}
		}

		PelveBex.EvilOfDarkness.Data.CharacterInfo charInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if(charInfo != null)
			charInfo.isAutoSkill = false;

		// Mode 1 runs AI with isAutoSkill cleared; SetAutoPlayState leaves the flag as set here.
		m_attackState = 1;
		SetAutoPlayState();
	}

	public void OnClickTestUseConsume()
	{
		// 皋聥屈 撅技促啊 积变促.
		if(Input.touchCount > 1)
			return ;

		// Acts only when the player has a model component, and ignores multi-touch like the mode
		// buttons.
		if (EodSceneManager.Get.CurrentScene.GetMyEntity().transform.GetComponent<EodEntityModelComponent>() != null)
		{
			float fLifeMax = EodSceneManager.Get.CurrentScene.GetMyEntity().GetCombateAblility().LifeMax;
			float fLife    = EodSceneManager.Get.CurrentScene.GetMyEntity().GetCombateAblility().Life;
			float fPercent = EodSceneManager.Get.CurrentScene.GetMyEntity().GetCombateAblility().LifePercent;

			// 50% 积氢
			if(fPercent <= 50)
			{
				// Refills Life to LifeMax when LifePercent is 50 or below. At 40 the bar fills; at
				// 60 nothing changes.
				EodSceneManager.Get.CurrentScene.GetMyEntity().GetCombateAblility().Life = fLifeMax;
				EodSceneManager.Get.CurrentScene.GetMyEntity().GetCombateAblility().RefreshUpdate();
			}
		}
	}

	/// <summary>
	/// Only writes m_bMainSkillUseEndCheck; SetSubButtonShow calls it during the main-skill
	/// tutorial.
	/// </summary>
	public void SetMainSkillEndTutorial(bool bCheckStart)
	{
		m_bMainSkillUseEndCheck = bCheckStart;
	}

	/// <summary>
	/// Set through SetMainSkillEndTutorial, starting false.
	/// </summary>
	public bool 					m_bMainSkillUseEndCheck = false;
	
}
