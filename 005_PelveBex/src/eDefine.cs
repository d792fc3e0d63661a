public enum eDefine
{
	eSTAGE_MAX,
}
