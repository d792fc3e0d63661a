public enum eGameChattingType
{
	eGlobal,
	eWorld,
	eWhisper,
	eGuild,
}
