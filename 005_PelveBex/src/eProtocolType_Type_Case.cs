public enum eProtocolType_Type_Case
{
	Error,
}
