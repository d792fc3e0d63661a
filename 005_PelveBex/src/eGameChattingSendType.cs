public enum eGameChattingSendType
{
	eSend,
}
