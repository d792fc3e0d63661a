/// <summary>
/// Server load states, valued 0 to 4; the chat server always reports eSSCT_Free.
/// </summary>
public enum eServerStateCodeType
{
	eSSCT_Free,
	eSSCT_Slow,
	eSSCT_Busy,
	eSSCT_Check,
	eSSCT_Fail,
}
