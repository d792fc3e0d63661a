/*
 * Plays one story dialogue group: SetEodUIStoryDialogueWindow copies the group's StoryDialogue
 * rows into m_storyDialogueGroupList, and each SetNowStoryDialogue call shows the row at
 * m_nowStoryDialogueIndex by cross-fading between two background textures, placing a left or right
 * character image, and typing the name and line into NGUI labels. Lines advance on the next
 * button, or from Update, which waits m_timeWaitMaxDialogueTalk seconds after OnFinishTalk once
 * typing is over, unless the skip message is open. SetVisible(true) must run before
 * SetEodUIStoryDialogueWindow, because Initialize clears the list and index that the latter
 * appends to. When the rows run out, the next or skip button either leaves the state, if the
 * selected character already holds this cutscene's generalTypeCode, or sends a CompleteStory
 * request whose response records it and refreshes the story select window.
 */
using UnityEngine;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness.GameDatascript;
using static PelveBex.EvilOfDarkness.Define.Character;
using PelveBex.EvilOfDarkness.Data;
using static PelveBex.EvilOfDarkness.Protocol.Game.CompleteStory;
public sealed class EodUIStoryDialogueWindow : EodUIBase
{
    /// <summary>
    /// m_FirstCharacter and m_SecondCharacter point at entries of m_characterImageList that are
    /// shown on the left and right; they are only toggled active here, never created or destroyed,
    /// and Initialize nulls them after DisableCharacterImage hides every entry.
    /// </summary>
    GameObject m_FirstCharacter = null;
    GameObject m_SecondCharacter = null;

    /// <summary>
    /// Slots are indexed two ways: the player and the class cases of GetGameObjectNPC use the
    /// eClass value as the index, while NPC images sit at 3 plus the row's eStoryModeCharType
    /// value, so the array must be long enough for both.
    /// </summary>
    public GameObject[]         m_characterImageList;   //캐릭터 이미지들 보관..

    public UILabel              m_labelMainTalk;        //대사 텍스트 Label.
    public UILabel              m_labelCharacterName;   //캐릭터 이름 Label.

    public UITexture            m_ImageBackgroundFirst;    //배경 이미지.
    public UITexture            m_ImageBackgroundSecond;   //배경 이미지.
    public TypewriterEffect     m_typewriterEffect;       //타이핑효과.
    public GameObject           m_btnStoryNext;           // 다음 스토리 버튼.

    /// <summary>
    /// Holds the requiredClassType of the previously shown row; SetCharacterImage compares the new
    /// row against it to choose between its first-time, repeat and replace branches.
    /// </summary>
    public eClass               m_beforeClassType;       // 이전캐릭터 클래스 저장.

    /// <summary>
    /// Names the background layer, first or second texture, that holds the current image;
    /// SetBackImage flips it whenever the background code changes, so the two layers alternate.
    /// </summary>
    eAlphaBackgroundType        m_alphaBackgroundType;   //  알파 백그라운드 구분변수.
    eCharacterPosType           m_eCharacterPosType;     //  캐릭터 구분변수.

    /// <summary>
    /// Set by OnClickStoryNext after forcing the typewriter to finish; Update turns the next button
    /// back on and clears the flag on the following frame.
    /// </summary>
    bool                        m_checkTypewriterEffectFinish = false;  //입력된 텍스트 대사가 끝나는지 검사
    /// <summary>
    /// Set by OnFinishTalk; while it is true and the typewriter is inactive, Update accumulates
    /// time toward the auto-advance.
    /// </summary>
    bool                        m_checkEndStoryDialogueTalk = false;    //해당 캐릭터의 대사가 끝나는지 검사
    bool                        m_checkStoryFinish = false;          // 스토리가 전부 끝났는지 확인.
    /// <summary>
    /// True while the skip confirmation is up, which pauses Update's auto-advance; OnMessageHide
    /// clears it.
    /// </summary>
    bool                        m_checkSkipState = false;            // 스킵중인지 확인

    int                         m_dialogueGroupID;                  //보여줄 타입에서 그룹 아이디.
    /// <summary>
    /// Points at the next row SetNowStoryDialogue will show, since it is incremented right after a
    /// row is applied; a value equal to the list count means the story is finished.
    /// </summary>
    int                         m_nowStoryDialogueIndex = 0;        //  현재 스토리 아이디.
    int                         m_beforePosition;                   //이전 캐릭터 위치.
    int                         m_beforeBackgroundCode = 0;         // 백그라운드 코드저장.

    float                       m_timeWaitEndDialogueTalk = 0.0f;    //끝나는 시간.
    /// <summary>
    /// Seconds Update waits after a finished line before advancing on its own; Initialize sets it
    /// to 5.
    /// </summary>
    float                       m_timeWaitMaxDialogueTalk;
    /// <summary>
    /// Fade length and the two alpha end points used by SetBackgroundAlpha: a fade-in tweens from
    /// element 0 to element 1 and a fade-out runs the reverse, so the array needs at least two
    /// entries.
    /// </summary>
    public float                m_durationBackgroundImage = 0.0f;
    public float[]              m_alphaBackgroundImage = null;
    public Color[]              m_colorCharacterImage = null;

    /// <summary>
    /// Filled by SetEodUIStoryDialogueWindow in table order and cleared only by Initialize.
    /// </summary>
    public List<StoryDialogue.Unit>           m_storyDialogueGroupList = new List<StoryDialogue.Unit>();    //해당 그룹정보가 들어있다.

    /// <summary>
    /// Cutscene this dialogue belongs to; its generalTypeCode is what CheckStoryCompleteState looks
    /// up and what the completion request sends, so it must be set before the story finishes.
    /// </summary>
    public      StoryCutscene.Unit          m_progressStoryGroupInfo = null;        //진행할 스토리 정보.


    //completeStoryEvent
    CompleteStoryEvent completeStoryEvent = null;

    void Awake()
    {
        
    }

	void Start ()
    {
        
    }

	/// <summary>
	/// Per frame: restores the next button after a forced finish, then runs the timed auto-advance
	/// once a line has finished typing.
	/// </summary>
	void Update ()
    {
        // This flag is checked before the typewriter test, so the button comes back on the first
        // frame after a forced finish whatever the typewriter reports.
        if (m_checkTypewriterEffectFinish == true)
        {
            m_checkTypewriterEffectFinish = false;
            ActiveButtonStoryNext(true);
        }

        // While text is still typing, no auto-advance time is counted.
        if (m_typewriterEffect.isActive != false)
            return;

        // Example: with the 5-second limit at 60 frames per second, about 300 frames after
        // OnFinishTalk the next row is shown; opening the skip message stops the count but keeps
        // the time already added, since the timer is not reset there.
        if (m_checkEndStoryDialogueTalk == true && m_checkSkipState != true)
        {
            m_timeWaitEndDialogueTalk += Time.deltaTime;

            if (m_timeWaitEndDialogueTalk >= m_timeWaitMaxDialogueTalk)
            {
                // Clearing the flag and timer before SetNowStoryDialogue keeps one finished line
                // from advancing twice; SetMainTalk clears them again for the new row.
                m_checkEndStoryDialogueTalk = false;
                m_timeWaitEndDialogueTalk = 0.0f;
                SetNowStoryDialogue();
            }
        }
    }

    void DisableCharacterImage()
    {
        // Hides every character image so a reopened window starts with no one on screen.
        foreach (var obj in m_characterImageList)
        {
            NGUITools.SetActive(obj, false);
        }
    }

    /// <summary>
    /// Resets all per-showing state so a reopened window starts clean, including
    /// m_nowStoryDialogueIndex and m_storyDialogueGroupList.
    /// </summary>
    public void Initialize()
    {
        InitializeText();
        DisableCharacterImage();

        m_progressStoryGroupInfo = null;
        m_nowStoryDialogueIndex = 0;
        m_storyDialogueGroupList.Clear();

        m_FirstCharacter = null;
        m_SecondCharacter = null;

        m_ImageBackgroundFirst.mainTexture = null;
        m_ImageBackgroundSecond.mainTexture = null;

        m_checkTypewriterEffectFinish = false;
        m_checkEndStoryDialogueTalk = false;
        m_checkStoryFinish = false;
        m_checkSkipState = false;

        m_timeWaitEndDialogueTalk = 0.0f;
        // The 5-second wait is restored on every showing.
        m_timeWaitMaxDialogueTalk = 5.0f;

        // Resetting the previous class and background code means the first row of a new group is
        // compared against eClass.None and code 0 rather than against the last group's values.
        m_beforeClassType = eClass.None;
        m_beforePosition = 0;
        m_beforeBackgroundCode = 0;

        // From eNone, the first background code change selects eFirst, so the first new image goes
        // into m_ImageBackgroundFirst.
        m_alphaBackgroundType = eAlphaBackgroundType.eNone;

        ActiveMainTalkLabel(false);
        // The next button is visible from the start so the player can advance or finish before any
        // line types.
        ActiveButtonStoryNext(true);
    }
    void InitializeText()
    {
        m_labelMainTalk.text = string.Empty;
        m_labelCharacterName.text = string.Empty;
    }
    public override void SetVisible(bool visible)
    {
        base.SetVisible(visible);
        // Only showing the window resets state; hiding leaves every field as it was.
        if (visible == true)
        {
            Initialize();
        }
    }
    public void ActiveMainTalkLabel(bool bCheck)
    {
        NGUITools.SetActive(m_labelMainTalk.gameObject, bCheck);
    }
    public void ActiveButtonStoryNext(bool bCheck)
    {
        NGUITools.SetActive(m_btnStoryNext, bCheck);
    }
    public void ResetTypewriterEffect()
    {
        m_typewriterEffect.ResetToBeginning();
    }
    /********************************************************************************************/
    public void SetEodUIStoryDialogueWindow(int nDialogueGroupID, StoryCutscene.Unit pProgressStoryGroupInfo)
    {
        // Rows are appended, not replaced, so Initialize (through SetVisible(true)) has to run
        // first or the previous group's rows stay ahead of these.
        m_dialogueGroupID = nDialogueGroupID;
        m_progressStoryGroupInfo = pProgressStoryGroupInfo;
        var dialogueGroup = EodGameDatascriptManager.Get.StoryDialogueTable.GetListData(m_dialogueGroupID);
        // If the table has no rows for this ID, nothing is shown and m_checkStoryFinish stays
        // false until SetNowStoryDialogue is next called.
        if (dialogueGroup != null)
        {
            foreach(var val  in dialogueGroup)
            {
                m_storyDialogueGroupList.Add(val);
            }

            // Shows the first row straight away; later rows come from the next button or Update's
            // timer.
            SetNowStoryDialogue();
        }
        else
        {
            
        }
    }
    public void SetNowStoryDialogue()
    {
        // Past the last row: the story counts as finished, the auto-advance wait is cancelled, and
        // the button stays so the next click runs the completion path in OnClickStoryNext.
        if (m_nowStoryDialogueIndex >= m_storyDialogueGroupList.Count)
        {
            m_checkStoryFinish = true;

            m_checkEndStoryDialogueTalk = false;
            m_timeWaitEndDialogueTalk = 0.0f;

            // 스킨버튼만 남겨둔다.
            ActiveButtonStoryNext(true);
            return;
        }

        // Hidden until SetMainTalk fills the new text, which turns it back on and restarts the
        // typewriter.
        ActiveMainTalkLabel(false);

        StoryDialogue.Unit storyDialogueInfo = m_storyDialogueGroupList[m_nowStoryDialogueIndex];
        if (storyDialogueInfo != null)
        {
            // Order is background, character images, name, then text; the index only moves when
            // the row is not null.
            SetBackgroundImage(storyDialogueInfo);
            SetCharacterImage(storyDialogueInfo);
            SetCharName(storyDialogueInfo);
            SetMainTalk(storyDialogueInfo);

            // Example: with three rows, showing indexes 0, 1 and 2 leaves the index at 3, so the
            // fourth call takes the finished branch.
            m_nowStoryDialogueIndex++;
        }
        else
        {
            
        }
    }
    void SetBackgroundImage(StoryDialogue.Unit pStoryDialogue)
    {
        // The row's backgroundImageCode is looked up in ImageTable, and filePath and fileName are
        // joined as they are before SetBackImage adds its prefix.
        var backgroundImageInfo = EodGameDatascriptManager.Get.ImageTable.GetData(pStoryDialogue.backgroundImageCode);
        if (backgroundImageInfo != null)
        {
            SetBackImage(backgroundImageInfo.filePath + backgroundImageInfo.fileName, pStoryDialogue.backgroundImageCode);
        }
        else
        {
            
        }
    }

    //  어떤 배경화면에 적용할 것인지 선택할 수 있도록 한다.
    void SetBackImage(string filePathName, int nImageCode)
    {
        // Loads from "GameData/" plus the table path; if no texture comes back the method returns
        // early, so neither the active layer nor m_beforeBackgroundCode changes.
        var strPath = "GameData/" + filePathName;
        var textureImage = EodResourceManager.Get.LoadTexture(strPath);
        if (textureImage == null)
            return;

        //배경이 지금과 다르다.
        if (nImageCode != m_beforeBackgroundCode)
        {
            // A new code flips the active layer, so the new image goes into the layer that is not
            // showing the old one; eNone also becomes eFirst here.
            if (m_alphaBackgroundType == eAlphaBackgroundType.eFirst)
                m_alphaBackgroundType = eAlphaBackgroundType.eSecond;
            else
                m_alphaBackgroundType = eAlphaBackgroundType.eFirst;
        }

        // The two branches of each case run the same steps; together they load into the active
        // layer and fade it in when that layer is empty or the code changed, fading the other
        // layer out if it holds a texture. Trace for codes 10, 10, 12, 10: the first fills the
        // first layer; the repeated 10 changes nothing; 12 fills the second layer and fades the
        // first out; 10 flips back, reloads the first layer, fades it in and the second out.
        switch (m_alphaBackgroundType)
        {
            case eAlphaBackgroundType.eFirst:
                {
                    if (m_ImageBackgroundFirst.mainTexture == null && nImageCode != m_beforeBackgroundCode)
                    {
                        m_ImageBackgroundFirst.mainTexture = textureImage;

                        SetBackgroundAlpha(eAlphaBackgroundType.eFirst, eColorProgressType.eWhite);

                        if (m_ImageBackgroundSecond.mainTexture != null)
                        {
                            SetBackgroundAlpha(eAlphaBackgroundType.eSecond, eColorProgressType.eBlack);
                        }
                    }
                    else if (m_ImageBackgroundFirst.mainTexture == null || nImageCode != m_beforeBackgroundCode)
                    {
                        m_ImageBackgroundFirst.mainTexture = textureImage;

                        SetBackgroundAlpha(eAlphaBackgroundType.eFirst, eColorProgressType.eWhite);

                        if (m_ImageBackgroundSecond.mainTexture != null)
                        {
                            SetBackgroundAlpha(eAlphaBackgroundType.eSecond, eColorProgressType.eBlack);
                        }
                    }
                }
                break;
            case eAlphaBackgroundType.eSecond:
                {
                    if (m_ImageBackgroundSecond.mainTexture == null && nImageCode != m_beforeBackgroundCode)
                    {
                        m_ImageBackgroundSecond.mainTexture = textureImage;

                        SetBackgroundAlpha(eAlphaBackgroundType.eSecond, eColorProgressType.eWhite);

                        if (m_ImageBackgroundFirst.mainTexture != null)
                        {
                            SetBackgroundAlpha(eAlphaBackgroundType.eFirst, eColorProgressType.eBlack);
                        }
                    }
                    else if (m_ImageBackgroundSecond.mainTexture == null || nImageCode != m_beforeBackgroundCode)
                    {
                        m_ImageBackgroundSecond.mainTexture = textureImage;

                        SetBackgroundAlpha(eAlphaBackgroundType.eSecond, eColorProgressType.eWhite);
                        if (m_ImageBackgroundFirst.mainTexture != null)
                        {
                            SetBackgroundAlpha(eAlphaBackgroundType.eFirst, eColorProgressType.eBlack);
                        }
                    }
                }
                break;
        }

        // Recorded after the switch, so the next row's comparison sees this code even when no fade
        // ran.
        m_beforeBackgroundCode = nImageCode;
    }

    //백그라운드 이미지 알파조절
    public void SetBackgroundAlpha(eAlphaBackgroundType eBackType, eColorProgressType eType)
    {
        // Each call configures the TweenAlpha on that background's GameObject, so both background
        // objects need that component; eWhite fades in from element 0 to element 1 of
        // m_alphaBackgroundImage, and any other type runs the reverse.
        switch (eBackType)
        {
            case eAlphaBackgroundType.eFirst:
                {
                    if (eType == eColorProgressType.eWhite)
                    {
                        m_ImageBackgroundFirst.gameObject.GetComponent<TweenAlpha>().from = m_alphaBackgroundImage[0];
                        m_ImageBackgroundFirst.gameObject.GetComponent<TweenAlpha>().to = m_alphaBackgroundImage[1];
                        m_ImageBackgroundFirst.gameObject.GetComponent<TweenAlpha>().duration = m_durationBackgroundImage;
                        // ResetToBeginning after PlayForward makes the tween start from its from
                        // value each time, instead of continuing from wherever an earlier fade on
                        // the same layer stopped.
                        m_ImageBackgroundFirst.gameObject.GetComponent<TweenAlpha>().PlayForward();
                        m_ImageBackgroundFirst.gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
                    }
                    else
                    {
                        m_ImageBackgroundFirst.gameObject.GetComponent<TweenAlpha>().from = m_alphaBackgroundImage[1];
                        m_ImageBackgroundFirst.gameObject.GetComponent<TweenAlpha>().to = m_alphaBackgroundImage[0];
                        m_ImageBackgroundFirst.gameObject.GetComponent<TweenAlpha>().duration = m_durationBackgroundImage;
                        m_ImageBackgroundFirst.gameObject.GetComponent<TweenAlpha>().PlayForward();
                        m_ImageBackgroundFirst.gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
                    }
                }
                break;
            case eAlphaBackgroundType.eSecond:
                {
                    if (eType == eColorProgressType.eWhite)
                    {
                        m_ImageBackgroundSecond.gameObject.GetComponent<TweenAlpha>().from = m_alphaBackgroundImage[0];
                        m_ImageBackgroundSecond.gameObject.GetComponent<TweenAlpha>().to = m_alphaBackgroundImage[1];
                        m_ImageBackgroundSecond.gameObject.GetComponent<TweenAlpha>().duration = m_durationBackgroundImage;
                        m_ImageBackgroundSecond.gameObject.GetComponent<TweenAlpha>().PlayForward();
                        m_ImageBackgroundSecond.gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
                    }
                    else
                    {
                        m_ImageBackgroundSecond.gameObject.GetComponent<TweenAlpha>().from = m_alphaBackgroundImage[1];
                        m_ImageBackgroundSecond.gameObject.GetComponent<TweenAlpha>().to = m_alphaBackgroundImage[0];
                        m_ImageBackgroundSecond.gameObject.GetComponent<TweenAlpha>().duration = m_durationBackgroundImage;
                        m_ImageBackgroundSecond.gameObject.GetComponent<TweenAlpha>().PlayForward();
                        m_ImageBackgroundSecond.gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
                    }
                }
                break;
        }
    }

    // 각상황에 맞춰 캐릭터를 반환한다.
    public GameObject GetCharacterGameObject(StoryDialogue.Unit pStoryDialogue)
    {
        GameObject rGameObject = null;
        // The row stores the type as an int; eCharacter resolves to the player's class image, the
        // ten NPC types go to GetGameObjectNPC, and any other value returns null.
        switch((eStoryModeCharType)pStoryDialogue.eStoryModeCharType)
        {
            case eStoryModeCharType.eCharacter:
                rGameObject = GetGameObjectRequiredClassType();
                break;
            case eStoryModeCharType.eNPC_1:
            case eStoryModeCharType.eNPC_2:
            case eStoryModeCharType.eNPC_3:
            case eStoryModeCharType.eNPC_4:
            case eStoryModeCharType.eNPC_5:
            case eStoryModeCharType.eNPC_6:
            case eStoryModeCharType.eNPC_7:
            case eStoryModeCharType.eNPC_8:
            case eStoryModeCharType.eNPC_9:
            case eStoryModeCharType.eNPC_10:
                // The raw type value is passed on as the NPC index.
                rGameObject = GetGameObjectNPC(pStoryDialogue, pStoryDialogue.eStoryModeCharType);
                break;
        }
        return rGameObject;
    }
    public GameObject GetGameObjectRequiredClassType()
    {
        GameObject tmpObject = null;

        // Uses the currently selected character; if none is found the result is null.
        var characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if ( characterInfo != null)
        {
            // The class enum value is used directly as the array index.
            tmpObject = m_characterImageList[(int)characterInfo.ClassType];
        }
        else
        {
        }
        
        return tmpObject;
    }
    public GameObject GetGameObjectNPC(StoryDialogue.Unit pStoryDialogue, int nIndex)
    {
        GameObject tmpObject = null;
        // Example: an NPC type value of 4 gives slot 7. This slot is only used for eClass.Max + 1;
        // the four class values pick the class image instead, and any other requiredClassType
        // returns null.
        int nCharacterImageIndex = 3 + nIndex;

        switch (pStoryDialogue.requiredClassType)
        {
            case eClass.Warrior:
            case eClass.Archer:
            case eClass.Wizard:
            case eClass.Priest:
                tmpObject = m_characterImageList[(int)pStoryDialogue.requiredClassType];
                break;
            case eClass.Max + 1:
                tmpObject = m_characterImageList[nCharacterImageIndex];
                break;
        }

        return tmpObject;
    }


    //  캐릭터 배치를 한다.
    void SetCharacterImage(StoryDialogue.Unit pStoryDialogue)
    {
        // charImagePosition picks left or right; other values place no one but still update
        // m_beforeClassType below.
        m_eCharacterPosType = (eCharacterPosType)pStoryDialogue.charImagePosition;
        switch (m_eCharacterPosType)
        {
            case eCharacterPosType.eLeft:
                {
                    //최초다
                    if (m_FirstCharacter == null && pStoryDialogue.requiredClassType != m_beforeClassType)
                    {
                        // Taken when the left slot is empty and the speaker's class differs from
                        // the previous row: the image is fetched, shown and set up with eWhite,
                        // and the right image, if any, gets eBlack.
                        m_FirstCharacter = GetCharacterGameObject(pStoryDialogue);
                        NGUITools.SetActive(m_FirstCharacter, true);
                        if (m_FirstCharacter != null)
                        {
                            m_FirstCharacter.GetComponent<EodUIStoryCharacter>().SetEodUIStoryCharacter(pStoryDialogue, eColorProgressType.eWhite);
                        }
                        else
                        {
                        }
                        if (m_SecondCharacter != null)
                        {
                            m_SecondCharacter.GetComponent<EodUIStoryCharacter>().SetBeforeCharacterColor(eColorProgressType.eBlack);
                        }
                    }
                    else if (m_FirstCharacter != null && pStoryDialogue.requiredClassType == m_beforeClassType)
                    {
                        // Same class as the previous row with a left image already shown: the left
                        // image is swapped in place and the right one keeps its current tint.
                        NGUITools.SetActive(m_FirstCharacter, false);
                        m_FirstCharacter = GetCharacterGameObject(pStoryDialogue);
                        NGUITools.SetActive(m_FirstCharacter, true);
                        m_FirstCharacter.GetComponent<EodUIStoryCharacter>().SetEodUIStoryCharacter(pStoryDialogue, eColorProgressType.eWhite);
                    }
                    else
                    {
                        // Remaining cases, such as a new class while a left image is shown, swap
                        // the left image and pass eBlack to the right one; GetCharacterGameObject
                        // can return null here, which the check below allows for.
                        NGUITools.SetActive(m_FirstCharacter, false);
                        m_FirstCharacter = GetCharacterGameObject(pStoryDialogue);
                        NGUITools.SetActive(m_FirstCharacter, true);
                        if (m_FirstCharacter != null)
                        {
                            m_FirstCharacter.GetComponent<EodUIStoryCharacter>().SetEodUIStoryCharacter(pStoryDialogue, eColorProgressType.eWhite);
                        }
                        else
                        {
                        }
                        if (m_SecondCharacter != null)
                        {
                            m_SecondCharacter.GetComponent<EodUIStoryCharacter>().SetBeforeCharacterColor(eColorProgressType.eBlack);
                        }
                    }
                }
                break;
            case eCharacterPosType.eRight:
                {
                    //최초 입니다.
                    if (m_SecondCharacter == null && pStoryDialogue.requiredClassType != m_beforeClassType)
                    {
                        // Right-side mirror of the left first-time branch, passing eBlack to the
                        // left image.
                        m_SecondCharacter = GetCharacterGameObject(pStoryDialogue);
                        NGUITools.SetActive(m_SecondCharacter, true);
                        if (m_SecondCharacter != null)
                        {
                            m_SecondCharacter.GetComponent<EodUIStoryCharacter>().SetEodUIStoryCharacter(pStoryDialogue, eColorProgressType.eWhite);
                        }
                        else
                        {
                        }
                        if (m_FirstCharacter != null)
                        {
                            m_FirstCharacter.GetComponent<EodUIStoryCharacter>().SetBeforeCharacterColor(eColorProgressType.eBlack);
                        }
                    }
                    else if (m_SecondCharacter != null && pStoryDialogue.requiredClassType == m_beforeClassType)
                    {
                        // This repeat branch replaces the right character and does not dim the
                        // other side.
                        NGUITools.SetActive(m_SecondCharacter, false);
                        m_SecondCharacter = GetCharacterGameObject(pStoryDialogue);
                        NGUITools.SetActive(m_SecondCharacter, true);
                        m_SecondCharacter.GetComponent<EodUIStoryCharacter>().SetEodUIStoryCharacter(pStoryDialogue, eColorProgressType.eWhite);
                    }
                    else
                    {
                        // Right-side mirror of the left replace branch.
                        NGUITools.SetActive(m_SecondCharacter, false);
                        m_SecondCharacter = GetCharacterGameObject(pStoryDialogue);
                        NGUITools.SetActive(m_SecondCharacter, true);
                        if (m_SecondCharacter != null)
                        {
                            m_SecondCharacter.GetComponent<EodUIStoryCharacter>().SetEodUIStoryCharacter(pStoryDialogue, eColorProgressType.eWhite);
                        }
                        else
                        {
                        }
                        if (m_FirstCharacter != null)
                        {
                            m_FirstCharacter.GetComponent<EodUIStoryCharacter>().SetBeforeCharacterColor(eColorProgressType.eBlack);
                        }
                    }
                }
                break;
        }

        // Stored whatever the position, and it is requiredClassType, not the speaker type, so two
        // different NPCs sharing a requiredClassType count as a repeat.
        m_beforeClassType = pStoryDialogue.requiredClassType;
    }
    //  케릭터 이름을 세팅한다.
    public void SetCharName(StoryDialogue.Unit pStoryDialogue)
    {
        m_labelCharacterName.text = string.Empty;
        // This first lookup uses the speaker type itself as a text code, and it only remains when
        // the type is neither eCharacter nor an NPC, or when no character is selected.
        m_labelCharacterName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(pStoryDialogue.eStoryModeCharType);

        switch ((eStoryModeCharType)pStoryDialogue.eStoryModeCharType)
        {
            case eStoryModeCharType.eCharacter:
                var characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
                if (characterInfo != null)
                {
                    m_labelCharacterName.text = characterInfo.Name;
                    // The player's name comes from the selected character, not from the text
                    // table.
                    m_labelCharacterName.color = EodDataManager.Get.GetCharacterNameColor((int)eStoryModeCharType.eCharacter);
                }
                else
                {
                    
                }
                break;
            case eStoryModeCharType.eNPC_1:
            case eStoryModeCharType.eNPC_2:
            case eStoryModeCharType.eNPC_3:
            case eStoryModeCharType.eNPC_4:
            case eStoryModeCharType.eNPC_5:
            case eStoryModeCharType.eNPC_6:
            case eStoryModeCharType.eNPC_7:
            case eStoryModeCharType.eNPC_8:
            case eStoryModeCharType.eNPC_9:
            case eStoryModeCharType.eNPC_10:
                m_labelCharacterName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(pStoryDialogue.charNameTextCode);
                // All ten NPC types share the eNPC_1 name colour.
                m_labelCharacterName.color = EodDataManager.Get.GetCharacterNameColor((int)eStoryModeCharType.eNPC_1);
                break;
        }
    }
    public void SetMainTalk(StoryDialogue.Unit pStoryDialogue)
    {
        m_labelMainTalk.text = string.Empty;
        m_labelMainTalk.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(pStoryDialogue.storyDialogueTextCode);
        ActiveMainTalkLabel(true);
        // Restarting the typewriter makes the new line type from the start, and clearing the end
        // flag and timer keeps an earlier line's wait from advancing this one.
        m_typewriterEffect.ResetToBeginning();
        m_checkEndStoryDialogueTalk = false;
        m_timeWaitEndDialogueTalk = 0.0f;
    }

    public void SendNetworkCompleteStoryScene()
    {
        SendNetworkCompleteStoryEvent();
    }
    public bool CheckStoryCompleteState()
    {
        // True only when a selected character exists and its completed list holds this cutscene's
        // generalTypeCode; m_progressStoryGroupInfo is read directly, so it must be non-null by
        // now.
        bool bResult = false;
        var characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if( characterInfo != null)
        {
            if( characterInfo.CheckCompleteStorySceneCode(m_progressStoryGroupInfo.generalTypeCode) == true)
            {
                bResult = true;
            }
            else
            {
                bResult = false;
            }
        }
        else
        {
        }

        return bResult;
    }
    public void OnMessageSkipOK()
    {
        // OK on the skip message leaves the current state without sending the completion request.
        EodStateManager.Get.OutState();
    }
    public void OnMessageSkipCancel()
    {
        
    }
    public void OnMessageHide()
    {
        // Ends the pause on Update's auto-advance; the cancel handler itself does nothing, so
        // resuming the timer rests on this handler.
        m_checkSkipState = false;
    }
    public void OnCloseStoryDialogue()
    {
        EodStateManager.Get.OutState();
    }
    public void OnClose()
    {
        // Only hides; SetVisible(false) does not run Initialize.
        SetVisible(false);
    }
    public void OnClickGoToBack()
    {
        EodStateManager.Get.OutState();
    }
    public void OnClickSkip()
    {
        //전부클리어 했을경우.
        if (m_checkStoryFinish == true)
        {
            // Once all rows are shown, skip follows the same finished path as the next button:
            // leave if already recorded, otherwise report completion.
            if (CheckStoryCompleteState() == true)
            {
                OnCloseStoryDialogue();
            }
            else
            {
                SendNetworkCompleteStoryScene();
            }
        }
        else
        {
            // Before the end, skip pauses auto-advance and asks for confirmation, with text 182 as
            // the body and the OK, cancel and hide handlers passed in that order.
            m_checkSkipState = true;
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OKCancel,
                                                EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(182), //스토리 진행을 건너뛰면 가디언시즈구간의 보상을획득할수없습니다.
                                                OnMessageSkipOK, OnMessageSkipCancel, OnMessageHide
                                            );
        }
    }
    public void OnClickStoryNext()
    {
        // Ignores taps while more than one finger touches the screen.
        if (Input.touchCount > 1)
            return;

        if (m_checkStoryFinish == true)
        {
            // Already recorded for this character: just leave; otherwise the request adds the code
            // on response, after which this check passes and a later click leaves instead of
            // sending again.
            if(CheckStoryCompleteState() == true)
            {
                OnCloseStoryDialogue();
            }
            else
            {
                SendNetworkCompleteStoryScene();
            }
            return;
        }

        if (m_typewriterEffect.isActive == true)
        {
            // A click while typing only completes the text; the button is hidden until Update
            // re-enables it next frame, and a later click moves to the next row.
            ActiveButtonStoryNext(false);
            m_typewriterEffect.Finish();
            m_checkTypewriterEffectFinish = true;
        }
        else
        {
            SetNowStoryDialogue();
        }

    }
    public void OnFinishTalk()
    {
        // Starts Update's wait, which only counts while the typewriter is inactive.
        m_checkEndStoryDialogueTalk = true;
    }
    public void OnFinishLeftCharacter()
    {
        
    }
    public void OnFinishRightCharacter()
    {
        
    }
    //스토리 완료 패킷을 보내고 Response를 기다린다.
    public void SendNetworkCompleteStoryEvent()
    {
        // The waiting UI goes up before the request and is removed first thing in
        // OnCompleteCompleteStory.
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        completeStoryEvent = EodNetworkManager.Get.GetEventHandlerTest<CompleteStoryEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.GameCompleteStoryRequest);
        // Callbacks are attached before Transfer, so the request body is filled by
        // OnTransferCompleteStory and the reply handled by OnCompleteCompleteStory.
        completeStoryEvent.OnTransfer = OnTransferCompleteStory;
        completeStoryEvent.OnComplete = OnCompleteCompleteStory;
        completeStoryEvent.Transfer();
    }
    void OnTransferCompleteStory(PelveBex.EvilOfDarkness.Protocol.Game.CompleteStory.Request request)
    {
        // The authentication number comes from the stored auto-login registry entry; if loading
        // fails the field keeps its prior value, and UInt64.Parse throws on a string that is not
        // an unsigned number.
        CAutoLoginAccount tmpclassResult = new CAutoLoginAccount();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, tmpclassResult, eClass.None) == true)
        {
            request.authenticationNumber = System.UInt64.Parse(tmpclassResult.strAutoLoginNumber);
        }
        else
        {
        }
        var characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if( characterInfo != null)
        {
            // Character ID and cutscene code are only set when a character is selected;
            // completeStory also needs m_progressStoryGroupInfo.
            request.characterId = characterInfo.CharacterID;

            if (m_progressStoryGroupInfo != null)
            {
                request.completeStory = m_progressStoryGroupInfo.generalTypeCode;
            }
            else
            {
            }
        }
        else
        {
        }
    }
    void OnCompleteCompleteStory(int result, PelveBex.EvilOfDarkness.Protocol.Game.CompleteStory.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();
        // A null response closes the dialogue without recording anything.
        if (response != null)
        {
            var characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if( characterInfo != null)
            {
                characterInfo.noticeStateInfo.SetNotice(response.playerNotice, response.playerCharacterNotice);
                characterInfo.noticeStateInfo.UpdateLobbyNotice();
                // Adding the code locally makes CheckStoryCompleteState return true from now on,
                // so later finish clicks leave instead of resending.
                characterInfo.StorySceneCompleteList.Add(m_progressStoryGroupInfo.generalTypeCode);
               
                
                // The OK-message state is entered before the message text is set, the same order
                // OnClickSkip uses.
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK,
                                                    EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(233), //스토리보상을 전부 획득했습니다.
                                                    null, null, null
                                                );  
            }

            // Generates the story select window; when one comes back, the reward count and the
            // character's levels are logged before its slots are reset.
            EodUIStorySelectWindow tmpUI = EodUIManager.Get.GenerateUIUnit("StorySelectWindow", null) as EodUIStorySelectWindow;
            if(tmpUI != null)
            {
                AnalyticsManager.Instance.LogReadScenarioGetGold(m_progressStoryGroupInfo.rewardItemCount, (int)characterInfo.Level, (int)characterInfo.GuardianLevel);

				tmpUI.ResetStageSelectSlot();
            }
            // Marks the story-read quest completed whenever a non-null response arrives, whether
            // or not a character was found.
            EodQuestManager.Get.SetState(eQuestKindType.StorySceneRead, EodQuestEvent.eQuestState.Completed, -1);
        }
        else
        {
            OnCloseStoryDialogue();
        }
    }
}
