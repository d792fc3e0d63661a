/// <summary>Indexes of EodDataManager.LabelTextColor; the numbers are those of eTextColor.</summary>
public enum eLabelTextColor
{
	Green = eTextColor.Green,
	Gray = eTextColor.DisableText,
}
