/*
 * Plays the level-up result screen for the current character. SetEodUILevelupFX hides every
 * section and fills the level banner, either the character or the guardian status block, and one
 * content card. It then starts a SequencialTaskController coroutine. That coroutine reveals the
 * banner, then the status block, then the card when it is open, and finally enables the close
 * collider. The content builders also set statePosition, which OnClickContents reads to choose the
 * window to open. That window is either queued as a scene task or run as a UI coroutine. Every
 * close path destroys the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Facebook.Unity;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using static PelveBex.EvilOfDarkness.TableEnum;
using Skill = PelveBex.EvilOfDarkness.GameDatascript.Skill;

public sealed class EodUILevelupFX : EodUIBase
{
	[System.Serializable]
	public class LevelUpFx
	{
		public GameObject root;
		public UILabel labelLevel;
	}

	/// <summary>
	/// The two sub-blocks are alternatives: characterLevelupRoot is for ordinary levels and
	/// guardianLevelupRoot for guardian levels. labelPointUp is written by whichever of the two
	/// setters applies.
	/// </summary>
	[System.Serializable]
	public class StatusFx
	{
		public GameObject root;
        public GameObject characterLevelupRoot;
        public GameObject guardianLevelupRoot;
        public UILabel labelPointUp;
        public UILabel labelPreviousAdmissionAmount;
        public UILabel labelCurrentAdmissionAmount;
        public UILabel labelPreviousHpValue;
		public UILabel labelCurrentHpValue;
		public UILabel labelPreviousAttackValue;
		public UILabel labelCurrentAttackValue;
		public UILabel labelPreviousDefenceValue;
		public UILabel labelCurrentDefenceValue;
        public UILabel labelIncreasedAdmissionAmount;
		public UILabel labelIncreasedHpValue;
		public UILabel labelIncreasedAttackValue;
		public UILabel labelIncreasedDefenceValue;
	}

	/// <summary>
	/// isOpen is set only by SetContentsOpen, and ContentsOpen reads it to decide whether the card
	/// is shown.
	/// </summary>
	[System.Serializable]
	public class ContentOpenFx
	{
		public GameObject root;
		public UITexture textureNewContentIcon;
		public UISprite spriteNewContentIcon;
		public UILabel labelContentName;
		public UILabel labelContentnDesc;
		public UIButton buttonTransferContent;
		[HideInInspector]
		public bool isOpen;
	}

	public LevelUpFx levelupFx;
	public StatusFx statusFx;
	public ContentOpenFx contentFx;
	public UIWidget closeCollider;
	/// <summary>
	/// Ticking testActivate in the inspector replays the whole sequence on the next Update and then
	/// clears the flag.
	/// </summary>
	public bool testActivate;

	CharacterInfo characterInfo;
	/// <summary>
	/// Each content builder that matches overwrites this value. The last match is also the card
	/// popped from the stack, so the button target agrees with the card that is shown.
	/// </summary>
	eStatePosition statePosition;

    /// <summary>
    /// Blocks a second OnClickClose while the fade-out is still running.
    /// </summary>
    public bool m_bClicked = false;

	public override void SetVisible(bool visible)
	{
		base.SetVisible(visible);

		if (visible)
		{
			Initialize();
		}
	}

	void Initialize()
	{
	}

	void Update()
	{
		if (testActivate)
		{
			testActivate = false;
			GetComponentInChildren<UIPanel>().alpha = 1;
			SetEodUILevelupFX();
		}

		// Escape destroys the screen at once through OnClose. This skips the fade and the
		// StageClearResult request that OnClickClose makes.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			OnClose();
		}
	}

	public void SetEodUILevelupFX()
	{
		// Resetting the panel alpha makes a replay visible again. A null character info leaves
		// every section as it was and starts no sequence.
		GetComponentInChildren<UIPanel>().alpha = 1;
		characterInfo = EodDataManager.Get.GetCharacterInfo();

		if (characterInfo != null)
		{
			// Every section starts hidden so that the task sequence can reveal them one after
			// another.
			levelupFx.root.SetActive(false);
			statusFx.root.SetActive(false);
			contentFx.root.SetActive(false);
			closeCollider.gameObject.SetActive(false);

			SetLevelupFX();
            SetCharacterLevelupStatus();
            SetGuardianLevelupStatus();
			SetContentsOpen();

			// Tasks run in the order they were added. The banner waits 1 s, the status block waits
			// 0.5 s, and the open card waits 0.5 s more. The close collider is therefore enabled
			// after about 2 s, or 1.5 s plus a frame when no card is open.
			PelveBex.EvilOfDarkness.Client.SequencialTaskController sta = new PelveBex.EvilOfDarkness.Client.SequencialTaskController();
			sta.Add(LevelupFx());
			sta.Add(StatusFX());
			sta.Add(ContentsOpen());
			sta.Add(End());
			StartCoroutine(sta.Run());
		}
	}

	void SetLevelupFX()
	{
        int charLevel = characterInfo.Level;
        int guardianLevel = characterInfo.GuardianLevel;

        // Exactly level 50 with a guardian level above 1 counts as a guardian level-up. For
        // example, level 50 with guardian 3 shows "3", and level 50 with guardian 1 shows "50".
        if (charLevel == 50 && guardianLevel > 1)
        {
            levelupFx.labelLevel.text = guardianLevel.ToString("#,##0");
        }
        else
        {
            levelupFx.labelLevel.text = charLevel.ToString();
        }
    }

    /// <summary>
    /// Fills the ordinary level-up block by comparing the table rows for Level - 1 and Level. A
    /// missing row leaves its labels, and the increase labels, holding their previous text. This
    /// method's skip test is the exact opposite of the one in SetGuardianLevelupStatus, so exactly
    /// one of the two blocks ends up active.
    /// </summary>
    private void SetCharacterLevelupStatus()
    {
        // 진화에 따른 레벨업을 했을때는 "레벨업 결과" 팝업이 표시되지 않는다.
        if (characterInfo.Level >= 50 && characterInfo.GuardianLevel > 1)
        {
            statusFx.characterLevelupRoot.SetActive(false);
            return;
        }

        PlayerLevelExperience prevData = EodGameDatascriptManager.Get.PlayerLevelExperienceTable.GetData(characterInfo.Level - 1);      // 레벨업 하기 이전의 EXP
        if (prevData != null)
        {
            statusFx.labelPreviousAdmissionAmount.text = prevData.keySave.ToString();
        }
        PlayerLevelExperience data = EodGameDatascriptManager.Get.PlayerLevelExperienceTable.GetData(characterInfo.Level);        // 레벨업 한 이후의 EXP
        if (data != null)
        {
            statusFx.labelCurrentAdmissionAmount.text = data.keySave.ToString();
            statusFx.labelPointUp.text = string.Format("[00BBFF]스킬포인트[-] [FFC800]{0}[-]개를 획득하였습니다.", data.skillPoint);
        }

        if (prevData != null && data != null)       // 추가 획득량
        {
            // The gain is the difference between the two keySave values. For example, 120 and 150
            // give a green "+ 30". A zero difference still prints "+ 0", whereas the stat rows
            // below print "-" in that case.
            statusFx.labelIncreasedAdmissionAmount.text = string.Format("[00FF00]▲  + {0:#,##0}", data.keySave - prevData.keySave);
        }

        // Rows come from PlayerBaseStatusTable by GeneralTypeCode and level. The attack rows use
        // attkPowMax.
        PlayerBaseStatus.Unit pastStat = EodGameDatascriptManager.Get.PlayerBaseStatusTable.GetDataPerLevel(characterInfo.GeneralTypeCode, characterInfo.Level - 1);       // 레벨업 하기 이전의 스탯
        if (pastStat != null)
        {
            statusFx.labelPreviousHpValue.text = pastStat.hp.ToString("#,##0");
            statusFx.labelPreviousAttackValue.text = pastStat.attkPowMax.ToString("#,##0");
            statusFx.labelPreviousDefenceValue.text = pastStat.dfsPow.ToString("#,##0");
        }
        PlayerBaseStatus.Unit curStat = EodGameDatascriptManager.Get.PlayerBaseStatusTable.GetDataPerLevel(characterInfo.GeneralTypeCode, characterInfo.Level);      // 레벨업 한 이후의 스탯
        if (curStat != null)
        {
            statusFx.labelCurrentHpValue.text = curStat.hp.ToString("#,##0");
            statusFx.labelCurrentAttackValue.text = curStat.attkPowMax.ToString("#,##0");
            statusFx.labelCurrentDefenceValue.text = curStat.dfsPow.ToString("#,##0");
        }

        if (pastStat != null && curStat != null)        // 증가량
        {
            // Each value is rounded before subtracting. For example, hp 100.4 and 112.6 give 113 -
            // 100 = 13. A zero difference prints "-" with no arrow.
            int iHp = Mathf.RoundToInt(curStat.hp) - Mathf.RoundToInt(pastStat.hp);
            statusFx.labelIncreasedHpValue.text = (iHp == 0) ? "-" : string.Format("[00FF00]▲  + {0:#,##0}", iHp);
            int iAttackPow = Mathf.RoundToInt(curStat.attkPowMax) - Mathf.RoundToInt(pastStat.attkPowMax);
            statusFx.labelIncreasedAttackValue.text = (iAttackPow == 0) ? "-" : string.Format("[00FF00]▲  + {0:#,##0}", iAttackPow);
            int iDefencePow = Mathf.RoundToInt(curStat.dfsPow) - Mathf.RoundToInt(pastStat.dfsPow);
            statusFx.labelIncreasedDefenceValue.text = (iDefencePow == 0) ? "-" : string.Format("[00FF00]▲  + {0:#,##0}", iDefencePow);
        }

        // The block is activated only after its labels are filled. The content card is then moved
        // to y -190, against -70 for the guardian block.
        statusFx.characterLevelupRoot.SetActive(true);

        // "레벨업 결과" 팝업 UI 의 위쪽 여백 조절
        contentFx.root.transform.localPosition = new Vector3(0, -190.0f, 0);
    }

    /// <summary>
    /// For a guardian level-up, only this method writes labelPointUp, using gRewardSkillPoint from
    /// the row for the current guardian level. A missing row leaves that label as it was.
    /// </summary>
    private void SetGuardianLevelupStatus()
    {
        // "수호자 레벨"은 50레벨 이상에서만 표시된다
        // Guardian Level 의 시작값은 1 이며, 2부터 수호자 레벨업 이벤트 이다.
        if (characterInfo.Level < 50 || characterInfo.GuardianLevel <= 1)
        {
            statusFx.guardianLevelupRoot.SetActive(false);
            return;
        }

        CharacterGuardianLevel data = EodGameDatascriptManager.Get.CharacterGuardianLevelTable.GetData(characterInfo.GuardianLevel);
        if (data != null)
        {
            statusFx.labelPointUp.text = string.Format("[00BBFF]수호자 스킬 포인트[-] [FFC800]{0}[-]개를 획득하였습니다.", data.gRewardSkillPoint);
        }

        statusFx.guardianLevelupRoot.SetActive(true);

        // "레벨업 결과" 팝업 UI 의 위쪽 여백 조절
        contentFx.root.transform.localPosition = new Vector3(0, -70.0f, 0);         // 캐릭터 레벨업 정보가 없으므로, 조금 보정해준다.
    }

    /// <summary>
    /// Builds a single content card. Each builder returns [icon, name, description] or null. The
    /// results are pushed in the order skill, elite, weekly, PvP, rift, so when several match the
    /// same level, the one pushed last is popped and shown. When nothing matches, the skill upgrade
    /// entry is pushed, so a card always exists and isOpen always ends true.
    /// </summary>
    private void SetContentsOpen()
    {
	    contentFx.isOpen = false;

        Stack<List<object>> infoStack = new Stack<List<object>>();

	    List<object> newSkill = ContentOpenSkill();
	    if (newSkill != null)
            infoStack.Push(newSkill);

        List<object> newEliteDungeon = ContentOpenEliteDungeon();
	    if (newEliteDungeon != null)
            infoStack.Push(newEliteDungeon);

        List<object> newWeekDungeon = ContentOpenWeeklyDungeon();
	    if (newWeekDungeon != null)
            infoStack.Push(newWeekDungeon);

        List<object> newPVPDungeon = ContentOpenPVPDungeon();
        if (newPVPDungeon != null)
            infoStack.Push(newPVPDungeon);

        List<object> newRiftDungeon = ContentOpenRiftDungeon();
	    if (newRiftDungeon != null)
            infoStack.Push(newRiftDungeon);

        // 새로 오픈되는 컨텐츠가 없으면 "스킬강화"를 출력한다.
        if (infoStack.Count == 0)
        {
            infoStack.Push(SkillUpgrade());
        }

        if (infoStack.Count > 0)
	    {
            // content[0] is a Texture for dungeons, whatever GetSprite returns for a new skill, or
            // null for the skill upgrade fallback. A value that is neither a Texture nor a
            // UISprite only clears the texture and leaves the sprite untouched.
            List<object> content = infoStack.Pop();

            //! 텍스쳐인지 스프라이트인지 확인한다
            if (content[0] is Texture)
            {
                contentFx.textureNewContentIcon.mainTexture = (content[0] as Texture);
                contentFx.spriteNewContentIcon.spriteName = string.Empty;
            }
            else if (content[0] is UISprite)
            {
                contentFx.textureNewContentIcon.mainTexture = null;
                contentFx.spriteNewContentIcon.atlas = (content[0] as UISprite).atlas;
                contentFx.spriteNewContentIcon.spriteName = (content[0] as UISprite).spriteName;
            }
            else
            {
                contentFx.textureNewContentIcon.mainTexture = null;
            }

            contentFx.labelContentName.text = (content[1] as string);
            contentFx.labelContentnDesc.text = (content[2] as string);
            contentFx.isOpen = true;
        }
    }

    /// <summary>
    /// This is the fallback card, with no icon and fixed text. It points the content button at the
    /// skill window.
    /// </summary>
    List<object> SkillUpgrade()
    {
        List<object> info = new List<object>();

        statePosition = eStatePosition.Skillwindow;
        info.Add(null);
        info.Add("스킬 강화");
        info.Add("스킬 포인트 획득");

        return info;
    }

    List<object> ContentOpenSkill()
    {
        List<Skill> noneBasicSkills = EodGameDatascriptManager.Get.SkillTable.GetNonBasicSkills(characterInfo.GeneralTypeCode);
        // Only a non-basic skill whose openLevel equals the current level matches. If several
        // skills share that level, List.Find returns the first one.
        Skill openSkill = noneBasicSkills.Find(target => target.openLevel == characterInfo.Level);
        if (openSkill == null)
            return null;

        statePosition = eStatePosition.Skillwindow;

        List<object> info = new List<object>();

        info.Add(GetSprite(openSkill.iconImageCode));
        info.Add(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(openSkill.skillNameTextCode));
        info.Add("신규 스킬 획득");

        return info;
    }

    List<object> ContentOpenEliteDungeon()
    {
        // Each dungeon builder matches only when the level equals that mode's entry level from
        // EodDataManager. As a side effect it sets statePosition, which OnClickContents depends
        // on.
        if (characterInfo.Level != EodDataManager.Get.GetDungeonEntryLevel(eInGameMode.Elite))
            return null;

        statePosition = eStatePosition.EliteStageWindow;

        List<object> info = new List<object>();

        Texture iconTexture = GetDungeonIcon(eInGameMode.Elite);
        info.Add(iconTexture);
        info.Add("정예 던전");
        info.Add("신규 모드 오픈");

        return info;
    }

    List<object> ContentOpenWeeklyDungeon()
    {
        if (characterInfo.Level != EodDataManager.Get.GetDungeonEntryLevel(eInGameMode.Weekly))
            return null;

        statePosition = eStatePosition.WeeklyStageWindow;

        List<object> info = new List<object>();

        Texture iconTexture = GetDungeonIcon(eInGameMode.Weekly);
        info.Add(iconTexture);
        info.Add("요일 던전");
        info.Add("신규 모드 오픈");

        return info;
    }

    List<object> ContentOpenPVPDungeon()
    {
        if (characterInfo.Level != EodDataManager.Get.GetDungeonEntryLevel(eInGameMode.ArenaSync))
            return null;

        statePosition = eStatePosition.PvP;

        List<object> info = new List<object>();

        Texture iconTexture = GetDungeonIcon(eInGameMode.ArenaSync);
        info.Add(iconTexture);
        info.Add("결투장");
        info.Add("신규 모드 오픈");

        return info;
    }

    List<object> ContentOpenRiftDungeon()
    {
        if (characterInfo.Level != EodDataManager.Get.GetDungeonEntryLevel(eInGameMode.Rift))
            return null;

        statePosition = eStatePosition.RiftStageWindow;

        List<object> info = new List<object>();

        Texture iconTexture = GetDungeonIcon(eInGameMode.Rift);
        info.Add(iconTexture);
        info.Add("균열 던전");
        info.Add("신규 모드 오픈");

        return info;
    }

    /// <summary>
    /// The icon path is the GameData/Image/ prefix plus the name from DungeonIconName. For example,
    /// a name "X" loads "GameData/Image/X".
    /// </summary>
    private Texture GetDungeonIcon(eInGameMode stageType)
    {
        string filePath = "GameData/Image/";
        string iconName = PelveBex.EvilOfDarkness.Client.Define.DungeonIconName.GetDungeonIconName(stageType);

        return EodResourceManager.Get.LoadTexture(filePath + iconName);
    }

    IEnumerator LevelupFx()
	{
		levelupFx.root.SetActive(true);
		yield return new WaitForSeconds(1.0f);
	}

	IEnumerator StatusFX()
	{
		statusFx.root.SetActive(true);
		yield return new WaitForSeconds(0.5f);
	}

	IEnumerator ContentsOpen()
	{
		// The card is shown only when isOpen is true. Otherwise the coroutine waits one frame so
		// that End still runs afterwards.
		contentFx.root.SetActive(contentFx.isOpen);

		if (contentFx.isOpen)
		{
			yield return new WaitForSeconds(0.5f);
		}
		else
		{
			yield return null;
		}
	}

	IEnumerator End()
	{
		closeCollider.gameObject.SetActive(true);
		yield return null;
	}

	/// <summary>
	/// Ignores multi-touch and repeated taps. It requests the StageClearResult unit from
	/// GenerateUIUnit, then fades this screen over 0.5 s, and OnClose destroys it.
	/// </summary>
	public void OnClickClose()
	{
		if (Input.touchCount > 1)
            return;

        if (m_bClicked)
            return;
        m_bClicked = true;

        EodUIStageClearResult uiClearResult = EodUIManager.Get.GenerateUIUnit("StageClearResult", null) as EodUIStageClearResult;
        if (uiClearResult != null)
        {
        }

		EodUIManager.Get.FadeOut(gameObject, 0.5f, OnClose);
    }

	public void OnClickContents()
	{
        if (Input.touchCount > 1)
            return;

        // When the scene mode is not None, the chosen window coroutine is queued on
        // additionalTasks. Otherwise it replaces the UI manager's coroutine while this screen
        // fades out. An unmatched statePosition queues nothing in either branch.
        if (EodSceneManager.Get.m_eInGameMode != eInGameMode.None)
        {
            switch (statePosition)
            {
                case eStatePosition.Skillwindow:
                    EodSceneManager.Get.additionalTasks.Add(LoadSkillWindow());
                    break;
                case eStatePosition.EliteStageWindow:
                    EodSceneManager.Get.additionalTasks.Add(LoadEliteStageWindow());
                    break;
                case eStatePosition.WeeklyStageWindow:
                    EodSceneManager.Get.additionalTasks.Add(LoadWeeklyStageWindow());
                    break;
                case eStatePosition.PvP:
					EodSceneManager.Get.additionalTasks.Add(LoadPVPStageWindow());
                    break;
                case eStatePosition.RiftStageWindow:
                    EodSceneManager.Get.additionalTasks.Add(LoadRiftStageWindow());
                    break;
            }

            // LoadLobbyScene runs up to its first yield immediately, so OnConfirm is called before
            // OnClose destroys this object, and with it the coroutine.
            StartCoroutine(LoadLobbyScene());
            OnClose();
        }
        else
        {
            EodUIManager.Get.FadeOut(gameObject, 0.5f, OnClose);

            switch (statePosition)
            {
                case eStatePosition.Skillwindow:
                    EodUIManager.Get.ReplaceCoroutine(LoadSkillWindow());
                    break;
                case eStatePosition.EliteStageWindow:
                    EodUIManager.Get.ReplaceCoroutine(LoadEliteStageWindow());
                    break;
                case eStatePosition.WeeklyStageWindow:
                    EodUIManager.Get.ReplaceCoroutine(LoadWeeklyStageWindow());
                    break;
                case eStatePosition.PvP:
					EodUIManager.Get.ReplaceCoroutine(LoadPVPStageWindow());
                    break;
                case eStatePosition.RiftStageWindow:
                    EodUIManager.Get.ReplaceCoroutine(LoadRiftStageWindow());
                    break;
            }
        }
	}

	void OnClose()
	{
		Destroy(gameObject);
	}

    IEnumerator LoadLobbyScene()
    {
        // Close Clear Stage UI
        EodUIStageClearResult clearResultUI = EodUIManager.Get.GetUIUnit("StageClearResult") as EodUIStageClearResult;
        if (clearResultUI != null)
        {
            clearResultUI.OnConfirm();
        }

        yield return null;
    }

    /// <summary>
    /// Each Load coroutine skips any unit that GetUIUnit cannot find and finishes at the end of the
    /// frame.
    /// </summary>
    IEnumerator LoadSkillWindow()
    {
        EodUILobby lobbyUI = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
        if (lobbyUI != null)
        {
            lobbyUI.OnClickSkillInventory();
        }

        yield return new WaitForEndOfFrame();
    }

    IEnumerator LoadEliteStageWindow()
    {
        // Send Network - EliteStageList
        EodUIDungeonEntrance uiDungeonEntrance = EodUIManager.Get.GetUIUnit("DungeonEntrance") as EodUIDungeonEntrance;
        // The elite path hides user names even when no entrance unit exists. The other dungeon
        // loaders hide them only when the unit is found.
        if (uiDungeonEntrance != null)
        {
            uiDungeonEntrance.SendNetworkGetStageEliteAccomplishmentsInAct();
        }

        // All Name Visible OFF
        EodUserNameManager.Get.AllVisible(false);

        // Lobby UI Visible OFF
        EodUILobby uiLobby = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
        if (uiLobby != null)
        {
            uiLobby.SetVisibleSceneUI(false);
        }

        yield return new WaitForEndOfFrame();
    }

    IEnumerator LoadPVPStageWindow()
    {
        EodUIDungeonEntrance uiDungeonEntrance = EodUIManager.Get.GetUIUnit("DungeonEntrance") as EodUIDungeonEntrance;
        if (uiDungeonEntrance != null)
        {
            // All Name Visible OFF
            EodUserNameManager.Get.AllVisible(false);

            uiDungeonEntrance.SendNetworkMatchStageArenaAsyncEvent();
        }

        // Lobby UI Visible OFF
        EodUILobby uiLobby = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
        if (uiLobby != null)
        {
            uiLobby.SetVisibleSceneUI(false);
        }

        yield return new WaitForEndOfFrame();
    }

    IEnumerator LoadWeeklyStageWindow()
    {
        // First leaves the ImmediatelyClearRewardPopup state if it is the current one. It then
        // polls every frame until the entrance reports IsProtocolComplete, and only then hides the
        // lobby UI. Without an entrance unit it does not wait.
        if (EodStateManager.Get.GetNowState() == eStatePosition.ImmediatelyClearRewardPopup)
            EodStateManager.Get.OutState();

		EodUIDungeonEntrance uiDungeonEntrance = EodUIManager.Get.GetUIUnit("DungeonEntrance") as EodUIDungeonEntrance;
        if (uiDungeonEntrance != null)
        {
            // All Name Visible OFF
            EodUserNameManager.Get.AllVisible(false);

            uiDungeonEntrance.SendNetworkGetStageWeeklyAccomplishmentsInDayEvent();
        }

        while (uiDungeonEntrance != null && !uiDungeonEntrance.IsProtocolComplete) yield return null;

        // Lobby UI Visible OFF
        EodUILobby uiLobby = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
        if (uiLobby != null)
        {
            uiLobby.SetVisibleSceneUI(false);
        }

        yield return new WaitForEndOfFrame();
    }

    IEnumerator LoadRiftStageWindow()
    {
        EodUIDungeonEntrance uiDungeonEntrance = EodUIManager.Get.GetUIUnit("DungeonEntrance") as EodUIDungeonEntrance;
        if (uiDungeonEntrance != null)
        {
            // All Name Visible OFF
            EodUserNameManager.Get.AllVisible(false);

            uiDungeonEntrance.SendNetworkGetStageRiftAccomplishmentEvent();
        }

        // Lobby UI Visible OFF
        EodUILobby uiLobby = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
        if (uiLobby != null)
        {
            uiLobby.SetVisibleSceneUI(false);
        }

        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// Follows the same steps as the rift loader but sends the transcendence request instead.
    /// </summary>
    IEnumerator LoadTranscendenceWindow()
    {
        EodUIDungeonEntrance uiDungeonEntrance = EodUIManager.Get.GetUIUnit("DungeonEntrance") as EodUIDungeonEntrance;
        if (uiDungeonEntrance != null)
        {
            // All Name Visible OFF
            EodUserNameManager.Get.AllVisible(false);

            uiDungeonEntrance.SendNetworkGetStageTranscendenceAccomplishmentEvent();
        }

        // Lobby UI Visible OFF
        EodUILobby uiLobby = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
        if (uiLobby != null)
        {
            uiLobby.SetVisibleSceneUI(false);
        }

        yield return new WaitForEndOfFrame();
    }
}
