/// <summary>
/// Label colour indexes of the transcendence stage window: orange when affordable, red when not.
/// </summary>
public static class LabelTextColor
{
	public const int ORANE = LabelTextColorType.LevelCheck;
	public const int RED = LabelTextColorType.SubName;
}
