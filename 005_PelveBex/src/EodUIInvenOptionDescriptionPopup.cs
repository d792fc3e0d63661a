/*
 * Popup with a title and two headed text sections about item options, all read from the text table
 * in the current language. Each call to SetVisible(true) reloads these texts. The close button
 * leaves the popup's state through the state manager.
 */
using UnityEngine;

public sealed class EodUIInvenOptionDescriptionPopup : EodUIBase
{
    public UILabel labelTitleName;                  // 팝업 타이틀명
    public UILabel labelFirstStrapline;             // 첫번째 주 옵션 타이틀
    public UILabel labelSecondStrapline;            // 두번째 보조 옵션 타이틀
    public UILabel labelFirstStraplineContent;      // 첫번째 주 옵션 내용
    public UILabel labelSecondStraplineContent;     // 두번째 보조 옵션 내용

    private void Awake()
    {

    }

    private void Start()
    {

    }

    private void Update()
    {

    }

    public override void SetVisible(bool visible)
    {
        base.SetVisible(visible);

        // Refreshing on every show, not just once, keeps the texts in the currently selected
        // language.
        if(visible)
        {
            Initialize();
        }
    }

    private void Initialize()
    {
        InitializeText();
    }

    /// <summary>
    /// 텍스트 초기화
    /// </summary>
    public void InitializeText()
    {
        labelTitleName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5125);
        labelFirstStrapline.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5126);
        labelSecondStrapline.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5127);
        labelFirstStraplineContent.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(225);
        labelSecondStraplineContent.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(226);
    }



    public void OnClickClose()
    {
        // A press made with more than one touch is ignored.
        if(Input.touchCount > 1)
        {
            return;
        }

        EodStateManager.Get.OutState();
    }
}
