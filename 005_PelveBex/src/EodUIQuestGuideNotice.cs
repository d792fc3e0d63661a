/*
 * Positions a guide notice from a GuideNoticeUnit. The unit sets the notice's position and the
 * size of its highlight box, and a flag chooses one of two modes. Detail mode shows the current
 * quest step's description below the centre with no arrow. The other mode shows a fixed short
 * label with the arrow and raises the Y position on screens narrower than 16:9.
 */
using UnityEngine;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness.GameDatascript;

public sealed class EodUIQuestGuideNotice : EodUIBase
{
    // Fields
    public UIPanel panel;

    public GameObject originalNotice;

    public UISprite spriteArrow;

    public UISprite spriteHighlight;

    public UILabel labelQuest;

    #region Methods
    private void Awake()
	{ 
    }

    private void Start()
	{ 
    }

    private void Update()
    {
        
    }

    // Public Methods
    public override void SetVisible(bool visible)
    {
        base.SetVisible(visible);
        if (visible)
        {
            this.Initialize();
        }
    }

    // Private Methods
    private void Initialize()
    {

    }

    public void SetEodUIQuestGuideNotice(GuideNoticeUnit unit, bool detail)
    {
        if (unit != null)
        {
            // This position stays in detail mode but is replaced in the other mode.
            this.originalNotice.transform.localPosition = unit.position;

            spriteHighlight.width = (int)unit.highlightSize.x;
            spriteHighlight.height = (int)unit.highlightSize.y;

            if (detail)
            {
                labelQuest.transform.localPosition = new Vector3(0, -45, 0);
                this.labelQuest.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(EodQuestManager.Get.QuestUnitData.textQuestDescCode);
            }
            else
            {
                labelQuest.transform.localPosition = Vector3.zero;
                this.labelQuest.text = "퀘스트";

                // adjustment is 0.5625 divided by height/width and is capped at 1. A 1920x1080 or
                // wider screen gives 1, so Y is unchanged. A 1024x768 screen gives 0.75, so Y =
                // 100 becomes 133.3, then about 138.9 after the extra 0.96 step.
                var aspectRatio = Screen.height / (float)Screen.width;
                var viewRatio = (float)9 / 16;

                float adjustment = viewRatio / aspectRatio;
                adjustment = adjustment > 1 ? 1 : adjustment;

                float decidedY = unit.position.y / adjustment;

                // The extra division applies only to screens clearly narrower than 16:9. A 16:10
                // screen gives 0.9, so Y = 100 becomes about 115.7.
                if (adjustment < 0.95f)
                {
                    decidedY /= 0.96f;
                }

                this.originalNotice.transform.localPosition = new Vector3(unit.position.x, decidedY, 0);
            }

            // The arrow is shown only in the short-label mode.
            spriteArrow.gameObject.SetActive(detail == false);
        }
    }

    public void SetEodUIQuestGuideNotice(List<GuideNoticeUnit> units)
    {
        
    }
    #endregion

    #region Defines
    public class GuideNoticeUnit{
        public Vector3 position;
        public Vector2 highlightSize;

        public GuideNoticeUnit(Vector3 position, Vector2 highlightSize)
        {
            this.position = position;
            this.highlightSize = highlightSize;
        }
    }
    #endregion
}
