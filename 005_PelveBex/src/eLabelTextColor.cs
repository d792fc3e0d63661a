/// <summary>Indexes of EodDataManager.LabelTextColor; the numbers are those of eTextColor.</summary>
public enum eLabelTextColor
{
	Green = (int)eTextColor.Green,
	Gray = (int)eTextColor.DisableText,
}
