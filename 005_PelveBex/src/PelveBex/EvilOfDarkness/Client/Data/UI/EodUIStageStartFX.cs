    /// <summary>
    /// Stage-start UI effect that shows a stage number and a title; SetTile and SetNumber each
    /// write the given string straight into their label.
    /// </summary>
    public sealed class EodUIStageStartFX : EodUIBase
    {
        public UILabel stageNumberLabel;
        public UILabel stageTitleLabel;
        public float duration = 2.867f;

        public void SetTile(string title)
        {
            stageTitleLabel.text = title;
        }

        public void SetNumber(string stageNumber)
        {
            stageNumberLabel.text = stageNumber;
        }
    }
