/// <summary>Indexes of EodDataManager.LabelTextColor; the numbers are those of eTextColor.</summary>
public enum eEodUILabelColor
{
	White = eTextColor.White,
	Red = eTextColor.Red,
}
