/// <summary>eSTAGE_MAX is the last stage of an act (10), as EodUIStageSelect tests it by number.</summary>
public enum eDefine
{
	eSTAGE_MAX = 10,
}
