/// <summary>
/// Alchemy kinds starting with eNone at -1, so eTransmutation is 0 and eAlchemyType_Rune is 7.
/// </summary>
public enum eAlchemyType
{
	eNone = -1,
	eTransmutation,
	eMetamorphosis, 
	eConversion,
	Lorvitor,
	Normal,
	eAlchemyType_Enchant,
	eAlchemyType_Increase,
	eAlchemyType_Rune,
}
