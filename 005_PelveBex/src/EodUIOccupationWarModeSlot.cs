/*
 * Shows one selectable occupation-war mode in its parent window. SetOccupationModeSlot clears the
 * selection mark and labels the slot with the name of the stage row for its m_eOccupationWarMode.
 * If no row exists, the label stays blank.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using static PelveBex.EvilOfDarkness.TableEnum;

public sealed class EodUIOccupationWarModeSlot : MonoBehaviour 
{ 
    public EodUIOccupationWarWindow m_mainParent;

    public GameObject m_spriteSelectObject;

    public UILabel m_labelStageName;

    public eOccupationWarMode m_eOccupationWarMode;

    public OccupationStage m_OccupationStageTabel = null;

    void Awake()
    {

    }

    void Start()
    {

    }

    void Update()
    {

    }

    public void Initialize()
    {
        InitializeText();

        ActiveSelectObject(false);

        m_OccupationStageTabel = null;
    }

    private void InitializeText()
    {
        m_labelStageName.text = string.Empty;
    }

    public void ActiveSelectObject(bool bCheck)
    {
        NGUITools.SetActive(m_spriteSelectObject, bCheck);
    }

    public void SetOccupationModeSlot()
    {
        Initialize();

        m_OccupationStageTabel = EodGameDatascriptManager.Get.OccupationtStageTable.GetDataOccupationType((int)m_eOccupationWarMode);
        if (m_OccupationStageTabel != null)
        {
            SetOccupationStageName();
        }
    }

    private void SetOccupationStageName()
    {
        m_labelStageName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(m_OccupationStageTabel.nameTextKey);
    }

    /// <summary>
    /// The parent first clears the mode slots' marks, then this slot sets its own, so its mark
    /// comes after the reset. Only then is the mode passed on and the record info refreshed.
    /// Without a parent, the tap does nothing.
    /// </summary>
    public void OnClickOccupationModeSlot()
    {
        if (Input.touchCount > 1)
            return;

        if (m_mainParent != null)
        {
            m_mainParent.ActiveAllOccupationWarModeSlot(false);

            ActiveSelectObject(true);

            m_mainParent.OnClickOccupationMode(m_eOccupationWarMode);

            m_mainParent.SetOccupationWarRecordInfo();
        }
    }
}
