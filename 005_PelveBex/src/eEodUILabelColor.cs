/// <summary>Indexes of EodDataManager.LabelTextColor; the numbers are those of eTextColor.</summary>
public enum eEodUILabelColor
{
	White = (int)eTextColor.White,
	Red = (int)eTextColor.Red,
}
