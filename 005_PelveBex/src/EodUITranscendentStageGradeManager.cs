/*
 * Manages a scrolling grid of transcendent stage slots and the selected difficulty grade.
 * SetEodUITranscendentStageGradeManager calls Initialize, which loads the last played grade from
 * the character (falling back to 1) and looks up that grade's table row. It then calls
 * CreateTranscendentStageGradeSlot. The first time, this creates one slot per table row; later
 * calls only move the selection mark. Both paths send the selected row's reward data to the parent
 * and start CenterOn, which scrolls the selected slot into view. Grades are 1-based while the slot
 * list is 0-based, so grade g maps to slot g - 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Data;



public sealed class EodUITranscendentStageGradeManager : MonoBehaviour
{
	public EodUITranscendentStageSelect     m_Parent;
	public UIGrid                           m_UIGrid;
    public List<EodUITranscendentStageSlot> m_TranscendentStageSlotList                 = new List<EodUITranscendentStageSlot>();

	/// <summary>
	/// Each flag is cleared in Update before its method runs, so setting it once causes exactly one
	/// call on the next frame.
	/// </summary>
	public bool                             m_CheckTranscendentStageSlotCreateEnd;
	public bool                             m_CheckTranscendentStageSlotOnCenter;
    /// <summary>
    /// Holds 1 or more once a character is found, and stays 0 when no character is found.
    /// </summary>
    public int                              m_SelectTranscendentStageGrade;             // * Transcendent STAGE 1 - 1 ~ STAGE 10 를 표시함.
    public int                              m_SelectGeneralTypeCode;                    // * Transcendent STAGE 1~10의 진행한 ACT의 코드를 기록함.

    #region MonoBehaviour
    private void Awake()
    {
    }

    private void Start()
    {
    }

	private void Update()
	{
		if (m_CheckTranscendentStageSlotOnCenter)
		{
            m_CheckTranscendentStageSlotOnCenter = false;
            InitTranscendentStageGradeSlotUIOnCenter();
		}

		if (m_CheckTranscendentStageSlotCreateEnd)
		{
            m_CheckTranscendentStageSlotCreateEnd = false;
            EnableAllTranscendentStageGradeSlotUIOnCenter();
		}
	}
    #endregion


	public void Initialize()
    {
		m_CheckTranscendentStageSlotCreateEnd	= false;
		m_CheckTranscendentStageSlotOnCenter	= false;
        // Both values are reset before loading. If no character is found, the grade stays 0, and
        // the general type code stays 0 unless the table has a row for level 0.
        m_SelectTranscendentStageGrade = 0;
        m_SelectGeneralTypeCode = 0;

		// * Init Grade.
        InitRegistryTranscendentLastPlay();
        TranscendentStage TranscendentData = EodGameDatascriptManager.Get.TranscendentStageTable.GetDataByDifficultyLevel(m_SelectTranscendentStageGrade);
        if (TranscendentData != null)
        {
            m_SelectGeneralTypeCode = TranscendentData.generalTypeCode;
        }

        InitializeText();
    }

    private void InitRegistryTranscendentLastPlay()
    {
        // * 마지막 Act 1 ~ 10 선택한 곳으로 이동.
        CharacterInfo _CharacterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        if (_CharacterInfo != null)
        {
            m_SelectTranscendentStageGrade = _CharacterInfo.StageTranscendenceInfoData.lastPlayedStageGradeTranscendence;
            // A stored value of 0 or less, such as a character that never played, is clamped to
            // grade 1.
            if (m_SelectTranscendentStageGrade <= 0)
            {
                m_SelectTranscendentStageGrade = 1;
            }
        }
    }

    private void InitializeText()
    {
    }

    public void DeleteTranscendentStageSlotList()
    {
    }
	

    /// <summary>
    /// Shows or hides the selection line on every existing slot; the reposition path uses this to
    /// clear all marks before marking one.
    /// </summary>
    public void ActiveAllTranscendentStageGradeSlot(bool bCheck)
    {
        foreach (EodUITranscendentStageSlot tmp in m_TranscendentStageSlotList)
        {
            tmp.ActiveSlotSelectLineObject(bCheck);
        }
    }

    public void InitTranscendentStageGradeSlotUIOnCenter()
    {
		// * Nothing.
    }

    public void EnableAllTranscendentStageGradeSlotUIOnCenter()
    {
		// * Nothing.
    }

    // * 전체 슬롯을 생성한다.
    public void CreateTranscendentStageGradeSlot()
    {
        // * Reposition List.
        if (m_TranscendentStageSlotList.Count > 0)
        {
            // Slots already exist, so they are reused: the parent's reward info is updated, all
            // marks are cleared, and only the selected slot is re-marked and centered. A grade of
            // 0 skips the mark and the centering.
            TranscendentStage CurTranscendentStage = EodGameDatascriptManager.Get.TranscendentStageTable.GetDataByDifficultyLevel(m_SelectTranscendentStageGrade);
            if (CurTranscendentStage != null)
            {
                m_Parent.SetSelectStageInfoRewardItem(CurTranscendentStage.generalTypeCode, CurTranscendentStage.stageNumberInAct, CurTranscendentStage.rewardGeneralCode, CurTranscendentStage.rewardGeneralCode1, CurTranscendentStage.addRewardGroupCode);
                ActiveAllTranscendentStageGradeSlot(false);

                // * Stage는 1 단계일 때부터 시작함.
                if ((m_SelectTranscendentStageGrade - 1) >= 0)
                {
                    m_TranscendentStageSlotList[m_SelectTranscendentStageGrade - 1].ActiveSlotSelectLineObject(true);
                    StartCoroutine(CenterOn());
                }
            }
            
			return;
        }
        // * End Reposition List


        // * Create Grid Slot.
        GameObject subObject    = EodUIManager.Get.CreateSubUI("TranscendentStageSlot");
        if (subObject == null)
        {
            return;
        }

        List<TranscendentStage> a_TranscendentStageList = EodGameDatascriptManager.Get.TranscendentStageTable.GetDataList();
        int index = 0;
        // Slot order follows the table list, and index is the 1-based grade for row i. For
        // example, grade 3 marks the row at i = 2 and sends that row's rewards to the parent.
        for (int i = 0; i < a_TranscendentStageList.Count; ++i)
        {
            index       = i + 1;
            GameObject newObject                        = NGUITools.AddChild(m_UIGrid.gameObject, subObject);
            EodUITranscendentStageSlot em               = newObject.GetComponent<EodUITranscendentStageSlot>();
            em.SetEodUITranscendentStageSlot(this, a_TranscendentStageList[i]);
            // The local transform is reset after AddChild so the grid alone decides where the slot
            // sits.
            em.transform.localPosition                  = Vector3.zero;
            em.transform.localRotation                  = Quaternion.identity;
            em.transform.localScale                     = Vector3.one;
            if (index == m_SelectTranscendentStageGrade)
            {
                m_Parent.SetSelectStageInfoRewardItem(a_TranscendentStageList[i].generalTypeCode, a_TranscendentStageList[i].stageNumberInAct, a_TranscendentStageList[i].rewardGeneralCode, a_TranscendentStageList[i].rewardGeneralCode1, a_TranscendentStageList[i].addRewardGroupCode);
                em.ActiveSlotSelectLineObject(true);
            }
            else
            {
                em.ActiveSlotSelectLineObject(false);
            }
            m_TranscendentStageSlotList.Add(em);
        }

        // The grid is flagged for repositioning, and CenterOn then waits until the end of the
        // frame before reading slot positions.
        m_UIGrid.repositionNow  = true;	// * Calls UIGritd.Update().
        StartCoroutine(CenterOn());
    }


    private IEnumerator CenterOn()
    {
		// * After UIGrid.Update().
        m_TranscendentStageSlotList.ForEach(obj => obj.gameObject.SetActive(true));		// * After the sort deactivating temporarily to prevent near stage to sight while creation.

        // Waiting here lets the grid lay out its children and the scroll view compute its bounds,
        // so the selected slot's position is final when it is read.
        yield return new WaitForEndOfFrame();	// * Okay, scrollView.restrictWithinPanel = true. Then the ScrollView calls ScrollView.CalculateBounds().

        UIPanel panel = GetComponent<UIPanel>();
        UICenterOnChild center = m_UIGrid.GetComponent<UICenterOnChild>();
        if (panel != null)  // * ScrollView done
        {
            // The selected slot's y position is compared with minus half the panel clip height.
            // For example, with a clip height of 600 the limit is -300: a slot at y -200 is
            // already visible, so centering is turned off and the scroll view is reset, while a
            // slot at -450 is centered.
            float selectPosition = m_TranscendentStageSlotList[m_SelectTranscendentStageGrade - 1].transform.localPosition.y;
            if (selectPosition > -panel.baseClipRegion.w / 2f)
            {
                if (center != null)
                    center.enabled = false;
                UIScrollView scrollView = GetComponent<UIScrollView>();     // * Reset the ScrollView fitting to the center of the scrollBar[panel]
                if (scrollView != null)
                    scrollView.ResetPosition();
                yield break;
            }
        }

        if (center != null)
        {
            center.enabled = true;
            center.CenterOn(m_TranscendentStageSlotList[m_SelectTranscendentStageGrade - 1].transform);
            // OnCenterFinished turns the centering component off once it reaches the target.
            center.onFinished += OnCenterFinished;
        }
    }

   
    // * UIGrid.gameObject에 UICenterOnChild.CenterOn()을 계속 활성화시키지 않고 Finished일 때 UICenterOnChild를 비활성화 시킴.
    //   스크롤 할 때 UICenterOnChild만 계속 동작 됨에 따라 UIScrollView 호출이 불가능했었음.
    private void OnCenterFinished()
    {
        // Turning the component off after it finishes lets the scroll view take drag input again.
        UICenterOnChild center = m_UIGrid.GetComponent<UICenterOnChild>();
        if (center != null)
            center.enabled = false;
    }

	// * Create UI & init.
    public void SetEodUITranscendentStageGradeManager()
    {
        Initialize();
        CreateTranscendentStageGradeSlot();		// * CenterOn();
    }

	// * Stage UI.
    public void OnClose()
    {
    }

	// * Called from EodUITranscendentStageSlot.OnClickSelectStageGrade()
    public void OnClickSelectStageGrade(int generalTypeCode, int selectStageGrade, int rewardGeneralCode, int OtherRewardGeneralCode, int addRewardGroupCode)
    {
        // The new selection is written to the character's lastPlayedStageGradeTranscendence, which
        // InitRegistryTranscendentLastPlay reads the next time Initialize runs.
        m_SelectGeneralTypeCode		= generalTypeCode;
        m_SelectTranscendentStageGrade = selectStageGrade;

		// * Registry.
        CharacterInfo _CharacterInfo = EodDataManager.Get.GetCharacterInfo();
        if (_CharacterInfo != null)
        {
            _CharacterInfo.StageTranscendenceInfoData.lastPlayedStageGradeTranscendence = selectStageGrade;
        }

        // The parent receives selectStageGrade in the second argument, while the creation path
        // passes the row's stageNumberInAct there.
        m_Parent.SetSelectStageInfoRewardItem(m_SelectGeneralTypeCode, m_SelectTranscendentStageGrade, rewardGeneralCode, OtherRewardGeneralCode, addRewardGroupCode);
    }
}
