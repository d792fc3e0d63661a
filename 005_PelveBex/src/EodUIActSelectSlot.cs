/*
 * Shows one act entry in the story selection list. SetActSelectSlot resets the slot, stores the
 * parent window and the act data, and fills the title from the localized text table. A click hands
 * the stored act back to the parent window.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Client.Define;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;

public sealed class EodUIActSelectSlot : MonoBehaviour
{
    private EodUIStorySelectWindow m_mainParent = null;

    public GameObject m_selectIcon = null;

    public UILabel m_labelActTitle = null;

    public PelveBex.EvilOfDarkness.GameDatascript.StoryActGroupInfo m_storyActInfo;

    public int m_slotIndex;

    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ActiveActSelectIcon(bool bCheck)
    {
        NGUITools.SetActive(m_selectIcon, bCheck);
    }

    public void Initialize()
    {
        ActiveActSelectIcon(false);
        InitializeText();
    }

    private void InitializeText()
    {
        m_labelActTitle.text = string.Empty;
    }

    /// <summary>
    /// Resets first, so a null act leaves an empty title and a hidden select icon. m_slotIndex is
    /// only updated for non-null data; otherwise it keeps its earlier value.
    /// </summary>
    public void SetActSelectSlot(EodUIStorySelectWindow pParent, PelveBex.EvilOfDarkness.GameDatascript.StoryActGroupInfo pStoryActInfo)
    {
        Initialize();

        m_mainParent = pParent;
        m_storyActInfo = pStoryActInfo;

        if (m_storyActInfo != null)
        {
            m_slotIndex = m_storyActInfo.actNumber;
            SetActTitele();
        }
        else
        {

        }
    }

    private void SetActTitele()
    {
        m_labelActTitle.text = string.Empty;
        m_labelActTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(m_storyActInfo.textActGroupInfo);
    }

    /// <summary>
    /// Requires SetActSelectSlot to have run, so that the parent is set.
    /// </summary>
    public void OnClickActSlot()
    {
        m_mainParent.SetStageSelectSlot(m_storyActInfo);
    }
}
