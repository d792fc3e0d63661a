/// <summary>
/// DefaultValue table keys of the lobby's servant-summon notices, in the servant block (1005xxx) of DefaultValueDefine.
/// </summary>
public static class DefeaultValue
{
	public const int PROTOCOL_S02_FIND_LEGEND = 1005101;
	public const int PROTOCOL_S02_FIND_ENIQUE = 1005102;
	public const int PROTOCOL_S02_FIND_RARE = 1005103;
	public const int PROTOCOL_S02_FIND_NORMAL = 1005104;
	public const int PROTOCOL_S02_FIND_SILVER = 1005105;
	public const int PROTOCOL_S02_FIND_SECOND_LEVEL = 1005106;
	public const int PROTOCOL_S02_FIND_THIRD_LEVEL = 1005107;
}
