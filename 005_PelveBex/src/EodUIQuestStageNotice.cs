/*
 * Stage notice panel with one title label; both Initialize and SetEodUIQuestStageNotice clear it
 * and fill it with current-language text for a fixed code.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.GameDatascript;

public sealed class EodUIQuestStageNotice : EodUIBase
{
    public UILabel m_labelTitle;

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
        InitializeText();
    }

    void InitializeText()
    {
        m_labelTitle.text = string.Empty;
        m_labelTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21279);
    }

    public void SetEodUIQuestStageNotice()
    {
        InitializeText();
    }
}
