public enum eLocalText
{
	eLocalText_GameStart,
	eLocalText_2P,
	eLocalText_3P,
	eLocalText_4P,
	eLocalText_Change2P,
	eLocalText_Change3P,
	eLocalText_Change4P,
}
