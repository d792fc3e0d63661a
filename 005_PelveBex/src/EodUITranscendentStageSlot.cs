/*
 * Shows one transcendent stage grade as a selectable slot with a localized name, and reports a
 * selection to its parent grade manager.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Client.Define;

public sealed class EodUITranscendentStageSlot : MonoBehaviour
{
    public EodUITranscendentStageGradeManager m_Parent = null;

    public GameObject m_SelectLineObject = null;

    public UILabel m_LabelTranscendentGradeDesc = null;

    public UICenterOnChild m_UICenterOnClild = null;

    public PelveBex.EvilOfDarkness.GameDatascript.TranscendentStage m_StageInfo = null;
    // Use this for initialization
    void Awake()
    {
    }
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void Initialize()
    {
    }

    private void InitializeText()
    {
        m_LabelTranscendentGradeDesc.text = string.Empty;
    }

    public void ActiveSlotSelectLineObject(bool bCheck)
    {
        NGUITools.SetActive(m_SelectLineObject, bCheck);
    }

    /// <summary>
    /// pStageInfo must be non-null because its name key is read directly. The select line starts
    /// hidden.
    /// </summary>
    public void SetEodUITranscendentStageSlot(EodUITranscendentStageGradeManager pParent, PelveBex.EvilOfDarkness.GameDatascript.TranscendentStage pStageInfo)
    {
        Initialize();
        InitializeText();

        m_Parent = pParent;
        m_StageInfo = pStageInfo;

        ActiveSlotSelectLineObject(false);

        m_LabelTranscendentGradeDesc.text = string.Empty;
        m_LabelTranscendentGradeDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(pStageInfo.nameTextKey);
    }

    public void OnClickTranscendentStageSlot()
    {
        // Taps made while more than one finger is on the screen are ignored.
        if (Input.touchCount > 1)
        {
            return;
        }

        // Nothing happens when this slot's grade is already the parent's selection, so repeated
        // clicks do not resend the codes.
        if (m_Parent.m_SelectTranscendentStageGrade != m_StageInfo.stageNumberInAct)
        {
            m_Parent.OnClickSelectStageGrade(
                                             m_StageInfo.generalTypeCode,
                                             m_StageInfo.stageNumberInAct,
                                             m_StageInfo.rewardGeneralCode,
                                             m_StageInfo.rewardGeneralCode1,
                                             m_StageInfo.addRewardGroupCode);
            // The parent call runs first and this slot's line is shown after it, so the line stays
            // visible even if that call hides all the slots' lines.
            m_Parent.ActiveAllTranscendentStageGradeSlot(false);
            ActiveSlotSelectLineObject(true);
        }
    }
}
