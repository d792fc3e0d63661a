
/// <summary>
/// Static help popup: each time it is shown, its title, two headings and their content lines are
/// filled from the text table for the current language, and closing leaves its UI state through the
/// state manager, matching the InState call the attendance book makes when it opens the popup.
/// </summary>
public sealed class EodUIAttendanceDescriptionPopup : EodUIBase
{
    #region Label

    public UILabel labelTitleName;
    public UILabel labelFirstStrapline;
    public UILabel labelSecondStrapline;
    public UILabel labelFirstStraplineContent1;
    public UILabel labelFirstStraplineContent2;
    public UILabel labelFirstStraplineContent3;
    public UILabel labelFirstStraplineContent4;
    public UILabel labelSecondStraplineContent1;
    public UILabel labelSecondStraplineContent2;
    #endregion

    //=========================================================

    void Awake()
    {
    }

    void Start()
    {
    }

    //=========================================================

    void Update()
    {
    }

    //=========================================================

    public override void SetVisible(bool visible)
    {
        // Texts are reloaded on each showing, so a language change applies the next time the popup
        // opens.
        base.SetVisible(visible);

        if (visible == true)
        {
            Initialize();
        }
    }

    void Initialize()
    {
        InitializeText();
    }

    public void InitializeText()
    {
        // The first heading has four content lines and the second has two, each from its own text
        // key.
        labelTitleName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21239);
        labelFirstStrapline.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21240);
        labelSecondStrapline.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21241);
        labelFirstStraplineContent1.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(200);
        labelFirstStraplineContent2.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(201);
        labelFirstStraplineContent3.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(202);
        labelFirstStraplineContent4.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(203);
        labelSecondStraplineContent1.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(204);
        labelSecondStraplineContent2.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(205);
    }

    //=========================================================

    public void OnClickClose()
    {
        // Ignored while more than one finger touches the screen; otherwise OutState leaves the
        // popup's state.
        if (UnityEngine.Input.touchCount > 1)
        {
            return;
        }

        EodStateManager.Get.OutState();
    }
}
