/// <summary>
/// Context tag that EodQuestManager logs with a failed protocol response.
/// </summary>
public enum eProtocolType_Type_Case
{
	Error,
}
