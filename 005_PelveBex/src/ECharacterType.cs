public enum ECharacterType
{
	eServant,
}
